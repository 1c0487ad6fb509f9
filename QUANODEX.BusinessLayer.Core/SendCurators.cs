/*
 * Wraps a list of CuratorType objects in one public field; it stays null until assigned.
 */
using System.Collections.Generic;

namespace QUANODEX.BusinessLayer.Core
{
    public class SendCurators
    {
        public List<CuratorType> listCurators;
    }
}
