/*
 * Holds one SYS_CSV2ORDER_FIELDIDX row: owning profile, internal field type and name, external
 * column index and name, and default value.
 */
using System.Data.Odbc;

namespace UAManagement.Wawi
{
    public class CSV2OrderFieldidxInfo
    {
        public string ID { get; set; }
        public string ID_CSV2ORDER { get; set; }
        public int INT_FIELDTYPE { get; set; }
        public string INT_FIELD_NAME { get; set; }
        public int EXT_FIELD_IDX { get; set; }
        public string EXT_FIELD_NAME { get; set; }
        public string STD_VALUE { get; set; }




    }
}
