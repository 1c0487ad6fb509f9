/*
 * Wraps a list of OblRajon objects in one public field named listSOATO.
 */
using System.Collections.Generic;

namespace QUANODEX.BusinessLayer.Core
{
    public class SendSOATO
    {
        public List<OblRajon> listSOATO;
    }
}
