/*
 * Serializable wrapper around a public list of ProtocolEntity rows; the list starts null.
 */
using System;
using System.Collections.Generic;

namespace QUANODEX.BusinessLayer.Core
{
    [Serializable()]
    public class Protocol
    {
        public List<ProtocolEntity> lstProtocolEntities;
    }
}
