/*
 * Holds a user's workflow storage setting: a storage type plus container names for rejected,
 * approved, interrupted and error outcomes, and a second set for XR outcomes. The setting is kept
 * as one string in SYS_USER_PREF.WERT. LoadByUser reads it over ODBC, GetObjectFromString parses
 * it, and GetStringFromObject writes it. The string is the type name followed by "<#>"-separated
 * main names, then "<#XR#>" and the "<#>"-separated XR names. The main names run rejected,
 * approved, interrupted, error, while the XR names start with approved, so the two orders must not
 * be swapped.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

namespace UAManagement.Jobs
{
    public class WorkflowStorageOption
    {
        public WorkflowStorageOption()
        {
            // Standard with all container names empty; this is also what a missing or unparsable
            // stored setting turns into.
            _wst = WorkflowStorageTypes.Standard;
        }

        public WorkflowStorageOption(WorkflowStorageTypes type,
                        string sRejectedContainer,
                        string sApprovedContainer,
                        string sInteruptedContainer)
        {
            _wst = type;
            // Only Folder and Stack require all three names; for other types the names are stored
            // as given. The error container is not set here and stays empty.
            if (type == WorkflowStorageTypes.Folder || type == WorkflowStorageTypes.Stack)
            {
                if (string.IsNullOrWhiteSpace(sRejectedContainer) ||
                   string.IsNullOrWhiteSpace(sApprovedContainer) ||
                   string.IsNullOrWhiteSpace(sInteruptedContainer))
                {
                    throw new ArgumentException(
                                string.Format("WorkflowStorageTypes: {0} sind Containernamen die null " +
                                                "oder string.Empty sind nicht erlaubt!"
                                                , type));
                }
            }
            _sRejectedContainerName = sRejectedContainer;
            _sApprovedContainerName = sApprovedContainer;
            _sInteruptedContainerName = sInteruptedContainer;
        }

        #region Standard Workflow
        /// <summary>
        /// Only Standard, Folder and Stack get container names written by GetStringFromObject;
        /// every other member is written as plain "Standard".
        /// </summary>
        public enum WorkflowStorageTypes
        {
            Standard = 1,
            Folder = 2,
            Stack = 4,
            // Added for callers that use these names.
            WorkflowStorageTypeSingle = 5,
            WorkflowStorageTypeMulti = 6,
            WorkflowStorageTypeMultiEx = 7,
            Mixed = 8,
            Mandant = 9,
            Option = 10,
            EREchnungsStack = 11,
            StackWithFolders = 12,
            SeparateStacks = 13,
            NormalFolder = 14,
            CoverFolder = 15,
            StandardContainer = 16
        }

        private string _sApprovedContainerName = string.Empty;
        private string _sRejectedContainerName = string.Empty;
        private string _sInteruptedContainerName = string.Empty;
        /// <summary>
        /// Filled only by GetObjectFromString or the setter; neither constructor sets it.
        /// </summary>
        private string _sErrorContainerName = string.Empty;

        /// <summary>
        /// Blank XR names are set to "E-Rechnung" by GetStringFromObject before it writes them.
        /// </summary>
        private string _sXRApprovedContainerName = string.Empty;
        private string _sXRRejectedContainerName = string.Empty;
        private string _sXRInteruptedContainerName = string.Empty;
        private string _sXRErrorContainerName = string.Empty;


        private WorkflowStorageTypes _wst = WorkflowStorageTypes.Standard;

        public WorkflowStorageTypes WorkflowStorageType
        {
            get { return _wst; }
            set { _wst = value; }
        }

        public string ApprovedContainerName
        {
            get { return _sApprovedContainerName; }
            set { _sApprovedContainerName = value; }
        }

        public string RejectedContainerName
        {
            get { return _sRejectedContainerName; }
            set { _sRejectedContainerName = value; }
        }

        public string InteruptedContainerName
        {
            get { return _sInteruptedContainerName; }
            set { _sInteruptedContainerName = value; }
        }

        public string ErrorContainerName
        {
            get { return _sErrorContainerName; }
            set { _sErrorContainerName = value; }
        }

        public string XRApprovedContainerName
        {
            get { return _sXRApprovedContainerName; }
            set { _sXRApprovedContainerName = value; }
        }

        public string XRRejectedContainerName
        {
            get { return _sXRRejectedContainerName; }
            set { _sXRRejectedContainerName = value; }
        }

        public string XRInteruptedContainerName
        {
            get { return _sXRInteruptedContainerName; }
            set { _sXRInteruptedContainerName = value; }
        }

        public string XRErrorContainerName
        {
            get { return _sXRErrorContainerName; }
            set { _sXRErrorContainerName = value; }
        }


        #endregion

        #region standard Methoden
        public static WorkflowStorageOption LoadByUser(string sKuerzel, UniarchModulInternal modul, OdbcConnection odbcCon)
        {
            WorkflowStorageOption wfsoRet = new WorkflowStorageOption();
            // An open connection is reused and left open; a closed one is opened here and not
            // closed again.
            if (odbcCon.State != System.Data.ConnectionState.Open)
            {
                odbcCon.Open();
            }
            OdbcCommand odbcCmd = new OdbcCommand("SELECT WERT FROM SYS_USER_PREF WHERE KUERZEL=? AND SCHLUESSEL=?", odbcCon);
            // ODBC binds "?" placeholders by position, so the user code must be added before the
            // key.
            odbcCmd.Parameters.AddWithValue("", sKuerzel);
            string sKey = "";
            // Any other module leaves the key empty.
            if (modul == UniarchModulInternal.UD)
                sKey = "WORKFLOW_STORAGE_TYPE_UD";
            else if (modul == UniarchModulInternal.UC)
                sKey = "WORKFLOW_STORAGE_TYPE_UC";

            odbcCmd.Parameters.AddWithValue("", sKey);
             var obj = odbcCmd.ExecuteScalar();
            // No row gives null and keeps the Standard default. A NULL column comes back as
            // DBNull, whose text is empty and also parses to Standard.
            if (obj != null)
            {
                wfsoRet = WorkflowStorageOption.GetObjectFromString(obj.ToString());
            }
            return wfsoRet;
        }


        public static WorkflowStorageOption GetObjectFromString(string objectString)
        {
            WorkflowStorageOption wfsoRet = new WorkflowStorageOption();
            // Without "<#XR#>" only the first part exists and the XR names stay empty; with more
            // than one marker the XR part is ignored.
            string[] sStorage = objectString.Split(new string[] { "<#XR#>" }, StringSplitOptions.None);

            string[] v = sStorage[0].Split(new string[] { "<#>" }, StringSplitOptions.None);
            if (v.Length >= 1)
            {
                WorkflowStorageTypes wfsoST = WorkflowStorageTypes.Standard;

                // TryParse accepts member names, case-sensitive, and numbers; on failure it yields
                // 0, which is mapped to Standard. Example: "Folder" gives Folder, while "xyz"
                // gives Standard.
                Enum.TryParse(v[0], out wfsoST);
                if (wfsoST == 0)
                {
                    wfsoRet.WorkflowStorageType = WorkflowStorageTypes.Standard;
                }
                else
                    wfsoRet.WorkflowStorageType = wfsoST;
            }
            // Missing names borrow from earlier ones: with three fields, interrupted and error
            // reuse the rejected name; with four, error reuses the interrupted name. Two fields,
            // or more than five, set only the type.
            if (v.Length == 3)
            {
                wfsoRet.RejectedContainerName = v[1];
                wfsoRet.ApprovedContainerName = v[2];
                wfsoRet.InteruptedContainerName = v[1];
                wfsoRet.ErrorContainerName = v[1];
            }
            else if (v.Length == 4)
            {
                wfsoRet.RejectedContainerName = v[1];
                wfsoRet.ApprovedContainerName = v[2];
                wfsoRet.InteruptedContainerName = v[3];
                wfsoRet.ErrorContainerName = v[3];
            }
            else if (v.Length == 5)
            {
                wfsoRet.RejectedContainerName = v[1];
                wfsoRet.ApprovedContainerName = v[2];
                wfsoRet.InteruptedContainerName = v[3];
                wfsoRet.ErrorContainerName = v[4];
            }

            if (sStorage.Length == 2)
            {
                // Fields are read as approved, rejected, interrupted, error; missing trailing ones
                // default to "E-Rechnung", and more than four leave all XR names empty.
                string[] sXrs = sStorage[1].Split(new string[] { "<#>" }, StringSplitOptions.None);
                if (sXrs.Length == 0)
                {
                    wfsoRet.XRRejectedContainerName = "E-Rechnung";
                    wfsoRet.XRApprovedContainerName = "E-Rechnung";
                    wfsoRet.XRInteruptedContainerName = "E-Rechnung";
                    wfsoRet.XRErrorContainerName = "E-Rechnung";

                }
                else if ( sXrs.Length == 1)
                {
                    // An empty XR part still splits into one empty field, so the approved name
                    // becomes empty rather than "E-Rechnung".
                    wfsoRet.XRApprovedContainerName = sXrs[0];
                    wfsoRet.XRRejectedContainerName = "E-Rechnung";
                    wfsoRet.XRInteruptedContainerName = "E-Rechnung";
                    wfsoRet.XRErrorContainerName = "E-Rechnung";
                }
                else if(sXrs.Length == 2)
                {
                    wfsoRet.XRApprovedContainerName = sXrs[0];
                    wfsoRet.XRRejectedContainerName = sXrs[1];
                    wfsoRet.XRInteruptedContainerName = "E-Rechnung";
                    wfsoRet.XRErrorContainerName = "E-Rechnung";
                }
                else if (sXrs.Length == 3)
                {
                    wfsoRet.XRApprovedContainerName = sXrs[0];
                    wfsoRet.XRRejectedContainerName = sXrs[1];
                    wfsoRet.XRInteruptedContainerName = sXrs[2];
                    wfsoRet.XRErrorContainerName = "E-Rechnung";
                }
                else if (sXrs.Length == 4)
                {
                    wfsoRet.XRApprovedContainerName = sXrs[0];
                    wfsoRet.XRRejectedContainerName = sXrs[1];
                    wfsoRet.XRInteruptedContainerName = sXrs[2];
                    wfsoRet.XRErrorContainerName = sXrs[3];
                }
            }



            return wfsoRet;

        }

        /// <summary>
        /// Fills blank XR names with "E-Rechnung" on this object itself, so the call changes its
        /// state, and then builds the stored string.
        /// </summary>
        public string GetStringFromObject()
        {
            string sRet = "Standard";

            if (string.IsNullOrWhiteSpace( _sXRApprovedContainerName))
                _sXRApprovedContainerName = "E-Rechnung";
            if (string.IsNullOrWhiteSpace(_sXRErrorContainerName))
                _sXRErrorContainerName = "E-Rechnung";
            if (string.IsNullOrWhiteSpace(_sXRInteruptedContainerName))
                _sXRInteruptedContainerName = "E-Rechnung";
            if (string.IsNullOrWhiteSpace(_sXRRejectedContainerName))
                _sXRRejectedContainerName = "E-Rechnung";

            switch (WorkflowStorageType)
            {
                // Standard writes no main container names, so they read back empty. Example:
                // "Standard<#XR#>E-Rechnung<#>E-Rechnung<#>E-Rechnung<#>E-Rechnung".
                case WorkflowStorageTypes.Standard:
                    sRet = "Standard";
                    sRet = sRet + "<#XR#>" +
                            _sXRApprovedContainerName + "<#>" +
                            _sXRRejectedContainerName + "<#>" +
                            _sXRInteruptedContainerName + "<#>" +
                            _sXRErrorContainerName;
                    break;
                // Example: Folder with rejected "R", approved "A", interrupted "I" and error "E"
                // gives "Folder<#>R<#>A<#>I<#>E<#XR#>…". GetObjectFromString assigns its five main
                // fields back in the same order.
                case WorkflowStorageTypes.Folder:
                    sRet = WorkflowStorageType.ToString();
                    sRet += "<#>" + RejectedContainerName;
                    sRet += "<#>" + ApprovedContainerName;
                    sRet += "<#>" + InteruptedContainerName;
                    sRet += "<#>" + ErrorContainerName;
                    sRet = sRet + "<#XR#>" +
                            _sXRApprovedContainerName + "<#>" +
                            _sXRRejectedContainerName + "<#>" +
                            _sXRInteruptedContainerName + "<#>" +
                            _sXRErrorContainerName;
                    break;
                case WorkflowStorageTypes.Stack:
                    sRet = WorkflowStorageType.ToString();
                    sRet += "<#>" + RejectedContainerName;
                    sRet += "<#>" + ApprovedContainerName;
                    sRet += "<#>" + InteruptedContainerName;
                    sRet += "<#>" + ErrorContainerName;
                    sRet = sRet + "<#XR#>" +
                            _sXRApprovedContainerName + "<#>" +
                            _sXRRejectedContainerName + "<#>" +
                            _sXRInteruptedContainerName + "<#>" +
                            _sXRErrorContainerName;
                    break;
                // Other types return "Standard" with no XR part, so they read back as Standard
                // with empty XR names.
                default:
                    break;
            }

            return sRet;
        }
        #endregion
    }
}
