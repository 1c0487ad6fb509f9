namespace QUANODEX.BusinessLayer.Core
{
    /// <summary>
    /// Education level of a school type as stored in tbl_SchoolTypes.EducationLevel;
    /// other stored numbers cast to unnamed values.
    /// </summary>
    public enum EducationLevelParam
    {
        All = 0
    }
}
