/*
 * Serializable pair of a document type ID and name, with a DocTypeID_original integer stored apart
 * from DocTypeID. The properties only read and write their fields and never check or sync the two
 * IDs.
 */
using System;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class DocumentType
    {

        #region private

        private int _docTypeID;
        private string _docTypeName;
        private int _docTypeID_original;
        #endregion

        public int DocTypeID
        {
            get { return _docTypeID; }
            set { _docTypeID = value; }
        }

        public string DocTypeName
        {
            get { return _docTypeName; }
            set { _docTypeName = value; }
        }

        public int DocTypeID_original
        {
            get { return _docTypeID_original; }
            set { _docTypeID_original = value; }
        }
    }
}
