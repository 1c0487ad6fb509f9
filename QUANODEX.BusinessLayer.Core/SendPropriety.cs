/*
 * Wraps a list of ProprietyType objects in one public field; it stays null until assigned.
 */
using System.Collections.Generic;

namespace QUANODEX.BusinessLayer.Core
{
    public class SendPropriety
    {
        public List<ProprietyType> listProprieties;
    }
}
