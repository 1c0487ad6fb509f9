/*
 * Holds two static integer IDs shared across the assembly; both start at zero until set.
 */
namespace Schools
{
    class PublicVariables
    {
        public static int CurrentSchoolID;
        public static int CurrentDocumentID;
    }
}
