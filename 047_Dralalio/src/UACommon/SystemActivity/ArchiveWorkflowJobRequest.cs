/*
 * Serializable request data for an archive workflow job; fields default to null and zero.
 */
using System;

namespace Dralalio.UACommon.SystemActivity
{
    [Serializable()]
    public class ArchiveWorkflowJobRequest
    {
        public string WFInstanceId     = null;
        public string VendorId         = null;
        public int    Modul            = 0;
    }
}
