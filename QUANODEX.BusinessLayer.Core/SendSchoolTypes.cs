/*
 * Wraps a list of SchoolType objects in one public field; it stays null until assigned.
 */
using System.Collections.Generic;

namespace QUANODEX.BusinessLayer.Core
{
    public class SendSchoolTypes
    {
        public List<SchoolType> listSchoolTypes;

    }
}
