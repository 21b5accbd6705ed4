// Part of UAManagement.Archiv.Feld for common_cs (CSystemContextData.DTV_HasLeistDatumField):
// whether the DATEV capture mask carries the service date (Leistungsdatum) field.
using System;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Archiv
{
    public partial class Feld
    {
        /// <summary>
        /// True when the capture mask "DATEV" (SYS_ERF_MASKEN) has a field named Leistungsdatum
        /// (SYS_ERF_FELDER.NAME, any case) among its SYS_ERF_MASKEN_FELDER.
        /// </summary>
        public static bool HasDTVLeist_DatumInErf(OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }
            using (OdbcCommand cmd = new OdbcCommand(
                "select count(*) from SYS_ERF_MASKEN_FELDER MF" +
                " inner join SYS_ERF_MASKEN M on M.UID = MF.ERF_MASK_UID" +
                " inner join SYS_ERF_FELDER F on F.UID = MF.ERF_FELD_UID" +
                " where UPPER(M.NAME) = ? and UPPER(F.NAME) = ?", con))
            {
                cmd.Parameters.AddWithValue("", "DATEV");
                cmd.Parameters.AddWithValue("", "LEISTUNGSDATUM");
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }
    }
}
