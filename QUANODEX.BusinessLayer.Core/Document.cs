/*
 * Holds one education document record as a serializable class: its holder's name and birth year,
 * the school with its study years, the document type, series and number, issue and creation dates,
 * region codes and names, curator name and a hidden flag. Nearly every property is a plain get/set
 * over a private field. DateCreated and DateIssue keep raw text and re-parse it into a
 * current-culture short date on each read, and SchoolName composes the stored name with the year
 * range. Nothing here checks or links values across fields.
 */
using System;

namespace QUANODEX.BusinessLayer.Core
{
    /// <summary>
    /// Field-based serializers store the private fields, so they keep the raw date strings and the
    /// bare school name rather than the text the getters compose.
    /// </summary>
    [Serializable()]
    public class Document
    {

        #region private

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool _isHidden;

        private int _documentID;
        private int _documentTypeID;
        private string _documentTypeName;
        private string _firstName;
        private string _lastName;
        private string _fatherName;

        private int _num;

        private string _yearBorn;
        private string _yearComplete;

        private int _schoolID;
        /// <summary>
        /// Kept separately from _schoolID; no code in this class copies one into the other or
        /// compares them.
        /// </summary>
        private int _schoolID_original;
        private string _schoolName;
        private string _yearFrom;
        private string _yearTo;

        /// <summary>
        /// Dates are kept as text, so a culture mismatch between the writer and the reader only
        /// shows up when a getter parses them.
        /// </summary>
        private string _dateIssue;
        private string _series;
        private string _docNumber;
        private string _dateCreated;
        private string _dateEdited;

        private string _obl;
        private string _rajon;

        private string _oblName;
        private string _rajonName;
        private string _curatorName;

        private string _idNumber;
        #endregion

        public bool IsHidden
        {
            get { return _isHidden; }
            set { _isHidden = value; }
        }

        public string IdNumber
        {
            get { return _idNumber; }
            set { _idNumber = value; }
        }

        public int Num
        {
            get { return _num; }
            set { _num = value; }
        }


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



        public string RajonName
        {
            get { return _rajonName; }
            set { _rajonName = value; }
        }


        public string OblName
        {
            get { return _oblName; }
            set { _oblName = value; }
        }

        public string DateEdited
        {
            get { return _dateEdited; }
            set { _dateEdited = value; }
        }


        public string DateCreated
        {
            // Parsed and reformatted on every read with the current culture. Empty text reads as
            // empty, a null value gives DateTime.MinValue's date, and unparseable text throws
            // FormatException. The setter keeps the raw string.
            get { return _dateCreated == String.Empty ? _dateCreated : Convert.ToDateTime(_dateCreated).ToShortDateString(); }
            set { _dateCreated = value; }
        }




        public string YearFrom
        {
            get { return _yearFrom; }
            set { _yearFrom = value; }
        }

        public string YearTo
        {
            get { return _yearTo; }
            set { _yearTo = value; }
        }
        public int SchoolID_Original
        {
            get { return _schoolID_original; }
            set { _schoolID_original = value; }
        }


        public int SchoolID
        {
            get { return _schoolID; }
            set { _schoolID = value; }
        }

        public string SchoolName
        {
            // E.g. name "School 5" with years "2001" and "2005" reads "School 5 c 2001 по 2005";
            // a year that was never set reads as empty. Writing that back would add the years twice.
            get { return _schoolName + " c " + _yearFrom + " по " + _yearTo; }
            set { _schoolName = value; }
        }

        public string YearBorn
        {
            get { return _yearBorn; }
            set { _yearBorn = value; }
        }

        public string CuratorName
        {
            get { return _curatorName; }
            set { _curatorName = value; }
        }

        public string YearComplete
        {
            get { return _yearComplete; }
            set { _yearComplete = value; }
        }

        /// <summary>
        /// Unlike DateCreated, there is no empty-string guard: empty text throws FormatException on
        /// read, a null value reads as DateTime.MinValue's date, and unparseable text also throws.
        /// </summary>
        public string DateIssue
        {
            // The setter stores any string, so a bad date surfaces here on read rather than at
            // assignment.
            get { return Convert.ToDateTime(_dateIssue).ToShortDateString(); }
            set { _dateIssue = value; }
        }

        public string Series
        {
            get { return _series; }
            set { _series = value; }
        }

        public string DocNumber
        {
            get { return _docNumber; }
            set { _docNumber = value; }
        }

        public int DocumentTypeID
        {
            get { return _documentTypeID; }
            set { _documentTypeID = value; }
        }

        public string DocumentTypeName
        {
            get { return _documentTypeName; }
            set { _documentTypeName = value; }
        }

        public string FatherName
        {
            get { return _fatherName; }
            set { _fatherName = value; }
        }

        public int DocumentID
        {
            get { return _documentID; }
            set { _documentID = value; }
        }

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

    }
}
