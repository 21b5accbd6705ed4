/*
 * Static helpers that connect running workflow activities with the document database through ODBC.
 * Workflow variables are reached by walking the activity's data context property descriptors and
 * matching their names, and the variable named SystemVar (a CWFData) supplies the document GUID,
 * instance ID, sender and field definitions that most other methods rely on. Values flow both
 * ways: UpdateIndex copies workflow variables into a document's index, while the Set…2Workflow
 * methods copy booking values from the index back into workflow variables. The remaining methods
 * record workflow steps, invitations and SYS_DMS_HISTORY rows, and build user, group and status
 * lists. Most take a caller-owned OdbcConnection, but the list and SMTP helpers open their own
 * from CBaseSystemContext.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Linq;
using System.Xaml;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Helpers;
using UAManagement.Logging;
using UAManagement.Server;
using UAManagement.Context;
using common_cs;
using Dralalio;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement.Fibu;
using Types;
using System.Collections.ObjectModel;

namespace Types {
    public partial class CWFDataHelper {

        #region Static Methods

        /// <summary>
        /// Returns the value of the data context property named exactly "SystemVar", or null when
        /// no such property exists. InviteUser and the Set…2Workflow methods dereference the result
        /// directly, so they require that variable to be declared in the workflow.
        /// </summary>
        public static CWFData GetSystemVar(NativeActivityContext wfContext) {
            CWFData systemVar = null;
            foreach (System.ComponentModel.PropertyDescriptor descriptor in wfContext.DataContext.GetProperties()) {
                if (descriptor.Name.Equals("SystemVar")) {
                    systemVar = (CWFData)descriptor.GetValue(wfContext.DataContext);
                    break;
                }
            }
            return systemVar;
        }

        /// <summary>
        /// Same lookup as the NativeActivityContext overload, for code activities; both must keep
        /// using the same property name "SystemVar".
        /// </summary>
        public static CWFData GetSystemVar(CodeActivityContext wfContext) {
            CWFData systemVar = null;
            foreach (System.ComponentModel.PropertyDescriptor descriptor in wfContext.DataContext.GetProperties()) {
                if (descriptor.Name.Equals("SystemVar")) {
                    systemVar = (CWFData)descriptor.GetValue(wfContext.DataContext);
                    break;
                }
            }
            return systemVar;
        }

        /// <summary>
        /// Records the current value of one workflow variable (sFeldName) as a WFSTEPS row. It acts
        /// only when a data context property of that name exists and systemVar.DataFields has a
        /// matching key. Hidden fields are skipped with a console message, except "SplitErfassung",
        /// which is written even though it is hidden. The caller's connection is opened if closed
        /// and is not closed here.
        /// </summary>
        public static void SetWorkflowStep(NativeActivityContext wfContext, CWFData systemVar, string sKuerzel, string sFeldName, int nStep, string sStackId, ExecutionType executionType, OdbcConnection con, string sMaskName = "") {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            // One command object is reused for the delete and the insert, which is why its
            // parameters are cleared between them.
            OdbcCommand cmd = new OdbcCommand("", con);

            foreach (System.ComponentModel.PropertyDescriptor descriptor in wfContext.DataContext.GetProperties()) {
                if (descriptor.Name.Equals(sFeldName) && systemVar.DataFields.ContainsKey(descriptor.Name)) {
                    // Worked cases: a visible field, or "SplitErfassung" whether hidden or not, is
                    // written; any other hidden field falls through to the console message and
                    // break below.
                    if (systemVar.DataFields[descriptor.Name].FieldTypesEnum != CWFDataField.FieldTypes.Versteckt || descriptor.Name.Equals("SplitErfassung")) {
                        // KontrolleFeld entries skip the delete, so several rows can pile up for
                        // the same workflow, document, field and user; all other field kinds keep
                        // at most one row each.
                        if (systemVar.DataFields[descriptor.Name].FieldArt != UAManagement.Helpers.enumMaskenElemente.KontrolleFeld) {
                            // Wenn Step vorhanden ist, wird der alte gelöscht
                            cmd.CommandText = "delete FROM WFSTEPS WHERE WF_ID = ? AND DOC_ID = ? AND DF_ID=? AND KUERZEL=?";
                            // ODBC "?" markers are bound by position and the empty parameter names
                            // are ignored, so the AddWithValue order must match the placeholders.
                            cmd.Parameters.AddWithValue("", wfContext.WorkflowInstanceId.ToString());
                            cmd.Parameters.AddWithValue("", systemVar.DocumentGuid);
                            cmd.Parameters.AddWithValue("", systemVar.DataFields[descriptor.Name].Guid);
                            cmd.Parameters.AddWithValue("", sKuerzel);
                            cmd.ExecuteNonQuery();
                        }

                        // Clears the four delete parameters; without this the insert would receive
                        // fourteen values for ten placeholders. On the KontrolleFeld path the
                        // collection is already empty.
                        cmd.Parameters.Clear();
                        cmd.CommandText = "INSERT INTO WFSteps (WF_ID, KUERZEL, ASK, DOC_ID, DF_ID, DF_VALUE, TIME_STAMP, TEMPLATE_ID, STACKID, EXECUTIONTYP) VALUES (?,?,?,?,?,?,?,?,?,?)";
                        cmd.Parameters.AddWithValue("", wfContext.WorkflowInstanceId.ToString());
                        cmd.Parameters.AddWithValue("", sKuerzel);
                        cmd.Parameters.AddWithValue("", nStep);
                        cmd.Parameters.AddWithValue("", systemVar.DocumentGuid);
                        cmd.Parameters.AddWithValue("", systemVar.DataFields[descriptor.Name].Guid);

                        // The DF_VALUE column depends on the property type: ordinary variables
                        // store their ToString() text, CustomSplitField stores the document GUID,
                        // MaskSelectorField stores sMaskName, and SplitField stores an empty
                        // string.
                        if (descriptor.PropertyType != typeof(SplitField) && descriptor.PropertyType != typeof(CustomSplitField) && descriptor.PropertyType != typeof(MaskSelectorField)) {
                            Console.WriteLine("DataValue : {0}", descriptor.GetValue(wfContext.DataContext).ToString());
                            cmd.Parameters.AddWithValue("", descriptor.GetValue(wfContext.DataContext).ToString());
                        } else if (descriptor.PropertyType == typeof(CustomSplitField)) {
                            cmd.Parameters.AddWithValue("", systemVar.DocumentGuid);
                        } else if (descriptor.PropertyType == typeof(MaskSelectorField)) {
                            cmd.Parameters.AddWithValue("", sMaskName);
                        } else {
                            cmd.Parameters.AddWithValue("", "");
                        }

                        // TIME_STAMP is the local clock of this process, not the database server's
                        // time.
                        cmd.Parameters.AddWithValue("", DateTime.Now);
                        cmd.Parameters.AddWithValue("", systemVar.DataFields[descriptor.Name].TemplateGuid);
                        cmd.Parameters.AddWithValue("", sStackId);
                        // The execution type is stored as its integer enum value.
                        cmd.Parameters.AddWithValue("", (int)executionType);

                        // A failed insert is logged and passed on to the caller. The delete above
                        // is not guarded and can still throw.
                        try {
                            cmd.ExecuteNonQuery();
                        } catch (Exception ex) {
                            LogPool.Get(ProductName.Dralalio, String.Empty).WriteLogEntry(LogEntryType.Error, string.Format("SetWorkflowStep\n\tFeld : {0}\n\tKuerzel : {1}\n", sFeldName, sKuerzel) + ex.ToString());
                            throw;
                        }

                        // Stops after the first matching property; the data context cannot hold
                        // two properties with the same name anyway.
                        break;
                    }
                    Console.WriteLine(string.Format("WFFeldName : {0} exists Enum.Versteckt", descriptor.Name));
                    break;
                }
            }
        }

        
        /// <summary>
        /// Removes the invitation row of one user code for a workflow instance. The result is set
        /// to true once the delete runs without throwing, including when no row matched, and any
        /// database exception propagates to the caller.
        /// </summary>
        public static BoolResult DeleteInvitedUserEntry(string sInstanceId, string sKuerzel, OdbcConnection con) {
            BoolResult retVal = new BoolResult(false, null);
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from WFINVITEDUSER where WF_INSTANCEID=? and KUERZEL=?";
            cmd.Parameters.AddWithValue("", sInstanceId);
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.ExecuteNonQuery();
            retVal.Result = true;
            return retVal;
        }


        /// <summary>
        /// Removes every invitation row of the workflow instance, whatever the user code. Like the
        /// two-argument overload, it reports true unless an exception propagates.
        /// </summary>
        public static BoolResult DeleteInvitedUserEntry(string sInstanceId, OdbcConnection con) {
            BoolResult retVal = new BoolResult(false, null);
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from WFINVITEDUSER where WF_INSTANCEID=?";
            cmd.Parameters.AddWithValue("", sInstanceId);
            cmd.ExecuteNonQuery();
            retVal.Result = true;
            return retVal;
        }

        /// <summary>
        /// Adds a WFINVITEDUSER row for a user, group or external user. The user code is prefixed
        /// by container type, so group "Einkauf" is stored as "G:Einkauf", external user "x1" as
        /// "E:x1", and a plain user as given. GetRoleInfo recognizes the same "G:" prefix. It
        /// returns false, after logging, only when the insert fails. Opening the connection and
        /// reading SystemVar happen outside the try block, so failures there throw.
        /// </summary>
        public static bool InviteUser(NativeActivityContext wfContext, string sKuerzel, string sStackId, string sHeader, string sLabel1, string sLabel2, CONTAINERTYPE containerType, OdbcConnection con) {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "INSERT INTO WFINVITEDUSER (WF_INSTANCEID, KUERZEL, WF_ID, TIME_STAMP, MODUL, VON, DOCID, HEADER, LABEL1,LABEL2) VALUES (?,?,?,?,?,?,?,?,?,?)";

            // The ten values must be added in column order because the ODBC placeholders are
            // positional; the switch below supplies the second value.
            cmd.Parameters.AddWithValue("", wfContext.WorkflowInstanceId.ToString());

            string sNewKuerzel = string.Empty;
            switch (containerType) {
                case CONTAINERTYPE.USER:
                cmd.Parameters.AddWithValue("", sKuerzel);
                break;
                case CONTAINERTYPE.GROUP:
                sNewKuerzel = "G:" + sKuerzel;
                cmd.Parameters.AddWithValue("", sNewKuerzel);
                break;
                case CONTAINERTYPE.EXTERNUSER:
                sNewKuerzel = "E:" + sKuerzel;
                cmd.Parameters.AddWithValue("", sNewKuerzel);
                break;
            }
            // WF_ID is taken from SystemVar.InstanceID, while WF_INSTANCEID above is the runtime
            // workflow instance ID; the two columns hold different identifiers.
            CWFData systemVar = GetSystemVar(wfContext);

            cmd.Parameters.AddWithValue("", systemVar.InstanceID); //WF_ID
            cmd.Parameters.AddWithValue("", DateTime.Now);         //TIME_STAMP
            cmd.Parameters.AddWithValue("", 16);                   //MODUL
            cmd.Parameters.AddWithValue("", systemVar.Absender);   //VON
            cmd.Parameters.AddWithValue("", systemVar.DocumentGuid);   //DOC_ID
            cmd.Parameters.AddWithValue("", sHeader);                  //HEADER
            // Null labels are stored as empty strings, so readers of LABEL1 and LABEL2 never see
            // DB nulls from this method.
            cmd.Parameters.AddWithValue("", (string.IsNullOrEmpty(sLabel1) ? "" : sLabel1));       //LABEL1
            cmd.Parameters.AddWithValue("", (string.IsNullOrEmpty(sLabel2) ? "" : sLabel2));       //LABEL2
            try {
                cmd.ExecuteNonQuery();
            } catch (Exception ex) {
                // The log names the unprefixed user code and the header.
                string sMsg = string.Format("InviteUser\n\tId : {0}\n\tTyp : {1}\n", sKuerzel, sHeader);
                LogPool.Get(ProductName.Dralalio, String.Empty).WriteLogEntry(LogEntryType.Error, sMsg + ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks that the SQL Server persistence store can be reached by opening and immediately
        /// closing a SqlConnection. The check has two stages, reading the connection string and
        /// opening it, and each logs its own message and returns false on failure. It returns true
        /// only when both succeed.
        /// </summary>
        public static bool CheckInstanceStoreConnectivity() {
            bool bResult = false;
            WorkflowConfigManager wfCfgMgr = new WorkflowConfigManager();
            string sPersistenceConnectionString = "";
            try {
                // A failure while building the connection string is reported separately from a
                // failure to connect, so the log shows which stage failed.
                sPersistenceConnectionString = wfCfgMgr.GetPersistenceConnectionString();
            }
            catch(Exception e) {
                LogPool.Get(ProductName.Dralalio, String.Empty).WriteLogEntry(LogEntryType.Error, String.Format("Fehler beim ermitteln des Persistenz Verbindungszeichenfolge. \n\nDetails : {0}", e.Message));
                return false;
            }

            try {
                SqlConnection con = new SqlConnection(sPersistenceConnectionString);
                con.Open();
                con.Close();
                bResult = true;
            }
            catch (Exception e) {
                // The message tells the operator to check the "Persistence HostInstance" section
                // of the service config file in the common application data folder.
                LogPool.Get(ProductName.Dralalio, String.Empty).WriteLogEntry(LogEntryType.Error, String.Format("Fehler beim Zugriff auf den persistenten Speicher. \n\nDetails : {0}\n\nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".", e.Message, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + @"TORDALIO\" + @"ApproveService.config"));
                return false;
            }
                       
            return bResult;
        }

        /// <summary>
        /// Builds a SQL Server connection string from two ';'-separated settings. Example:
        /// PersistenceHost_Instance "A;B" and PersistenceUserPasswd "u;p" give "A;Data
        /// Source=B;user id=u;password=p;". Both settings need at least two parts, otherwise the
        /// array indexing throws IndexOutOfRangeException, and parts after the second are ignored.
        /// </summary>
        public static string GetPersistenceConnStr(DBWCFJobServerData serverConfig) {
            string[] sValues = serverConfig.PersistenceHost_Instance.Split(new char[] { ';' });
            string sBenutzer = string.Empty;
            string sPassword = string.Empty;

            string[] sUserPasswd = serverConfig.PersistenceUserPasswd.Split(new char[] { ';' }); 
            sBenutzer = sUserPasswd[0];
            sPassword = sUserPasswd[1];
            return string.Format("{0};Data Source={1};user id={2};password={3};", sValues[0], sValues[1], sBenutzer, sPassword);
        }

        

        /// <summary>
        /// Copies workflow variable values into the document's index, reached through the cap
        /// collection. A data field takes part only when it has an ArcField, and it reads any data
        /// context property whose name equals either that ArcField or the field's own Name. If both
        /// names match different properties, the property enumerated last wins. The document is
        /// addressed by systemVar.DocumentGuid under a fresh CSystemContext, not under the
        /// connection passed in.
        /// </summary>
        public static bool UpdateIndex(NativeActivityContext context, CWFData systemVar, OdbcConnection con) {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            bool bResult = true;
            CSystemContext wfContext = new CSystemContext(false);
            OdbcCommand cmd = new OdbcCommand("", con);

            UDDocIndex idx = new UDDocIndex(wfContext);
            idx.LoadFromDB(wfContext, systemVar.DocumentGuid);

            CapIndexCollection oTopDocIdx = idx.GetCapCollection();

            foreach (System.Collections.Generic.KeyValuePair<string, CWFDataField> dataField in systemVar.DataFields) {
                CWFDataField dataFieldEntry = dataField.Value;
                foreach (System.ComponentModel.PropertyDescriptor descriptor in context.DataContext.GetProperties()) {
                    if (!string.IsNullOrEmpty(dataFieldEntry.ArcField)) {
                        if (descriptor.Name.Equals(dataFieldEntry.ArcField) || descriptor.Name.Equals(dataFieldEntry.Name)) {
                            object objValue = descriptor.GetValue(context.DataContext);
                            // Dates are normalized by NormDate before being turned into text, so
                            // index fields never receive a raw DateTime.
                            if (objValue is DateTime) {
                                objValue = common_cs.CHelpers.NormDate((DateTime)objValue).ToString();
                            }
                            // The account field is matched case-insensitively; SplitGKonto breaks
                            // the text into the account number and the UKNR, and both are written
                            // as separate index fields. A blank value writes neither field, so the
                            // index keeps its previous values.
                            if (dataFieldEntry.ArcField.ToUpper().Equals("GEGENKONTO")) {
                                long lGKonto = -1;
                                int iUKNR = -1;
                                if (!String.IsNullOrWhiteSpace(objValue.ToString())) {
                                    common_cs.CHelpers.SplitGKonto(objValue.ToString(), out lGKonto, out iUKNR);
                                    oTopDocIdx.DocIndex.SetIndexField(dataFieldEntry.ArcField, lGKonto.ToString());
                                    oTopDocIdx.DocIndex.SetIndexField("UKNR", iUKNR.ToString());
                                }
                            } else {
                                oTopDocIdx.DocIndex.SetIndexField(dataFieldEntry.ArcField, objValue.ToString());
                            }
                        }
                    }
                }
            }

            // With automatic split enabled, a lone split row is folded into the main booking when
            // its gross amount matches Umsatz. Example: Umsatz 119.00 and one split row with
            // BRUTTO 119.00 means the row's amounts, text, account and cost fields move into the
            // main index and the split row is deleted. Two split rows, or a differing amount,
            // leave everything unchanged.
            if (wfContext.Data.WFAutoSplit) {
                double dblValue = 0.0;
                // An Umsatz that fails to parse under the current culture leaves dblValue at 0.0,
                // so only a split row of gross 0, 0.02 or -0.02 would match.
                double.TryParse(oTopDocIdx.DocIndex.GetIndexField("Umsatz").ToString(wfContext.Data.GetBaseSystemContext().CurrentCultureInfo), out dblValue);
                SplitInfo[] splitInfo = oTopDocIdx.FibuSplitIndex.GetRows();
                // The tolerance check uses exact double equality against Umsatz itself and Umsatz
                // plus or minus 0.02; any other difference, however small, does not match.
                if (splitInfo.Length == 1 && wfContext.Data.WFAutoSplit && (splitInfo[0].BRUTTO == dblValue || splitInfo[0].BRUTTO == (dblValue + 0.02) || splitInfo[0].BRUTTO == (dblValue - 0.02))) {
                    oTopDocIdx.FibuMainIndex.Data.BRUTTO = splitInfo[0].BRUTTO;
                    oTopDocIdx.FibuMainIndex.Data.BUTEXT = splitInfo[0].BUTEXT;
                    oTopDocIdx.FibuMainIndex.Data.GKONTO = splitInfo[0].GKONTO;
                    oTopDocIdx.FibuMainIndex.Data.KOST1 = splitInfo[0].KOST1.ToString();
                    oTopDocIdx.FibuMainIndex.Data.KOST2 = splitInfo[0].KOST2.ToString();
                    oTopDocIdx.FibuMainIndex.Data.KOSTMENGE = splitInfo[0].KOSTMENGE.ToString();
                    oTopDocIdx.FibuMainIndex.Data.BELEGFELD2 = splitInfo[0].BELEGFELD2.ToString();
                    oTopDocIdx.FibuMainIndex.Data.SL_BU = splitInfo[0].SL_BU.ToString();
                    // The main index is saved before split row 0 is deleted and the split index
                    // saved, so the copied data is stored before the row is removed; the system
                    // index is then refreshed from the main index.
                    oTopDocIdx.FibuMainIndex.Save();
                    oTopDocIdx.FibuSplitIndex.DeleteRow(0);
                    oTopDocIdx.FibuSplitIndex.Save();
                    oTopDocIdx.UpdateSysIndexFromSysBuMainIndex(true);
                }
            } else {
                // Without automatic split the direction is reversed and the main booking index is
                // refreshed from the system index.
                oTopDocIdx.UpdateSysBuMainIndexFromSysIndex(true, true);
            }

            string sWorkflowInstanceId = context.WorkflowInstanceId.ToString();

            return bResult;
        }

        /// <summary>
        /// Does the same field mapping as the NativeActivityContext overload, but writes straight
        /// into the UDDocIndex and saves it with SaveToDB, with no auto-split handling. It returns
        /// true whenever no exception occurs, so failures surface only as exceptions.
        /// </summary>
        public static bool UpdateIndex(WorkflowDataContext datacontext, string sWorkflowInstanceId, CWFData systemVar, OdbcConnection con) {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            bool bResult = true;
            CSystemContext wfContext = new CSystemContext(false);
            OdbcCommand cmd = new OdbcCommand("", con);

            UDDocIndex idx = new UDDocIndex(wfContext);
            idx.LoadFromDB(wfContext, systemVar.DocumentGuid);
            
            foreach (System.Collections.Generic.KeyValuePair<string, CWFDataField> dataField in systemVar.DataFields) {
                CWFDataField dataFieldEntry = dataField.Value;
                foreach (System.ComponentModel.PropertyDescriptor descriptor in datacontext.GetProperties()) {
                    if (!String.IsNullOrEmpty(dataFieldEntry.ArcField)) {
                        if (descriptor.Name.Equals(dataFieldEntry.ArcField) || descriptor.Name.Equals(dataFieldEntry.Name)) {
                            object objValue = descriptor.GetValue(datacontext);

                            if (objValue is DateTime) {
                                objValue = common_cs.CHelpers.NormDate((DateTime)objValue).ToString();
                            }
                            if (dataFieldEntry.ArcField.ToUpper().Equals("GEGENKONTO")) {
                                long lGKonto = -1;
                                int iUKNR = -1;
                                // A blank account value is skipped here too, leaving the stored
                                // account and UKNR unchanged.
                                if (!String.IsNullOrWhiteSpace(objValue.ToString())) {
                                    common_cs.CHelpers.SplitGKonto(objValue.ToString(), out lGKonto, out iUKNR);
                                    idx.SetIndexField(dataFieldEntry.ArcField, lGKonto.ToString());
                                    idx.SetIndexField("UKNR", iUKNR.ToString());
                                }
                            } else {
                                idx.SetIndexField(dataFieldEntry.ArcField, objValue.ToString());
                            }
                        }
                    }
                }
            }
            // This save runs after every field has been applied, so a throw during the mapping
            // stores none of the changes.
            idx.SaveToDB(wfContext);

            return bResult;
        }

        /// <summary>
        /// Fills workflow variables from the document's main booking row, found through
        /// SystemVar.DocumentGuid. Each data context property is matched case-insensitively against
        /// the Name of a stored data field definition, and that field's ArcField chooses which
        /// booking column is copied. ArcField values not listed in the switch leave the variable
        /// untouched.
        /// </summary>
        public static void SetWFMainValues2Workflow(NativeActivityContext context, string sWFMAin_ID, OdbcConnection con) {

            CSystemContext wfContext = new CSystemContext(false);
            CWFDataFieldCollection dataFieldCol = new CWFDataFieldCollection(wfContext);
            dataFieldCol.LoadFromDB();

            CWFData systemVar = GetSystemVar(context);

            UDDocIndex idx = new UDDocIndex(wfContext);
            idx.LoadFromDB(systemVar.DocumentGuid);
            foreach (System.ComponentModel.PropertyDescriptor descriptor in context.DataContext.GetProperties()) {
                // Matching uses the definition's Name only, unlike UpdateIndex, which also accepts
                // the ArcField as the property name.
                CWFDataField DataField = dataFieldCol.DataFields.Where(d => d.Name.ToUpper().Equals(descriptor.Name.ToUpper())).FirstOrDefault();
                if (DataField != null) {
                    switch (DataField.ArcField) {
                        case "Umsatz":
                        // The gross amount goes through its string form into a float, so the
                        // variable must accept a float; a value that does not parse sets 0.
                        float fResult = 0;
                        float.TryParse(idx.Sys_bu_MainRow.BRUTTO.ToString(), out fResult);
                        descriptor.SetValue(context.DataContext, fResult);
                        break;
                        case "Datum":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.BELEGDATUM);
                        break;
                        case "Währung":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.WKZ);
                        break;
                        case "BU":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.SL_BU);
                        break;
                        case "Gegenkonto":
                        // Account columns and the discount are written as strings, while the other
                        // columns are passed on as they are, so each target variable must have a
                        // matching type or SetValue throws.
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.GKONTO.ToString());
                        break;
                        case "Belegfeld 1":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.BELEGFELD1);
                        break;
                        case "Belegfeld 2":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.BELEGFELD2);
                        break;
                        case "Konto":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.KONTO.ToString());
                        break;
                        case "Text":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.BUTEXT);
                        break;
                        case "U.St.Id":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.UST_ID);
                        break;
                        case "Kost 1":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.KOST1);
                        break;
                        case "Kost 2":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.KOST2);
                        break;
                        case "Kost Wert":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.KOSTMENGE);
                        break;
                        case "Skonto":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.SK_SKONTOABZUG.ToString());
                        break;
                        case "Fälligkeit":
                        descriptor.SetValue(context.DataContext, idx.Sys_bu_MainRow.FAELLIGKEIT);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same variable mapping as SetWFMainValues2Workflow, but it reads from a SysBuMainIndex
        /// the caller supplies instead of loading the document index. The two switches list the
        /// same ArcField names and conversions and should be changed together.
        /// </summary>
        public static void SetMainIndexValues2Workflow(NativeActivityContext context, SysBuMainIndex idx, OdbcConnection con) {

            CSystemContext wfContext = new CSystemContext(false);
            CWFDataFieldCollection dataFieldCol = new CWFDataFieldCollection(wfContext);
            dataFieldCol.LoadFromDB();

            CWFData systemVar = GetSystemVar(context);

            foreach (System.ComponentModel.PropertyDescriptor descriptor in context.DataContext.GetProperties()) {
                CWFDataField DataField = dataFieldCol.DataFields.Where(d => d.Name.ToUpper().Equals(descriptor.Name.ToUpper())).FirstOrDefault();
                if (DataField != null) {
                    switch (DataField.ArcField) {
                        case "Umsatz":
                        float fResult = 0;
                        float.TryParse(idx.Data.BRUTTO.ToString(), out fResult);
                        descriptor.SetValue(context.DataContext, fResult);
                        break;
                        case "Datum":
                        descriptor.SetValue(context.DataContext, idx.Data.BELEGDATUM);
                        break;
                        case "Währung":
                        descriptor.SetValue(context.DataContext, idx.Data.WKZ);
                        break;
                        case "BU":
                        descriptor.SetValue(context.DataContext, idx.Data.SL_BU);
                        break;
                        case "Gegenkonto":
                        descriptor.SetValue(context.DataContext, idx.Data.GKONTO.ToString());
                        break;
                        case "Belegfeld 1":
                        descriptor.SetValue(context.DataContext, idx.Data.BELEGFELD1);
                        break;
                        case "Belegfeld 2":
                        descriptor.SetValue(context.DataContext, idx.Data.BELEGFELD2);
                        break;
                        case "Konto":
                        descriptor.SetValue(context.DataContext, idx.Data.KONTO.ToString());
                        break;
                        case "Text":
                        descriptor.SetValue(context.DataContext, idx.Data.BUTEXT);
                        break;
                        case "U.St.Id":
                        descriptor.SetValue(context.DataContext, idx.Data.UST_ID);
                        break;
                        case "Kost 1":
                        descriptor.SetValue(context.DataContext, idx.Data.KOST1);
                        break;
                        case "Kost 2":
                        descriptor.SetValue(context.DataContext, idx.Data.KOST2);
                        break;
                        case "Kost Wert":
                        descriptor.SetValue(context.DataContext, idx.Data.KOSTMENGE);
                        break;
                        case "Skonto":
                        descriptor.SetValue(context.DataContext, idx.Data.SK_SKONTOABZUG.ToString());
                        break;
                        case "Fälligkeit":
                        descriptor.SetValue(context.DataContext, idx.Data.FAELLIGKEIT);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Listet Ablagestatus auf, einen pro Zeile
        /// </summary>
        /// <returns>Ablagestatus</returns>
        public static ObservableCollection<string> GetAblageStatusList() {

            // A database status other than OK yields an empty list without touching the database.
            CBaseSystemContext ctx = new CBaseSystemContext();
            Status status = ctx.DbStatus;
            ObservableCollection<string> oRetStatus = new ObservableCollection<string>();
            if (status != Status.OK)
                return oRetStatus;

            // Opens its own connection from the UD connection string, so it does not depend on a
            // caller's connection state.
            OdbcConnection con = new OdbcConnection(ctx.ConContext.ConnStrUD);
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "SELECT NAME FROM WFABLAGESTATUS";
            OdbcDataReader dr = null;
            try {
                con.Open();
                dr = cmd.ExecuteReader();

                while (dr.Read()) {
                    oRetStatus.Add(dr["NAME"].ToString());
                }
            } catch (Exception) {
            } finally {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
                if (con.State == ConnectionState.Open)
                    con.Close();
            }

            return oRetStatus;
        }

        /// <summary>
        /// Listet Benutzer auf eins pro Zeile
        /// </summary>
        /// <returns>Benutzerinformationen</returns>
        public static ObservableCollection<UserInfo> GetUserList() {
            // Returns an empty list when the database status is not OK; otherwise it always ends
            // with the extra "Workflow Absender" entry, even when reading users fails.
            CBaseSystemContext ctx = new CBaseSystemContext();
            Status status = ctx.DbStatus;
            ObservableCollection<UserInfo> oRetUser = new ObservableCollection<UserInfo>();
            if (status != Status.OK)
                return oRetUser;
            
            OdbcConnection con = new OdbcConnection(ctx.ConContext.ConnStrUD);
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "SELECT * FROM BENUTZER";
            OdbcDataReader dr = null;
            try {
                con.Open();
                dr = cmd.ExecuteReader();
                // User codes are collected first and the reader is closed before User.GetById
                // runs, so the per-user lookups use con without an open reader on it.
                List<string> oKuerzelList = new List<string>();
                while (dr.Read()) {
                    oKuerzelList.Add(dr["KUERZEL"].ToString());
                }
                if (dr != null && !dr.IsClosed)
                    dr.Close();
                foreach (string s in oKuerzelList) {
                    oRetUser.Add(User.GetById(s, con));
                }
            } catch (Exception) {
            } finally {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
                if (con.State == ConnectionState.Open)
                    con.Close();
            }
            // This pseudo user's KUERZEL is the literal text "SystemVar.Absender" rather than a
            // BENUTZER code.
            oRetUser.Add(new UserInfo() { KUERZEL = "SystemVar.Absender", NAME = "Workflow Absender" });
            return oRetUser;
        }

        /// <summary>
        /// Listet Gruppen auf, eine pro Zeile
        /// </summary>
        /// <returns>Gruppeninformationen</returns>
        public static ObservableCollection<GruppenInfo> GetGroupList() {
            // Returns an empty list when the database status is not OK. Errors while reading are
            // ignored, leaving the groups read so far.
            CBaseSystemContext ctx = new CBaseSystemContext();
            Status status = ctx.DbStatus;
            ObservableCollection<GruppenInfo> oRetGruppen = new ObservableCollection<GruppenInfo>();
            if (status != Status.OK)
                return oRetGruppen;

            OdbcConnection con = new OdbcConnection(ctx.ConContext.ConnStrUD);
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "SELECT NAME, BESCHR, RECHTE FROM GRUPPE";
            OdbcDataReader dr = null;
            try {
                con.Open();
                dr = cmd.ExecuteReader();

                while (dr.Read()) {
                    oRetGruppen.Add(new GruppenInfo() {
                        NAME = dr["NAME"].ToString(),
                        BESCHR = dr["BESCHR"].ToString(),
                        RECHTE = CGlobaleRechte.GetObjectFromString(dr["RECHTE"].ToString())
                    });
                }
            } catch (Exception) {
            } finally {
                if (dr != null && !dr.IsClosed)
                    dr.Close();
                if (con.State == ConnectionState.Open)
                    con.Close();
            }

            return oRetGruppen;
        }

        public static SMTPSettingsInfo GetSMTPSettingsInfo() {
            // Unlike the list helpers, this method neither checks DbStatus nor catches errors, so
            // a failure to open or read throws to the caller.
            CBaseSystemContext ctx = new CBaseSystemContext();
            Status status = ctx.DbStatus;
            OdbcConnection con = new OdbcConnection(ctx.ConContext.ConnStrUD);
            con.Open();
#pragma warning disable CS0612 // Typ oder Element ist veraltet
            SMTPSettingsInfo retVal = SMTPSettings.GetInfo(con);
#pragma warning restore CS0612 // Typ oder Element ist veraltet
            if (con.State == ConnectionState.Open)
                con.Close();
            return retVal;
        }

        /// <summary>
        /// Writes a history entry under the fixed user code "SU".
        /// </summary>
        public static void WriteDmsHistoryEntry(string sWFInstanceId, string sText, WFHistoryEntryType entryType, WorkflowProcessType processType, OdbcConnection con) {
            WriteDmsHistoryEntry(sWFInstanceId, sText, "SU", entryType, processType, con);
        }

        /// <summary>
        /// Builds display text for a comma-separated list of recipients. An entry starting with
        /// "G:" becomes "&lt;initiator&gt; als Mitglied von", a line break, two spaces and the
        /// group name, where the initiator is the user sKuerzel. Example: "G:Einkauf" gives the
        /// initiator's combined name, the line break and "  Einkauf". Other entries are looked up
        /// as users and add their combined name, and unknown or failed users add nothing.
        /// </summary>
        public static string GetRoleInfo(string sVendorId, string sKuerzel, OdbcConnection con) {
            UserInfo InitiatorInfo = User.GetById(sKuerzel, con);
            string sRet = String.Empty;
            if (sVendorId.Contains(",")) {
                String[] sSlectedVendorList = sVendorId.Split(new char[] { ',' });
                foreach (string sVendor in sSlectedVendorList) {
                    if (sVendor.StartsWith("G:")) {
                        // Entries in the list are appended with no separator between them.
                        sRet += string.Format("{0} als Mitglied von{1}  {2}", InitiatorInfo.CombinedUserString, Environment.NewLine, sVendor.Replace("G:", ""));
                    } else {
                        UserInfo userInfo = User.GetById(sVendor, con);
                        if (userInfo != null && userInfo.Error == null) {
                            sRet += userInfo.CombinedUserString;
                        }
                    }
                }
            } else {
                if (sVendorId.StartsWith("G:")) {
                    sRet = string.Format("{0} als Mitglied von{1}  {2}", InitiatorInfo.CombinedUserString, Environment.NewLine, sVendorId.Replace("G:", ""));
                } else if (!sVendorId.StartsWith("G:")) {
                    UserInfo userInfo = User.GetById(sVendorId, con);
                    if (userInfo != null && userInfo.Error == null) {
                        sRet += userInfo.CombinedUserString;
                    }
                }
            }
            return sRet;
        }

        /// <summary>
        /// Moves every history row of one workflow ID to another in a single update and opens con
        /// if needed. Errors are logged as warnings and reported as false, and the caller's
        /// connection stays open afterwards.
        /// </summary>
        public static bool TransferHistory(string sFromWorkflow, string sTOWorkflow, OdbcConnection con) {
            try {
                if(con.State != ConnectionState.Open) {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand("update SYS_DMS_HISTORY set WF_ID=? where WF_ID=?", con);
                cmd.Parameters.AddWithValue("", sTOWorkflow);
                cmd.Parameters.AddWithValue("", sFromWorkflow);
                cmd.ExecuteNonQuery();
            } catch (Exception e) {
                LogPool.Get(ProductName.UAClientService, String.Empty).WriteLogEntry(LogEntryType.Warning, String.Format("Historien Übernahme fehlgeschlagen : {0}",e.ToString()));
                return false;
            }
            return true;
        }


        /// <summary>
        /// Returns history entries filtered by process type and user, newest first, across all
        /// workflows. con must already be open. A TIME_STEMP that cannot be parsed becomes
        /// DateTime.MinValue, because TryParse overwrites the 1900 default. A null ENTRYTYPE counts
        /// as System (1) and a null WF_PROCESSTYPE as None (0), the columns' defaults.
        /// </summary>
        public static CWFHistoryEntry[] GetWorkflowHistoryEntry(string WFInstanceID, string sKuerzel, WorkflowProcessType processType, OdbcConnection con) {
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_DMS_HISTORY where WF_PROCESSTYPE=? and KUERZEL=? ORDER BY TIME_STEMP DESC";
            cmd.Parameters.AddWithValue("", (int)processType);
            cmd.Parameters.AddWithValue("", sKuerzel);
            List<CWFHistoryEntry> entries = new List<CWFHistoryEntry>();
            using (OdbcDataReader dr = cmd.ExecuteReader()) {
                while (dr.Read()) {
                    CWFHistoryEntry entry = new CWFHistoryEntry();
                    entry.GUID = (dr["GUID"] == DBNull.Value ? "" : dr["GUID"].ToString());
                    entry.KUERZEL = (dr["KUERZEL"] == DBNull.Value ? "" : dr["KUERZEL"].ToString());
                    entry.DOC_ID = (dr["DOC_ID"] == DBNull.Value ? "" : dr["DOC_ID"].ToString());
                    DateTime dtTime = new DateTime(1900, 1, 1);
                    // DateTime.TryParse uses the current culture, so dates stored as text are read
                    // according to the machine's regional settings.
                    DateTime.TryParse(dr["TIME_STEMP"].ToString(), out dtTime);
                    entry.TIME_STAMP = dtTime;
                    entry.TEXT = (dr["ANMERKUNG"] == DBNull.Value ? "" : dr["ANMERKUNG"].ToString());
                    // A non-null ENTRYTYPE or WF_PROCESSTYPE is unboxed as an int, so the driver
                    // must return these columns as 32-bit integers or the cast throws
                    // InvalidCastException.
                    entry.EntryType = (WFHistoryEntryType)(dr["ENTRYTYPE"] == DBNull.Value ? (int)WFHistoryEntryType.System : (int)dr["ENTRYTYPE"]);
                    entry.WF_ProcessType = (WorkflowProcessType)(dr["WF_PROCESSTYPE"] == DBNull.Value ? (int)WorkflowProcessType.None : (int)dr["WF_PROCESSTYPE"]);
                    entry.UserInfo = (dr["USERINFO"] == DBNull.Value ? "" : dr["USERINFO"].ToString());
                    entries.Add(entry);
                }
            }
            return entries.ToArray();
        }

        /// <summary>
        /// Adds a SYS_DMS_HISTORY row for a workflow instance in three lookups: the job row gives
        /// the folder, the folder gives the heft ID, and the user code gives the display text. If
        /// no heft is found, nothing is written and the caller is not told. con must already be
        /// open, and each reader is closed before the command object is reused.
        /// </summary>
        public static void WriteDmsHistoryEntry(string sWFInstanceId, string sText, string sUser, WFHistoryEntryType entryType, WorkflowProcessType processType, OdbcConnection con) {
            OdbcDataReader dr = null;
            OdbcCommand cmdInfo = new OdbcCommand("", con);
            cmdInfo.CommandText = "select USERID, FOLDERID, SOURCEMODUL from SYS_DMS_JOBS where ID=?";
            cmdInfo.Parameters.AddWithValue("", sWFInstanceId);
            dr = cmdInfo.ExecuteReader();
            string sFolderID = string.Empty;
            // No job row leaves the folder ID empty, so the heft lookup then searches for an empty
            // MAPPEN_ID.
            if (dr.Read()) {
                sFolderID = dr["FOLDERID"].ToString();
            }
            if (dr != null && !dr.IsClosed)
                dr.Close();
            string sHeftID = string.Empty;
            cmdInfo.Parameters.Clear();
            cmdInfo.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID = ?";
            cmdInfo.Parameters.AddWithValue("", sFolderID);
            dr = cmdInfo.ExecuteReader();
            if (dr.Read()) {
                sHeftID = dr["ID"].ToString();
            }
            if (dr != null && !dr.IsClosed)
                dr.Close();

            string sUserInfo = string.Empty;
            UserInfo userInfo = User.GetById(sUser, con);
            // Display text falls back in stages: a known user gives its combined name; otherwise
            // the workflow's first external deep link supplies the first external user field plus
            // " (Ext. Benutzer)", or "Unbekannter Benutzer" when that data is empty; with no deep
            // link at all, the raw user code is used.
            if (userInfo != null && userInfo.Error == null) {
                sUserInfo = userInfo.CombinedUserString;
            } else {
                string[] deepLinkIds = WorkflowExternUser.GetDeepLinkIDsFromWorkflowId(sWFInstanceId, con);
                if (deepLinkIds.Length > 0) {
                    string[] externUserData = WorkflowExternUser.GetExternUserDataFromDeepLinkID(deepLinkIds[0], con);
                    if (externUserData.Length > 0) {
                        sUserInfo = externUserData[0] + " (Ext. Benutzer)";
                    } else {
                        sUserInfo = "Unbekannter Benutzer";
                    }
                } else {
                    sUserInfo = sUser;
                }
            }
            if (!String.IsNullOrEmpty(sHeftID)) {
                // A fresh connection context is initialized only to learn the database type, so
                // the timestamp SQL function matches that type and the time comes from the
                // database server.
                CConnectionContext ctx = new CConnectionContext();
                ctx.Init(null, null);

                cmdInfo.Parameters.Clear();
                cmdInfo.CommandText = "INSERT SYS_DMS_HISTORY(GUID,WF_ID,DOC_ID,KUERZEL,TIME_STEMP,ANMERKUNG,ENTRYTYPE,USERINFO, WF_PROCESSTYPE) VALUES(?,?,?,?, " + CDbFunctions.GetDBTimeFunctionAsString(ctx.DbType) + ",?,?,?,?)";
                cmdInfo.Parameters.AddWithValue("", Guid.NewGuid().ToString());
                cmdInfo.Parameters.AddWithValue("", sWFInstanceId.ToString());
                // The DOC_ID column receives the heft ID, not a document GUID, and
                // GetWorkflowHistoryEntry reads it back unchanged.
                cmdInfo.Parameters.AddWithValue("", sHeftID);
                cmdInfo.Parameters.AddWithValue("", sUser);
                cmdInfo.Parameters.AddWithValue("", sText);
                cmdInfo.Parameters.AddWithValue("", (int)entryType);
                cmdInfo.Parameters.AddWithValue("", sUserInfo);
                cmdInfo.Parameters.AddWithValue("", (int)processType);
                // Insert errors are ignored, so a failed history write does not interrupt the
                // workflow step that called it.
                try {
                    cmdInfo.ExecuteNonQuery();
                } catch (Exception) {
                }

            }
            return;
        }

        /// <summary>
        /// Returns the remark of the newest history row for the instance, or an empty string when
        /// there is none. con must be open. Since every row shares the same WF_ID, the ordering
        /// reduces to newest timestamp first.
        /// </summary>
        public static string GetLastCommentFromWorkflow(String instanceId, OdbcConnection con) {
            string sRetVal = string.Empty;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "SELECT KUERZEL,ANMERKUNG FROM SYS_DMS_HISTORY where  WF_ID=? order by WF_ID, TIME_STEMP desc";
            cmd.Parameters.AddWithValue("", instanceId);

            using (OdbcDataReader dr = cmd.ExecuteReader()) {
                if (dr.Read()) {
                    sRetVal = dr["ANMERKUNG"].ToString();
                }
            }

            return sRetVal;
        }

        /// <summary>
        /// Returns the stored user display text of the newest history row for the instance,
        /// whatever its entry type, or an empty string when no row exists. con must already be
        /// open.
        /// </summary>
        public static string GetLastApproverFromWorkflow(string sWorkflowInstanceId, OdbcConnection con) {

            string sRetVal = string.Empty;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "SELECT KUERZEL,USERINFO FROM SYS_DMS_HISTORY where  WF_ID=? order by WF_ID, TIME_STEMP desc";
            cmd.Parameters.AddWithValue("", sWorkflowInstanceId);

            using (OdbcDataReader dr = cmd.ExecuteReader()) {
                if (dr.Read()) {
                    sRetVal = dr["USERINFO"].ToString();
                }
            }

            return sRetVal;
        }


        #endregion Static Methods

    }
}
