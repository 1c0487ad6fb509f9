/*
 * Serializable curator record with an integer ID, a full name, a short name and a separate
 * CuratorID_original integer. Every property only reads or writes its own field, so CuratorID and
 * CuratorID_original change independently and nothing here keeps them equal.
 */
using System;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class CuratorType
    {

        #region private

        private int _curatorID;
        private string _curatorName;
        private string _curatorShortName;
        private int _curatorID_original;
        #endregion

        public int CuratorID
        {
            get { return _curatorID; }
            set { _curatorID = value; }
        }

        public string CuratorName
        {
            get { return _curatorName; }
            set { _curatorName = value; }
        }

        public string CuratorShortName
        {
            get { return _curatorShortName; }
            set { _curatorShortName = value; }
        }

        public int CuratorID_original
        {
            get { return _curatorID_original; }
            set { _curatorID_original = value; }
        }
    }
}
