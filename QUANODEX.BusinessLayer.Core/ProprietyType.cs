/*
 * Serializable ID and name pair with a ProprietyID_Original integer kept beside ProprietyID. The
 * properties only wrap their fields, so the two IDs are never compared or synced. School has
 * matching ProprietyID and ProprietyName properties of its own.
 */
using System;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class ProprietyType
    {

        #region private

        private int _proprietyID;
        private string _proprietyName;
        private int _proprietyID_original;
        #endregion

        public int ProprietyID
        {
            get { return _proprietyID; }
            set { _proprietyID = value; }
        }

        public string ProprietyName
        {
            get { return _proprietyName; }
            set { _proprietyName = value; }
        }

        public int ProprietyID_Original
        {
            get { return _proprietyID_original; }
            set { _proprietyID_original = value; }
        }
    }
}
