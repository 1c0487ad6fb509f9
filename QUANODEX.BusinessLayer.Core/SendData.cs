/*
 * Carries a list of Document objects and a list of School objects together; both stay null until
 * set.
 */
using System.Collections.Generic;

namespace QUANODEX.BusinessLayer.Core
{
    public class SendData
    {
        public List<Document> listDocuments;
        public List<School> listSchools;
    }
}
