/*
 * Carries documents and schools as two DataTables, despite their list names; both stay null until
 * set.
 */
using System.Data;

namespace QUANODEX.BusinessLayer.Core
{
    public class SendDataDT
    {
        public DataTable listDocuments;
        public DataTable listSchools;
    }
}
