/*
 * Serializable row of five strings: Obl, Rajon, Name, ORN and OblRajonCode, with no validation.
 * Name, Obl and Rajon are the same strings frmDeleteGroup passes as DisplayMember and ValueMember.
 * Data binding looks members up by name at run time, so renaming them breaks such a binding
 * without any compile error.
 */
using System;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class OblRajon
    {

        #region private

        private string _obl;
        private string _rajon;
        private string _name;
        private string _orn;
        private string _oblRajonCode;
        #endregion

        public string Obl
        {
            get { return _obl; }
            set { _obl = value; }
        }

        public string Rajon
        {
            get { return _rajon; }
            set { _rajon = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ORN
        {
            get { return _orn; }
            set { _orn = value; }
        }

        public string OblRajonCode
        {
            get { return _oblRajonCode; }
            set { _oblRajonCode = value; }
        }
    }
}
