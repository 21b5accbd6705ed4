// Own code that the tree lacks: UDInstance.ErrorInfo and UDInstance.UpdateDBSilent, used by
// UDInstance.UpdateDB and by the client switch (SetMandant, UDInstance.LifecycleAndStackEvents.cs) with DATEVconnect:
// the automatic import of the accounts the client is set up for (AutoSachkontenImport,
// AutoKreditorenImport, AutoDebitorenImport, AutoKostenstellenImport) from the external Fibu,
// without dialogs. Failures are returned (MESSAGE); with DATEVconnect the accounts its log marks
// as not imported come as DETAILS, which the callers show in a box of their own.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using DatevConnectApiClient.Management.Logging;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.CustomFibus.DatevConnect;

namespace Dralalio
{
    public partial class UDInstance
    {
        /// <summary>One failure of UpdateDBSilent: the message and, if there are any, the details.</summary>
        public class ErrorInfo
        {
            public string MESSAGE { get; set; }
            public string DETAILS { get; set; }
        }

        /// <summary>
        /// Imports the accounts set for automatic import in the current booking period. True when
        /// nothing failed (also without an external Fibu); errors holds every failure.
        /// </summary>
        public bool UpdateDBSilent(out ErrorInfo[] errors)
        {
            var list = new List<ErrorInfo>();
            IExternFibu fibu = _ExternFibu;
            if (fibu != null)
            {
                CDatevConnectFibu dtv = (fibu as CCustomConnect)?.ICustomFib as CDatevConnectFibu;
                using (OdbcConnection con = dtv == null ? null : new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    if (con != null)
                    {
                        con.Open();
                        DatevConnectLoggingHelper.ClearErrorEntries((int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, con);
                    }

                    string per = fibu.BUPeriode;
                    var types = new List<DtvConnectRequestTypes>();
                    if (AutoSachkontenImport && Import(list, "Sachkonten", () => fibu.ImportSK(per)))
                        types.Add(DtvConnectRequestTypes.IMPORT_SK);
                    if (AutoKreditorenImport && Import(list, "Kreditoren", () => fibu.ImportPK(per, global::UAManagement.CAbgleich.KontoTyp.Kreditor)))
                        types.Add(DtvConnectRequestTypes.IMPORT_KREDI);
                    if (AutoDebitorenImport && Import(list, "Debitoren", () => fibu.ImportPK(per, global::UAManagement.CAbgleich.KontoTyp.Debitor)))
                        types.Add(DtvConnectRequestTypes.IMPORT_DEBI);
                    if (AutoKostenstellenImport && fibu.CanExportKostenstellen && Import(list, "Kostenstellen", () => fibu.ImportKostenstellen()))
                        types.Add(DtvConnectRequestTypes.IMPORT_KST);

                    if (con != null && types.Count > 0)
                    {
                        string sDetails = DatevConnectLoggingHelper.BuildErrorMsgByErrEntriesForMulti(types.ToArray(), (int)_SystemContext.Data.Fibu,
                            _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, con);
                        if (!string.IsNullOrWhiteSpace(sDetails))
                            list.Add(new ErrorInfo { MESSAGE = "Beim automatischen Kontenimport sind Fehler aufgetreten.\nEinige Konten konnten nicht importiert werden.", DETAILS = sDetails });
                    }
                }
            }
            errors = list.ToArray();
            return list.Count == 0;
        }

        /// <summary>Runs one import; a false result or an exception becomes an error. True when the import ran.</summary>
        private static bool Import(List<ErrorInfo> list, string sWhat, Func<bool> import)
        {
            try
            {
                if (!import())
                    list.Add(new ErrorInfo { MESSAGE = "Der Import der " + sWhat + " ist fehlgeschlagen." });
                return true;
            }
            catch (Exception ex)
            {
                list.Add(new ErrorInfo { MESSAGE = "Beim Importieren der " + sWhat + " trat ein unerwarteter Fehler auf.", DETAILS = ex.ToString() });
                return false;
            }
        }
    }
}
