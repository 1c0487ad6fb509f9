/*
 * Wraps a list of DocumentType objects in one public field; it stays null until assigned.
 */
using System.Collections.Generic;

namespace QUANODEX.BusinessLayer.Core
{
    public class SendDocumentTypes
    {
        public List<DocumentType> listDocumentTypes;

    }
}
