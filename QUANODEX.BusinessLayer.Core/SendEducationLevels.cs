/*
 * Wraps a list of EducationLevel objects in one public field; it stays null until assigned.
 */
using System.Collections.Generic;

namespace QUANODEX.BusinessLayer.Core
{
    public class SendEducationLevels
    {
        public List<EducationLevel> listEducationLevels;

    }
}
