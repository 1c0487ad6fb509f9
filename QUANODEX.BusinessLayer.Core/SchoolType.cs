/*
 * Serializable school type with an ID, a name, a TypeID_Original integer kept beside TypeID, and
 * an EducationLevelParam value. Unlike School.EducationLevelType, this property has no XmlIgnore,
 * so XML serialization includes it. All properties are plain field wrappers.
 */
using System;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class SchoolType
    {

        #region private

        private int _typeID;
        private string _typeName;
        private int _typeID_original;
        private EducationLevelParam _educationLevelType;
        #endregion

        public int TypeID
        {
            get { return _typeID; }
            set { _typeID = value; }
        }

        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        public int TypeID_Original
        {
            get { return _typeID_original; }
            set { _typeID_original = value; }
        }

        public EducationLevelParam EducationLevelType
        {
            get { return _educationLevelType; }
            set { _educationLevelType = value; }
        }
    }
}
