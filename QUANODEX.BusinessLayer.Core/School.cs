/*
 * Serializable school record holding IDs, the name, a year range, location codes and display
 * names. It also wraps the name into three strings for a grid column: SchoolName1, SchoolName2 and
 * SchoolName3 each call SplitName. SplitName measures text with a Graphics and a Font held in
 * static fields, created on the first call and shared by all instances. The three split properties
 * are read-only and the statics are not instance state, so none of them adds anything to
 * serialized output. The remaining properties are plain field wrappers with no checks.
 */
using System;
using System.Drawing;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class School
    {

        #region private

        private int _id;
        private int _id_original;
        private int _typeId;
        private EducationLevelParam _educationLevelType;
        private string _schoolName;
        private string _yearFrom;
        private string _yearTo;
        private int _proprietyID;
        private int _curatorID;
        private string _locality;
        private string _obl;
        private string _rajon;
        private int _nDoc;
        private string _address;
        private string _phone;
        private string _oblName;
        private string _rajonName;
        private string _proprietyName;
        private string _typeName;
        private string _curatorName;

        /// <summary>
        /// A 1x1 bitmap is enough here because this Graphics only measures text and never draws.
        /// </summary>
        private static Graphics _measure;
        private static Font _gridFont;
        #endregion

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public int ID_Original
        {
            get { return _id_original; }
            set { _id_original = value; }
        }

        public int TypeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        /// <summary>
        /// XmlSerializer skips this property, so after an XML round trip it comes back at its
        /// default. Binary serialization still stores the field, because [Serializable] covers
        /// every instance field.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public EducationLevelParam EducationLevelType
        {
            get { return _educationLevelType; }
            set { _educationLevelType = value; }
        }

        public string SchoolName
        {
            get { return _schoolName; }
            set { _schoolName = value; }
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

        public int ProprietyID
        {
            get { return _proprietyID; }
            set { _proprietyID = value; }
        }

        public int CuratorID
        {
            get { return _curatorID; }
            set { _curatorID = value; }
        }

        public string Locality
        {
            get { return _locality; }
            set { _locality = value; }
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

        public int NDoc
        {
            get { return _nDoc; }
            set { _nDoc = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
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

        public string ProprietyName
        {
            get { return _proprietyName; }
            set { _proprietyName = value; }
        }

        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        public string CuratorName
        {
            get { return _curatorName; }
            set { _curatorName = value; }
        }

        /// <summary>
        /// First line of the name as frmSchools shows it in its 339-pixel name column.
        /// </summary>
        public string SchoolName1
        {
            // Each of the three getters runs SplitName again, so reading all three measures the
            // name three times.
            get { return SplitName()[0]; }
        }

        public string SchoolName2
        {
            // The second line gets words only once the first line can take no more.
            get { return SplitName()[1]; }
        }

        /// <summary>
        /// Whatever the first two lines leave over, however long.
        /// </summary>
        public string SchoolName3
        {
            get { return SplitName()[2]; }
        }

        /// <summary>
        /// Splits the name on spaces into two lines that fit the column (339 pixels less the
        /// cell's margins), measured in the default Windows Forms font the grid draws with, and
        /// the rest; a word longer than a line takes the line alone.
        /// </summary>
        private string[] SplitName()
        {
            // Both statics are set together on the first call, so _gridFont is never read before
            // it exists.
            if (_measure == null)
            {
                _measure = Graphics.FromImage(new Bitmap(1, 1));
                _gridFont = new Font(FontFamily.GenericSansSerif, 8.25F);
            }
            // The three slots start empty, so a null or blank name yields three empty strings and
            // indexes 0 to 2 are always valid.
            string[] lines = new string[] { "", "", "" };
            // RemoveEmptyEntries drops runs of spaces: "A  B" gives the words A and B, so no line
            // starts or ends with a space.
            string[] words = (_schoolName ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int line = 0;
            foreach (string word in words)
            {
                string text = lines[line] == "" ? word : lines[line] + " " + word;
                if (line < 2 && lines[line] != "" && _measure.MeasureString(text, _gridFont).Width > 333)
                {
                    // Lines only move forward, so the new line is always empty here and the word
                    // starts it.
                    line++;
                    text = lines[line] == "" ? word : lines[line] + " " + word;
                }
                lines[line] = text;
            }
            return lines;
        }
    }
}
