/*
 * Decides whether a user code may see an archive document. It looks for the document UID in the
 * search table, joined to the folder table whose name is the code followed by _ORDNER. When a
 * system flag is on and a HIDE_DOC constraint exists, the query is narrowed further by an inner
 * join on the generated rule query. If no row comes back, a workflow check on the same open
 * connection can still grant access.
 */
using common_cs;
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using Dralalio;
using UAManagement;
using UAManagement.Context;
using UAManagement.Server;
using UAServiceDS.UAUserManagement.Utilities;
using UAServiceDS.UAUserManagement.Utilities.UAAddresses;
using UAWebCommon;
using UAWebCommon.Helpers;

namespace UAWebCommon.IndexAccess
{
    public class ArcIndexAccessor : IndexAccessor
    {
        public bool AuthorizeIndexAccess(string sKuerzel, string sDocUID)
        {
            // Das Kürzel wird als Tabellenpräfix verwendet und darf nur Buchstaben, Ziffern und '_' enthalten
            if (string.IsNullOrEmpty(sKuerzel) || !sKuerzel.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
                return false;

            //1. Ermittle den Pfad des Dokuments
            var settings = MachineSettings.GetGlobalSettings();
            // The code is pasted into the table name with string.Format, which is why it is
            // restricted to letters, digits and underscore above. The document UID is bound later
            // as the positional parameter ?. For example, code AB gives FROM AB_ORDNER.
            var cmd = string.Format("SELECT SYS_SUCHTAB.ARO FROM {0}_ORDNER" +
                                    " INNER JOIN SYS_SUCHTAB ON (SYS_SUCHTAB.UID_THIS = ? AND {0}_ORDNER.ARO=SYS_SUCHTAB.ARO)",
                                    sKuerzel);

            // Typ Abfrage für Regeln
            
            string sSQLCommand = null;

            // Liesst die Regeln aus

            bool enable;
            // A separate short-lived connection is opened only to read the flag, which defaults to
            // false when it is unset.
            using (var conn = new OdbcConnection(UAWebCommon.Helpers.MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                enable = Dralalio.Context.CSystemContextData.GetSystemBooleanProperty("FR", conn, false);
            }

            // With the flag off, or with an empty constraint, sSQLCommand stays null and no rule
            // join is added.
            if (enable) 
            {
                // Ergänzen um die Eingangstabelle 
                string sConstraint = FieldIndexRule.GetConstraint(sKuerzel, common_cs.Action.HIDE_DOC, settings.BaseSystemContext.ConContext.ConnStrUD);
                // Kompletttes SQlStatment Aufbauen 
                if (!string.IsNullOrEmpty(sConstraint)) 
                {
                    sSQLCommand = FieldIndexRule.BuildSQLQueryFromUAConstraint(sConstraint, MachineSettings.GetValue<Dralalio.Context.DBType>("DB_TYPE"));
                }

            }
          

            if ( !string.IsNullOrEmpty( sSQLCommand)) 
            {
                // Because this is an inner join, the document drops out unless its UID appears in
                // the DOC_UID column of the rule query's result.
                cmd += $" INNER JOIN ({sSQLCommand}) as SYS_SUCHTAB_FIELD_RULES on (SYS_SUCHTAB_FIELD_RULES.DOC_UID= SYS_SUCHTAB.UID_THIS) ";
            }
            
            var bAccessRight = false;

            using (var conn = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                var consumerCmd = new OdbcCommand(cmd, conn);
                // ODBC parameters are positional, so the empty name is enough to bind the single ?
                // in the statement.
                consumerCmd.Parameters.AddWithValue("", sDocUID);
                using (var reader = consumerCmd.ExecuteReader())
                {
                    // One row is enough; the ARO value itself is never read.
                    if(reader.Read())
                    {
                        bAccessRight = true;
                    }
                }

                //falls nicht Schauen ob ein Berechtigter Kanzlei Benutzer mit func innerhalb der Wiedervorlage den Eintrag berechtigt
                if(!bAccessRight)
                {
                    bool bHasAccess = false;

                    // As a fallback, the workflow manager is asked, while the connection is still
                    // open, whether the code has archive research access to this document.
                    var workflowManager = new WorkflowManagerBase(settings.BaseSystemContext);
                    if(workflowManager.HasWorkflowArchivRechercheAccess(sKuerzel, sDocUID, conn))
                    {
                        bHasAccess = true;
                    }
                    bAccessRight = bHasAccess;
                }

            }

            return bAccessRight;
        }
    }
}
