/*
 * Serializable protocol row made of two integers, Num and Quantity, and five strings: Year,
 * SchoolName, Vid, OblName and RajonName. Year is text rather than a number, like School's
 * YearFrom and YearTo. Every property is a bare wrapper over its field, so unset strings stay null
 * and unset integers stay zero.
 */
using System;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class ProtocolEntity
    {

        #region private

        private int _num;
        private int _quantity;
        private string _year;
        private string _schoolName;
        private string _vid;
        private string _oblName;
        private string _rajonName;
        #endregion

        public int Num
        {
            get { return _num; }
            set { _num = value; }
        }

        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        public string Year
        {
            get { return _year; }
            set { _year = value; }
        }

        public string SchoolName
        {
            get { return _schoolName; }
            set { _schoolName = value; }
        }

        public string Vid
        {
            get { return _vid; }
            set { _vid = value; }
        }

        public string OblName
        {
            get { return _oblName; }
            set { _oblName = value; }
        }

        public string RajonName
        {
            get { return _rajonName; }
            set { _rajonName = value; }
        }
    }
}
