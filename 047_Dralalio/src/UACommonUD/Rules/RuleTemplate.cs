/*
 * Loads the template masks stored for one FIBU type through an ODBC table adapter and maps each
 * row into a Mask object. The connection string and FIBU value are fixed at construction and used
 * on every call.
 */
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using Dralalio.Context;
using Dralalio.DB;

namespace Dralalio.UACommonUD.Rules
{
    public class RuleTemplate
    {
        private readonly string dbConnection;
        private readonly FIBU _fibu;

        public RuleTemplate(string dbConnection, FIBU fibu)
        {
            this.dbConnection = dbConnection;
            this._fibu = fibu;
        }

        public List<Mask> GetRuleTemplates()
        {
            using (var da = new DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter())
            {
                using (var dt = new DsMaskenRegeln.SYS_MASKENDataTable())
                {
                    // The connection is created per call and disposed after the query, so each
                    // call opens its own connection.
                    using (da.Connection = new OdbcConnection(dbConnection))
                    {
                        // all template mask of type _fibu

                        da.FillByTemplateMaskType(dt, (int) _fibu);
                        // ToList runs inside the using blocks, so all rows are mapped before the
                        // data table and connection are disposed. Locked is true only when
                        // USER_LOCKED is not null and not empty, and ART is cast directly to
                        // Mask_Art.
                        return dt.Select(x => new Mask
                        {
                            Aro = x.ARO,
                            Caption = x.BESCHREIBUNG,
                            Debitor = x.DEBITOR,
                            Ersteller = x.ERSTELLER,
                            FixPages = x.FIX_PAGES,
                            Id = x.MASK_ID,
                            Kanzlei = x.KANZLEI,
                            Art = (Mask_Art) x.ART,
                            Kreditor = x.KREDITOR,
                            LastEditor = x.LAST_EDITOR,
                            LastUpdate = x.LAST_UPDATE,
                            Locked = !x.IsUSER_LOCKEDNull() && x.USER_LOCKED != "",
                            Mandant = x.MANDANT,
                            Name = x.MASK_NAME
                        }).ToList();
                    }
                }
            }
        }
    }
}
