/*
 * Holds the data of one workflow instance in two shapes and writes a finished instance into the
 * archive tables over ODBC. CWFInstanceInfo keeps its extra info as a string dictionary, and
 * CWFInstanceInfoWeb copies every shared property from it while turning that dictionary into an
 * array of key/value pairs. Archivieren checks the required fields and opens the connection if it
 * is closed. It returns early when the instance is already archived, otherwise it reads the
 * folder's document row, inserts one SYS_WF_ARC row and that instance's history rows, and can
 * delete the document's running history. It reuses one command for every statement and reports
 * failures through a BoolResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using UAManagement;
using UAManagement.Helpers;

namespace Dralalio
{
    /// <summary>
    /// Copy of an instance whose Info1 is an array of key/value pairs; the constructor assigns each
    /// shared property from the given instance one by one.
    /// </summary>
    public class CWFInstanceInfoWeb : CWFInstanceInfoPlatformBase
    {
        public CWFInstanceInfoWeb(CWFInstanceInfo instanceInfoDotNet)
        {
            ABGEHOLT_AM = instanceInfoDotNet.ABGEHOLT_AM;
            Abholer = instanceInfoDotNet.Abholer;
            Betreff = instanceInfoDotNet.Betreff;
            Endablage = instanceInfoDotNet.Endablage;
            Ersteller = instanceInfoDotNet.Ersteller;
            Erstellt = instanceInfoDotNet.Erstellt;
            ExecutionState = instanceInfoDotNet.ExecutionState;
            FolderID = instanceInfoDotNet.FolderID;
            DocID = instanceInfoDotNet.DocID;
            FullText = instanceInfoDotNet.FullText;
            History = instanceInfoDotNet.History;
            InstanceID = instanceInfoDotNet.InstanceID;
            InvitedUsers = instanceInfoDotNet.InvitedUsers;
            ServerTyp = instanceInfoDotNet.ServerTyp;
            SourceModul = instanceInfoDotNet.SourceModul;
            WFInfo = instanceInfoDotNet.WFInfo;
            WF_BASE_ID = instanceInfoDotNet.WF_BASE_ID;
            WF_BEGIN_ARCHIVID = instanceInfoDotNet.WF_BEGIN_ARCHIVID;
            WF_END_ARCHIVID = instanceInfoDotNet.WF_END_ARCHIVID;
            IsPostBackWF = instanceInfoDotNet.IsPostBackWF;
            IsWorkflowPostedBack = instanceInfoDotNet.IsWorkflowPostedBack;

            // A null dictionary gives an empty array, never null; for example {"a":"1"} becomes
            // one pair with DicKey "a" and DicValue "1", in the dictionary's enumeration order.
            List<StringKeyValuePaarInfo> info1 = new List<StringKeyValuePaarInfo>();
            if (instanceInfoDotNet.Info1 != null)
            {
                foreach (var intem in instanceInfoDotNet.Info1)
                {
                    info1.Add(new StringKeyValuePaarInfo { DicKey = intem.Key, DicValue = intem.Value });
                }
            }

            Info1 = info1.ToArray();
        }

        public StringKeyValuePaarInfo[] Info1 { get; set; }
    }

    public class CWFInstanceInfo : CWFInstanceInfoPlatformBase
    {
        public Dictionary<string, string> Info1 { get; set; }

        public CWFInstanceInfo()
        {
            // Info1 starts as an empty dictionary, so callers can add entries without a null
            // check.
            Info1 = new Dictionary<string, string>();
        }

        /// <summary>
        /// sKuerzel is stored as ABHOLER. Result is true after a successful archive and also when
        /// an archive row for InstanceID already exists, and false with an error message on any
        /// exception.
        /// </summary>
        public BoolResult Archivieren(string sKuerzel, OdbcConnection con, bool bClearRunningHistory = true)
        {
            var oResult = new BoolResult();
            oResult.Result = true;
            OdbcDataReader odaReader = null;

            try
            {
                if (string.IsNullOrEmpty(InstanceID))
                {
                    throw new Exception("InstanceID ist nicht gesetzt.");
                }

                if (string.IsNullOrEmpty(FolderID))
                {
                    throw new Exception("FolderID ist nicht gesetzt.");
                }

                if (Endablage == null) throw new Exception("Endablage Objekt ist nicht gesetzt.");

                OdbcCommand odcSelectSWA = null;

                // The connection is opened only when it is closed, and this method does not close
                // it again.
                if (con.State == ConnectionState.Closed)
                {
                    try
                    {
                        con.Open();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Datenbankverbindung konnte nicht geöffnet werden.", ex);
                    }
                }

                string ID_DOC;
                string ARCHIVID;
                string WF_BEGIN_ARCHIVID;
                string WF_END_ARCHIVID;
                string ID_SYS_WF_ARC;

                // Prüfen ob der Workflow bereits archiviert wurde
                odcSelectSWA = new OdbcCommand("", con);
                // This lookup by instance ID makes repeated calls harmless, because a second call
                // finds the row and returns true without writing anything.
                odcSelectSWA.CommandText = "select ID from SYS_WF_ARC where WF_INSTANCEID=? ";
                odcSelectSWA.Parameters.AddWithValue("", InstanceID);
                odaReader = odcSelectSWA.ExecuteReader();
                if (odaReader.Read())
                {
                    // Wurde bereits Archiviert
                    if (odaReader != null && !odaReader.IsClosed) odaReader.Close();
                    return oResult;
                }

                if (odaReader != null && !odaReader.IsClosed) odaReader.Close();

                ID_DOC = string.Empty;
                ARCHIVID = string.Empty;
                WF_BEGIN_ARCHIVID = string.Empty;
                WF_END_ARCHIVID = string.Empty;

                odcSelectSWA.Parameters.Clear();
                // Only the first matching row is read; if there is none, ID_DOC stays empty and
                // the check below throws.
                odcSelectSWA.CommandText = "select ID, ARCHIVID, WF_BEGIN_ARCHIVID, WF_END_ARCHIVID from SYS_DMS_HEFT where MAPPEN_ID = ?";
                odcSelectSWA.Parameters.AddWithValue("", FolderID);
                odaReader = odcSelectSWA.ExecuteReader();
                if (odaReader.Read())
                {
                    ID_DOC = odaReader["ID"].ToString();
                    ARCHIVID = odaReader["ARCHIVID"].ToString();
                    WF_BEGIN_ARCHIVID = odaReader["WF_BEGIN_ARCHIVID"].ToString();
                    WF_END_ARCHIVID = odaReader["WF_END_ARCHIVID"].ToString();
                    // A database null reads as an empty string, so for example ID "X" with a null
                    // ARCHIVID archives "X" as DOC_ARCHIVID.
                    if (string.IsNullOrEmpty(ARCHIVID)) ARCHIVID = ID_DOC;
                }

                if (odaReader != null && !odaReader.IsClosed) odaReader.Close();

                if (string.IsNullOrEmpty(ID_DOC))
                {
                    throw new Exception("DokumentenID konnte nicht ermittelt werden.");
                }

                odcSelectSWA.Parameters.Clear();
                // ODBC binds "?" markers by position, not by name, so the 27 parameter additions
                // below must follow this column list exactly.
                odcSelectSWA.CommandText = "INSERT INTO SYS_WF_ARC (ID\r\n" +
",WF_INSTANCEID\r\n" +
",MANDNR\r\n" +
",KANZLEI\r\n" +
",BETRIEBNR\r\n" +
",DOC_ID\r\n" +
",DOC_ARCHIVID\r\n" +
",COMPANYID\r\n" +
",WFMODUL\r\n" +
",ZIELARO\r\n" +
",EXECUTIONSTATE\r\n" +
",INFO\r\n" +
",ABSENDER\r\n" +
",AN\r\n" +
",EMPFAENGERART\r\n" +
",ERSTELLT\r\n" +
",BETREFF\r\n" +
",SERVERTYP\r\n" +
",WFCOMPLETEDSTATUS\r\n" +
",WF_ID\r\n" +
",SOURCEMODUL,\r\n" +
"VOLLTEXT,\r\n" +
"WF_BEGIN_ARCHIVID,\r\n" +
"WF_END_ARCHIVID,\r\n" +
"ABHOLER,\r\n" +
"ABGEHOLT_AM,\r\n" +
"WF_BASE_ID) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                // A 32-digit hex GUID without hyphens, which is also written into each history row
                // as its link to this archive row.
                ID_SYS_WF_ARC = Guid.NewGuid().ToString("N");
                odcSelectSWA.Parameters.AddWithValue("", ID_SYS_WF_ARC);
                odcSelectSWA.Parameters.AddWithValue("", InstanceID);
                odcSelectSWA.Parameters.AddWithValue("", Endablage.MandNr);
                odcSelectSWA.Parameters.AddWithValue("", Endablage.Kanzlei);
                odcSelectSWA.Parameters.AddWithValue("", Endablage.BetriebNr);

                odcSelectSWA.Parameters.AddWithValue("", ID_DOC);
                odcSelectSWA.Parameters.AddWithValue("", ARCHIVID);
                // COMPANYID, ZIELARO and INFO are written as empty strings, and EXECUTIONSTATE is
                // always 128 whatever the instance's ExecutionState holds.
                odcSelectSWA.Parameters.AddWithValue("", "");
                odcSelectSWA.Parameters.AddWithValue("", Endablage.Typ);
                odcSelectSWA.Parameters.AddWithValue("", "");
                odcSelectSWA.Parameters.AddWithValue("", 128);
                odcSelectSWA.Parameters.AddWithValue("", "");
                odcSelectSWA.Parameters.AddWithValue("", Ersteller);
                odcSelectSWA.Parameters.AddWithValue("", Endablage.sEmpfaenger);
                odcSelectSWA.Parameters.AddWithValue("", Endablage.EmpfaengerArt);
                odcSelectSWA.Parameters.AddWithValue("", Erstellt);
                odcSelectSWA.Parameters.AddWithValue("", Betreff);
                odcSelectSWA.Parameters.AddWithValue("", (int)ServerTyp);
                odcSelectSWA.Parameters.AddWithValue("", Endablage.Status);
                odcSelectSWA.Parameters.AddWithValue("", WFInfo.WF_ID);
                odcSelectSWA.Parameters.AddWithValue("", SourceModul);

                // The full text goes in position 22 as an ODBC Text parameter of size 0; its name
                // is only used to look it up for setting direction and value.
                odcSelectSWA.Parameters.Add("VOLLTEXT", OdbcType.Text, 0, "VOLLTEXT");
                odcSelectSWA.Parameters["VOLLTEXT"].Direction = ParameterDirection.Input;
                odcSelectSWA.Parameters["VOLLTEXT"].Value = FullText;


                // These are the locals read from SYS_DMS_HEFT, which hide the instance's own
                // properties of the same names.
                odcSelectSWA.Parameters.AddWithValue("", WF_BEGIN_ARCHIVID);
                odcSelectSWA.Parameters.AddWithValue("", WF_END_ARCHIVID);
                odcSelectSWA.Parameters.AddWithValue("", sKuerzel);
                // ABGEHOLT_AM receives the local time of archiving; a null WF_BASE_ID is stored as
                // an empty string.
                odcSelectSWA.Parameters.AddWithValue("", DateTime.Now);
                odcSelectSWA.Parameters.AddWithValue("", WF_BASE_ID ?? "");

                // A statement that affects no row counts as a failure.
                if (odcSelectSWA.ExecuteNonQuery() == 0)
                {
                    throw new Exception("SYS_WF_ARC Eintrag konnte nicht hinzugefügt werden.");
                }

                // Historys dazu speichern
                foreach (var item in History)
                {
                    // Only entries whose WF_INSTANCE_ID equals InstanceID exactly are copied.
                    if (item.WF_INSTANCE_ID != InstanceID)
                    {
                        // Ignore history entries of other instances
                        continue;
                    }

                    odcSelectSWA.Parameters.Clear();

                    // Each copied entry gets its own GUID, and its entry type and process type are
                    // stored as integers. If one insert fails, the exception reaches the outer
                    // catch, and rows already inserted are not removed by this method.
                    odcSelectSWA.CommandText = "insert into SYS_WF_ARC_HISTORY(ID\r\n" +
",SYS_WF_ARC_ID\r\n" +
",KUERZEL\r\n" +
",ERSTELLT\r\n" +
",ANMERKUNG,ENTRYTYPE,USERINFO, WF_PROCESSTYPE) values (?,?,?,?,?,?,?,?)";
                    odcSelectSWA.Parameters.AddWithValue("", Guid.NewGuid().ToString("N"));
                    odcSelectSWA.Parameters.AddWithValue("", ID_SYS_WF_ARC);
                    odcSelectSWA.Parameters.AddWithValue("", item.KUERZEL);
                    odcSelectSWA.Parameters.AddWithValue("", item.TIME_STAMP);
                    odcSelectSWA.Parameters.AddWithValue("", item.TEXT);
                    odcSelectSWA.Parameters.AddWithValue("", (int)item.EntryType);
                    odcSelectSWA.Parameters.AddWithValue("", item.UserInfo);
                    odcSelectSWA.Parameters.AddWithValue("", (int)item.WF_ProcessType);
                    try
                    {
                        odcSelectSWA.ExecuteNonQuery();
                    }
                    catch (Exception) { throw; }
                    oResult.Result = true;
                }

                // A failing delete is ignored, so the result stays true even when the running
                // history remains.
                if (bClearRunningHistory)
                {
                    odcSelectSWA.Parameters.Clear();
                    odcSelectSWA.CommandText = "delete from SYS_DMS_HISTORY where DOC_ID=?";
                    odcSelectSWA.Parameters.AddWithValue("", ID_DOC);
                    try
                    {
                        odcSelectSWA.ExecuteNonQuery();
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception ex)
            {
                oResult.Result = false;
                // Only the exception's message is kept, so for example an open failure reports the
                // wrapper text and not the inner cause.
                oResult.Error = new CManageError(ex.Message);
            }
            finally
            {
                // Also runs after the early return, closing any reader left open by an exception.
                if (odaReader != null && !odaReader.IsClosed) odaReader.Close();
            }

            return oResult;
        }
    }
}
