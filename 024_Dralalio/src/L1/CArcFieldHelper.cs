/*
 * Holds one record of field settings as plain settable properties. The constructor gives each new
 * instance a fresh GUID in SYS_ID, written as 32 hex digits without hyphens.
 */
using System;
using System.Data.Odbc;
using System.Windows;

namespace L1
{
    class CArcFieldHelper
    {
        public CArcFieldHelper()
        {
            SYS_ID = Guid.NewGuid().ToString("N");
        }

        public string SYS_ID { get; set; }
        public string ARCFIELD { get; set; }
        public int ART { get; set; }
        public int FIELDTYPE { get; set; }
        public string LABEL { get; set; }
        public string NAME { get; set; }
        public string OLD_ID { get; set; }
    }
}
