/*
 * Holds an education level as a serializable record: its name, its ID, a separate original ID, and
 * two From/To integer pairs for document types and UVZ. Every member is a plain accessor, and
 * nothing checks that From is at most To or that the two IDs match.
 */
using System;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class EducationLevel
    {
        #region private

        private string _educationLevelName;
        private int _educationLevelID;

        private int _documentTypeFrom;
        private int _documentTypeTo;

        private int _uvzFrom;
        private int _uvzTo;

        private int _educationLevelID_original;
        public int EducationLevelID_original
        {
            get { return _educationLevelID_original; }
            set { _educationLevelID_original = value; }
        }

        public int UVZFrom
        {
            get { return _uvzFrom; }
            set { _uvzFrom = value; }
        }

        public int UVZTo
        {
            get { return _uvzTo; }
            set { _uvzTo = value; }
        }


        public int DocumentTypeTo
        {
            get { return _documentTypeTo; }
            set { _documentTypeTo = value; }
        }

        public int DocumentTypeFrom
        {
            get { return _documentTypeFrom; }
            set { _documentTypeFrom = value; }
        }


        

        #endregion

        public string LevelName
        {
            get { return _educationLevelName; }
            set { _educationLevelName = value; }
        }

        public int ID
        {
            get { return _educationLevelID; }
            set { _educationLevelID = value; }
        }


    }
}
