/*
 * Reads the delivery note mask table for one client, office and business unit through an ODBC
 * table adapter. It returns one summary object per mask, leaving out masks with ART 2 or 3.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using Dralalio.DB;
using static Dralalio.DB.DsMaskenRegeln;

namespace Dralalio.UACommonUD.Rules
{
    public class RuleHelper
    {

        public static List<RuleMaskInfoDto> GetAllRuleMaskInfo(string connectionString, int fibu, int mandNr, int kanzlei, int betrieb)
        {
            using (var da = new DsMaskenRegelnTableAdapters.SYS_MASKEN_LIEFTableAdapter())
            {
                using (var dt = new SYS_MASKEN_LIEFDataTable())
                {
                    da.Connection = new OdbcConnection(connectionString);

                    da.FillByMandant(dt, fibu, mandNr, kanzlei, betrieb);

                    // The list is built before the table and adapter are disposed. KtoVorhanden is
                    // true only when NR is set and above zero and the row's FIBU is set and equals
                    // the fibu argument.
                    return dt
                .Where(x => x.ART != 3 && x.ART != 2)
                .Select(x => new RuleMaskInfoDto
                {
                    MaskName = x.MASK_NAME,
                    Kreditor = x.KREDITOR,
                    Bezeichnung = x.BEZEICHNUNG,
                    LastUpdate = x.LAST_UPDATE,
                    LastEditor = x.LAST_EDITOR,
                    KtoVorhanden = !x.IsNRNull() && x.NR > 0 && !x.IsFIBUNull() && x.FIBU == fibu,
                    Art = x.ART
                })
                .ToList();
                }
            }
        }
    }

    /// <summary>
    /// Plain summary record filled by GetAllRuleMaskInfo.
    /// </summary>
    public class RuleMaskInfoDto
    {
        public string MaskName { get; set; }
        public long Kreditor { get; set; }
        public string Bezeichnung { get; set; }
        public DateTime LastUpdate { get; set; }
        public string LastEditor { get; set; }
        public bool KtoVorhanden { get; set; }
        public int Art { get; set; }
    }


}
