using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Text;
using System.Xml.XPath;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using UAManagement;
using UAManagement.Archiv;
using UAManagement.Archiv.AROFieldFunction;
using UAManagement.Context;
using UAManagement.FENSAREX;
using UAManagement.Jobs;


namespace Dralalio.Context
{
    /// <summary>
    /// This class maintains all settings user`s depending settings.
    /// </summary>
    public class CUserContextData:IDisposable
    {
        /// <summary>
        /// Defines how documents behaves when user starts the workflow
        /// </summary>
        UserWorkflowRedirectTypes _workflowRedirectAction = UserWorkflowRedirectTypes.Standard;
        /// <summary>
        /// Indicates if the users workflow redirect is the standard
        /// </summary>
        public bool IsStandardWorkflowRedirect
        {
            get
            {
                // Read from the database on every access, not from the preloaded dictionary. An
                // empty value means Standard (3). A non-numeric value leaves iAction at 0, because
                // TryParse zeroes it on failure, and 0 is not Standard.
                string workflowRedirectAction = LoadUserSetting("WORKFLOW_REDIRECT_ACTION");
                int iAction = 3;
                if (!string.IsNullOrWhiteSpace(workflowRedirectAction))
                {
                    int.TryParse(workflowRedirectAction, out iAction);
                }
                _workflowRedirectAction = (UserWorkflowRedirectTypes)iAction;


                return this._workflowRedirectAction == UserWorkflowRedirectTypes.Standard;
            }
        }
        /// <summary>
        /// Indicates the users workflow redirect action
        /// </summary>
        public UserWorkflowRedirectTypes WorkflowRedirectAction
        {
            get
            {
                // Read from the database on every access. Empty means Standard (3), and a
                // non-numeric value gives 0.
                string workflowRedirectAction = LoadUserSetting("WORKFLOW_REDIRECT_ACTION");

                int iAction = 3;
                if (!string.IsNullOrWhiteSpace(workflowRedirectAction))
                {
                    int.TryParse(workflowRedirectAction, out iAction);
                }
                _workflowRedirectAction = (UserWorkflowRedirectTypes)iAction;

                // Standard stands for the system-wide value, so this getter returns Standard only
                // if the system setting itself is 3.
                if (this._workflowRedirectAction == UserWorkflowRedirectTypes.Standard)
                    _workflowRedirectAction = (UserWorkflowRedirectTypes)this._SystemContext.Data.WorkflowRedirect;
                return this._workflowRedirectAction;
            }
            set
            {
                // The raw choice is stored, including Standard, so the system value keeps applying
                // until the user picks something else.
                this._workflowRedirectAction = value;
                SaveUserSetting("WORKFLOW_REDIRECT_ACTION", ((int)this._workflowRedirectAction).ToString());
            }
        }

        /// <summary>
        /// Defines how new documents by scans are shown
        /// </summary>
        public enum UserDocPositionTypes
        {
            /// <summary>
            /// Persisted as these integers under DOC_POSITION; changing the numbers changes what
            /// stored settings mean.
            /// </summary>
            AlwaysOnTop = 0,
            Nothing = 1,
            Standard = 2
        }

        /// <summary>
        /// Defines how documents behaves when user starts the workflow
        /// </summary>
        public enum UserWorkflowRedirectTypes
        {
            /// <summary>
            /// Persisted as these integers under WORKFLOW_REDIRECT_ACTION; changing the numbers
            /// changes what stored settings mean.
            /// </summary>
            SendEmail = 1,
            Nothing = 2,
            Standard = 3
        }

        /// <summary>
        /// Defines how new documents by scans are shown
        /// </summary>
        UserDocPositionTypes _docPosition = UserDocPositionTypes.Standard;
        /// <summary>
        /// Indicates if the users document show position is the standard
        /// </summary>
        public bool IsStandardDocPosition
        {
            get
            {
                // The indexer throws if the key is missing. The constructor preloads DOC_POSITION
                // with "2".
                string sDocPosition = DicChar["DOC_POSITION"];
                int iAction = 2;
                if (!string.IsNullOrWhiteSpace(sDocPosition))
                {
                    int.TryParse(sDocPosition, out iAction);
                }
                _docPosition = (UserDocPositionTypes)iAction;


                return this._docPosition == UserDocPositionTypes.Standard;
            }
        }
        /// <summary>
        /// defines for workflow external edit behavour
        /// </summary>
        public enum EXT_EDIT_ACTION
        {
            [Description("Keine Aktion")]
            NO_ACTION = 0,
            [Description("Datei öffnen")]
            FILE_OPEN = 1,
            [Description("Ordner öffnen")]
            FOLDER_OPEN = 2
        }
        /// <summary>
        /// contains workflow storage options for uniDrive
        /// </summary>
        private WorkflowStorageOption _workflowStorageOptionTypUD = null;
        /// <summary>
        /// contains authomatic assigments for profiles, workflows 
        /// and destination for storage by source for uniDrive 
        /// </summary>
        /// <value>The workflow storage option typ UD.</value>
        public WorkflowStorageOption WorkflowStorageOptionTypUD
        {
            get
            {
                // Parsed once and cached. Later changes to the dictionary entry are not seen, only
                // assignments through the setter. The constructor preloads the key with "1" when
                // nothing is stored.
                if (_workflowStorageOptionTypUD == null)
                {
                    if (DicChar.ContainsKey("WORKFLOW_STORAGE_TYPE_UD"))
                        _workflowStorageOptionTypUD = WorkflowStorageOption.GetObjectFromString(DicChar["WORKFLOW_STORAGE_TYPE_UD"]);
                    else
                        _workflowStorageOptionTypUD = new WorkflowStorageOption();
                }
                return _workflowStorageOptionTypUD;
            }
            set
            {
                // Both checks run before anything is stored. An invalid option throws and leaves
                // both the cached value and the database unchanged.
                CheckWorkflowStorageOptionForDuplicates(value);
                CheckWorkflowStorageOptionForReservedNames(value);

                _workflowStorageOptionTypUD = value;
                SaveUserSetting("WORKFLOW_STORAGE_TYPE_UD", _workflowStorageOptionTypUD.GetStringFromObject());
            }
        }

        /// <summary>
        /// Applies only to the e-invoice stack type. Each stack container name is compared with the
        /// reserved name "E-Rechnung" ignoring case, so "e-rechnung" is rejected too. The four
        /// names must not be null, since ToUpper is called on them.
        /// </summary>
        private void CheckWorkflowStorageOptionForReservedNames(WorkflowStorageOption option)
        {
            List<string> errorList = new List<string>();
            if (option.WorkflowStorageType == WorkflowStorageOption.WorkflowStorageTypes.EREchnungsStack)
            {
                if (option.ApprovedContainerName.ToUpper() == "E-Rechnung".ToUpper())
                    errorList.Add("Genehmigt");
                if (option.RejectedContainerName.ToUpper() == "E-Rechnung".ToUpper())
                    errorList.Add("Abgelehnt");
                if (option.InteruptedContainerName.ToUpper() == "E-Rechnung".ToUpper())
                    errorList.Add("Abgebrochen");
                if (option.ErrorContainerName.ToUpper() == "E-Rechnung".ToUpper())
                    errorList.Add("Fehlerhaft");

                if (errorList.Count > 0)
                    throw new Exception("Stapel-Ablagen und E-Rechnung-Ablagen müssen eindeutig sein und können nicht mehrfach vergeben werden.\n" +
                        "Fehlerhafte Ablagen:\n\t" + String.Join("\n\t", errorList) + ". \n" +
                        "Da diese den reservierten Namen \"E-Rechnung\" enthalten.");
            }
        }

        /// <summary>
        /// Applies only to the e-invoice stack type. Each non-blank e-invoice container is compared
        /// with the four stack containers, exactly and case-sensitively, and blank e-invoice names
        /// are never checked. Clashes are collected so that one exception lists all of them.
        /// </summary>
        private void CheckWorkflowStorageOptionForDuplicates(WorkflowStorageOption option)
        {
            List<string> errorList = new List<string>();            
            if (option.WorkflowStorageType == WorkflowStorageOption.WorkflowStorageTypes.EREchnungsStack)
            {
                if (!string.IsNullOrWhiteSpace(option.XRApprovedContainerName))
                {
                    if (option.XRApprovedContainerName == option.ApprovedContainerName ||
                        option.XRApprovedContainerName == option.RejectedContainerName ||
                        option.XRApprovedContainerName == option.InteruptedContainerName ||
                        option.XRApprovedContainerName == option.ErrorContainerName)
                        errorList.Add("E-Rechnung Genehmigt ");
                }
                if (!string.IsNullOrWhiteSpace(option.XRErrorContainerName))
                {
                    if (option.XRErrorContainerName == option.ApprovedContainerName ||
                        option.XRErrorContainerName == option.RejectedContainerName ||
                        option.XRErrorContainerName == option.InteruptedContainerName ||
                        option.XRErrorContainerName == option.ErrorContainerName)
                        errorList.Add("E-Rechnung Fehlerhaft ");
                }
                if (!string.IsNullOrWhiteSpace(option.XRInteruptedContainerName))
                {
                    if (option.XRInteruptedContainerName == option.ApprovedContainerName ||
                        option.XRInteruptedContainerName == option.RejectedContainerName ||
                        option.XRInteruptedContainerName == option.InteruptedContainerName ||
                        option.XRInteruptedContainerName == option.ErrorContainerName)
                        errorList.Add("E-Rechnung Abgebrochen ");
                }
                if (!string.IsNullOrWhiteSpace(option.XRRejectedContainerName))
                {
                    if (option.XRRejectedContainerName == option.ApprovedContainerName ||
                        option.XRRejectedContainerName == option.RejectedContainerName ||
                        option.XRRejectedContainerName == option.InteruptedContainerName ||
                        option.XRRejectedContainerName == option.ErrorContainerName)
                        errorList.Add("E-Rechnung Abgelehnt ");
                }

                if (errorList.Count > 0)
                    throw new Exception("Stapel-Ablagen und E-Rechnung-Ablagen müssen eindeutig sein und können nicht mehrfach vergeben werden.\n" +
                        "Fehlerhafte Ablagen:\n\t" + String.Join("\n\t", errorList));
            }
        }

        /// <summary>
        /// contains workflow storage options for uniCapture
        /// </summary>
        private WorkflowStorageOption _workflowStorageOptionTypUC = null;
        /// <summary>
        /// contains authomatic assigments for profiles, workflows 
        /// and destination for storage by source for uniCapture
        /// </summary>
        /// <value>The workflow storage option typ UC.</value>
        public WorkflowStorageOption WorkflowStorageOptionTypUC
        {
            get
            {
                if (_workflowStorageOptionTypUC == null)
                {
                    if (DicChar.ContainsKey("WORKFLOW_STORAGE_TYPE_UC"))
                        _workflowStorageOptionTypUC = WorkflowStorageOption.GetObjectFromString(DicChar["WORKFLOW_STORAGE_TYPE_UC"]);
                    else
                        _workflowStorageOptionTypUC = new WorkflowStorageOption();
                }
                return _workflowStorageOptionTypUC;
            }
            set
            {
                // Stored without the duplicate and reserved-name checks that the UD setter
                // applies.
                _workflowStorageOptionTypUC = value;
                SaveUserSetting("WORKFLOW_STORAGE_TYPE_UC", _workflowStorageOptionTypUC.GetStringFromObject());
            }
        }
        /// <summary>
        /// view style from context menu for job/vorgang
        /// </summary>
        private VIEW_STYLE_JOBCTRL _ViewStyleJobCtrl_UC;
        /// <summary>
        /// defines the job/vorgang user control 
        /// view style in context menu
        /// </summary>
        /// <value>The view style job control UC.</value>
        public VIEW_STYLE_JOBCTRL ViewStyleJobCtrl_UC
        {
            get
            {
                // A value that Enum.TryParse cannot read resets the field to 0. When the key is
                // missing, the last assigned value is returned.
                if (DicChar.ContainsKey("VIEW_STYLE_JOBCTRL_UC"))
                    Enum.TryParse(DicChar["VIEW_STYLE_JOBCTRL_UC"], out _ViewStyleJobCtrl_UC);
                return _ViewStyleJobCtrl_UC;
            }
            set
            {
                _ViewStyleJobCtrl_UC = value;
                // The dictionary is updated as well, because the getter re-parses it on every
                // read.
                DicChar["VIEW_STYLE_JOBCTRL_UC"] = value.ToString();
                SaveUserSetting("VIEW_STYLE_JOBCTRL_UC", _ViewStyleJobCtrl_UC.ToString());
            }
        }
        private VIEW_STYLE_JOBCTRL _ViewStyleJobCtrl_UD;
        /// <summary>
        /// defines the job/vorgang user control 
        /// view style in context menu
        /// </summary>
        /// <value>The view style job control UD.</value>
        public VIEW_STYLE_JOBCTRL ViewStyleJobCtrl_UD
        {
            get
            {
                if (DicChar.ContainsKey("VIEW_STYLE_JOBCTRL_UD"))
                    Enum.TryParse(DicChar["VIEW_STYLE_JOBCTRL_UD"], out _ViewStyleJobCtrl_UD);
                return _ViewStyleJobCtrl_UD;
            }
            set
            {
                _ViewStyleJobCtrl_UD = value;
                DicChar["VIEW_STYLE_JOBCTRL_UD"] = value.ToString();
                SaveUserSetting("VIEW_STYLE_JOBCTRL_UD", _ViewStyleJobCtrl_UD.ToString());
            }
        }





        #region Einstellungen



        /// <summary>
        /// Defines how new documents by scans are shown
        /// </summary>
        public UserDocPositionTypes DocPosition
        {
            get
            {
                int i = 2;
                if (DicChar.ContainsKey("DOC_POSITION"))
                    int.TryParse(DicChar["DOC_POSITION"], out i);
                _docPosition = (UserDocPositionTypes)i;
                // Standard (2) resolves to the system value. A stored "2" returns the system's
                // DocPosition, while a stored "0" returns AlwaysOnTop.
                if (this._docPosition == UserDocPositionTypes.Standard)
                    _docPosition = (UserDocPositionTypes)this._SystemContext.Data.DocPosition;
                return _docPosition;
            }
            set
            {
                this._docPosition = value;
                DicChar["DOC_POSITION"] = ((int)value).ToString();
                SaveUserSetting("DOC_POSITION", ((int)this._docPosition).ToString());
            }
        }
        UAManagement.FENSAREX.UserInfo _usrInfo = null;
        /// <value>The usr info.</value>
        public UAManagement.FENSAREX.UserInfo UsrInfo
        {
            get
            {
                // Re-fetched over a separate connection whenever StrKuerzel has changed since the
                // last load. Lookup errors are swallowed and keep the previous value, so this can
                // return null.
                if (this._usrInfo == null || !this._usrInfo.KUERZEL.Equals(this.StrKuerzel))
                {
                    OdbcConnection con = new OdbcConnection(this.SystemContext.Data.DBContext.ConnStrUD);
                    try
                    {
                        con.Open();
                        this._usrInfo = User.GetById(this.StrKuerzel, con);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        if (con.State == ConnectionState.Open)
                            con.Close();
                    }

                }

                return this._usrInfo;
            }
        }


        CStellvertreterInfos _stellvertreterInfos;
        /// <value>The stellvertreter infos.</value>
		public CStellvertreterInfos StellvertreterInfos
        {
            get
            {
                // Re-fetched when never loaded or when the first entry belongs to another user. An
                // empty result is kept as it is, and errors keep the previous value.
                if (this._stellvertreterInfos == null || (
                    this._stellvertreterInfos.StellvertreterInfo.Length != 0 &&
                    !this._stellvertreterInfos.StellvertreterInfo[0].KUERZEL.Equals(this.StrKuerzel)))
                {
                    OdbcConnection con = null;
                    try
                    {
                        con = new OdbcConnection(this.SystemContext.Data.DBContext.ConnStrUD);
                        con.Open();
                        this._stellvertreterInfos = CStellvertreter.GetById(StrKuerzel, con);

                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        if (con != null && con.State != System.Data.ConnectionState.Closed)
                            con.Close();
                    }

                }

                return this._stellvertreterInfos;
            }
        }
        CStellvertreterInfo[] _activeStellvertreterInfos;
        /// <value>The active stellvertreter role.</value>
        public CStellvertreterInfo[] ActiveStellvertreterRole
        {
            get
            {
                // Taken once so that every row is tested against the same instant.
                DateTime timestamp = DateTime.Now;
                List<CStellvertreterInfo> result = new List<CStellvertreterInfo>();
                OdbcConnection con = null;
                try
                {
                    con = new OdbcConnection(this.SystemContext.Data.DBContext.ConnStrUD);
                    con.Open();
                    GruppenInfos groupsInfos = Gruppe.GetByIncludetUser(this.StrKuerzel, con);
                    // On a group lookup error the previously cached array is returned, which is
                    // null until one call has succeeded.
                    if (groupsInfos.Error != null)
                        return this._activeStellvertreterInfos;

                    List<GruppenInfo> groupsInfosFilteredByHide = new List<GruppenInfo>();
                    if (groupsInfos.Result != null &&
                        groupsInfos.Result.Length > 0)
                        groupsInfosFilteredByHide.AddRange(groupsInfos.Result);

                    OdbcCommand cmd = new OdbcCommand("", con);
                    string sCompleteGroups = "";
                    if (groupsInfosFilteredByHide.Count > 0)
                    {
                        // ODBC uses positional "?" markers, so one marker is emitted per group.
                        // The parameters below must be added in the same order: the user first,
                        // then each group. With three groups the condition is "NAME=?  OR (NAME=?
                        // OR NAME=?  OR NAME=? )", four markers for four values.
                        sCompleteGroups = " OR (NAME=?";
                        for (int i = 1; i < groupsInfosFilteredByHide.Count; i++)
                            sCompleteGroups += " OR NAME=? ";
                        sCompleteGroups += ")";
                    }

                    cmd.CommandText = String.Format("select * from SYS_BENUTZER_STELLVERTRETER where NAME=? {0}", sCompleteGroups);
                    // This binds the first NAME=? (the user's own entries) and must stay the first
                    // parameter.
                    cmd.Parameters.AddWithValue("",this.StrKuerzel);
                    foreach (GruppenInfo groupInfo in groupsInfosFilteredByHide)
                        cmd.Parameters.AddWithValue("", groupInfo.NAME);
                    OdbcDataReader dr = cmd.ExecuteReader();
                    List<CStellvertreterInfo> results = new List<CStellvertreterInfo>();
                    while (dr.Read())
                    {
                        // The direct casts throw on a NULL BEGINDATE, ENDDATE or TYP. The catch
                        // below then returns the previous result.
                        results.Add(new CStellvertreterInfo()
                        {
                            BeginDateTime = (DateTime)dr["BEGINDATE"],
                            Description = dr["DESCRIPTION"].ToString(),
                            EndDateTime = (DateTime)dr["ENDDATE"],
                            ID = dr["ID"].ToString(),
                            KUERZEL = dr["KUERZEL"].ToString(),
                            StellvertreterIdentifier = dr["NAME"].ToString(),
                            StellvertreterTyp = (StellvertreterTypes)dr["TYP"]
                        });
                    }
                    if (dr != null && !dr.IsClosed)
                        dr.Close();
                    foreach (var item in results)
                    {
                        // Start and end are both the current instant, so a row is kept when its
                        // period overlaps that single moment.
                        if (UAManagement.Helpers.CHelpFunctions.DatesOverlap(timestamp, timestamp, item.BeginDateTime.Value, item.EndDateTime.Value))
                            result.Add(item);
                    }


                }
                catch (Exception)
                {
                    // Any failure returns the last successful result unchanged, not an empty
                    // array. Callers cannot tell a failed refresh from one that found nothing new.
                    return this._activeStellvertreterInfos;
                }
                finally
                {
                    if (con != null && con.State != System.Data.ConnectionState.Closed)
                        con.Close();
                }

                // The cache is replaced only after the whole query has succeeded.
                this._activeStellvertreterInfos = result.ToArray();
                return this._activeStellvertreterInfos;
            }
        }




        #region Initial
        /// <summary>
        /// True wenn die initialisierung vollständig beendet wurde
        /// </summary>
        private bool InitializationCompleted()
        {
            return true;
        }
        #endregion


        /// <value>The application settings.</value>
        public ApplicationSettings AppSettings
        {
            get
            {
                InitializationCompleted();

                // Created once; it shares this object's dictionary.
                if (_appSettings == null)
                    _appSettings = new ApplicationSettings(this);

                return _appSettings;
            }
        }

        /// <value>The dic char.</value>
        Dictionary<string, string> DicChar
        {
            // All preference getters and setters share this one dictionary, including the nested
            // ApplicationSettings.
            get
            {
                return this._dicFibuCharProperties;
            }
        }
        #endregion
        
        CUserContextData.ApplicationSettings _appSettings;

        CSystemContext _SystemContext = null;
        /// <value>The system context.</value>
        public CSystemContext SystemContext
        {
            get { return _SystemContext; }
        }

        /// <summary>
        /// connection to the user database
        /// </summary>
        OdbcConnection _con;

        /// <summary>
        /// session of the user
        /// </summary>
        string _SessionUID;
        /// <value>The session UID.</value>
        public string SessionUID
        {
            get { return _SessionUID; }
            set { _SessionUID = value; }
        }


		/// <summary>
		/// defines current modul workflow rights for unides
		/// </summary>
        bool _bCanStartUnides = false;
        /// <value>The can start unides.</value>
		public bool CanStartUnides
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartUnides;
			}
		}


		/// <summary>
		/// defines current modul workflow rights for unicapture
		/// </summary>
        bool _bCanStartUnicaptute = false;
        /// <value>The can start unicapture.</value>
		public bool CanStartUnicapture
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartUnicaptute;
			}
		}
        
		
		/// <summary>
		/// defines current modul workflow rights for uniview
		/// </summary>
        bool _bCanStartUniView = false;
        /// <value>The can start uni view.</value>
		public bool CanStartUniView
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartUniView;
			}
		}

		
		/// <summary>
		/// defines current modul workflow rights for ArchivManager
		/// </summary>
        bool _bCanStartArchivManager = false;
        /// <value>The can start archiv manager.</value>
        public bool CanStartArchivManager
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartArchivManager;
			}
		}


		/// <summary>
		/// defines current modul workflow rights for BenutzerManager
		/// </summary>
        bool   _bCanStartBenutzerManager = false;
        /// <value>The can start benutzer manager.</value>
        public bool   CanStartBenutzerManager
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartBenutzerManager;
			}
		}


		/// <summary>
		/// defines user rights for export documents
		/// </summary>
        bool   _bCanExport = false;
        /// <value><c>true</c> if this instance can export; otherwise, <c>false</c>.</value>
        public bool   CanExport
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanExport;
			}
		}

		
		/// <summary>
		/// defines user rights for pring documents
		/// </summary>
        bool   _bCanPrint = false;
        /// <value><c>true</c> if this instance can print; otherwise, <c>false</c>.</value>
        public bool   CanPrint
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanPrint;
			}
		}
        
		
		/// <summary>
		/// defines user rights for edit workflow document
		/// </summary>
        bool   _bCanEdit = false;
        /// <value><c>true</c> if this instance can edit; otherwise, <c>false</c>.</value>
        public bool   CanEdit
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanEdit;
			}
		}

		
		/// <summary>
		/// defines user rights for dms export
		/// </summary>
        bool   _bCanDmsExport = false;
        /// <value><c>true</c> if this instance can DMS export; otherwise, <c>false</c>.</value>
        public bool   CanDMSExport
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanDmsExport;
			}
		}

		
		/// <summary>
		/// defines user rights for sending documents as email
		/// </summary>
        bool   _bCanSendAsEMail = false;
        /// <value><c>true</c> if this instance can send as E mail; otherwise, <c>false</c>.</value>
        public bool   CanSendAsEMail
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanSendAsEMail;
			}
		}

		
		/// <summary>
		/// defines user rights for web application unides
		/// </summary>
        bool   _bCanStartWebUnides = false;
        /// <value><c>true</c> if this instance can start web unides; otherwise, <c>false</c>.</value>
        public bool   CanStartWebUnides
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartWebUnides;
			}
		}
		

		/// <summary>
		/// defines user rights for web application unicapture
		/// </summary>
        bool   _bCanStartWebUnicature = false;
        /// <value><c>true</c> if this instance can start web unicature; otherwise, <c>false</c>.</value>
        public bool   CanStartWebUnicature
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartWebUnicature;
			}
		}
		
		
		/// <summary>
		/// defines user rights for web application uniview
		/// </summary>
        bool   _bCanStartWebUniView = false;
        /// <value><c>true</c> if this instance can start web uni view; otherwise, <c>false</c>.</value>
        public bool   CanStartWebUniView
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartWebUniView;
			}
		}
		

		/// <summary>
		/// defines user rights for web access to the administration application
		/// </summary>
        bool   _bCanStartWebVerwaltung = false;
        /// <value><c>true</c> if this instance can start web verwaltung; otherwise, <c>false</c>.</value>
        public bool   CanStartWebVerwaltung
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartWebVerwaltung;
			}
		}
		
		
		/// <summary>
		/// defines user rights for web access to the workflow pages
		/// </summary>
        bool   _bCanStartWebWorkflow = false;
        /// <value><c>true</c> if this instance can start web workflow; otherwise, <c>false</c>.</value>
        public bool   CanStartWebWorkflow
		{
			get
			{
				InitializationCompleted  ();
				return this._bCanStartWebWorkflow;
			}
		}

        /// <summary>
        /// defines user rights for change dms settings
        /// </summary>
        bool _bCanChangeDMSSetting = false;
        /// <value><c>true</c> if this instance can change DMS settings; otherwise, <c>false</c>.</value>
        public bool CanChangeDmsSettings
        {
            get
            {
                InitializationCompleted();
                return this._bCanChangeDMSSetting;
            }
        }


        /// <summary>
        /// contains last scan autosave number
        /// </summary>
        int _SCAN_CURRENTNR = 0;
        /// <value>The SC a n_ CURRENTNR.</value>
        public int SCAN_CURRENTNR
        {
            get
            {
                int ii = 0;
                int.TryParse(LoadUserSetting("SCAN_CURRENTNR"), out ii);
                return ii;
            }
            set
            {
                this._SCAN_CURRENTNR = value;
                SaveUserSetting("SCAN_CURRENTNR", this._SCAN_CURRENTNR.ToString());
            }
        }


        /// <summary>
        /// Keys are case-sensitive, so "UD_WORKFLOW_RefreshInterval" and
        /// "UD_Workflow_RefreshInterval" would be different entries.
        /// </summary>
        Dictionary<string, string> _dicFibuCharProperties = new Dictionary<string,string>();
        
        string _sRechte = string.Empty;
        int _nLEERDOK = 5000;
        string _sEXPAS_EXP_DIR_XML = string.Empty;

        string m_strBenutzerEmail = string.Empty;

        string m_strKuerzel = string.Empty;

        string m_strPasswd = string.Empty;

        string m_strUserName = string.Empty;

        string _sUserIni = "";

        string _sDTV_PWD = string.Empty;

        string _sUASTYLE = string.Empty;
        
        int _nPreviewZoom = 11;

        int _nUaviewSTD = 2;
        
        int _nHVExternSTD = 2;

        string _sDocFilter_UC = "-1;-1;-1;0;";
        
        const SearchNextDocModi _CONST_NEXTDOCMODI = SearchNextDocModi.NEXTVISIBLE;

        int _nDocAutoSave_UD = 0;
        int _nDocAutoSave_UC = 0;
        string _sTHMB_ViewFilter = "";
        string _sDir_FileAdd = null;

        /// <summary>
        /// erstellt ein Dictionary mit AROs auf die der benutzer zugriff hat.
        /// Key    =...ARO
        /// Value  =...Mandant
        /// </summary>
        Dictionary<string, string> _UserAccessibleAROs = null;


        /// <summary>
        /// erstellt ein Dictionary mit AROs und Namen auf die der benutzer zugriff hat.
        /// Key    =...ARO
        /// Value  =...Name
        /// </summary>
        Dictionary<string, string> _UserAccessibleReadAROs = null;


        /// <summary>
        /// erstellt ein Dictionary mit AROs und Namen auf die der benutzer zugriff hat.
        /// Key    =...ARO
        /// Value  =...Name
        /// </summary>
        Dictionary<string, string> _UserAccessibleCapAROs = null;

        /// <value>The user accessible AR os.</value>
        public System.Collections.Generic.Dictionary<string, string> UserAccessibleAROs
        {
            get
            {
                // Returns null when the helper reports failure. The next access tries again only
                // while the field is still null.
                if (_UserAccessibleAROs == null)
                {
                    if (!common_cs.CHelpers.InitUserFolderFullNamesDic(this._SystemContext.Data.DBContext.ConnStrUD,
                        this.StrKuerzel, out _UserAccessibleAROs))
                    {
                        return null;
                    }
                }
                return _UserAccessibleAROs;
            }
        }
        /// <value>The user accessible read AR os.</value>
        public System.Collections.Generic.Dictionary<string, string> UserAccessibleReadAROs
        {
            get
            {
                if (_UserAccessibleReadAROs == null)
                {
                    #region query für die Berechtigungen
                    // Keys compare ignoring case, so ARO values that differ only in case collapse
                    // into one entry.
                    _UserAccessibleReadAROs = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    OdbcConnection con = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
                    // Selects only folders where this user has read right 'J', outside the SYSTEM
                    // archive, ordered by ARO.
                    OdbcCommand cmd = new OdbcCommand("SELECT ORDNER.ARO , ARCHIVE.BESCHR AS AB, REGALE.BESCHR AS RB,ORDNER.BESCHR AS OB FROM  ARCHIVE, REGALE, ORDNER, V_BENUTZERRECHTE where (V_BENUTZERRECHTE.ARO = ORDNER.ARO AND KUERZEL = ? AND V_BENUTZERRECHTE.LESEN = 'J') AND  (ORDNER.ANAME = ARCHIVE.ANAME and ORDNER.RNAME = REGALE.RNAME and ORDNER.ANAME = REGALE.ANAME  AND ORDNER.ANAME <> 'SYSTEM')  order by ORDNER.ARO", con);
                    cmd.Parameters.AddWithValue("", this.StrKuerzel);
                    OdbcDataReader dr = null;
                    #endregion

                    try
                    {
                        con.Open();

                        dr = cmd.ExecuteReader();

                        #region Zeilen darstellen der Mandanten für die der User Berechtigt ist
                        // in einer Schleife jede Zeile darstellen
                        while (dr.Read())
                        {
                            // The value is "archive:shelf:folder" built from the three
                            // descriptions, e.g. "A1:R1:O1".
                            System.Text.StringBuilder _sb = new StringBuilder();
                            _sb.Append(dr["AB"].ToString());
                            _sb.Append(":");
                            _sb.Append(dr["RB"].ToString());
                            _sb.Append(":");
                            _sb.Append(dr["OB"].ToString());

                            string s1 = _sb.ToString();
                            string aro = dr["ARO"].ToString();

                            // Rows on a shelf named BASISREGAL, in any case, are left out.
                            if (!string.Equals(dr["RB"].ToString().ToUpper(), "BASISREGAL"))
                            {
                                // The first row for each ARO wins. Later rows for the same ARO are
                                // skipped, so Add never sees a duplicate.
                                if (!_UserAccessibleReadAROs.ContainsKey(aro))
                                    _UserAccessibleReadAROs.Add(aro, s1);
                            }
                        }
                        #endregion
                        
                    }
                    catch (Exception ex)
                    {
                        // Reset to null so the next access retries instead of returning a
                        // half-filled dictionary.
                        _UserAccessibleReadAROs = null;
                        throw ex;
                    }
                    finally
                    {
                        if (dr != null && !dr.IsClosed)
                        {
                            dr.Close();
                            dr = null;
                        }
                        if (con != null && con.State != ConnectionState.Closed)
                        {
                            con.Close();
                            con = null;
                        }


                    }


                }

                return _UserAccessibleReadAROs;
            }
        }

        /// <value>The user accessible cap ar os.</value>
        public System.Collections.Generic.Dictionary<string, string> UserAccessibleCapAROs
        {
            get
            {
                if (_UserAccessibleCapAROs == null)
                {
                    if (!common_cs.CHelpers.InitUserFolderFullNamesDic(this._SystemContext.Data.DBContext.ConnStrUD, this.StrKuerzel, out _UserAccessibleCapAROs, true, -1))
                    {
                        return null;
                    }
                }
                return _UserAccessibleCapAROs;
            }
        }
        /// <param name="nMandnr"></param>
        /// <param name="bOnlyCaptureOrdner"></param>
        public bool ReloadUserAccessibleCapAROs(int nMandnr = -1, bool bOnlyCaptureOrdner = true)
        {
            // The cache is cleared first, so UserAccessibleCapAROs loads again if this call fails.
            _UserAccessibleCapAROs = null;
            // Reads the field directly, so UsrInfo must have been loaded before or this throws
            // NullReferenceException. A positive MBF overrides the nMandnr given by the caller.
            if (this._usrInfo.MBF > 0)
                nMandnr = this._usrInfo.MBF;
            return common_cs.CHelpers.InitUserFolderFullNamesDic(this._SystemContext.Data.DBContext.ConnStrUD, this.StrKuerzel,
                    out _UserAccessibleCapAROs, bOnlyCaptureOrdner,  nMandnr);
        }


        /// <summary>
        /// Gets the VVF e_ hef t_ seprea t_ oeffnen.
        /// </summary>
        /// <value>The VVF e_ hef t_ seprea t_ oeffnen.</value>
        public bool UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN"))
                    sValue = DicChar["UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN"];

                // Only "1" counts as true. "0", "true", an empty value or a missing key all give
                // false.
                return sValue.Equals("1");

            }
            set
            {
                DicChar["UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN"] = value ? "1" : "0";
                this.SaveUserSetting("UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN", DicChar["UVFensterOptionen_HEFTUNG_SEPERAT_OEFFNEN"]);
            }
        }



        /// <summary>
        /// Gets the VIE w_ SHOWVERSIONS.
        /// </summary>
        /// <value>The VIE w_ SHOWVERSIONS.</value>
        public bool VIEW_SHOWVERSIONS
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("VIEW_SHOWVERSIONS"))
                    sValue = DicChar["VIEW_SHOWVERSIONS"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["VIEW_SHOWVERSIONS"] = value ? "1" : "0";
                this.SaveUserSetting("VIEW_SHOWVERSIONS", DicChar["VIEW_SHOWVERSIONS"]);
            }

        }


        /// <summary>
        /// Gets the UV druc k_ optionen_ bemerkungen.
        /// </summary>
        /// <value>The UV druc k_ optionen_ bemerkungen.</value>
        public bool UVDruckOptionenBemerkungen
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UVDruckOptionenBemerkungen"))
                    sValue = DicChar["UVDruckOptionenBemerkungen"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UVDruckOptionenBemerkungen", value);
                DicChar["UVDruckOptionenBemerkungen"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the UV druc k_ optionen_ indexdaten.
        /// </summary>
        /// <value>The UV druc k_ optionen_ indexdaten.</value>
        public bool UVDruckOptionenIndexdaten
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UVDruckOptionenIndexdaten"))
                    sValue = DicChar["UVDruckOptionenIndexdaten"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UVDruckOptionenIndexdaten", value);
                DicChar["UVDruckOptionenIndexdaten"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the UV druc k_ optionen_ DM s_ daten.
        /// </summary>
        /// <value>The UV druc k_ optionen_ DM s_ daten.</value>
        public bool UVDruckOptionenDMSDaten
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UVDruckOptionenDMSDaten"))
                    sValue = DicChar["UVDruckOptionenDMSDaten"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UVDruckOptionenDMSDaten", value);
                DicChar["UVDruckOptionenDMSDaten"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the UC druc k_ optionen_ bemerkungen.
        /// </summary>
        /// <value>The UC druc k_ optionen_ bemerkungen.</value>
        public bool UCDruckOptionenBemerkungen
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UCDruckOptionenBemerkungen"))
                    sValue = DicChar["UCDruckOptionenBemerkungen"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UCDruckOptionenBemerkungen", value);
                DicChar["UCDruckOptionenBemerkungen"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the UC druc k_ optionen_ indexdaten.
        /// </summary>
        /// <value>The UC druc k_ optionen_ indexdaten.</value>
        public bool UCDruckOptionenIndexdaten
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UCDruckOptionenIndexdaten"))
                    sValue = DicChar["UCDruckOptionenIndexdaten"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UCDruckOptionenIndexdaten", value);
                DicChar["UCDruckOptionenIndexdaten"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the UC druc k_ optionen_ DM s_ daten.
        /// </summary>
        /// <value>The UC druc k_ optionen_ DM s_ daten.</value>
        public bool UCDruckOptionenDMSDaten
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UCDruckOptionenDMSDaten"))
                    sValue = DicChar["UCDruckOptionenDMSDaten"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UCDruckOptionenDMSDaten", value);
                DicChar["UCDruckOptionenDMSDaten"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the UD druc k_ optionen_ bemerkungen.
        /// </summary>
        /// <value>The UD druc k_ optionen_ bemerkungen.</value>
        public bool UDDruckOptionenBemerkungen
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UDDruckOptionenBemerkungen"))
                    sValue = DicChar["UDDruckOptionenBemerkungen"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UDDruckOptionenBemerkungen", value);
                DicChar["UDDruckOptionenBemerkungen"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the UD druc k_ optionen_ indexdaten.
        /// </summary>
        /// <value>The UD druc k_ optionen_ indexdaten.</value>
        public bool UDDruckOptionenIndexdaten
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UDDruckOptionenIndexdaten"))
                    sValue = DicChar["UDDruckOptionenIndexdaten"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UDDruckOptionenIndexdaten", value);
                DicChar["UDDruckOptionenIndexdaten"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the UD druc k_ optionen_ DM s_ daten.
        /// </summary>
        /// <value>The UD druc k_ optionen_ DM s_ daten.</value>
        public bool UDDruckOptionenDMSDaten
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UDDruckOptionenDMSDaten"))
                    sValue = DicChar["UDDruckOptionenDMSDaten"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UDDruckOptionenDMSDaten", value);
                DicChar["UDDruckOptionenDMSDaten"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the VIE w_ sear c h_ speicher n_ umme r.
        /// </summary>
        /// <value>The VIE w_ sear c h_ speicher n_ umme r.</value>
        public bool VIEWER_SEARCH_LAST_REVISION
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("VIEWER_SEARCH_LAST_REVISION"))
                    sValue = DicChar["VIEWER_SEARCH_LAST_REVISION"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("VIEWER_SEARCH_LAST_REVISION", value);
                DicChar["VIEWER_SEARCH_LAST_REVISION"] = value ? "1" : "0";
            }
        }


        /// <summary>
        /// Gets the VIE w_ SYSFLD.
        /// </summary>
        /// <value>The VIE w_ SYSFLD.</value>
        public string VIEW_SYSFLD
        {
            get
            {
                // The indexer throws if VIEW_SYSFLD is missing. The constructor preloads it with
                // "E".
                return DicChar["VIEW_SYSFLD"];
            }
            set
            {
                DicChar["VIEW_SYSFLD"] = value;
                this.SaveUserSetting("VIEW_SYSFLD", DicChar["VIEW_SYSFLD"]);
            }
        }



        /// <summary>
        /// Gets the UVVersendungs optionen_ index daten.
        /// </summary>
        /// <value>The UVVersendungs optionen_ index daten.</value>
        public bool UVVersendungsOptionenIndexDaten
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UVVersendungsOptionenIndexDaten"))
                    sValue = DicChar["UVVersendungsOptionenIndexDaten"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UVVersendungsOptionenIndexDaten", value);
                DicChar["UVVersendungsOptionenIndexDaten"] = value ? "1" : "0";
            }
        }



        /// <summary>
        /// Gets the UA TR f_ VIE w_ TREFL s t_ height.
        /// </summary>
        /// <value>The UA TR f_ VIE w_ TREFL s t_ height.</value>
		public int UA_TRF_VIEW_TREFLSTHEIGHT
        {
			get
			{
                // Falls back to 1 only when the key is missing. The constructor preloads "0", and
                // a non-numeric value parses to 0.
                int iValue = 1;
                if (DicChar.ContainsKey("UA_TRF_VIEW_TREFLSTHEIGHT"))
                    int.TryParse(DicChar["UA_TRF_VIEW_TREFLSTHEIGHT"], out iValue);
                return iValue;
			}
			set
			{
                DicChar["UA_TRF_VIEW_TREFLSTHEIGHT"] = value.ToString();
                this.SaveUserSetting("UA_TRF_VIEW_TREFLSTHEIGHT", DicChar["UA_TRF_VIEW_TREFLSTHEIGHT"]);
            }
		}


        /// <summary>
        /// Gets or sets a value indicating whether [Rese t_ parameter_ beim_ Eingabehefte n] in UC.
        /// </summary>
        /// <value><c>true</c> if [UC_ R p_ eingabe]; otherwise, <c>false</c>.</value>
        public bool UC_RP_Eingabe
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_RP_Eingabe"))
                    sValue = DicChar["UC_RP_Eingabe"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UC_RP_Eingabe"] = value ? "1" : "0";
                this.SaveUserSetting("UC_RP_Eingabe", DicChar["UC_RP_Eingabe"]);
            }
        }


        /// <summary>
        /// Gets the UA TR f_ VIE w_ TREFL s t_ width.
        /// </summary>
        /// <value>The UA TR f_ VIE w_ TREFL s t_ width.</value>
        public int UA_TRF_VIEW_TREFLSTWIDTH
        {
            get
            {
                int iValue = 1;
                if (DicChar.ContainsKey("UA_TRF_VIEW_TREFLSTWIDTH"))
                    int.TryParse(DicChar["UA_TRF_VIEW_TREFLSTWIDTH"], out iValue);
                return iValue;
            }
            set
            {
                DicChar["UA_TRF_VIEW_TREFLSTWIDTH"] = value.ToString();
                this.SaveUserSetting("UA_TRF_VIEW_TREFLSTWIDTH", DicChar["UA_TRF_VIEW_TREFLSTWIDTH"]);
            }
        }


        /// <value>The UC_ vorgang_ refresh interval.</value>
        public int UC_Vorgang_RefreshInterval
        {
            get
            {
                int iValue = 1;
                if (DicChar.ContainsKey("UC_Vorgang_RefreshInterval"))
                    int.TryParse(DicChar["UC_Vorgang_RefreshInterval"], out iValue);
                return iValue;
            }
            set
            {
                DicChar["UC_Vorgang_RefreshInterval"] = value.ToString();
                this.SaveUserSetting("UC_Vorgang_RefreshInterval", DicChar["UC_Vorgang_RefreshInterval"]);
            }
        }


        /// <value><c>true</c> if [UC_ automatic OCR]; otherwise, <c>false</c>.</value>
        public bool UC_AutoOCR
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_AutoOCR"))
                    sValue = DicChar["UC_AutoOCR"];
                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UC_AutoOCR", value);
                DicChar["UC_AutoOCR"] = value ? "1" : "0";
            }
        }


        /// <value><c>true</c> if [UC_ automatic analyse]; otherwise, <c>false</c>.</value>
        public bool UC_AutoAnalyse
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_AutoAnalyse"))
                    sValue = DicChar["UC_AutoAnalyse"];
                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UC_AutoAnalyse", value);
                DicChar["UC_AutoAnalyse"] = value ? "1" : "0";
            }
        }


        /// <value>The UD_ tab order.</value>
        public string UD_TabOrder
        {
            get
            {
                // The indexer throws if the key is missing. The constructor preloads UD_TabOrder
                // with UD_TabOrder_Defaults.
                return DicChar["UD_TabOrder"];
            }
            set
            {
                DicChar["UD_TabOrder"] = value;
                this.SaveUserSetting("UD_TabOrder", DicChar["UD_TabOrder"]);
            }
        }


        /// <value>The UC_ tab order.</value>
        public string UC_TabOrder
        {
            get
            {
                // The indexer throws if the key is missing. The constructor preloads UC_TabOrder
                // with UC_TabOrder_Defaults.
                return DicChar["UC_TabOrder"];
            }
            set
            {
                DicChar["UC_TabOrder"] = value;
                this.SaveUserSetting("UC_TabOrder", DicChar["UC_TabOrder"]);
            }
        }

        /// <value>The UD_ tab order_ defaults.</value>
        public string UD_TabOrder_Defaults
        {
            get { return "0,0,0,Dokumentenseite;"+
                "0,0,1,Vorgang;"+
                "0,0,2,Jobs;"+
                "0,0,3,Journal;"; }
        }
        /// <value>The UC_ tab order_ defaults.</value>
        public string UC_TabOrder_Defaults
        {
            get { return "0,0,0,Dokumentenseite;" +
                "0,0,1,Vorgang;" +
                "0,0,2,Jobs;"; }
        }

        /// <value><c>true</c> if [UD_ automatic OCR]; otherwise, <c>false</c>.</value>
        public bool UD_AutoOCR
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_AutoOCR"))
                    sValue = DicChar["UD_AutoOCR"];
                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UD_AutoOCR", value);
                DicChar["UD_AutoOCR"] = value ? "1" : "0";
            }
        }
        /// <summary>
        /// Gets or sets the next doc modi_ UD.
        /// </summary>
        /// <value>The next doc modi_ UD.</value>
        public SearchNextDocModi NextDocModi_UD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("NextDocModi"))
                    sValue = DicChar["NextDocModi"];

                // Enum.Parse accepts the stored number ("0") or a member name. An empty or missing
                // value throws ArgumentException. The setter writes the number.
                return (SearchNextDocModi)Enum.Parse(typeof(SearchNextDocModi), sValue.ToString());
            }
            set
            {
                DicChar["NextDocModi"] = ((int)value).ToString();
                this.SaveUserSetting("NextDocModi", DicChar["NextDocModi"]);
            }
        }
        /// <summary>
        /// Gets or sets the next doc modi_ UC.
        /// </summary>
        /// <value>The next doc modi_ UC.</value>
        public SearchNextDocModi NextDocModi_UC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("NextDocModi_UC"))
                    sValue = DicChar["NextDocModi_UC"];

                return (SearchNextDocModi)Enum.Parse(typeof(SearchNextDocModi), sValue.ToString());
            }
            set
            {
                DicChar["NextDocModi_UC"] = ((int)value).ToString();
                this.SaveUserSetting("NextDocModi_UC", DicChar["NextDocModi_UC"]);
            }
        }
       

        /// <value>The doc auto save_ UD.</value>
        public int DocAutoSave_UD
        {
            get
            {
                // In scan-client mode this always returns 2, whatever is stored; the setter still
                // saves.
                if (this._SystemContext.Data.ScanClientModusUD)
                    return 2;
                // Needs the preloaded key. A non-numeric value yields 0.
                int.TryParse(DicChar["DocAutoSave_UD"], out this._nDocAutoSave_UD);
                return _nDocAutoSave_UD;
            }
            set
            {
                DicChar["DocAutoSave_UD"] = value.ToString();
                this.SaveUserSetting("DocAutoSave_UD", DicChar["DocAutoSave_UD"]);
            }
        }
        /// <value>The doc auto save_ UC.</value>
        public int DocAutoSave_UC
        {
            get
            {
                int.TryParse(DicChar["DocAutoSave_UC"], out this._nDocAutoSave_UC);
                return _nDocAutoSave_UC;
            }
            set
            {
                DicChar["DocAutoSave_UC"] = value.ToString();
                this.SaveUserSetting("DocAutoSave_UC", DicChar["DocAutoSave_UC"]);
            }
        }
        

        /// <summary>
        /// Gets the doc filter.
        /// </summary>
        /// <value>The doc filter.</value>
        public string DocFilter
        {
            get
            {
                return DicChar["DocFilter"];
            }
            set
            {
                DicChar["DocFilter"] = value;
                this.SaveUserSetting("DocFilter", DicChar["DocFilter"]);
            }
        }
        /// <summary>
        /// Gets the doc filter of UC.
        /// </summary>
        /// <value>The doc filter of UC.</value>
        public string DocFilter_UC
        {
            get
            {
                if (DicChar.ContainsKey("DocFilter_UC"))
                    this._sDocFilter_UC = DicChar["DocFilter_UC"];
                return this._sDocFilter_UC;
            }
            set
            {
                DicChar["DocFilter_UC"] = value;
                this.SaveUserSetting("DocFilter_UC", DicChar["DocFilter_UC"]);
            }
        }

        
        /// <summary>
        /// Gets the type of the EXPA s_ MAI l_.
        /// </summary>
        /// <value>The type of the EXPA s_ MAI l_.</value>
        public int EXPAS_MAIL_TYPE
        {
            get
            {
                // Falls back to 1 only when the key is missing. The constructor preloads "0".
                int iValue = 1;
                if (DicChar.ContainsKey("EXPAS_MAIL_TYPE"))
                    int.TryParse(DicChar["EXPAS_MAIL_TYPE"], out iValue);
                return iValue;
            }
            set
            {
                DicChar["EXPAS_MAIL_TYPE"] = value.ToString();
                this.SaveUserSetting("EXPAS_MAIL_TYPE", DicChar["EXPAS_MAIL_TYPE"]);
            }

        }


        /// <summary>
        /// Gets the EXPA s_ MAI l_ zipe d.
        /// </summary>
        /// <value>The EXPA s_ MAI l_ zipe d.</value>
	    public bool EXPAS_MAIL_ZIPED
	    {
		    get
		    {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EXPAS_MAIL_ZIPED"))
                    sValue = DicChar["EXPAS_MAIL_ZIPED"];

                return sValue.Equals("1");
            }
		    set
		    {
                DicChar["EXPAS_MAIL_ZIPED"] = value ? "1" : "0";
                this.SaveUserSetting("EXPAS_MAIL_ZIPED", DicChar["EXPAS_MAIL_ZIPED"]);
            }

	    }



        /// <summary>
        /// Gets the type of the EXPA s_ EX p_.
        /// </summary>
        /// <value>The type of the EXPA s_ EX p_.</value>
        public int EXPAS_EXP_TYPE
        {
            get
            {
                int iValue = 1;
                if (DicChar.ContainsKey("EXPAS_EXP_TYPE"))
                    int.TryParse(DicChar["EXPAS_EXP_TYPE"], out iValue);
                return iValue;
            }
            set
            {    
                DicChar["EXPAS_EXP_TYPE"] = value.ToString();
                this.SaveUserSetting("EXPAS_EXP_TYPE", DicChar["EXPAS_EXP_TYPE"]);
            }

        }


        /// <summary>
        /// Gets the EXPA s_ EX p_ zipe d.
        /// </summary>
        /// <value>The EXPA s_ EX p_ zipe d.</value>
	    public bool EXPAS_EXP_ZIPED
	    {
		    get
		    {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EXPAS_EXP_ZIPED"))
                    sValue = DicChar["EXPAS_EXP_ZIPED"];

                return sValue.Equals("1");
            }
		    set
		    {
                DicChar["EXPAS_EXP_ZIPED"] = value ? "1" : "0";
                this.SaveUserSetting("EXPAS_EXP_ZIPED", DicChar["EXPAS_EXP_ZIPED"]);
            }

	    }


        /// <summary>
        /// Gets the EXPA s_ EX p_ STRUCT.
        /// </summary>
        /// <value>The EXPA s_ EX p_ STRUCT.</value>
	    public bool EXPAS_EXP_STRUCT
	    {
		    get
		    {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EXPAS_EXP_STRUCT"))
                    sValue = DicChar["EXPAS_EXP_STRUCT"];

                return sValue.Equals("1");
            }
		    set
		    {
                DicChar["EXPAS_EXP_STRUCT"] = value ? "1" : "0";
                this.SaveUserSetting("EXPAS_EXP_STRUCT", DicChar["EXPAS_EXP_STRUCT"]);
            }

	    }


        /// <summary>
        /// Gets the EXPA s_ EX p_ DIR.
        /// </summary>
        /// <value>The EXPA s_ EX p_ DIR.</value>
        public string EXPAS_EXP_DIR
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EXPAS_EXP_DIR"))
                    sValue = DicChar["EXPAS_EXP_DIR"];
                return sValue;
            }
            set
            {
                DicChar["EXPAS_EXP_DIR"] = value;
                this.SaveUserSetting("EXPAS_EXP_DIR", DicChar["EXPAS_EXP_DIR"]);
            }
        }

        /// <summary>
        /// Gets the DTVX ml_ EX p_ DIR.
        /// </summary>
        /// <value>The DTVX ml_ EX p_ DIR.</value>
        public string DTVXML_EXP_DIR
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("DTVXML_EXP_DIR"))
                    sValue = DicChar["DTVXML_EXP_DIR"];
                return sValue;
            }
            set
            {
                DicChar["DTVXML_EXP_DIR"] = value;
                this.SaveUserSetting("DTVXML_EXP_DIR", DicChar["DTVXML_EXP_DIR"]);
            }
        }

        /// <summary>
        /// Gets the DTVX ml_ EX p_ SETDEFAULTOUTDIR flag.
        /// </summary>
        /// <value>The DTVX ml_ EX p_ SETDEFAULTOUTDIR flag.</value>
        public bool DTVXML_EXP_SETDEFAULTOUTDIR_FLAG
        {
            get
            {
                // Not preloaded by the constructor, so this stays true until a "0" is stored.
                string sValue = "1";
                if (DicChar.ContainsKey("DTVXML_EXP_SETDEFAULTOUTDIR_FLAG"))
                    sValue = DicChar["DTVXML_EXP_SETDEFAULTOUTDIR_FLAG"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["DTVXML_EXP_SETDEFAULTOUTDIR_FLAG"] = value ? "1" : "0";
                this.SaveUserSetting("DTVXML_EXP_SETDEFAULTOUTDIR_FLAG", DicChar["DTVXML_EXP_SETDEFAULTOUTDIR_FLAG"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [DTVX ml_ EX p_ origina l_ flag].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [DTVX ml_ EX p_ origina l_ flag]; otherwise, <c>false</c>.
        /// </value>
        public bool DTVXML_EXP_ORIGINALE_FLAG
        {
            get
            {
                string sValue = "0";
                if (DicChar.ContainsKey("DTVXML_EXP_ORIGINALE_FLAG"))
                    sValue = DicChar["DTVXML_EXP_ORIGINALE_FLAG"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["DTVXML_EXP_ORIGINALE_FLAG"] = value ? "1" : "0";
                this.SaveUserSetting("DTVXML_EXP_ORIGINALE_FLAG", DicChar["DTVXML_EXP_ORIGINALE_FLAG"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [EXPA s_ MAI l_ STRUCT].
        /// </summary>
        /// <value><c>true</c> if [EXPAS_MAI l_ STRUCT]; otherwise, <c>false</c>.</value>
        public bool EXPAS_MAIL_STRUCT
	    {
		    get
		    {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EXPAS_MAIL_STRUCT"))
                    sValue = DicChar["EXPAS_MAIL_STRUCT"];

                return sValue.Equals("1");
            }
		    set
		    {
                DicChar["EXPAS_MAIL_STRUCT"] = value ? "1" : "0";
                this.SaveUserSetting("EXPAS_MAIL_STRUCT", DicChar["EXPAS_MAIL_STRUCT"]);
            }

	    }


        /// <summary>
        /// Gets the VIE w_ MAXTREFFER.
        /// </summary>
        /// <value>The VIE w_ MAXTREFFER.</value>
	    public int VIEW_MAXTREFFER
	    {
		    get
		    {
                int iValue = 1;
                if (DicChar.ContainsKey("VIEW_MAXTREFFER"))
                    int.TryParse(DicChar["VIEW_MAXTREFFER"], out iValue);
                return iValue;
            }
		    set
		    {
                DicChar["VIEW_MAXTREFFER"] = value.ToString();
                this.SaveUserSetting("VIEW_MAXTREFFER", DicChar["VIEW_MAXTREFFER"]);
            }

	    }


        /// <summary>
        /// Gets the VIE w_ TREFFER.
        /// </summary>
        /// <value>The VIE w_ TREFFER.</value>
        public string VIEW_TREFFER
        {
            get
            {
                return DicChar["VIEW_TREFFER"];
            }
            set
            {
                DicChar["VIEW_TREFFER"] = value;
                this.SaveUserSetting("VIEW_TREFFER", DicChar["VIEW_TREFFER"]);
            }
        }


        /// <summary>
        /// Gets the TH m b_ Vie w_ filter.
        /// </summary>
        /// <value>The TH m b_ Vie w_ filter.</value>
        public string THMB_ViewFilter
        {
            get
            {
                // An empty field means "not loaded yet". An empty stored value becomes SMALLTHUMB,
                // and assigning "" makes the next read load from the database again.
                if (this._sTHMB_ViewFilter == "")
                {
                    this._sTHMB_ViewFilter = LoadUserSetting("THMB_ViewFilter");
                    if (string.IsNullOrEmpty(this._sTHMB_ViewFilter))
                        this._sTHMB_ViewFilter = "SMALLTHUMB";
                }
                return this._sTHMB_ViewFilter;
            }
            set
            {
                this._sTHMB_ViewFilter = value;
                this.SaveUserSetting("THMB_ViewFilter", this._sTHMB_ViewFilter);
            }
        }



        /// <summary>
        /// Gets the dir_ file add.
        /// </summary>
        /// <value>The dir_ file add.</value>
        public string Dir_FileAdd
        {
            get
            {
                // Null means "not loaded yet". The stored folder is checked only on the first
                // read, and a missing folder falls back to the user's Documents folder. The setter
                // stores without checking.
                if (this._sDir_FileAdd == null)
                {
                    string sDefaultDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                    this._sDir_FileAdd = LoadUserSetting("Dir_FileAdd");

                    // Prüfen, ob das Verzeichnis existiert.
                    if (string.IsNullOrEmpty(this._sDir_FileAdd) || !Directory.Exists(this._sDir_FileAdd))
                        this._sDir_FileAdd =  sDefaultDir;
                }
                return this._sDir_FileAdd;
            }
            set
            {
                this._sDir_FileAdd = value;
                this.SaveUserSetting("Dir_FileAdd", this._sDir_FileAdd);
            }
        }


        /// <summary>
        /// Gets the VIE w_ UASTYLE.
        /// </summary>
        /// <value>The VIE w_ UASTYLE.</value>
	    public string VIEW_UASTYLE
	    {
		    get
		    {
                string sValue = string.Empty;
                // Only the file name of the stored value is used, and it is always looked up in
                // DEF_BIN\styles. The default "\Styles\Office2007Black.isl" becomes
                // DEF_BIN\styles\Office2007Black.isl. A missing key gives an empty string.
                if (DicChar.ContainsKey("VIEW_UASTYLE"))
                    sValue = Path.Combine(this._SystemContext.Data.DirectoryContext.DEF_BIN, "styles", Path.GetFileName(DicChar["VIEW_UASTYLE"]));
                return sValue;
		    }
		    set
		    {
                // The folder part is dropped before saving, matching the getter.
                string sFile = Path.GetFileName(value);
                DicChar["VIEW_UASTYLE"] = sFile;
                this.SaveUserSetting("VIEW_UASTYLE", DicChar["VIEW_UASTYLE"]);
            }
	    }

        /// <summary>
        /// letztes aktives Wokflow speichern
        /// </summary>
        /// <param name="sProductName"></param>
        /// <param name="sWF"></param>
        /// <returns></returns>
        public bool SetLastSelectedWorkflowForApplication(string sProductName, string sWF)
        {
            // The getter normalizes the product name the same way, and both sides must do so or
            // the stored key "<name>_LASTWF" will not be found.
            sProductName = UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sProductName);
            SaveUserSetting(sProductName + "_LASTWF", sWF);
            return true;
        }
        /// <summary>
        /// zuletzt aktives Workflow der Appplikation sProductName holen
        /// </summary>
        /// <param name="sProductName"></param>
        /// <returns></returns>
        public string GetLastSelectedWorkflowForApplication(string sProductName)
        {
            sProductName = UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sProductName);
            List<PropertyItem> fibuPropsToGet = new List<PropertyItem>()
		{
			new PropertyItem(sProductName, "LASTWF", "")
		};
            // The cached entry is dropped so that GetProperty goes back to the database. Otherwise
            // the value from the first call would be returned for good, even after
            // SetLastSelectedWorkflowForApplication saved a new one, because that setter does not
            // update the dictionary.
            if (DicChar.ContainsKey(sProductName + "_LASTWF"))
                DicChar.Remove(sProductName + "_LASTWF");
            GetProperty(sProductName, "LASTWF", "");
            if (!DicChar.ContainsKey(sProductName + "_LASTWF"))
                DicChar[sProductName + "_LASTWF"] = "0";

            return DicChar[sProductName + "_LASTWF"];
        }

        /// <summary>
        /// letzten aktiven Tab des Workflows speichern
        /// </summary>
        /// <param name="sProductName"></param>
        /// <param name="sWF"></param>
        /// <returns></returns>
        public bool SetLastWorkflowTabForApplication(string sProductName, string sWF)
        {
            sProductName = UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sProductName);
            SaveUserSetting(sProductName + "_LASTTAB", sWF);
            return true;
        }
        /// <summary>
        /// zuletzt aktiven Tab des Workflows holen
        /// </summary>
        /// <param name="sProductName"></param>
        /// <returns></returns>
        public string GetLastWorkflowTabForApplication(string sProductName)
        {
            sProductName = UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sProductName);
            List<PropertyItem> fibuPropsToGet = new List<PropertyItem>()
		{
			new PropertyItem(sProductName, "LASTTAB", "0")
		};
            // Same re-read as for the last workflow: the key is removed so the value saved by
            // SetLastWorkflowTabForApplication is picked up.
            if (DicChar.ContainsKey(sProductName + "_LASTTAB"))
                DicChar.Remove(sProductName + "_LASTTAB");
            GetProperty(sProductName, "LASTTAB", "0");
            if (!DicChar.ContainsKey(sProductName + "_LASTTAB"))
                DicChar[sProductName + "_LASTTAB"] = "0";

            return DicChar[sProductName + "_LASTTAB"];
        }

        /// <summary>
        /// Gets the name of the last export profile.
        /// </summary>
        /// <param name="sSection">The s section.</param>
        /// <returns></returns>
        public string GetLastExportProfileName(string sSection)
        {
            sSection = UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sSection);
            List<PropertyItem> fibuPropsToGet = new List<PropertyItem>()
		    {
			    new PropertyItem(sSection, "LAST_PROFILENAME", "")
		    };
            // Same re-read: the key is removed so the value saved by SetLastExportProfileName is
            // picked up.
            if (DicChar.ContainsKey(sSection + "_LAST_PROFILENAME"))
                DicChar.Remove(sSection + "_LAST_PROFILENAME");
            GetProperty(sSection, "LAST_PROFILENAME", "");
            if (!DicChar.ContainsKey(sSection + "_LAST_PROFILENAME"))
                DicChar[sSection + "_LAST_PROFILENAME"] = "";

            return DicChar[sSection + "_LAST_PROFILENAME"];
        }

        /// <summary>
        /// Sets the name of the last export profile.
        /// </summary>
        /// <param name="sSection">The s section.</param>
        /// <param name="sProfileName">Name of the s profile</param>
        /// <returns></returns>
        public bool SetLastExportProfileName(string sSection, string sProfileName)
        {
            sSection = UAManagement.Helpers.CDbFunctions.NormElementNameVorSql(sSection);
            SaveUserSetting(sSection + "_LAST_PROFILENAME", sProfileName);
            return true;
        }


        /// <summary>
        /// Gets or sets the zoomstufe fuer preview.
        /// </summary>
        /// <value>The zoomstufe preview.</value>
        public int PreviewZoom
        {
            get
            {
                // Needs the preloaded key. An unparsable value falls back to 11.
                if (!int.TryParse(DicChar["PreviewZoom"], out this._nPreviewZoom))
                    this._nPreviewZoom = 11;
                return _nPreviewZoom;
            }
            set
            {
                DicChar["PreviewZoom"] = value.ToString();
                this.SaveUserSetting("PreviewZoom", DicChar["PreviewZoom"]);
            }
        }

        #region Load and save Einstellungen
        /// <summary>
        /// Reads a Value from the UserINI (if User is not found read value from sysset).
        /// </summary>
        /// <param name="Key">the key used for reading.</param>
        /// <returns name="strData">returns the value if exist else empty string is returned.</returns>
        private string LoadUserSetting(string Key)
        {
            string sValue = "";
            string sTextValue = "";
            this.LoadUserSetting(Key, out sValue, out sTextValue);
            return sValue;
        }

        /// <summary>
        /// Reads a Value from the UserINI (if User is not found read value from sysset).
        /// </summary>
        /// <param name="Key">the key used for reading.</param>
        /// <param name="sValue">returns the value if exist else empty string is returned.</param>
        private void LoadUserSetting(string Key, out string sValue, out string textValue)
        {
            // Reads go through the shared _con, while saves create a new connection for each call.
            UAManagement.FENSAREX.User.LoadUserSetting(m_strKuerzel, Key, out sValue, out textValue, this._con);
        }



        /// <summary>
        /// Writes a Value from the UserINI.
        /// </summary>
        /// <param name="Key">The Key used for writing Value.</param>
        /// <param name="Value">Value to be written.</param>
        /// <returns>returns true for success and false for error.</returns>
        private bool SaveUserSetting(string Key, string Value)
        {
            string textValue = "";
            return SaveUserSettingExt(Key, Value, textValue);
        }

        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <param name="textValue"></param>
        private bool SaveUserSettingExt(string Key, string Value, string textValue)
        {
            // A new connection for each save, handed over unopened and disposed when the call
            // returns.
            using (OdbcConnection mercuryConnection = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
            {
                return User.SaveUserSettingExt(this.StrKuerzel, Key, Value, textValue, mercuryConnection);
            } 

        }
        #endregion



        /// <value>The DE f_ tmp.</value>
        public string DEF_TMP
        {
            get
            {
                string tempPath = string.Empty;
                // There are three layouts. Windows temp gives %TEMP%\UA\<user>. On a terminal
                // server the user code is appended to DEF_TMP without a separator, so "D:\tmp\"
                // plus "ABC" gives "D:\tmp\ABC". Otherwise all users share DEF_TMP.
                if (this._SystemContext.Data.UseWindowsTemp)
                {
                    tempPath = Path.Combine(Path.GetTempPath(), "UA", this.StrKuerzel);
                }
                else
                {
                    if (this._SystemContext.Data.IsTermServ)
                        tempPath = this._SystemContext.Data.DirectoryContext.DEF_TMP + this.StrKuerzel;
                    else
                        tempPath = this._SystemContext.Data.DirectoryContext.DEF_TMP;
                }
                try
                {
                    // Created on each access if missing; errors reach the caller.
                    if (!Directory.Exists(tempPath))
                        Directory.CreateDirectory(tempPath);
                }
                catch (Exception)
                {
                    throw;
                }

                return tempPath;
            }
        }

        /// <value>The UD_ vorgang_ refresh interval.</value>
        public int UD_Vorgang_RefreshInterval
        {
            get
            {
                int iDef = 0;
                if (DicChar.ContainsKey("UD_Vorgang_RefreshInterval"))
                    int.TryParse(DicChar["UD_Vorgang_RefreshInterval"].ToString(), out iDef);

                // A missing, empty, unparsable or zero value gives 300000. The constructor
                // preloads "", so this is the value until the user sets one.
                if (iDef == 0)
                    iDef = 300000;

                return iDef;
            }
            set
            {
                DicChar["UD_Vorgang_RefreshInterval"] = value.ToString();
                this.SaveUserSetting("UD_Vorgang_RefreshInterval", value.ToString());
            }
        }


        /// <value>The UD_ workflow_ refresh interval.</value>
        public int UD_Workflow_RefreshInterval
        {
            get
            {
                int iDef = 0;
                // The key is spelled "UD_WORKFLOW_RefreshInterval". The dictionary is
                // case-sensitive, so the spelling must match the preload.
                if (DicChar.ContainsKey("UD_WORKFLOW_RefreshInterval"))
                    int.TryParse(DicChar["UD_WORKFLOW_RefreshInterval"].ToString(), out iDef);

                if (iDef == 0)
                    iDef = 300000;

                return iDef;
            }
            set
            {
                DicChar["UD_WORKFLOW_RefreshInterval"] = value.ToString();
                this.SaveUserSetting("UD_WORKFLOW_RefreshInterval", value.ToString());
            }
        }


        /// <value>The UC_ workflow_ refresh interval.</value>
        public int UC_Workflow_RefreshInterval
        {
            get
            {
                int iDef = 0;
                if (DicChar.ContainsKey("UC_WORKFLOW_RefreshInterval"))
                    int.TryParse(DicChar["UC_WORKFLOW_RefreshInterval"].ToString(), out iDef);

                if (iDef == 0)
                    iDef = 300000;

                return iDef;
            }
            set
            {
                DicChar["UC_WORKFLOW_RefreshInterval"] = value.ToString();
                this.SaveUserSetting("UC_WORKFLOW_RefreshInterval", value.ToString());
            }
        }

        /// <value>The UD_ job_ refresh interval.</value>
        public int UD_Job_RefreshInterval
        {
            get
            {
                int iDef = 0;
                if (DicChar.ContainsKey("UD_Job_RefreshInterval"))
                    int.TryParse(DicChar["UD_Job_RefreshInterval"].ToString(), out iDef);

                if (iDef == 0)
                    iDef = 300000;

                return iDef;
            }
            set
            {
                DicChar["UD_Job_RefreshInterval"] = value.ToString();
                this.SaveUserSetting("UD_Job_RefreshInterval", value.ToString());
            }
        }
        
        /// <value>The UC_ job_ refresh interval.</value>
        public int UC_Job_RefreshInterval
        {
            get
            {
                int iDef = 0;
                if (DicChar.ContainsKey("UC_Job_RefreshInterval"))
                    int.TryParse(DicChar["UC_Job_RefreshInterval"].ToString(), out iDef);

                if (iDef == 0)
                    iDef = 300000;

                return iDef;
            }
            set
            {
                DicChar["UC_Job_RefreshInterval"] = value.ToString();
                this.SaveUserSetting("UC_Job_RefreshInterval", value.ToString());
            }
        }


        /// <summary>
        /// Gets or sets the HVEBITONAL.
        /// </summary>
        /// <value>The HVEBITONAL.</value>
        public int HVEBITONAL
        {
            get
            {
                int iDef = 3;
                // A missing key gets "3" in the cache only, not in the database. The constructor
                // normally preloads "2".
                if (!DicChar.ContainsKey("VIEW_HVEBITONAL"))
                    DicChar["VIEW_HVEBITONAL"] = iDef.ToString();
                int.TryParse(DicChar["VIEW_HVEBITONAL"], out iDef);
                return iDef;
            }
            set
            {
                int iDef = 3;
                int.TryParse(value.ToString(), out iDef);
                DicChar["VIEW_HVEBITONAL"] = iDef.ToString();
                this.SaveUserSetting("VIEW_HVEBITONAL", DicChar["VIEW_HVEBITONAL"]);
            }
        }

        /// <summary>
        /// Gets or sets the unicap bitonal.
        /// </summary>
        /// <value>The unicap bitonal.</value>
        public int UnicapBITONAL
        {
            get
            {
                int iDef = 3;
                if (!DicChar.ContainsKey("VIEW_UCBITONAL"))
                    DicChar["VIEW_UCBITONAL"] = iDef.ToString();
                int.TryParse(DicChar["VIEW_UCBITONAL"], out iDef);
                return iDef;
            }
            set
            {
                int iDef = 3;
                int.TryParse(value.ToString(), out iDef);
                DicChar["VIEW_UCBITONAL"] = iDef.ToString();
                this.SaveUserSetting("VIEW_UCBITONAL", DicChar["VIEW_UCBITONAL"]);
            }
        }

        /// <summary>
        /// Gets or sets the UA view bitonal.
        /// </summary>
        /// <value>The UA view bitonal.</value>
        public int UAViewBITONAL
        {
            get
            {
                int iDef = 3;
                if (!DicChar.ContainsKey("VIEW_UABITONAL"))
                    DicChar["VIEW_UABITONAL"] = iDef.ToString();
                int.TryParse(DicChar["VIEW_UABITONAL"], out iDef);
                return iDef;
            }
            set
            {
                int iDef = 3;
                int.TryParse(value.ToString(), out iDef);
                DicChar["VIEW_UABITONAL"] = iDef.ToString();
                this.SaveUserSetting("VIEW_UABITONAL", DicChar["VIEW_UABITONAL"]);
            }
        }

        /// <summary>
        /// Gets or sets the unides bitonal.
        /// </summary>
        /// <value>The unides bitonal.</value>
        public int UnidesBITONAL
        {
            get
            {
                int iDef = 3;
                if (!DicChar.ContainsKey("VIEW_UnidesBITONAL"))
                    DicChar["VIEW_UnidesBITONAL"] = iDef.ToString();
                int.TryParse(DicChar["VIEW_UnidesBITONAL"], out iDef);
                return iDef;
            }
            set
            {
                int iDef = 3;
                int.TryParse(value.ToString(), out iDef);
                DicChar["VIEW_UnidesBITONAL"] = iDef.ToString();
                this.SaveUserSetting("VIEW_UnidesBITONAL", DicChar["VIEW_UnidesBITONAL"]);
            }
        }

        /// <summary>
        /// Gets or sets the unides STD.
        /// </summary>
        /// <value>The unides STD.</value>
	    public int UnidesSTD
        {
            get
            {
                int.TryParse(DicChar["VIEW_UnidesSTD"], out this._nUaviewSTD);
                return _nUaviewSTD;
            }
            set
            {
                DicChar["VIEW_UnidesSTD"] = value.ToString();
                this.SaveUserSetting("VIEW_UnidesSTD", DicChar["VIEW_UnidesSTD"]);
            }
        }


        /// <summary>
        /// Gets or sets the unicap STD.
        /// </summary>
        /// <value>The unicap STD.</value>
        public int UnicapSTD
        {
            get
            {
                int.TryParse(DicChar["VIEW_UnicapSTD"], out this._nUaviewSTD);
                return _nUaviewSTD;
            }
            set
            {
                DicChar["VIEW_UnicapSTD"] = value.ToString();
                this.SaveUserSetting("VIEW_UnicapSTD", DicChar["VIEW_UnicapSTD"]);
            }
        }


        /// <summary>
        /// Gets or sets the UA view STD.
        /// </summary>
        /// <value>The UA view STD.</value>
        public int UAViewSTD
        {
            get
            {
                int.TryParse(DicChar["VIEW_UAViewSTD"], out this._nUaviewSTD);
                return _nUaviewSTD;
            }
            set
            {
                DicChar["VIEW_UAViewSTD"] = value.ToString();
                this.SaveUserSetting("VIEW_UAViewSTD", DicChar["VIEW_UAViewSTD"]);
            }
        }
        /// <value>The H v_ extern STD.</value>
        public int HVExternSTD
        {
            get
            {
                int.TryParse(DicChar["VIEW_HVExternSTD"], out this._nHVExternSTD);
                return _nHVExternSTD;
            }
            set
            {
                DicChar["VIEW_HVExternSTD"] = value.ToString();
                this.SaveUserSetting("VIEW_HVExternSTD", DicChar["VIEW_HVExternSTD"]);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [ARCHIV_PDF_HVE].
        /// </summary>
        /// <value><c>true</c> if [ARCHIV_PD f_ HVE]; otherwise, <c>false</c>.</value>
        public bool ARCHIV_PDF_HVE
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ARCHIV_PDF_HVE"))
                    sValue = DicChar["ARCHIV_PDF_HVE"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["ARCHIV_PDF_HVE"] = value ? "1" : "0";
                this.SaveUserSetting("ARCHIV_PDF_HVE", DicChar["ARCHIV_PDF_HVE"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ARCHIV_PDF_UD].
        /// </summary>
        /// <value><c>true</c> if [ARCHIV_PD f_ UD]; otherwise, <c>false</c>.</value>
        public bool ARCHIV_PDF_UD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ARCHIV_PDF_UD"))
                    sValue = DicChar["ARCHIV_PDF_UD"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["ARCHIV_PDF_UD"] = value ? "1" : "0";
                this.SaveUserSetting("ARCHIV_PDF_UD", DicChar["ARCHIV_PDF_UD"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ARCHIV_PDF_UC].
        /// </summary>
        /// <value><c>true</c> if [ARCHIV_PD f_ UC]; otherwise, <c>false</c>.</value>
        public bool ARCHIV_PDF_UC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ARCHIV_PDF_UC"))
                    sValue = DicChar["ARCHIV_PDF_UC"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["ARCHIV_PDF_UC"] = value ? "1" : "0";
                this.SaveUserSetting("ARCHIV_PDF_UC", DicChar["ARCHIV_PDF_UC"]);
            }
        }
        /// <summary>
        /// Gets the PD f_ LAST.
        /// </summary>
        /// <value>The PD f_ LAST.</value>
        public int PDF_LAST
        {
            get
            {
                // Read from the database on each access. The setter also writes the dictionary,
                // which this getter does not read.
                int.TryParse(LoadUserSetting("PDF_LAST"), out this.nPDF_LAST);
                return nPDF_LAST;
            }
            set
            {
                DicChar["PDF_LAST"] = value.ToString();
                this.SaveUserSetting("PDF_LAST", DicChar["PDF_LAST"]);
            }
        }
        int nPDF_LAST = 0;


		/// <summary>
		/// gibt die aktuelle printmode basierend auf der modul zurück
		/// </summary>
		/// <returns></returns>
		public int GetPrintModus(common_cs.UniarchModul modul)
        {
			common_cs.UniarchModul refModul = modul;
			// Outside the FT OEM every module uses the UD print mode; a UC request returns
			// UD_PrintModus.
			if (this._SystemContext.Data.OEM != OEM_TYPE.FT)
				refModul = common_cs.UniarchModul.UD;

			int nPrintModus = 0;
			switch (refModul)
			{
				case common_cs.UniarchModul.UD:
					nPrintModus= this.UD_PrintModus;
					break;
				case common_cs.UniarchModul.UC:
					nPrintModus = this.UC_PrintModus;
					break;
				case common_cs.UniarchModul.UA:
					nPrintModus = this.UA_PrintModus;
					break;
				default:
					break;
			}
			return nPrintModus;
		}

        /// <summary>
        /// Gets a value indicating whether [show dialog print options].
        /// </summary>
        /// <param name="modul">The modul.</param>
        /// <returns>
        ///   <c>true</c> if [show dialog print options]; otherwise, <c>false</c>.
        /// </returns>
        public bool GetShowDialogPrintOptions(common_cs.UniarchModul modul)
        {
            // Stored per module as "<modul>_Print_ShowDialog", e.g. "UC_Print_ShowDialog", and
            // read from the database each time.
            string sSueffix = modul.ToString() + "_Print_ShowDialog";
            string sValue = this.LoadUserSetting(sSueffix);
            return sValue.Equals("1");
        }
        /// <summary>
        /// Sets the show dialog print options.
        /// </summary>
        /// <param name="modul">The modul.</param>
        /// <param name="show">if set to <c>true</c> [show].</param>
        public void SetShowDialogPrintOptions(common_cs.UniarchModul modul, bool show)
        {
            this.SaveUserSetting(modul.ToString() + "_Print_ShowDialog", (show) ? "1" : "0");
        }



        /// <summary>
        /// Gets or sets the BUTTON s_ ENTER.
        /// </summary>
        /// <value>The BUTTON s_ ENTER.</value>
        public string BUTTONS_ENTER
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("BUTTONS_ENTER"))
                    sValue = DicChar["BUTTONS_ENTER"];

                return sValue;
            }
            set
            {
                DicChar["BUTTONS_ENTER"] = value;
                this.SaveUserSetting("BUTTONS_ENTER", DicChar["BUTTONS_ENTER"]);
            }

        }

        /// <summary>
        /// Gets or sets the BUTTON s_ ADD.
        /// </summary>
        /// <value>The BUTTON s_ ADD.</value>
        public string BUTTONS_ADD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("BUTTONS_ADD"))
                    sValue = DicChar["BUTTONS_ADD"];

                return sValue;
            }
            set
            {
                DicChar["BUTTONS_ADD"] = value;
                this.SaveUserSetting("BUTTONS_ADD", DicChar["BUTTONS_ADD"]);
            }

        }

        /// <summary>
        /// Gets or sets the BUTTON s_ SPLIT.
        /// </summary>
        /// <value>The BUTTON s_ SPLIT.</value>
        public string BUTTONS_SPLIT
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("BUTTONS_SPLIT"))
                    sValue = DicChar["BUTTONS_SPLIT"];

                return sValue;
            }
            set
            {
                DicChar["BUTTONS_SPLIT"] = value;
                this.SaveUserSetting("BUTTONS_SPLIT", DicChar["BUTTONS_SPLIT"]);
            }

        }

        /// <summary>
        /// Gets or sets the HOTKE y_ SAVE.
        /// </summary>
        /// <value>The HOTKE y_ SAVE.</value>
        public string HOTKEY_SAVE
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("HOTKEY_SAVE"))
                    sValue = DicChar["HOTKEY_SAVE"];

                return sValue;
            }
            set
            {
                DicChar["HOTKEY_SAVE"] = value;
                this.SaveUserSetting("HOTKEY_SAVE", DicChar["HOTKEY_SAVE"]);
            }

        }

        /// <summary>
        /// Gets or sets the HOTKE y_ ACCEPT.
        /// </summary>
        /// <value>The HOTKE y_ ACCEPT.</value>
        public string HOTKEY_ACCEPT
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("HOTKEY_ACCEPT"))
                    sValue = DicChar["HOTKEY_ACCEPT"];

                return sValue;
            }
            set
            {
                DicChar["HOTKEY_ACCEPT"] = value;
                this.SaveUserSetting("HOTKEY_ACCEPT", DicChar["HOTKEY_ACCEPT"]);
            }

        }


        /// <summary>
        /// Gets a value indicating whether [Workflow Manager show all versions].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Workflow Manager show all versions]; otherwise, <c>false</c>.
        /// </value>
        public bool WorkflowManager_ShowAllVersions
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WORKFLOWMANAGER_SHOWALLVERSIONS"))
                    sValue = DicChar["WORKFLOWMANAGER_SHOWALLVERSIONS"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["WORKFLOWMANAGER_SHOWALLVERSIONS"] = value ? "1" : "0";
                this.SaveUserSetting("WORKFLOWMANAGER_SHOWALLVERSIONS", DicChar["WORKFLOWMANAGER_SHOWALLVERSIONS"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ADDISO n_ DIREKTEXPORT].
        /// </summary>
        /// <value><c>true</c> if [ADDISO n_ DIREKTEXPORT]; otherwise, <c>false</c>.</value>
        public bool DORRINEX_DIREKTEXPORT
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("DORRINEX_DIREKTEXPORT"))
                    sValue = DicChar["DORRINEX_DIREKTEXPORT"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["DORRINEX_DIREKTEXPORT"] = value ? "1" : "0";
                this.SaveUserSetting("DORRINEX_DIREKTEXPORT", DicChar["DORRINEX_DIREKTEXPORT"]);
            }
        }


        /// <summary>
        /// Gets the ADDISO n_ AUSTAUSCHPFAD.
        /// </summary>
        /// <value>The ADDISO n_ AUSTAUSCHPFAD.</value>
        public string DORRINEX_AUSTAUSCHPFAD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("DORRINEX_AUSTAUSCHPFAD"))
                    sValue = DicChar["DORRINEX_AUSTAUSCHPFAD"];

                return sValue;
            }
            set
            {
                DicChar["DORRINEX_AUSTAUSCHPFAD"] = value;
                this.SaveUserSetting("DORRINEX_AUSTAUSCHPFAD", DicChar["DORRINEX_AUSTAUSCHPFAD"]);
            }
        }


        /// <summary>
        /// Gets the ADAT a_ AUTOBELEG.
        /// </summary>
        /// <value>The ADAT a_ AUTOBELEG.</value>
        public bool ADATA_AUTOBELEG
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ADATA_AUTOBELEG"))
                    sValue = DicChar["ADATA_AUTOBELEG"];

                return sValue.Equals("1");
            }
            set
            {
                string sAutoBeleg = string.Empty;
                DicChar["ADATA_AUTOBELEG"] = value ? "1" : "0";
                this.SaveUserSetting("ADATA_AUTOBELEG", DicChar["ADATA_AUTOBELEG"]);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [UC show project field].
        /// </summary>
        /// <value><c>true</c> if [UC show project field]; otherwise, <c>false</c>.</value>
        public bool UC_ShowProjectField
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_SHOW_PROJECT_FIELD"))
                    sValue = DicChar["UC_SHOW_PROJECT_FIELD"];

                return sValue.Equals("1");
            }
            set
            {
                string sShowProj = string.Empty;

                // The indexer throws if the key is missing. The constructor preloads it with "0".
                bool bHasChanged = (DicChar["UC_SHOW_PROJECT_FIELD"] == "1") ? !value : false;

                DicChar["UC_SHOW_PROJECT_FIELD"] = value ? "1" : "0";
                this.SaveUserSetting("UC_SHOW_PROJECT_FIELD", DicChar["UC_SHOW_PROJECT_FIELD"]);

                // Raised after saving, so handlers see the stored value.
                if (PropertyAppliedByView != null)
                    PropertyAppliedByView(this, new CContextPropertyAppliedEventArgs("UC_SHOW_PROJECT_FIELD"));
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [ud show project field].
        /// </summary>
        /// <value><c>true</c> if [ud show project field]; otherwise, <c>false</c>.</value>
        public bool UD_ShowProjectField
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_SHOW_PROJECT_FIELD"))
                    sValue = DicChar["UD_SHOW_PROJECT_FIELD"];

                return sValue.Equals("1");
            }
            set
            {
                string sShowProj = string.Empty;

                bool bHasChanged = (DicChar["UD_SHOW_PROJECT_FIELD"] == "1") ? !value : false;

                DicChar["UD_SHOW_PROJECT_FIELD"] = value ? "1" : "0";
                this.SaveUserSetting("UD_SHOW_PROJECT_FIELD", DicChar["UD_SHOW_PROJECT_FIELD"]);

                if (PropertyAppliedByView != null)
                    PropertyAppliedByView(this, new CContextPropertyAppliedEventArgs("UD_SHOW_PROJECT_FIELD"));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UD_ VORGAENG E_ ONSTART].
        /// </summary>
        /// <value><c>true</c> if [UD_ VORGAENG E_ ONSTART]; otherwise, <c>false</c>.</value>
        public bool UD_VORGAENGE_ONSTART
        {
            get
            {
                string sShowJobs = string.Empty;
                if (DicChar.ContainsKey("UD_VORGAENGE_ONSTART"))
                    sShowJobs = DicChar["UD_VORGAENGE_ONSTART"];

                return sShowJobs.Equals("1");
            }
            set
            {
                string sShowJobs = string.Empty;

                DicChar["UD_VORGAENGE_ONSTART"] = value ? "1" : "0";

                // Turning this on turns the matching jobs flag off and saves it; turning it off
                // leaves the jobs flag alone. Through these setters at most one of the two is on.
                if (value)
                {
                    DicChar["UD_JOBS_ONSTART"] = DicChar["UD_VORGAENGE_ONSTART"].Equals("1") ? "0" : "1";
                    this.SaveUserSetting("UD_JOBS_ONSTART", DicChar["UD_JOBS_ONSTART"]);
                }

                this.SaveUserSetting("UD_VORGAENGE_ONSTART", DicChar["UD_VORGAENGE_ONSTART"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UC_ VORGAENG E_ ONSTART].
        /// </summary>
        /// <value><c>true</c> if [UC_ VORGAENG E_ ONSTART]; otherwise, <c>false</c>.</value>
        public bool UC_VORGAENGE_ONSTART
        {
            get
            {
                string sShowJobs = string.Empty;
                if (DicChar.ContainsKey("UC_VORGAENGE_ONSTART"))
                    sShowJobs = DicChar["UC_VORGAENGE_ONSTART"];

                return sShowJobs.Equals("1");
            }
            set
            {
                string sShowJobs = string.Empty;

                DicChar["UC_VORGAENGE_ONSTART"] = value ? "1" : "0";

                // Turning this on turns UC_JOBS_ONSTART off and saves it, so at most one of the
                // two is on.
                if (value)
                {
                    DicChar["UC_JOBS_ONSTART"] = DicChar["UC_VORGAENGE_ONSTART"].Equals("1") ? "0" : "1";
                    this.SaveUserSetting("UC_JOBS_ONSTART", DicChar["UC_JOBS_ONSTART"]);
                }

                this.SaveUserSetting("UC_VORGAENGE_ONSTART", DicChar["UC_VORGAENGE_ONSTART"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UC_ job s_ ONSTART].
        /// </summary>
        /// <value><c>true</c> if [UC_ job s_ ONSTART]; otherwise, <c>false</c>.</value>
        public bool UC_JOBS_ONSTART
        {
            get
            {
                string sShowJobs = string.Empty;
                if (DicChar.ContainsKey("UC_JOBS_ONSTART"))
                    sShowJobs = DicChar["UC_JOBS_ONSTART"];

                return sShowJobs.Equals("1");
            }
            set
            {
                string sShowJobs = string.Empty;

                DicChar["UC_JOBS_ONSTART"] = value ? "1" : "0";

                // Turning this on turns UC_VORGAENGE_ONSTART off and saves it; turning it off
                // changes nothing else.
                if (value)
                {
                    DicChar["UC_VORGAENGE_ONSTART"] = DicChar["UC_JOBS_ONSTART"].Equals("1") ? "0" : "1";
                    this.SaveUserSetting("UC_VORGAENGE_ONSTART", DicChar["UC_VORGAENGE_ONSTART"]);
                }

                this.SaveUserSetting("UC_JOBS_ONSTART", DicChar["UC_JOBS_ONSTART"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UD_ job s_ ONSTART].
        /// </summary>
        /// <value><c>true</c> if [UD_ job s_ ONSTART]; otherwise, <c>false</c>.</value>
        public bool UD_JOBS_ONSTART
        {
            get
            {
                string sShowJobs = string.Empty;
                if (DicChar.ContainsKey("UD_JOBS_ONSTART"))
                    sShowJobs = DicChar["UD_JOBS_ONSTART"];

                return sShowJobs.Equals("1");
            }
            set
            {
                string sShowJobs = string.Empty;

                DicChar["UD_JOBS_ONSTART"] = value ? "1" : "0";

                // Turning this on turns UD_VORGAENGE_ONSTART off and saves it; turning it off
                // changes nothing else.
                if (value)
                {
                    DicChar["UD_VORGAENGE_ONSTART"] = DicChar["UD_JOBS_ONSTART"].Equals("1") ? "0" : "1";
                    this.SaveUserSetting("UD_VORGAENGE_ONSTART", DicChar["UD_VORGAENGE_ONSTART"]);
                }

                this.SaveUserSetting("UD_JOBS_ONSTART", DicChar["UD_JOBS_ONSTART"]);
            }
        }

        /// <summary>
        /// Gets the ADAT a_ AUSTAUSCHPFAD.
        /// </summary>
        /// <value>The ADAT a_ AUSTAUSCHPFAD.</value>
        public string ADATA_AUSTAUSCHPFAD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ADATA_AUSTAUSCHPFAD"))
                    sValue = DicChar["ADATA_AUSTAUSCHPFAD"];

                return sValue;
            }
            set
            {
                DicChar["ADATA_AUSTAUSCHPFAD"] = value;
                this.SaveUserSetting("ADATA_AUSTAUSCHPFAD", DicChar["ADATA_AUSTAUSCHPFAD"]);
            }
        }


        /// <summary>
        /// Gets or sets the UD_ LA s t_ PDFPORTFOLI o_ PATH.
        /// </summary>
        /// <value>The UD_ LA s t_ PDFPORTFOLI o_ PATH.</value>
	    public string UD_LAST_PDFPORTFOLIO_PATH
	    {
		    get
		    {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_LAST_PDFPORTFOLIO_PATH"))
                    sValue = DicChar["UD_LAST_PDFPORTFOLIO_PATH"];

                return sValue;
            }
		    set
		    {
                DicChar["UD_LAST_PDFPORTFOLIO_PATH"] = value;
                this.SaveUserSetting("UD_LAST_PDFPORTFOLIO_PATH", DicChar["UD_LAST_PDFPORTFOLIO_PATH"]);
            }

	    }

        /// <summary>
        /// Gets or sets the UC_ LA s t_ PDFPORTFOLI o_ PATH.
        /// </summary>
        /// <value>The UC_ LA s t_ PDFPORTFOLI o_ PATH.</value>
	    public string UC_LAST_PDFPORTFOLIO_PATH
	    {
		    get
		    {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_LAST_PDFPORTFOLIO_PATH"))
                    sValue = DicChar["UC_LAST_PDFPORTFOLIO_PATH"];

                return sValue;
            }
		    set
		    {
                DicChar["UC_LAST_PDFPORTFOLIO_PATH"] = value;
                this.SaveUserSetting("UC_LAST_PDFPORTFOLIO_PATH", DicChar["UC_LAST_PDFPORTFOLIO_PATH"]);
            }

	    }

        /// <summary>
        /// Gets the ADAT a_ XSD.
        /// </summary>
        /// <value>The ADAT a_ XSD.</value>
        public string ADATA_XSD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ADATA_XSD"))
                    sValue = DicChar["ADATA_XSD"];

                return sValue;
            }
            set
            {
                DicChar["ADATA_XSD"] = value;
                this.SaveUserSetting("ADATA_XSD", DicChar["ADATA_XSD"]);
            }
        }



        /// <summary>
        /// Gets or sets a value indicating whether [WA c_ DIREKTEXPOR t_ BUCHUNGEN].
        /// </summary>
        /// <value><c>true</c> if [WA c_ DIREKTEXPOR t_ BUCHUNGEN]; otherwise, <c>false</c>.</value>
        public bool WAC_DIREKTEXPORT_BUCHUNGEN
        {
            get 
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WAC_DIREKTEXPORT_BUCHUNGEN"))
                    sValue = DicChar["WAC_DIREKTEXPORT_BUCHUNGEN"];
                
                return sValue.Equals("1");
            }
            set 
            {
                string sAutoBeleg = string.Empty;
                DicChar["WAC_DIREKTEXPORT_BUCHUNGEN"] = value ? "1" : "0";
                this.SaveUserSetting("WAC_DIREKTEXPORT_BUCHUNGEN", DicChar["WAC_DIREKTEXPORT_BUCHUNGEN"]);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [WA c_ ARCHIVIERUN g_ NAC h_ BUCHUNGSEXPORT].
        /// </summary>
        /// <value><c>true</c> if [WA c_ ARCHIVIERUN g_ NAC h_ BUCHUNGSEXPORT]; otherwise, <c>false</c>.</value>
        public bool WAC_ARCHIVIERUNG_NACH_BUCHUNGSEXPORT
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WAC_ARCHIVIERUNG_NACH_BUCHUNGSEXPORT"))
                    sValue = DicChar["WAC_ARCHIVIERUNG_NACH_BUCHUNGSEXPORT"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["WAC_ARCHIVIERUNG_NACH_BUCHUNGSEXPORT"] = value ? "1" : "0";
                this.SaveUserSetting("WAC_ARCHIVIERUNG_NACH_BUCHUNGSEXPORT", DicChar["WAC_ARCHIVIERUNG_NACH_BUCHUNGSEXPORT"]);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [WA c_ IMPORTVORSCHA u_ BUCHUNGSEXPORT].
        /// </summary>
        /// <value><c>true</c> if [WA c_ IMPORTVORSCHA u_ BUCHUNGSEXPORT]; otherwise, <c>false</c>.</value>
        public bool WAC_IMPORTVORSCHAU_BUCHUNGSEXPORT
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WAC_IMPORTVORSCHAU_BUCHUNGSEXPORT"))
                    sValue = DicChar["WAC_IMPORTVORSCHAU_BUCHUNGSEXPORT"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["WAC_IMPORTVORSCHAU_BUCHUNGSEXPORT"] = value ? "1" : "0";
                this.SaveUserSetting("WAC_IMPORTVORSCHAU_BUCHUNGSEXPORT", DicChar["WAC_IMPORTVORSCHAU_BUCHUNGSEXPORT"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [WA c_ BELEGINSARCHI v_ BUCH].
        /// </summary>
        /// <value><c>true</c> if [WA c_ BELEGINSARCHI v_ BUCH]; otherwise, <c>false</c>.</value>
        public bool WAC_BELEGINSARCHIVBUCH
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WAC_BELEGINSARCHIVBUCH"))
                    sValue = DicChar["WAC_BELEGINSARCHIVBUCH"];

                return sValue.Equals("1");
            }
            set
            {
                string sBelegInsArchivBuch = string.Empty;
                DicChar["WAC_BELEGINSARCHIVBUCH"] = value ? "1" : "0";
                this.SaveUserSetting("WAC_BELEGINSARCHIVBUCH", DicChar["WAC_BELEGINSARCHIVBUCH"]);
            }
        }

        /// <summary>
        /// Gets or sets the WA c_ AUSTAUSCHPFAD_ BUCHUNGEN.
        /// </summary>
        /// <value>The WA c_ AUSTAUSCHPFAD_ BUCHUNGEN.</value>
        public string WAC_AUSTAUSCHPFAD_BUCHUNGEN
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WAC_AUSTAUSCHPFAD_BUCHUNGEN"))
                    sValue = DicChar["WAC_AUSTAUSCHPFAD_BUCHUNGEN"];

                return sValue;
            }
            set
            {
                DicChar["WAC_AUSTAUSCHPFAD_BUCHUNGEN"] = value;
                this.SaveUserSetting("WAC_AUSTAUSCHPFAD_BUCHUNGEN", DicChar["WAC_AUSTAUSCHPFAD_BUCHUNGEN"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [WA c_ DIREKTIMPOR t_ KONTEN].
        /// </summary>
        /// <value><c>true</c> if [WA c_ DIREKTIMPOR t_ KONTEN]; otherwise, <c>false</c>.</value>
        public bool WAC_DIREKTIMPORT_KONTEN
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WAC_DIREKTIMPORT_KONTEN"))
                    sValue = DicChar["WAC_DIREKTIMPORT_KONTEN"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["WAC_DIREKTIMPORT_KONTEN"] = value ? "1" : "0";
                this.SaveUserSetting("WAC_DIREKTIMPORT_KONTEN", DicChar["WAC_DIREKTIMPORT_KONTEN"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [WA c_ DIREKTEXPOR t_ KONTEN].
        /// </summary>
        /// <value><c>true</c> if [WA c_ DIREKTEXPOR t_ KONTEN]; otherwise, <c>false</c>.</value>
        public bool WAC_DIREKTEXPORT_KONTEN
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WAC_DIREKTEXPORT_KONTEN"))
                    sValue = DicChar["WAC_DIREKTEXPORT_KONTEN"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["WAC_DIREKTEXPORT_KONTEN"] = value ? "1" : "0";
                this.SaveUserSetting("WAC_DIREKTEXPORT_KONTEN", DicChar["WAC_DIREKTEXPORT_KONTEN"]);
            }
        }

        /// <summary>
        /// Gets or sets the WA c_ AUSTAUSCHPFAD_ KONTEN.
        /// </summary>
        /// <value>The WA c_ AUSTAUSCHPFAD_ KONTEN.</value>
        public string WAC_AUSTAUSCHPFAD_KONTEN
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WAC_AUSTAUSCHPFAD_KONTEN"))
                    sValue = DicChar["WAC_AUSTAUSCHPFAD_KONTEN"];

                return sValue;
            }
            set
            {
                DicChar["WAC_AUSTAUSCHPFAD_KONTEN"] = value;
                this.SaveUserSetting("WAC_AUSTAUSCHPFAD_KONTEN", DicChar["WAC_AUSTAUSCHPFAD_KONTEN"]);
            }
        }

        /// <param name="sKey"></param>
        /// <param name="bValue"></param>
        private bool SaveUserSettingsFlag(string sKey, bool bValue)
        {
		    // Save errors are swallowed. The return value is false both for a failed save and for
		    // saving false, so it does not signal success. The callers update the dictionary
		    // afterwards anyway, so after a failure the cache can differ from the database.
		    try { 
			    if(bValue)
                    SaveUserSetting(sKey, "1");
			    else
                    SaveUserSetting(sKey, "0");
			    return bValue;
		    } catch (Exception ) {
			    return false;
		    }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [kont o_ n r_ pruef].
        /// </summary>
        /// <value><c>true</c> if [kont o_ n r_ pruef]; otherwise, <c>false</c>.</value>
        public bool KontoNrPruef
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("KontoNrPruef"))
                    sValue = DicChar["KontoNrPruef"];
                return string.Equals(sValue, "1");
            }
            set
            {
                this.SaveUserSettingsFlag("KontoNrPruef", value);
                DicChar["KontoNrPruef"] = (value) ? "1" : "0";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Adat a_ kst k_ ktr validation].
        /// </summary>
        /// <value><c>true</c> if [Adat a_ kst k_ ktr validation]; otherwise, <c>false</c>.</value>
        public bool AdataKstKtrValidation
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("AdataKstKtrValidation"))
                    sValue = DicChar["AdataKstKtrValidation"];
                return string.Equals(sValue, "1");
            }
            set
            {
                this.SaveUserSettingsFlag("AdataKstKtrValidation", value);
                DicChar["AdataKstKtrValidation"] = (value) ? "1" : "0";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Uda automatic analyse].
        /// </summary>
        /// <value><c>true</c> if [Uda automatic analyse]; otherwise, <c>false</c>.</value>
        public bool UD_AutoAnalyse
        {
            get
            {
                
                // In scan-client mode this is always true. The setter then skips the database and
                // changes only the dictionary.
                if (this._SystemContext.Data.ScanClientModusUD)
                    return true;
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_AutoAnalyse"))
                    sValue = DicChar["UD_AutoAnalyse"];
                return string.Equals(sValue, "1");
            }
            set
            {
                if(!this._SystemContext.Data.ScanClientModusUD)
                    this.SaveUserSettingsFlag("UD_AutoAnalyse", value);
                DicChar["UD_AutoAnalyse"] = (value) ? "1" : "0";
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [UD_ HIGHLIGHT].
        /// </summary>
        /// <value><c>true</c> if [UD_ HIGHLIGHT]; otherwise, <c>false</c>.</value>
        public bool UD_HIGHLIGHT
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_HIGHLIGHT"))
                    sValue = DicChar["UD_HIGHLIGHT"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UD_HIGHLIGHT"] = (value) ? "1" : "0";
                this.SaveUserSetting("UD_HIGHLIGHT", DicChar["UD_HIGHLIGHT"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UD_ correctio n_ mode].
        /// </summary>
        /// <value><c>true</c> if [UD_ correctio n_ mode]; otherwise, <c>false</c>.</value>
        public bool UD_CORRECTION_MODE
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_CORRECTION_MODE"))
                    sValue = DicChar["UD_CORRECTION_MODE"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UD_CORRECTION_MODE"] = (value) ? "1" : "0";
                // In scan-client mode the value is kept in the dictionary only.
                if(!this.SystemContext.Data.ScanClientModusUD)
                    this.SaveUserSetting("UD_CORRECTION_MODE", DicChar["UD_CORRECTION_MODE"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UC_ HIGHLIGHT].
        /// </summary>
        /// <value><c>true</c> if [UC_ HIGHLIGHT]; otherwise, <c>false</c>.</value>
        public bool UC_HIGHLIGHT
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_HIGHLIGHT"))
                    sValue = DicChar["UC_HIGHLIGHT"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UC_HIGHLIGHT"] = (value) ? "1" : "0";
                this.SaveUserSetting("UC_HIGHLIGHT", DicChar["UC_HIGHLIGHT"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UV_ HIGHLIGHT].
        /// </summary>
        /// <value><c>true</c> if [UV_ HIGHLIGHT]; otherwise, <c>false</c>.</value>
        public bool UV_HIGHLIGHT
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UV_HIGHLIGHT"))
                    sValue = DicChar["UV_HIGHLIGHT"];
                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UV_HIGHLIGHT", value);
                DicChar["UV_HIGHLIGHT"] = (value) ? "1" : "0";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UC_ correctio n_ mode].
        /// </summary>
        /// <value><c>true</c> if [UC_ correctio n_ mode]; otherwise, <c>false</c>.</value>
        public bool UC_CORRECTION_MODE
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_CORRECTION_MODE"))
                    sValue = DicChar["UC_CORRECTION_MODE"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UC_CORRECTION_MODE"] = (value) ? "1" : "0";
                this.SaveUserSetting("UC_CORRECTION_MODE", DicChar["UC_CORRECTION_MODE"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UC_ SetLocke d_ Aft e r_ Save].
        /// </summary>
        /// <value><c>true</c> if [UC_ SetLocke d_ Aft e r_ Save]; otherwise, <c>false</c>.</value>
        public bool UC_SetLockedAfterSave
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_SetLockedAfterSave"))
                    sValue = DicChar["UC_SetLockedAfterSave"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UC_SetLockedAfterSave"] = (value) ? "1" : "0";
                this.SaveUserSetting("UC_SetLockedAfterSave", DicChar["UC_SetLockedAfterSave"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UD_ SetLocke d_ Aft e r_ Save].
        /// </summary>
        /// <value><c>true</c> if [UD_ SetLocke d_ Aft e r_ Save]; otherwise, <c>false</c>.</value>
        public bool UD_SetLockedAfterSave
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_SetLockedAfterSave"))
                    sValue = DicChar["UD_SetLockedAfterSave"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UD_SetLockedAfterSave"] = (value) ? "1" : "0";
                this.SaveUserSetting("UD_SetLockedAfterSave", DicChar["UD_SetLockedAfterSave"]);
            }

        }

        /// <summary>
        /// Gets or sets a value indicating whether [U v_ sho w_ mas k_ searc h_ tab].
        /// </summary>
        /// <value><c>true</c> if [U v_ sho w_ mas k_ searc h_ tab]; otherwise, <c>false</c>.</value>
        public bool UV_ShowMaskSearchTab
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UV_ShowMaskSearchTab"))
                    sValue = DicChar["UV_ShowMaskSearchTab"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UV_ShowMaskSearchTab"] = (value) ? "1" : "0";
                this.SaveUserSetting("UV_ShowMaskSearchTab", DicChar["UV_ShowMaskSearchTab"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UC_ Con v_ e r_ t2_ blac k_ an d_ white].
        /// </summary>
        /// <value><c>true</c> if [UC_ Con v_ e r_ t2_ blac k_ an d_ white]; otherwise, <c>false</c>.</value>
        public bool UC_Convert2BlackAndWhite
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_Convert2BlackAndWhite"))
                    sValue = DicChar["UC_Convert2BlackAndWhite"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UC_Convert2BlackAndWhite"] = (value) ? "1" : "0";
                this.SaveUserSetting("UC_Convert2BlackAndWhite", DicChar["UC_Convert2BlackAndWhite"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UD_ Con v_ e r_ t2_ blac k_ an d_ white].
        /// </summary>
        /// <value><c>true</c> if [UD_ Con v_ e r_ t2_ blac k_ an d_ white]; otherwise, <c>false</c>.</value>
        public bool UD_Convert2BlackAndWhite
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_Convert2BlackAndWhite"))
                    sValue = DicChar["UD_Convert2BlackAndWhite"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UD_Convert2BlackAndWhite"] = (value) ? "1" : "0";
                this.SaveUserSetting("UD_Convert2BlackAndWhite", DicChar["UD_Convert2BlackAndWhite"]);
            }
        }

        /// <summary>
        /// Gets or sets the name of the UV_ LA s t_ searc h_ mas k_.
        /// </summary>
        /// <value>The name of the UV_ LA s t_ searc h_ mas k_.</value>
        public string UV_LastSearchMaskName
        {
            get
            {
                string sSearchMask = string.Empty;
                if (DicChar.ContainsKey("UV_LastSearchMaskName"))
                    sSearchMask = DicChar["UV_LastSearchMaskName"];
                return sSearchMask;
            }
            set
            {
                DicChar["UV_LastSearchMaskName"] = value;
                this.SaveUserSetting("UV_LastSearchMaskName", DicChar["UV_LastSearchMaskName"]);
            }
        }
        /// <summary>
        /// Gets or sets the UV_ LA s t_ searc h_ modul.
        /// </summary>
        /// <value>The UV_ LA s t_ searc h_ modul.</value>
        public int UV_LastSearchModul
        {
            get
            {
                int iModul = 0;
                // Needs the preloaded key. An unparsable value gives 0.
                if (!int.TryParse(DicChar["UV_LastSearchModul"], out iModul))
                    iModul = 0;
                return iModul;
            }
            set
            {
                DicChar["UV_LastSearchModul"] = value.ToString();
                this.SaveUserSetting("UV_LastSearchModul", DicChar["UV_LastSearchModul"]);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [UA show published docs].
        /// </summary>
        /// <value><c>true</c> if [UA show published docs]; otherwise, <c>false</c>.</value>
	    public bool UAShowPublishedDocs
	    {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UAShowPublishedDocs"))
                    sValue = DicChar["UAShowPublishedDocs"];

                return sValue.Equals("1");
            }
		    set
		    {
                this.SaveUserSettingsFlag("UAShowPublishedDocs", value);
                DicChar["UAShowPublishedDocs"] = (value) ? "1" : "0";
            }
	    }

        /// <summary>
        /// Gets or sets a value indicating whether [UA show wiedervorlagen].
        /// </summary>
        /// <value><c>true</c> if [UA show wiedervorlagen]; otherwise, <c>false</c>.</value>
        public bool UAShowWiedervorlagen
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UAShowWiedervorlagen"))
                    sValue = DicChar["UAShowWiedervorlagen"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UAShowWiedervorlagen", value);
                DicChar["UAShowWiedervorlagen"] = (value) ? "1" : "0";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UA show workflow monitor].
        /// </summary>
        /// <value><c>true</c> if [UA show workflow monitor]; otherwise, <c>false</c>.</value>
        public bool UAShowWorkflowMonitor
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UAShowWorkflowMonitor"))
                    sValue = DicChar["UAShowWorkflowMonitor"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UAShowWorkflowMonitor", value);
                DicChar["UAShowWorkflowMonitor"] = (value) ? "1" : "0";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UA show job archiv control].
        /// </summary>
        /// <value><c>true</c> if [UA show job archiv control]; otherwise, <c>false</c>.</value>
        public bool UAShowJobArchivCtrl
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UAShowJobArchivCtrl"))
                    sValue = DicChar["UAShowJobArchivCtrl"];

                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UAShowJobArchivCtrl", value);
                DicChar["UAShowJobArchivCtrl"] = (value) ? "1" : "0";
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [EXPA s_ MAI l_ ann o_ branding].
        /// </summary>
        /// <value><c>true</c> if [EXPAS_MAI l_ ann o_ branding]; otherwise, <c>false</c>.</value>
	    public bool EXPAS_MAIL_ANNO_BRANDING
	    {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EXPAS_MAIL_ANNO_BRANDING"))
                    sValue = DicChar["EXPAS_MAIL_ANNO_BRANDING"];

                return sValue.Equals("1");
            }
		    set
		    {
                DicChar["EXPAS_MAIL_ANNO_BRANDING"] = value ? "1" : "0";
                this.SaveUserSetting("EXPAS_MAIL_ANNO_BRANDING", DicChar["EXPAS_MAIL_ANNO_BRANDING"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Expa s_ ex p_ anno_ branding].
        /// </summary>
        /// <value><c>true</c> if [Expa s_ ex p_ anno_ branding]; otherwise, <c>false</c>.</value>
        public bool EXPAS_EXP_ANNO_BRANDING
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EXPAS_EXP_ANNO_BRANDING"))
                    sValue = DicChar["EXPAS_EXP_ANNO_BRANDING"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["EXPAS_EXP_ANNO_BRANDING"] = value ? "1" : "0";
                this.SaveUserSetting("EXPAS_EXP_ANNO_BRANDING", DicChar["EXPAS_EXP_ANNO_BRANDING"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [DTVXM l_ ex p_ anno_ branding].
        /// </summary>
        /// <value><c>true</c> if [DTVXM l_ ex p_ anno_ branding]; otherwise, <c>false</c>.</value>
        public bool DTVXML_EXP_ANNO_BRANDING
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("DTVXML_EXP_ANNO_BRANDING"))
                    sValue = DicChar["DTVXML_EXP_ANNO_BRANDING"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["DTVXML_EXP_ANNO_BRANDING"] = value ? "1" : "0";
                this.SaveUserSetting("DTVXML_EXP_ANNO_BRANDING", DicChar["DTVXML_EXP_ANNO_BRANDING"]);
            }
        }

        /// <summary>
        /// kathago CSV Export path
        /// </summary>
        /// <value>The kathago CSV export path.</value>
        public string KATHAGO_CSV_EXPORT_PATH
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("KATHAGO_CSV_EXPORT_PATH"))
                    sValue = DicChar["KATHAGO_CSV_EXPORT_PATH"];
                return sValue;
            }
            set
            {
                DicChar["KATHAGO_CSV_EXPORT_PATH"] = value;
                this.SaveUserSetting("KATHAGO_CSV_EXPORT_PATH", DicChar["KATHAGO_CSV_EXPORT_PATH"]);
            }
        }

        /// <summary>
        /// SAP CSV Export path
        /// </summary>
        /// <value>The SAP CSV export path.</value>
        public string SAP_CSV_EXPORT_PATH
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("SAP_CSV_EXPORT_PATH"))
                    sValue = DicChar["SAP_CSV_EXPORT_PATH"];
                return sValue;
            }
            set
            {
                DicChar["SAP_CSV_EXPORT_PATH"] = value;
                this.SaveUserSetting("SAP_CSV_EXPORT_PATH", DicChar["SAP_CSV_EXPORT_PATH"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Allo w_ nex t_ onl y_ b y_ doc_ complete].
        /// </summary>
        /// <value><c>true</c> if [Allo w_ nex t_ onl y_ b y_ doc_ complete]; otherwise, <c>false</c>.</value>
        public bool AllowNextOnlyByDocComplete
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("AllowNextOnlyByDocComplete"))
                    sValue = DicChar["AllowNextOnlyByDocComplete"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["AllowNextOnlyByDocComplete"] = value ? "1" : "0";
                this.SaveUserSetting("AllowNextOnlyByDocComplete", DicChar["AllowNextOnlyByDocComplete"]);
            }
        }
        /// <value>The WE b_ B u_ W k_ CULUM n_ OR d e r_ DOC.</value>
        public string WEB_BU_WK_COLUMN_ORDER_DOC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WEB_BU_WK_COLUMN_ORDER_DOC"))
                    sValue = DicChar["WEB_BU_WK_COLUMN_ORDER_DOC"];
                return sValue;
            }
            set
            {
                DicChar["WEB_BU_WK_COLUMN_ORDER_DOC"] = value;
                this.SaveUserSetting("WEB_BU_WK_COLUMN_ORDER_DOC", DicChar["WEB_BU_WK_COLUMN_ORDER_DOC"]);
            }
        }

        /// <value>The WE b_ B u_ W k_ CULUM n_ OR d e r_ ALL.</value>
        public string WEB_BU_WK_COLUMN_ORDER_ALL
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WEB_BU_WK_COLUMN_ORDER_ALL"))
                    sValue = DicChar["WEB_BU_WK_COLUMN_ORDER_ALL"];
                return sValue;
            }
            set
            {
                DicChar["WEB_BU_WK_COLUMN_ORDER_ALL"] = value;
                this.SaveUserSetting("WEB_BU_WK_COLUMN_ORDER_ALL", DicChar["WEB_BU_WK_COLUMN_ORDER_ALL"]);
            }
        }

        /// <value><c>true</c> if [Allo w_ nex t_ onl y_ b y_ doc_ complet e_ UC].</value>
        public bool AllowNextOnlyByDocComplete_UC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("AllowNextOnlyByDocComplete_UC"))
                    sValue = DicChar["AllowNextOnlyByDocComplete_UC"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["AllowNextOnlyByDocComplete_UC"] = value ? "1" : "0";
                this.SaveUserSetting("AllowNextOnlyByDocComplete_UC", DicChar["AllowNextOnlyByDocComplete_UC"]);
            }
        }

        /// <summary>
        /// Gets or sets the UV_ standard field settings.
        /// </summary>
        /// <value>The UV_ standard field settings.</value>
        public UV_SYSFIELDS UVStandardFieldSettings
        {
            get
            {
                string sValue = string.Empty;
        		if(DicChar.ContainsKey("UVStandardFieldSettings"))
        			sValue = DicChar ["UVStandardFieldSettings"];

				// A missing or non-numeric value gives 0.
				Int32 nVal = 0;
        		Int32.TryParse(sValue, out nVal);

                return (UV_SYSFIELDS)nVal;
            }
            set
            {
        		DicChar ["UVStandardFieldSettings"] = ((int)value).ToString();
                this.SaveUserSetting("UVStandardFieldSettings", DicChar ["UVStandardFieldSettings"]);
            }
        }

        /// <value>The DT v_ Anmeldename.</value>
        public string DTV_Anmeldename
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("DTV_Anmeldename"))
                    sValue = DicChar["DTV_Anmeldename"];
                return sValue;
            }
            set
            {
                DicChar["DTV_Anmeldename"] = value;
                this.SaveUserSetting("DTV_Anmeldename", DicChar["DTV_Anmeldename"]);
            }
        }

        /// <value>The LEERDO k_ TIF.</value>
        public int LEERDOK
        {
            get
            {
                if (DicChar.ContainsKey("LEERDOK_TIF"))
                    int.TryParse(DicChar["LEERDOK_TIF"], out this._nLEERDOK);

                return _nLEERDOK;
            }
            set
            {
                DicChar["LEERDOK_TIF"] = value.ToString();
                this.SaveUserSetting("LEERDOK_TIF", DicChar["LEERDOK_TIF"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [LEERDO k_ AUTO].
        /// </summary>
        /// <value><c>true</c> if [LEERDO k_ AUTO]; otherwise, <c>false</c>.</value>
        public bool LEERDOK_AUTO
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("LEERDOK_AUTO"))
                    sValue = DicChar["LEERDOK_AUTO"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["LEERDOK_AUTO"] = value ? "1" : "0";
                // In scan-client mode the value is kept in the dictionary only.
                if (!this._SystemContext.Data.ScanClientModusUD)
                    this.SaveUserSetting("LEERDOK_AUTO", DicChar["LEERDOK_AUTO"]);
            }
        }

        /// <summary>
        /// Gets or sets the EXPA s_ E p_ DI r_ XML.
        /// </summary>
        /// <value>The EXPA s_ E p_ DI r_ XML.</value>
        public string EXPAS_EXP_DIR_XML
        {
            get
            {
                // The indexer throws if the key is missing; the constructor preloads it.
                return this.DicChar["EXPAS_EXP_DIR_XML"];
            }
            set
            {
                this.DicChar["EXPAS_EXP_DIR_XML"] = value;
                this.SaveUserSetting("EXPAS_EXP_DIR_XML", this.DicChar["EXPAS_EXP_DIR_XML"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UA_ FILTE r_ BEI m_ EINLADEN].
        /// </summary>
        /// <value><c>true</c> if [UA_ FILTE r_ BEI m_ EINLADEN]; otherwise, <c>false</c>.</value>
        public bool UA_FILTER_BEIM_EINLADEN
        {            
            get
		    {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UA_FILTER_BEIM_EINLADEN"))
                    sValue = DicChar["UA_FILTER_BEIM_EINLADEN"];

                return sValue.Equals("1");
            }
            set
		    {
                DicChar["UA_FILTER_BEIM_EINLADEN"] = value ? "1" : "0";
                this.SaveUserSetting("UA_FILTER_BEIM_EINLADEN", DicChar["UA_FILTER_BEIM_EINLADEN"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [UC_ FILTE r_ BEI m_ EINLADEN]. 
        /// </summary>
        /// <value><c>true</c> if [UC_ FILTE r_ BEI m_ EINLADEN]; otherwise, <c>false</c>.</value>
        public bool UC_FILTER_BEIM_EINLADEN
        {            
            get
		    {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_FILTER_BEIM_EINLADEN"))
                    sValue = DicChar["UC_FILTER_BEIM_EINLADEN"];

                return sValue.Equals("1");
            }
            set
		    {
                DicChar["UC_FILTER_BEIM_EINLADEN"] = value ? "1" : "0";
                this.SaveUserSetting("UC_FILTER_BEIM_EINLADEN", DicChar["UC_FILTER_BEIM_EINLADEN"]);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [mngm t_ SAVEALL FLAG].
        /// </summary>
        /// <value><c>true</c> if [mngm t_ SAVEALL FLAG]; otherwise, <c>false</c>.</value>
        public bool MngmtSaveAllFlag
        {            
            get
		    {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("MngmtSaveAllFlag"))
                    sValue = DicChar["MngmtSaveAllFlag"];
                return sValue.Equals("1");
            }
            set
		    {
                DicChar["MngmtSaveAllFlag"] = value ? "1" : "0";
                this.SaveUserSetting("MngmtSaveAllFlag", DicChar["MngmtSaveAllFlag"]);
			}
        }


        /// <summary>
        /// Gets or sets a value indicating whether [Rese t_ parameter_ beim_ Eingabehefte n].
        /// </summary>
        /// <value><c>true</c> if [Rese t_ parameter_ beim_ Eingabehefte n]; otherwise, <c>false</c>.</value>
		public bool RP_Eingabe
		{
			get
			{
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_RP_Eingabe"))
                    sValue = DicChar["UD_RP_Eingabe"];
                return sValue.Equals("1");
			}
			set
			{
                DicChar["UD_RP_Eingabe"] = value ? "1" : "0";
                this.SaveUserSetting("UD_RP_Eingabe", DicChar["UD_RP_Eingabe"]);
			}
		}


        /// <summary>
        /// Gets or sets a value indicating whether [Rese t_ parameter_ beim_ analyse n].
        /// </summary>
        /// <value><c>true</c> if [Rese t_ parameter_ beim_ analyse n]; otherwise, <c>false</c>.</value>
		public bool RP_Analyse
		{
			get
			{
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_RP_Analyse"))
                    sValue = DicChar["UD_RP_Analyse"];
                return sValue.Equals("1");
			}
			set
			{
                DicChar["UD_RP_Analyse"] = value ? "1" : "0";
                this.SaveUserSetting("UD_RP_Analyse", DicChar["UD_RP_Analyse"]);
			}
		}


        /// <value>The str benutzer email.</value>
        public string StrBenutzerEmail
        {
            get { return this.m_strBenutzerEmail; }
            set
            {
                this.m_strBenutzerEmail = value;
                // Written to BENUTZER at once through the shared _con, which is opened if needed
                // and left open. Without a user code only the field changes.
                if (!string.IsNullOrWhiteSpace(this.m_strKuerzel))
                {
                    if (this._con.State != System.Data.ConnectionState.Open)
                        this._con.Open();
                    OdbcCommand myOdbcCommand = new OdbcCommand("", this._con);

                    myOdbcCommand.CommandText = "update BENUTZER set EMAIL=? where KUERZEL=?";
                    myOdbcCommand.Parameters.AddWithValue("", this.m_strBenutzerEmail);
                    myOdbcCommand.Parameters.AddWithValue("", this.m_strKuerzel);
                    myOdbcCommand.ExecuteNonQuery();
                }
            }
        }

        /// <value>The STR kuerzel.</value>
        public string StrKuerzel
        {
            get { return this.m_strKuerzel; }
            // Changing the code makes UsrInfo and StellvertreterInfos load for the new user. The
            // dictionary and the folder caches keep the data they already hold.
            set { this.m_strKuerzel = value; }
        }

        /// <value>The STR passwd.</value>
        public string StrPasswd
        {
            get { return this.m_strPasswd; }
        }

        /// <value>The name of the STR user.</value>
        public string StrUserName
        {
            get
            {
                return this.m_strUserName;
            }
            set
            {
                this.m_strUserName = value;
                // Written to BENUTZER at once through the shared _con, which is opened if needed
                // and left open. Without a user code only the field changes.
                if (!string.IsNullOrWhiteSpace(this.m_strKuerzel))
                {
                    if (this._con.State != System.Data.ConnectionState.Open)
                        this._con.Open();

                    OdbcCommand myOdbcCommand = new OdbcCommand("", this._con);

                    myOdbcCommand.CommandText = "update BENUTZER set NAME=? where KUERZEL=?";
                    myOdbcCommand.Parameters.AddWithValue("", this.m_strUserName);
                    myOdbcCommand.Parameters.AddWithValue("", this.m_strKuerzel);
                    myOdbcCommand.ExecuteNonQuery();
                }
            }
        }

        /// <value>The STR user ini.</value>
        public string StrUserIni
        {
            get { return this._sUserIni; }
        }


        /// <summary>
        /// Gets or sets the DT v w_ TARGETDIR.
        /// </summary>
        /// <value>The DT v w_ TARGETDIR.</value>
        public string DTV_TARGETDIR
        {
            get
            {
                return DicChar["DTV_TARGETDIR"];
            }
            set
            {
                DicChar["DTV_TARGETDIR"] = value;
                this.SaveUserSetting("DTV_TARGETDIR", DicChar["DTV_TARGETDIR"]);
            }
        }

        /// <summary>
        /// Gets or sets the DT v w_ PWD.
        /// </summary>
        /// <value>The DT v w_ PWD.</value>
        public string DTV_PWD
        {
            get
            {
                return DicChar["DTV_PWD"];
            }
            set
            {
                DicChar["DTV_PWD"] = value;
                this.SaveUserSetting("DTV_PWD", DicChar["DTV_PWD"]);
            }
        }

        /// <summary>
        /// Gets or sets the DT v w_ SOURCEDIR.
        /// </summary>
        /// <value>The DT v w_ SOURCEDIR.</value>
        public string DTV_SOURCEDIR
        {
            get
            {
                return DicChar["DTV_SOURCEDIR"];
            }
            set
            {
                DicChar["DTV_SOURCEDIR"] = value;
                this.SaveUserSetting("DTV_SOURCEDIR", DicChar["DTV_SOURCEDIR"]);
            }
        }

        /// <summary>
        /// Gets or sets the DT v w_ berater.
        /// </summary>
        /// <value>The DT v w_ berater.</value>
        public int DTV_Berater
        {
            get
            {
                // -1 only when the key is missing. The constructor preloads "", which parses to 0.
                int iValue = -1;
                if (DicChar.ContainsKey("DTV_Berater"))
                    int.TryParse(DicChar["DTV_Berater"], out iValue);

                return iValue;
            }
            set
            {
                DicChar["DTV_Berater"] = value.ToString();
                this.SaveUserSetting("DTV_Berater", DicChar["DTV_Berater"]);
            }
        }

        /// <summary>
        /// Gets or sets the WA c_ DI r_ AUSTAUSCHPFAD.
        /// </summary>
        /// <value>The WA c_ DI r_ AUSTAUSCHPFAD.</value>
        public string WAC_DIR_AUSTAUSCHPFAD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("Dir_WAC_AUSTAUSCHPFAD"))
                    sValue = DicChar["Dir_WAC_AUSTAUSCHPFAD"];
                
                return sValue;
            }
            set
            {
                DicChar["Dir_WAC_AUSTAUSCHPFAD"] = value;
                this.SaveUserSetting("Dir_WAC_AUSTAUSCHPFAD", DicChar["Dir_WAC_AUSTAUSCHPFAD"]);
            }
        }


        #region global scalarvalues

        #region UC_IsMaximized
        /// <summary>
        /// Gets or sets a value indicating whether the UC-Windows is maximized on start.
        /// </summary>
        /// <value><c>true</c> if [UC_ is maximized]; otherwise, <c>false</c>.</value>
        public bool UC_IsMaximized
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UC_IsMaximized"))
                    sValue = DicChar["UC_IsMaximized"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UC_IsMaximized"] = value ? "1" : "0";
                this.SaveUserSetting("UC_IsMaximized", DicChar["UC_IsMaximized"]);
            }
        }
	    #endregion

	    #region UD_IsMaximized
        /// <summary>
        /// Gets or sets a value indicating whether the UD-Window is maximized on start.
        /// </summary>
        /// <value><c>true</c> if [UD_ is maximized]; otherwise, <c>false</c>.</value>
        public bool UD_IsMaximized
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_IsMaximized"))
                    sValue = DicChar["UD_IsMaximized"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["UD_IsMaximized"] = value ? "1" : "0";
                this.SaveUserSetting("UD_IsMaximized", DicChar["UD_IsMaximized"]);
            }
        }
	    #endregion	

	    #region PrintModus

        /// <summary>
        /// Sets the print modus of the given modul.
        /// </summary>
        /// <param name="modul">The modul.</param>
        /// <param name="iPrintModus">The print modus.</param>
        public void SetPrintModus(common_cs.UniarchModul modul, int iPrintModus)
        {
            switch (modul)
            {
                case common_cs.UniarchModul.UD:
                    this.UD_PrintModus = iPrintModus;
                    break;
                case common_cs.UniarchModul.UC:
                    this.UC_PrintModus = iPrintModus;
                    break;
                case common_cs.UniarchModul.UA:
                    this.UA_PrintModus = iPrintModus;
                    break;
                default:
                    break;
            }
        }
        
        #region UD_PrintModus
        /// <summary>
        /// Gets or sets the UD_ print modus.
        /// </summary>
        /// <value>The UD_ print modus.</value>
        public int UD_PrintModus
        {
            get
            {
                int iModus = 0;
                // Needs the preloaded key. An unparsable value gives 0.
                if (!int.TryParse(DicChar["UD_PrintModus"], out iModus))
                    iModus = 0;
                return iModus;
            }
            set
            {
                DicChar["UD_PrintModus"] = value.ToString();
                this.SaveUserSetting("UD_PrintModus", DicChar["UD_PrintModus"]);
            }
        }
	    #endregion	

	    #region UC_PrintModus
        /// <summary>
        /// Gets or sets the UC_ print modus.
        /// </summary>
        /// <value>The UC_ print modus.</value>
        public int UC_PrintModus
        {
            get
            {
                int iModus = 0;
                if (!int.TryParse(DicChar["UC_PrintModus"], out iModus))
                    iModus = 0;
                return iModus;
            }
            set
            {
                DicChar["UC_PrintModus"] = value.ToString();
                this.SaveUserSetting("UC_PrintModus", DicChar["UC_PrintModus"]);
            }
        }
        #endregion
        #region UA_PrintModus
        /// <summary>
        /// Gets or sets the UA_ print modus.
        /// </summary>
        /// <value>The UA_ print modus.</value>
        public int UA_PrintModus
        {
            get
            {
                int iModus = 0;
                if (!int.TryParse(DicChar["UA_PrintModus"], out iModus))
                    iModus = 0;
                return iModus;
            }
            set
            {
                DicChar["UA_PrintModus"] = value.ToString();
                this.SaveUserSetting("UA_PrintModus", DicChar["UA_PrintModus"]);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Gets or sets the default length of the list of last used mandants.
        /// </summary>
        /// <value>The UD_ last user mands def len.</value>
        public int UD_LastUserMandsDefLen
        {
            get
            {
                int iLen = 0;
                // Only an unparsable value gives 10; a stored "0" returns 0.
                if (!int.TryParse(DicChar["UD_LastUserMandsDefLen"], out iLen))
                    iLen = 10;
                return iLen;
            }
            set
            {
                DicChar["UD_LastUserMandsDefLen"] = value.ToString();
                this.SaveUserSetting("UD_LastUserMandsDefLen", DicChar["UD_LastUserMandsDefLen"]);
            }
        }

        #endregion

        #region Benutzer-Ordner
        /// <summary>
        /// Erstellt die Ordner-View des Benutzers
        /// </summary>
        /// <returns>Fehler oder null</returns>
        internal UAManagement.CManageError CreateIfNotExistUserViews()
        {
            // Opens its own connection and returns the helper's error, or null.
            using (OdbcConnection con = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return User.CreateUserOrdnerView(this.m_strKuerzel, con, this._SystemContext.Data.DBContext.DbType);
            }
        }

        /// <summary>
        /// Löscht die Ordner-Tabelle des Benutzers und baut die Ordner-View neu auf
        /// </summary>
        /// <returns>true bei Erfolg</returns>
        internal bool BuildUserTable()
        {
            // The steps run in order: drop the table "<user>_ORDNER" if present, delete the user's
            // folder view, then create it again (ABC_ORDNER for user ABC). The MSSQL branch checks
            // sysobjects, and other databases use "drop table if exists".
            bool bResult = true;
            using (OdbcConnection con = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
            {
                OdbcCommand cmd = null;
                try
                {
                    con.Open();
                    cmd = new OdbcCommand("select KUERZEL from BENUTZER", con);
                    cmd.Parameters.Clear();
                    string sTableName = string.Format("{0}_ORDNER", this.m_strKuerzel);
                    if (this._SystemContext.Data.DBContext.DbType == DBType.MSSQL)
                        cmd.CommandText = string.Format("if exists (select * from sysobjects where name='{0}' and xtype='U') exec(' drop table {0} ')", sTableName);
                    else
                        cmd.CommandText = string.Format("drop table if exists {0}", sTableName);
                    cmd.ExecuteNonQuery();

                    UAManagement.CManageError error = User.DeleteUserOrdnerView(this.m_strKuerzel, con, this._SystemContext.Data.DBContext.DbType);
                    if (error != null)
                        throw new Exception(error.ErrorMsg);

                    error = User.CreateUserOrdnerView(this.m_strKuerzel, con, this._SystemContext.Data.DBContext.DbType);
                    if (error != null)
                        throw new Exception(error.ErrorMsg);
                }
                catch (Exception)
                {
                    // Any failure gives false, and the error message is not kept.
                    bResult = false;
                }
                return bResult;
            }
        }
        #endregion

		#region Einstellungen f.Fibu

        /// <summary>
        /// Liest mehrere Fibu-charProperties ein
        /// </summary>
        /// <param name="propertys">die einzulesenden Properties</param>
        protected void GetPropertys(PropertyItem[] propertys)
        {
            foreach (PropertyItem item in propertys)
                GetProperty(item.Section, item.Property, item.Default);
        }

        /// <summary>
        /// Liest die Fibu-charProperty eines Moduls ein (wie in INI-Datei eingetragen)
        /// </summary>
        /// <param name="sSection">Sx.B.: DORRINEX || ADATA || WAC</param>
        /// <param name="sProperty">Sx.B.: AUSTAUSCHPFAD || DIREKTEXPORT</param>
        /// <param name="sDefault">Default, wenn nicht gesetzt</param>
        protected void GetProperty(string sSection, string sProperty, string sDefault)
        {
            if (string.IsNullOrEmpty(sProperty))
            {
                throw new ArgumentException("Parameter : Property darf nicht 'null' oder 'Empty' sein.");
            }

            // The cache key is "Section_Property", or just the property when the section is empty.
            // ("ADATA", "XSD") gives "ADATA_XSD", ("", "DocFilter") stays "DocFilter", and ("Dir",
            // "WAC_AUSTAUSCHPFAD") gives "Dir_WAC_AUSTAUSCHPFAD", the key that
            // WAC_DIR_AUSTAUSCHPFAD reads.
            string sCombinedKey = string.Empty;

            // der key in der Db sollte den gleichen Namen wie der Key in der INI-Datei haben, daher kann die merge datei genutzt werden
            if (!string.IsNullOrEmpty(sSection))
                sCombinedKey = sSection + "_" + sProperty;
            else
                sCombinedKey = sProperty;
            // Only a key that is not cached yet is loaded, so the first value for a key stays for
            // the lifetime of this object. To read a key from the database again, a caller must
            // remove it first, as GetLastSelectedWorkflowForApplication does.
            if (!this._dicFibuCharProperties.ContainsKey(sCombinedKey))
            {
                // siehe DB-Ini & User-INI Merge
                string sValue = string.Empty;
                string textValue = string.Empty;

                this.LoadUserSetting(sCombinedKey, out sValue, out textValue);

                if (!string.IsNullOrEmpty(sValue))
                {
                    this._dicFibuCharProperties[sCombinedKey] = sValue;
                }

                // When both come back non-empty, the text value replaces the plain value, so
                // textValue takes precedence.
                if (!string.IsNullOrEmpty(textValue))
                {
                    this._dicFibuCharProperties[sCombinedKey] = textValue;
                }

            }

            // Wenn in den Benutzereinstellungen nicht vorhanden, dann 
            // in der alten INI-Datei aus den  Default-Daten versuchen zu lesen
            //==================================================================
            if (!this._dicFibuCharProperties.ContainsKey(sCombinedKey))
            {
                // Reached only when the database gave neither value, so the user INI file and the
                // given default are used instead. _sUserIni stays empty when the system has
                // DocSrvInfo set.
                string sValue = UAManagement.Helpers.CHelpFunctions.GetValueFromUserIni(sSection, sProperty, sDefault, this._sUserIni);


                // The key is stored even when the result is empty. After GetProperty the key is in
                // the cache, so indexer reads such as DicChar["VIEW_SYSFLD"] do not throw
                // KeyNotFoundException.
                this._dicFibuCharProperties[sCombinedKey] = sValue;
            }
        }

        /// <summary>
        /// Liest die Benutzerrechte aus dem Rechte-String des Benutzers
        /// </summary>
        private int FillUserRights()
        {
            // Rechte holen
            //===================================================================
            UAManagement.FENSAREX.GlobaleRechteInfo ggi =
                UAManagement.FENSAREX.CGlobaleRechte.GetObjectFromString(this._sRechte);
            // Every Can* flag stays false until this runs at the end of the constructor.
            this._bCanStartUnides = ggi.CanStartUnides;
            this._bCanStartUnicaptute = ggi.CanStartUnicapture;
            this._bCanStartUniView = ggi.CanStartUniView;
            this._bCanStartArchivManager = ggi.CanStartArchivManager;
            this._bCanStartBenutzerManager = ggi.CanStartBenutzerManager;
            this._bCanExport = ggi.CanExport;
            this._bCanPrint = ggi.CanPrint;
            this._bCanEdit = ggi.CanEdit;
            this._bCanDmsExport = ggi.CanDmsExport;
            this._bCanSendAsEMail = ggi.CanSendAsEMail;
            this._bCanStartWebUnides = ggi.CanStartWebUnides;
            this._bCanStartWebUnicature = ggi.CanStartWebUnicapture;
            this._bCanStartWebUniView = ggi.CanStartWebUniView;
            this._bCanStartWebVerwaltung = ggi.CanStartWebVerwaltung;
            this._bCanStartWebWorkflow = ggi.CanStartWebWorkflow;
            this._bCanChangeDMSSetting = ggi.CanChangeDmsSettings;

            return 0;
        }
		#endregion

        #region UserInfo

        #region public Methoden



        /// <summary>
        ///  Gibt eine zusammengebaute String fuer username-anmelde-name zurueck.
        ///  Für die Titelleiste.
        /// </summary>
        /// <returns></returns>
        [Obsolete("Bitte benutzen Sie stattdessen UserInfo.CombinedUserString")]
        public string GetCombinedUserString()
        {
            string strRetVal = string.Empty;

            // Gives "Name (ABC)" for user ABC, or an empty string when there is no user code.
            if (!string.IsNullOrEmpty(this.StrKuerzel))
            {
                strRetVal = string.Format("{0} ({1})", this.StrUserName, this.StrKuerzel);
            }

            return strRetVal;
        }

        #endregion


        #endregion


        #region destructor
        private bool _bDispose = false;

        /// <summary>
        /// Finalizes an instance of the <see cref="CUserContextData"/> class.
        /// </summary>
        ~CUserContextData()
        {
            this.Dispose();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Runs its body at most once; the finalizer calls it as well.
            if (!this._bDispose)
            {

                // Errors are swallowed here. An exception escaping on the finalizer thread would
                // terminate the process.
                try
                {
                    // When this object uses the application's own session, only the user is
                    // released from it. A session of its own is closed instead.
                    if (this.SystemContext.Data.SessionUID == this.SessionUID)
                    {
                        this.SystemContext.Data.SessionMng.ReleaseUserFromSessionTSafe(this.SystemContext.Data.SessionUID);
                    }
                    else
                    {
                        this.SystemContext.Data.SessionMng.CloseSessionTSafe(this.SessionUID);
                    }
                }
                catch { }
            }
            // Set outside the check so that repeated calls do nothing.
            this._bDispose = true;
        }

        #endregion


        /// <value><c>true</c> if [appendedfields_ eingabe].</value>
        public bool Appendedfields_Eingabe
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UD_Appendedfields_Eingabe"))
                    sValue = DicChar["UD_Appendedfields_Eingabe"];
                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("UD_Appendedfields_Eingabe", value);
                DicChar["UD_Appendedfields_Eingabe"] = (value) ? "1" : "0";
            }
        }

        /// <value><c>true</c> if [ShowFibuDeleted].</value>
        public bool ShowFibuDeleted
        {
            get
            {
                bool bDef = true;
                if (DicChar.ContainsKey("ShowFibuDeleted"))
                {
                    Int32 iVal = 1;
                    // Defaults to true. Any non-zero number is true and "0" is false; a
                    // non-numeric value keeps true.
                    if (Int32.TryParse(DicChar["ShowFibuDeleted"], out iVal))
                        bDef = Convert.ToBoolean(iVal);
                }
                return bDef;
            }
            set
            {
                this.SaveUserSettingsFlag("ShowFibuDeleted", value);
                DicChar["ShowFibuDeleted"] = (value) ? "1" : "0";
            }
        }

        /// <value><c>true</c> if [Eable Doublette n_ Check].</value>
        public bool EnableDoublettenCheck
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EnableDoublettenCheck"))
                    sValue = DicChar["EnableDoublettenCheck"];

                return sValue.Equals("1");
            }
            set
            {
                DicChar["EnableDoublettenCheck"] = value ? "1" : "0";
                this.SaveUserSetting("EnableDoublettenCheck", DicChar["EnableDoublettenCheck"]);
            }
        }

        /// <value><c>true</c> if [show tool tip by pages].</value>
        public bool ShowToolTipByPages
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ShowToolTipByPages"))
                    sValue = DicChar["ShowToolTipByPages"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["ShowToolTipByPages"] = value ? "1" : "0";
                this.SaveUserSetting("ShowToolTipByPages", DicChar["ShowToolTipByPages"]);
            }
        }

        #region Sceye
        /// <summary>
        /// Gets or sets a value indicating whether [scey e_ enable].
        /// </summary>
        /// <value><c>true</c> if [scey e_ enable]; otherwise, <c>false</c>.</value>
        public bool SceyeEnable
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EnableSceye"))
                    sValue = DicChar["EnableSceye"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["EnableSceye"] = value ? "1" : "0";
                this.SaveUserSetting("EnableSceye", DicChar["EnableSceye"]);
            }
        }
        /// <summary>
        /// Gets or sets the scey e_ options.
        /// </summary>
        /// <value>The scey e_ options.</value>
        public string SceyeOptions
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("SceyeOptions"))
                    sValue = DicChar["SceyeOptions"];
                return sValue;
            }
            set
            {
                DicChar["SceyeOptions"] = value;
                this.SaveUserSetting("SceyeOptions", DicChar["SceyeOptions"]);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [scey e_ enable] in UC.
        /// </summary>
        /// <value><c>true</c> if [scey e_ enable UC]; otherwise, <c>false</c>.</value>
        public bool SceyeEnableUC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EnableSceyeUC"))
                    sValue = DicChar["EnableSceyeUC"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["EnableSceyeUC"] = value ? "1" : "0";
                this.SaveUserSetting("EnableSceyeUC", DicChar["EnableSceyeUC"]);
            }
        }
        /// <summary>
        /// Gets or sets the scey e_ options in UC.
        /// </summary>
        /// <value>The scey e_ options UC.</value>
        public string SceyeOptionsUC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("SceyeOptionsUC"))
                    sValue = DicChar["SceyeOptionsUC"];
                return sValue;
            }
            set
            {
                DicChar["SceyeOptionsUC"] = value;
                this.SaveUserSetting("SceyeOptionsUC", DicChar["SceyeOptionsUC"]);
            }
        }
        #endregion

        /// <value>The WE b_ WFRECHERCH e_ ARCHIVE d_ COLUM n_ ORDER.</value>
        public string WEB_WFRECHERCHE_ARCHIVED_COLUMN_ORDER
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WEB_WFRECHERCHE_ARCHIVED_COLUMN_ORDER"))
                    sValue = DicChar["WEB_WFRECHERCHE_ARCHIVED_COLUMN_ORDER"];
                return sValue;
            }
            set
            {
                DicChar["WEB_WFRECHERCHE_ARCHIVED_COLUMN_ORDER"] = value;
                this.SaveUserSetting("WEB_WFRECHERCHE_ARCHIVED_COLUMN_ORDER", DicChar["WEB_WFRECHERCHE_ARCHIVED_COLUMN_ORDER"]);
            }
        }

        /// <value>The WE b_ WFRECHERCH e_ RUNNIG s_ COLUM n_ ORDER.</value>
        public string WEB_WFRECHERCHE_RUNNIGS_COLUMN_ORDER
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("WEB_WFRECHERCHE_RUNNIGS_COLUMN_ORDER"))
                    sValue = DicChar["WEB_WFRECHERCHE_RUNNIGS_COLUMN_ORDER"];
                return sValue;
            }
            set
            {
                DicChar["WEB_WFRECHERCHE_RUNNIGS_COLUMN_ORDER"] = value;
                this.SaveUserSetting("WEB_WFRECHERCHE_RUNNIGS_COLUMN_ORDER", DicChar["WEB_WFRECHERCHE_RUNNIGS_COLUMN_ORDER"]);
            }
        }

        /// <value>The ANNDOCVIEWE r_ TA b_ ORDE r_ UA.</value>
        public string ANNDOCVIEWER_TAB_ORDER_UA
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ANNDOCVIEWER_TAB_ORDER_UA"))
                    sValue = DicChar["ANNDOCVIEWER_TAB_ORDER_UA"];
                return sValue;
            }
            set
            {
                DicChar["ANNDOCVIEWER_TAB_ORDER_UA"] = value;
                this.SaveUserSetting("ANNDOCVIEWER_TAB_ORDER_UA", DicChar["ANNDOCVIEWER_TAB_ORDER_UA"]);
            }
        }

        /// <value>The ANNDOCVIEWE r_ TA b_ ORDE r_ UD.</value>
        public string ANNDOCVIEWER_TAB_ORDER_UD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ANNDOCVIEWER_TAB_ORDER_UD"))
                    sValue = DicChar["ANNDOCVIEWER_TAB_ORDER_UD"];
                return sValue;
            }
            set
            {
                DicChar["ANNDOCVIEWER_TAB_ORDER_UD"] = value;
                this.SaveUserSetting("ANNDOCVIEWER_TAB_ORDER_UD", DicChar["ANNDOCVIEWER_TAB_ORDER_UD"]);
            }
        }

        /// <value>The ANNDOCVIEWE r_ TA b_ ORDE r_ UC.</value>
        public string ANNDOCVIEWER_TAB_ORDER_UC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ANNDOCVIEWER_TAB_ORDER_UC"))
                    sValue = DicChar["ANNDOCVIEWER_TAB_ORDER_UC"];
                return sValue;
            }
            set
            {
                DicChar["ANNDOCVIEWER_TAB_ORDER_UC"] = value;
                this.SaveUserSetting("ANNDOCVIEWER_TAB_ORDER_UC", DicChar["ANNDOCVIEWER_TAB_ORDER_UC"]);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether verhindert das Ausblenden von UD-Jobs, etc.
        /// </summary>
        /// <value><c>true</c> if [enable job control UD]; otherwise, <c>false</c>.</value>
        public bool JobsEnableUD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EnableJobCtrlUD"))
                    sValue = DicChar["EnableJobCtrlUD"];
                return sValue.Equals("1"); 
            }
            set
            {
                DicChar["EnableJobCtrlUD"] = value ? "1" : "0";
                this.SaveUserSetting("EnableJobCtrlUD", DicChar["EnableJobCtrlUD"]);
            }
        }
        /// <value><c>true</c> if [Eable Bu w k_ contro l_ U d_ false].</value>
        public bool BuWkEnableUD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EnableBuWkCtrlUD"))
                    sValue = DicChar["EnableBuWkCtrlUD"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["EnableBuWkCtrlUD"] = value ? "1" : "0";
                this.SaveUserSetting("EnableBuWkCtrlUD", DicChar["EnableBuWkCtrlUD"]);
            }
        }

        /// <value><c>true</c> if [Eable Bu w k_ contro l_ U d_ MAN d_ filte r_ UC].</value>
        public bool EnableJobCtrlMandFilterUC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ENABLE_JOBCTRL_MANDFILTER_UC"))
                    sValue = DicChar["ENABLE_JOBCTRL_MANDFILTER_UC"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["ENABLE_JOBCTRL_MANDFILTER_UC"] = value ? "1" : "0";
                this.SaveUserSetting("ENABLE_JOBCTRL_MANDFILTER_UC", DicChar["ENABLE_JOBCTRL_MANDFILTER_UC"]);
            }
        }
        /// <value><c>true</c> if [Eable Bu w k_ contro l_ U d_ MAN d_ filter].</value>
        public bool EnableJobCtrlMandFilter
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ENABLE_JOBCTRL_MANDFILTER"))
                    sValue = DicChar["ENABLE_JOBCTRL_MANDFILTER"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["ENABLE_JOBCTRL_MANDFILTER"] = value ? "1" : "0";
                this.SaveUserSetting("ENABLE_JOBCTRL_MANDFILTER", DicChar["ENABLE_JOBCTRL_MANDFILTER"]);
            }
        }
        /// <value><c>true</c> if [Eable Workflow controlle r_ U c_ MAN d_ filter].</value>
        public bool EnableWorkflowCtrlMandFilter
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ENABLE_WORKFLOWCTRL_MANDFILTER"))
                    sValue = DicChar["ENABLE_WORKFLOWCTRL_MANDFILTER"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["ENABLE_WORKFLOWCTRL_MANDFILTER"] = value ? "1" : "0";
                this.SaveUserSetting("ENABLE_WORKFLOWCTRL_MANDFILTER", DicChar["ENABLE_WORKFLOWCTRL_MANDFILTER"]);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [enable job control UC]. 
        /// </summary>
        /// <value><c>true</c> if [enable job control UC]; otherwise, <c>false</c>.</value>
        public bool JobsEnableUC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("EnableJobCtrlUC"))
                    sValue = DicChar["EnableJobCtrlUC"];
                return sValue.Equals("1");
            }
            set
            {
                DicChar["EnableJobCtrlUC"] = value ? "1" : "0";
                this.SaveUserSetting("EnableJobCtrlUC", DicChar["EnableJobCtrlUC"]);
            }
        }

        /// <value><c>true</c> if [show dele x_ source files qry U d_ flag].</value>
        public bool ShowDelSourceFilesQryUD
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ShowDelSourceFilesQryUD"))
                    sValue = DicChar["ShowDelSourceFilesQryUD"];
                return sValue.Equals("1");
            }
            set
            {
                SaveUserSettingsFlag("ShowDelSourceFilesQryUD", value);
                DicChar["ShowDelSourceFilesQryUD"] = (value) ? "1" : "0";
            }
        }
        /// <value><c>true</c> if [show dele x_ source files qry U c_ flag].</value>
        public bool ShowDelSourceFilesQryUC
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ShowDelSourceFilesQryUC"))
                    sValue = DicChar["ShowDelSourceFilesQryUC"];
                return sValue.Equals("1");
            }
            set
            {
                SaveUserSettingsFlag("ShowDelSourceFilesQryUC", value);
                DicChar["ShowDelSourceFilesQryUC"] = (value) ? "1" : "0";
            }
        }
        /// <summary>
        /// Gets the path for export of the query data
        /// </summary>
        /// <value>The KR export path.</value>
        public string KRExportPath
        {
            get { return DicChar["KRExportPath"]; }
            set {
                DicChar["KRExportPath"] = value;
                this.SaveUserSetting("KRExportPath", DicChar["KRExportPath"]);
            }
        }
        
		/// <summary>
		/// aktiviert/deaktiviert den Schnellimport im UD
		/// </summary>
		/// <value><c>true</c> if [direkt import]; otherwise, <c>false</c>.</value>
        public bool DirektImport
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("DirektImport"))
                    sValue = DicChar["DirektImport"];
                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("DirektImport", value);
				DicChar["DirektImport"] = (value) ? "1" : "0";
            }
        }

        /// <summary>
        /// E-Rechnungen in einem eigenen Stapel ablegen
        /// </summary>
        /// <value><c>true</c> if [x rechnung in seperate stack]; otherwise, <c>false</c>.</value>
        public bool XRechnungInSeperateStack
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("XRechnungInSeperateStack"))
                    sValue = DicChar["XRechnungInSeperateStack"];
                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSettingsFlag("XRechnungInSeperateStack", value);
                DicChar["XRechnungInSeperateStack"] = (value) ? "1" : "0";
            }
        }


        /// <value>The external edit work folder.</value>
        public string ExternEditWorkFolder
        {
            get { return DicChar["ExternEditWorkFolder"]; }
            set
            {
                DicChar["ExternEditWorkFolder"] = value;
                this.SaveUserSetting("ExternEditWorkFolder", DicChar["ExternEditWorkFolder"]);
            }
        }

        /// <value>The external edit action.</value>
        public EXT_EDIT_ACTION ExternEditAction
        {
            get
            {
                Int32 nExternEditAction = 0;
                // A non-numeric value becomes -1, which is not a member of EXT_EDIT_ACTION. The
                // constructor preloads "1", FILE_OPEN.
                if (!Int32.TryParse(DicChar["ExternEditAction"], out nExternEditAction))
                    nExternEditAction = -1;
                
                return (EXT_EDIT_ACTION)nExternEditAction;
            }
            set
            {
                DicChar["ExternEditAction"] = ((int)value).ToString();
                this.SaveUserSetting("ExternEditAction", DicChar["ExternEditAction"]);
            }
        }
        /// <value><c>true</c> if [external edit ask by checked out flag].</value>
        public bool ExternEditAskByCheckedOut
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ExternEditAskByCheckedOut"))
                    sValue = DicChar["ExternEditAskByCheckedOut"];
                return sValue.Equals("1");
            }
            set
            {
                SaveUserSettingsFlag("ExternEditAskByCheckedOut", value);
                DicChar["ExternEditAskByCheckedOut"] = (value) ? "1" : "0";
            }
        }

        /// <value><c>true</c> if [show DLG externe edit offer].</value>
        public bool ShowDlgExternEditOffer
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("ShowDlgExternEditOffer"))
                    sValue = DicChar["ShowDlgExternEditOffer"];
                return sValue.Equals("1");
            }
            set
            {
                SaveUserSettingsFlag("ShowDlgExternEditOffer", value);
                DicChar["ShowDlgExternEditOffer"] = (value) ? "1" : "0";
            }
        }
        /// <value><c>true</c> if [show UA SEPA journal].</value>
        public bool UAShowSEPAJournal
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UAShowSEPAJournal"))
                    sValue = DicChar["UAShowSEPAJournal"];
                return sValue.Equals("1");
            }
            set
            {
                SaveUserSettingsFlag("UAShowSEPAJournal", value);
                DicChar["UAShowSEPAJournal"] = (value) ? "1" : "0";
            }
        }
        /// <value><c>true</c> if [show UA journal].</value>
        public bool UAShowJournal
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UAShowJournal"))
                    sValue = DicChar["UAShowJournal"];
                return sValue.Equals("1");
            }
            set
            {
                SaveUserSettingsFlag("UAShowJournal", value);
                DicChar["UAShowJournal"] = (value) ? "1" : "0";
            }
        }
        /// <value><c>true</c> if [zugferd_nur_hauptbuchun g_flag].</value>
        public bool ZUGFERD_NUR_HAUPTBUCHUNG
        {
            get
            {
                string sValue = string.Empty;
                // This is the same dictionary that DicChar returns.
                if (this._dicFibuCharProperties.ContainsKey("ZUGFERD_NUR_HAUPTBUCHUNG"))
                    sValue = this._dicFibuCharProperties["ZUGFERD_NUR_HAUPTBUCHUNG"];
                return sValue.Equals("1");
            }
            set
            {
                SaveUserSettingsFlag("ZUGFERD_NUR_HAUPTBUCHUNG", value);
                this._dicFibuCharProperties["ZUGFERD_NUR_HAUPTBUCHUNG"] = (value) ? "1" : "0";
            }
        }
        /// <value><c>true</c> if [show UA monitor].</value>
        public bool UAShowMonitor
        {
            get
            {
                string sValue = string.Empty;
                if (DicChar.ContainsKey("UAShowMonitor"))
                    sValue = DicChar["UAShowMonitor"];
                return sValue.Equals("1");
            }
            set
            {
                SaveUserSettingsFlag("UAShowMonitor", value);
                DicChar["UAShowMonitor"] = (value) ? "1" : "0";
            }
        }

        /// <param name="sARO"></param>
        /// <returns>returns a list of searchable index. No Image Index!</returns>
        public List<Feldbeschreibung> GetFildsDescriptionListSorted(string sARO)
        {
            // Cached per ARO for the lifetime of this object, with case-sensitive ARO keys. Each
            // call returns a new list, so callers can change it without touching the cache, but
            // the Feldbeschreibung items are shared.
            if (!this._AroFields.ContainsKey(sARO))
                this._AroFields.Add(sARO, CAROFieldHelpers.GetFildsDescriptionListSorted(sARO, this._SystemContext.Data.DBContext.ConnStrUD));
            return new List<Feldbeschreibung>(this._AroFields[sARO]);
        }
        Dictionary<string, List<Feldbeschreibung>> _AroFields = new Dictionary<string, List<Feldbeschreibung>>();
        /// <value>The doc man layout U d_.</value>
        public CDocManLayoutUD DocManLayoutUD
        { 
            get 
            {
                InitializationCompleted();
                if (this._DocManLayoutUD == null)
                {
                    // Loaded once. An empty layout gets a white foreground colour for the
                    // selection.
                    this._DocManLayoutUD = new CDocManLayoutUD(this._SystemContext.Data, this);
                    this._DocManLayoutUD.LoadFromDB();
                    
                    if (this._DocManLayoutUD.IsEmpty())
                        this._DocManLayoutUD.TordalioNodeAppreanceSelUD.ForeColor_DMAE = System.Drawing.Color.White;

                    // Layout changes are passed on as PropertyAppliedByView with the name
                    // "DocManLayout".
                    this._DocManLayoutUD.AfterApplyChanges += this.OnDocManSelectionLayout_AfterApplyChanges;

                }
                return this._DocManLayoutUD;
            }
        }
        /// <value>The doc man layout U c.</value>
        public CDocManLayoutUC DocManLayoutUC
        {
            get
            {
                InitializationCompleted();
                if (this._DocManLayoutUC == null)
                {
                    // Loaded once. An empty layout gets a white foreground colour for the
                    // selection.
                    this._DocManLayoutUC = new CDocManLayoutUC(this._SystemContext.Data, this);
                    this._DocManLayoutUC.LoadFromDB();
                    
                    if (this._DocManLayoutUC.IsEmpty())
                        this._DocManLayoutUC.TordalioNodeAppreanceSelUC.ForeColor_DMAE = System.Drawing.Color.White;

                    this._DocManLayoutUC.AfterApplyChanges += this.OnDocManSelectionLayout_AfterApplyChanges;

                }
                return this._DocManLayoutUC;
            }
        }
        CDocManLayoutUD _DocManLayoutUD = null;
        CDocManLayoutUC _DocManLayoutUC = null;


        internal event EventHandler<CContextPropertyAppliedEventArgs>
            PropertyAppliedByView;

        #region Einstellungen

        /// <summary>
        /// Defines the max visible stacks in NavigationBar
        /// </summary>
        /// <value>The doc man show max visible stacks.</value>
        public int DocManShowMaxVisibleStacks
        {
            get
            {
                int nRet = 0;
                // An unparsable value gives -1, and the constructor preloads "-1".
                if (!int.TryParse(DicChar["DocManShowMaxVisibleStacks"], out nRet))
                    nRet = -1;
                return nRet;
            }
            set
            {
                this.DicChar["DocManShowMaxVisibleStacks"] = value.ToString();
                this.SaveUserSetting("DocManShowMaxVisibleStacks", this.DicChar["DocManShowMaxVisibleStacks"]);
            }
        }
        /// <summary>
        /// Defines the last used path for saving journal lists
        /// </summary>
        /// <value>The last journal export path.</value>
        public string LastJournalExportPath
        {
            get
            {
                string sValue = "";
                // TryGetValue sets sValue to null when the key is missing, so the "" above is not
                // the result in that case.
                DicChar.TryGetValue("LastJournalExportPath", out sValue);
                return sValue;
            }
            set
            {
                DicChar["LastJournalExportPath"] = value;
                SaveUserSetting("LastJournalExportPath", DicChar["LastJournalExportPath"]);
            }
        }
        CUserLastMandants _userLastMandants = null;
        
        
        /// <value>The user last mandants.</value>
        public CUserLastMandants UserLastMandants
        {
            get {
                // Created on first access.
                if (this._userLastMandants == null)
                    this._userLastMandants = new CUserLastMandants(this._SystemContext, this);
                return this._userLastMandants; 
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CUserContextData"/> class.
        /// </summary>
        /// <param name="systemContext">The system context.</param>
        /// <param name="sKurzel">The s kurzel.</param>
        /// <param name="sPasswd">The s passwd.</param>
        internal CUserContextData(CSystemContext systemContext, string sKurzel, string sPasswd)
        {
        	this._SystemContext = systemContext;
        	// The per-user INI path is set only when DocSrvInfo is null, e.g. DEF_DATA\ABC.ini for
        	// user ABC. Otherwise it stays empty and the INI fallback in GetProperty receives an
        	// empty path.
        	if (this._SystemContext.Data.DocSrvInfo == null)
        		this._sUserIni = string.Format("{0}\\{1}.ini", systemContext.Data.DirectoryContext.DEF_DATA, sKurzel);

        	this.m_strKuerzel = sKurzel;
        	this.m_strPasswd = sPasswd;



        	// This shared connection serves the settings reads and the name and e-mail updates.
        	// Saves open their own connections.
        	this._con = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
            
        	#region FibuCharProps holen
        	// Userdefinierte Einstellungen in einer Dictionary cachen
        	List<UAManagement.Context.PropertyItem> fibuPropsToGet = new List<PropertyItem>();

        	// Keys for an accounting system are preloaded only when that system is configured. For
        	// the others, getters such as DORRINEX_AUSTAUSCHPFAD check ContainsKey and return an
        	// empty value or false.
        	switch (this._SystemContext.Data.Fibu)
        	{
        		case FIBU.Dorrinex:
        			// 1. Parameter : Sektion, 2. Parameter : Einstellung (Key), 3. Parameter : Default
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("DORRINEX", "AUSTAUSCHPFAD", ""));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("DORRINEX", "DIREKTEXPORT", ""));

        			break;
        		case FIBU.Adata:
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("ADATA", "AUSTAUSCHPFAD", ""));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("ADATA", "XSD", ""));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("ADATA", "AUTOBELEG", "1"));
        			break;
        		case FIBU.WAC:
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("WAC", "ARCHIVIERUNG_NACH_BUCHUNGSEXPORT", ""));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("WAC", "AUSTAUSCHPFAD_BUCHUNGEN", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("WAC", "AUSTAUSCHPFAD_KONTEN", ""));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("WAC", "DIREKTEXPORT_BUCHUNGEN", ""));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("WAC", "DIREKTIMPORT_KONTEN", ""));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("WAC", "DIREKTEXPORT_KONTEN", ""));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("WAC", "IMPORTVORSCHAU_BUCHUNGSEXPORT", ""));
        			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("WAC", "BELEGINSARCHIVBUCH", ""));

        			break;
        		case FIBU.KROEBER:
        			break;
        		case FIBU.DATEV:
        			break;
        		case FIBU.NONE:
        			break;
        	}


        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("ARCHIV", "PDF_HVE", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("ARCHIV", "PDF_UC", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("ARCHIV", "PDF_UD", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("BUTTONS", "ADD", "H"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("BUTTONS", "SPLIT", "T"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("BUTTONS", "ENTER", "S"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("HOTKEY", "SAVE", "S"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("HOTKEY", "ACCEPT", "U"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("Dir", "WAC_AUSTAUSCHPFAD", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "Dir_FileAdd", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "DocAutoSave_UC", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "DocAutoSave_UD", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "DocFilter", "-1;-1;-1;0;"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "DocFilter_UC", "-1;-1;-1;0;"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("DTV", "Berater", ""));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("DTV", "PWD", ""));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("DTV", "SOURCEDIR", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("DTV", "TARGETDIR", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_EXP_DIR", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_EXP_DIR_XML", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "DTVXML_EXP_DIR", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "DTVXML_EXP_ORIGINALE_FLAG", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_EXP_STRUCT", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_EXP_TYPE", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_EXP_ZIPED", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_EXP_ANNO_BRANDING", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_MAIL_ANNO_BRANDING", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "DTVXML_EXP_ANNO_BRANDING", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_MAIL_STRUCT", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_MAIL_TYPE", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EXPAS_MAIL_ZIPED", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "HVEBITONAL", "2"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "HVExternSTD", "2"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "MngmtSaveAllFlag", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "NextDocModi", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "NextDocModi_UC", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "AllowNextOnlyByDocComplete", "0"));
        	Int32 iSel = 255;
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UVStandardFieldSettings", iSel.ToString()));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UVStandardFieldSettings", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("PDF", "LAST", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "PreviewZoom", "11"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_RP_Analyse", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_RP_Eingabe", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_Appendedfields_Eingabe", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "ShowToolTipByPages", "0"));

        	// VIEW_UASTYLE drops the folder part of this default.
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "UASTYLE", "\\Styles\\Office2007Black.isl"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "UABITONAL", "2"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "UAViewSTD", "2"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_FILTER_BEIM_EINLADEN", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_Vorgang_RefreshInterval", ""));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "UCBITONAL", "2"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "UnicapSTD", "2"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "UnidesBITONAL", "2"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "UnidesSTD", "2"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "MAXTREFFER", "10000"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "TREFFER", "M"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("UVFensterOptionen", "HEFTUNG_SEPERAT_OEFFNEN", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("VIEW", "SHOWVERSIONS", "0"));

        	// These are stored as "false", which the getters read as false because only "1" counts
        	// as true.
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_AutoOCR", "false"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_AutoAnalyse", "false"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "KontoNrPruef", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "AdataKstKtrValidation", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_RP_Eingabe", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_HIGHLIGHT", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_HIGHLIGHT", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_CORRECTION_MODE", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_CORRECTION_MODE", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_SetLockedAfterSave", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_SetLockedAfterSave", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UV_HIGHLIGHT", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UVDruckOptionenBemerkungen", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UVDruckOptionenIndexdaten", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UVDruckOptionenDMSDaten", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UCDruckOptionenBemerkungen", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UCDruckOptionenIndexdaten", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UCDruckOptionenDMSDaten", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UDDruckOptionenBemerkungen", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UDDruckOptionenIndexdaten", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UDDruckOptionenDMSDaten", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "VIEWER_SEARCH_LAST_REVISION", "1"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "VIEW_SYSFLD", "E"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UVVersendungsOptionenIndexDaten", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UA_TRF_VIEW_TREFLSTHEIGHT", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_Vorgang_RefreshInterval", ""));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_Job_RefreshInterval", ""));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_Job_RefreshInterval", ""));


        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UA_TRF_VIEW_TREFLSTWIDTH", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("LEERDOK", "TIF", "5000"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("LEERDOK", "AUTO", "0"));

        	#region Dispatcher
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_WCFServerPoolDir", @"c:\Dralalio\WF\DDPOOL"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_WCFServerPoolDir", @"c:\Dralalio\WF\DDPOOL"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "HVE_WCFServerPoolDir", @"c:\Dralalio\WF\DDPOOL"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_WCFServerPort", @"8001"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_WCFServerPort", @"8001"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "HVE_WCFServerPort", @"8001"));


        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_WCFServerName", @"localhost"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_WCFServerName", @"localhost"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "HVE_WCFServerName", @"localhost"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_WorkflowServerPort", @"8000"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_WorkflowServerPort", @"8000"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_WorkflowServerName", @"localhost"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_WorkflowServerName", @"localhost"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_Location_X", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_Location_X", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_Location_Y", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_Location_Y", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_Height", "800"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_Height", "800"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_Width", "1050"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_Width", "1050"));
        	#endregion

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UA_PrintModus", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_PrintModus", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_PrintModus", "0"));
			fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_LastUserMandsDefLen", "10"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_IsMaximized", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_IsMaximized", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "ShowDelSourceFilesQryUD", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "ShowDelSourceFilesQryUC", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "KRExportPath",""));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "DirektImport", "0"));

        	// workflow
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "ExternEditWorkFolder", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "ExternEditAskByCheckedOut", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "ExternEditAction", ((int)EXT_EDIT_ACTION.FILE_OPEN).ToString()));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "ShowDlgExternEditOffer", "1"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UAShowJournal", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UAShowSEPAJournal", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UAShowPublishedDocs", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UAShowMonitor", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UAShowWiedervorlagen", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UAShowWorkflowMonitor", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UAShowJobArchivCtrl", "0"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "ZUGFERD_NUR_HAUPTBUCHUNG", "1"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_VORGAENGE_ONSTART", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_VORGAENGE_ONSTART", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_SHOW_PROJECT_FIELD", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_SHOW_PROJECT_FIELD", "0"));

        	// Jobs
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UC_JOBS_ONSTART", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UD_JOBS_ONSTART", "0"));

        	// Workflow
        	fibuPropsToGet.Add(new PropertyItem("", "DocManShowMaxVisibleStacks", "-1"));

        	// scan leerseite
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "SceyeOptions", ""));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EnableSceye", "0"));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "SceyeOptionsUC", ""));
        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "EnableSceyeUC", "0"));

        	// jobcontrol ausblenden verhindern
        	fibuPropsToGet.Add(new PropertyItem("", "EnableJobCtrlUD", "1"));
        	fibuPropsToGet.Add(new PropertyItem("", "EnableBuWkCtrlUD", "0"));
        	fibuPropsToGet.Add(new PropertyItem("", "EnableJobCtrlUC", "1"));
        	// The defaults come from UD_TabOrder_Defaults and UC_TabOrder_Defaults, so both places
        	// stay in step.
        	fibuPropsToGet.Add(new PropertyItem("", "UD_TabOrder", UD_TabOrder_Defaults));
        	fibuPropsToGet.Add(new PropertyItem("", "UC_TabOrder", UC_TabOrder_Defaults));

        	// enable jobctrl mand filter
        	fibuPropsToGet.Add(new PropertyItem("", "ENABLE_JOBCTRL_MANDFILTER", "0"));
        	fibuPropsToGet.Add(new PropertyItem("", "ENABLE_JOBCTRL_MANDFILTER_UC", "0"));

        	// fibudeleted
        	fibuPropsToGet.Add(new PropertyItem("", "ShowFibuDeleted", "1"));
        	// Doublettencheck
        	fibuPropsToGet.Add(new PropertyItem("", "EnableDoublettenCheck", "0"));

        	//storage option types
        	fibuPropsToGet.Add(new PropertyItem("", "WORKFLOW_STORAGE_TYPE_UD", "1"));
        	fibuPropsToGet.Add(new PropertyItem("", "WORKFLOW_STORAGE_TYPE_UC", "1"));

        	//Last used export profile
        	fibuPropsToGet.Add(new PropertyItem("UCSEND", "LAST_PROFILENAME", ""));
        	fibuPropsToGet.Add(new PropertyItem("UDSEND", "LAST_PROFILENAME", ""));

        	//Doc Position
        	fibuPropsToGet.Add(new PropertyItem("", "DOC_POSITION", "2"));

        	fibuPropsToGet.Add(new PropertyItem("", "UD_JOB_STARTDLG_AUTOGROUPS_CHECKED", "1"));
        	fibuPropsToGet.Add(new PropertyItem("", "UC_JOB_STARTDLG_AUTOGROUPS_CHECKED", "1"));

        	fibuPropsToGet.Add(new UAManagement.Context.PropertyItem("", "UV_ShowMaskSearchTab", "1"));

        	// wenn alle Bilder in der vorschau in schwarzweiß angezeigt werden sollen
        	fibuPropsToGet.Add(new PropertyItem("", "UC_Convert2BlackAndWhite", "1"));
        	fibuPropsToGet.Add(new PropertyItem("", "UD_Convert2BlackAndWhite", "1"));

        	fibuPropsToGet.Add(new PropertyItem("", "UV_LastSearchMaskName", ""));
        	fibuPropsToGet.Add(new PropertyItem("", "UV_LastSearchModul", "0"));

        	fibuPropsToGet.Add(new PropertyItem("", "ENABLE_WORKFLOWCTRL_MANDFILTER", "0"));
        	fibuPropsToGet.Add(new PropertyItem("", "UC_WORKFLOW_RefreshInterval", ""));
        	fibuPropsToGet.Add(new PropertyItem("", "UD_WORKFLOW_RefreshInterval", ""));

        	//View Style for Vorgang/Job
        	fibuPropsToGet.Add(new PropertyItem("", "VIEW_STYLE_JOBCTRL_UC", "0"));
        	fibuPropsToGet.Add(new PropertyItem("", "VIEW_STYLE_JOBCTRL_UD", "0"));
        	// Web Worfkflows Table Column Order, must be -necessary!!!
        	fibuPropsToGet.Add(new PropertyItem("", "WEB_BU_WK_COLUMN_ORDER_DOC", ""));
        	fibuPropsToGet.Add(new PropertyItem("", "WEB_BU_WK_COLUMN_ORDER_ALL", ""));
        	fibuPropsToGet.Add(new PropertyItem("", "DTV_Anmeldename", ""));

        	fibuPropsToGet.Add(new PropertyItem("", "KATHAGO_CSV_EXPORT_PATH", ""));
        	fibuPropsToGet.Add(new PropertyItem("", "SAP_CSV_EXPORT_PATH", ""));

        	// Journalexport
        	fibuPropsToGet.Add(new PropertyItem("", "LastJournalExportPath", ""));

        	//Web Client
        	fibuPropsToGet.Add(new PropertyItem("", "WEB_WFRECHERCHE_ARCHIVED_COLUMN_ORDER", ""));
        	fibuPropsToGet.Add(new PropertyItem("", "WEB_WFRECHERCHE_RUNNIGS_COLUMN_ORDER", ""));

        	fibuPropsToGet.Add(new PropertyItem("", "UD_LAST_PDFPORTFOLIO_PATH", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
        	fibuPropsToGet.Add(new PropertyItem("", "UC_LAST_PDFPORTFOLIO_PATH", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)));

        	fibuPropsToGet.Add(new PropertyItem("", "WORKFLOWMANAGER_SHOWALLVERSIONS", "0"));

        	fibuPropsToGet.Add(new PropertyItem("", "WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED", "0"));

        	fibuPropsToGet.Add(new PropertyItem("", "ANNDOCVIEWER_TAB_ORDER_UD", ""));
        	fibuPropsToGet.Add(new PropertyItem("", "ANNDOCVIEWER_TAB_ORDER_UC", ""));
        	fibuPropsToGet.Add(new PropertyItem("", "ANNDOCVIEWER_TAB_ORDER_UA", ""));

        	fibuPropsToGet.Add(new PropertyItem("", "XRechnungInSeperateStack", "1"));


        	// Opened here because GetPropertys reads every key through LoadUserSetting, which uses
        	// _con.
        	this._con.Open();
        	GetPropertys(fibuPropsToGet.ToArray());

        	try
        	{
        		// A failure or a non-OK result is ignored and leaves _SessionUID null. Dispose
        		// later compares that value with the system session UID.
        		this._SystemContext.Data.InitializeSessionMng(true);
        		common_cs.SessionInfo sessionResult;
        		if (this._SystemContext.Data.SessionMng.AddUserToFreeSession(this._SystemContext.Data.SessionUID, this.m_strKuerzel, out sessionResult).Result == common_cs.SESSION_RES.OK)
        		{
        			this._SessionUID = sessionResult.SessionUID;
        		}
        	}
        	catch
        	{

        	}

        	OdbcCommand myOdbcCommand = new OdbcCommand("", this._con);
        	myOdbcCommand.CommandText = "select NAME, RECHTE, EMAIL from BENUTZER where KUERZEL=?";
        	myOdbcCommand.Parameters.AddWithValue("", this.m_strKuerzel);
        	// If no BENUTZER row matches, the name, rights string and e-mail keep their empty
        	// defaults.
        	using (OdbcDataReader dr = myOdbcCommand.ExecuteReader())
        	{
        		if (dr.Read())
        		{
        			this.m_strUserName = dr["NAME"].ToString();
        			this._sRechte = dr["RECHTE"].ToString();
        			this.m_strBenutzerEmail = dr["EMAIL"].ToString();
        		}
        	}


        	// Must run after RECHTE has been read, because it parses _sRechte into the Can* flags.
        	this.FillUserRights();

        	#endregion

        	// Closed again. The name and e-mail setters reopen it when needed.
        	this._con.Close();
        }
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDocManSelectionLayout_AfterApplyChanges(object sender, EventArgs e)
        {
            // Raised for every layout change of either module.
            if (PropertyAppliedByView != null)
                PropertyAppliedByView(this, new CContextPropertyAppliedEventArgs("DocManLayout"));
        }

        /// <value><c>true</c> if [U d_ job s_ startd l g_ autogroups_ checked].</value>
        public bool UD_JOB_STARTDLG_AUTOGROUPS_CHECKED
        {
            get
            {
                string sValue = string.Empty;
                if (this.DicChar.ContainsKey("UD_JOB_STARTDLG_AUTOGROUPS_CHECKED"))
                    sValue = DicChar["UD_JOB_STARTDLG_AUTOGROUPS_CHECKED"];
                return sValue.Equals("1");
            }
            set
            {
                this.DicChar["UD_JOB_STARTDLG_AUTOGROUPS_CHECKED"] = value ? "1" : "0";
                this.SaveUserSetting("UD_JOB_STARTDLG_AUTOGROUPS_CHECKED", this.DicChar["UD_JOB_STARTDLG_AUTOGROUPS_CHECKED"]);
            }
        }

        /// <value><c>true</c> if [workflo w_ startd l g_ autogroups_ checked].</value>
        public bool WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED
        {
            get
            {
                string sValue = string.Empty;
                if (this.DicChar.ContainsKey("WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED"))
                    sValue = DicChar["WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED"];
                return sValue.Equals("1");
            }
            set
            {
                this.DicChar["WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED"] = value ? "1" : "0";
                this.SaveUserSetting("WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED", this.DicChar["WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED"]);
            }
        }
        /// <value><c>true</c> if [jobserve r_ emai l_ notificatio n_ finishe d_ jobs].</value>
        public bool JOBSERVER_EMAIL_NOTIFICATION_FINISHED_JOBS
        {
            get
            {
                // Read from the database each time. When no value is stored, the flag counts as
                // on.
                string sValue = this.LoadUserSetting("JOBSERVER_EMAIL_NOTIFICATION_FINISHED_JOBS");
                if (string.IsNullOrWhiteSpace(sValue))
                    return true;
                return sValue.Equals("1");
            }
            set
            {
                this.SaveUserSetting("JOBSERVER_EMAIL_NOTIFICATION_FINISHED_JOBS", (value) ? "1" : "0");
            }
        }

        /// <value>The jobserve r_ emai l_ notificatio n_ interval.</value>
        public common_cs.Context.CJOBSERVER_EMAIL_NOTIFICATION_DATA JOBSERVER_EMAIL_NOTIFICATION_INTERVAL
        {
            get
            {
                // Opens its own connection for each get and set.
                using (OdbcConnection _Con = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                {
                    _Con.Open();
                    return common_cs.Context.CJOBSERVER_EMAIL_NOTIFICATION_DATA.GetJOBSERVER_EMAIL_NOTIFICATION_ForUser_FromKey("JOBSERVER_EMAIL_NOTIFICATION_FINISHED_JOBS_INTERVAL", this.m_strKuerzel, _Con);
                }
            }
            set
            {
                using (OdbcConnection _Con = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                {
                    _Con.Open();
                    common_cs.Context.CJOBSERVER_EMAIL_NOTIFICATION_DATA.SetJOBSERVER_EMAIL_NOTIFICATION_ForUser_FromKey("JOBSERVER_EMAIL_NOTIFICATION_FINISHED_JOBS_INTERVAL", this.m_strKuerzel, value, _Con);
                }
            }
        }
        /// <value><c>true</c> if [U c_ job s_ startd l g_ autogroups_ checked].</value>
        public bool UC_JOB_STARTDLG_AUTOGROUPS_CHECKED
        {
            get
            {
                string sValue = string.Empty;
                if (this.DicChar.ContainsKey("UC_JOB_STARTDLG_AUTOGROUPS_CHECKED"))
                    sValue = DicChar["UC_JOB_STARTDLG_AUTOGROUPS_CHECKED"];
                return sValue.Equals("1");
            }
            set
            {
                this.DicChar["UC_JOB_STARTDLG_AUTOGROUPS_CHECKED"] = value ? "1" : "0";
                this.SaveUserSetting("UC_JOB_STARTDLG_AUTOGROUPS_CHECKED", this.DicChar["UC_JOB_STARTDLG_AUTOGROUPS_CHECKED"]);
            }
        }

        /// <summary>
        /// Window positions and sizes of the applications
        /// </summary>
        public class ApplicationSettings
        {
            /// <summary>
            /// Reads and writes the window values in the owner's dictionary and saves through the
            /// owner. Its own defaults apply only when a key is missing, since the owner's
            /// constructor preloads them.
            /// </summary>
            CUserContextData _userContextData;

            /// <summary>
            /// Initializes a new instance of the <see cref="ApplicationSettings"/> class.
            /// </summary>
            /// <param name="userContextData">The user context data.</param>
            public ApplicationSettings(CUserContextData userContextData)
            {
                this._userContextData = userContextData;
            }

            /// <value>The UD_ location_ X.</value>
            public int UD_Location_X
            {
                get
                {
                    int iValue = 0;
                    if (this._userContextData.DicChar.ContainsKey("UD_Location_X"))
                        int.TryParse(this._userContextData.DicChar["UD_Location_X"], out iValue);
                    return iValue;
                }
                set
                {
                    this._userContextData.DicChar["UD_Location_X"] = value.ToString();
                    this._userContextData.SaveUserSetting("UD_Location_X", this._userContextData.DicChar["UD_Location_X"]);
                }
            }

            /// <value>The UD_ location_ Y.</value>
            public int UD_Location_Y
            {
                get
                {
                    int iValue = 0;
                    if (this._userContextData.DicChar.ContainsKey("UD_Location_Y"))
                        int.TryParse(this._userContextData.DicChar["UD_Location_Y"], out iValue);
                    return iValue;
                }
                set
                {
                    this._userContextData.DicChar["UD_Location_Y"] = value.ToString();
                    this._userContextData.SaveUserSetting("UD_Location_Y", this._userContextData.DicChar["UD_Location_Y"]);
                }
            }

            /// <value>The UC_ location_ X.</value>
            public int UC_Location_X
            {
                get
                {
                    int iValue = 0;
                    if (this._userContextData.DicChar.ContainsKey("UC_Location_X"))
                        int.TryParse(this._userContextData.DicChar["UC_Location_X"], out iValue);
                    return iValue;
                }
                set
                {
                    this._userContextData.DicChar["UC_Location_X"] = value.ToString();
                    this._userContextData.SaveUserSetting("UC_Location_X", this._userContextData.DicChar["UC_Location_X"]);
                }
            }

            /// <value>The UC_ location_ Y.</value>
            public int UC_Location_Y
            {
                get
                {
                    int iValue = 0;
                    if (this._userContextData.DicChar.ContainsKey("UC_Location_Y"))
                        int.TryParse(this._userContextData.DicChar["UC_Location_Y"], out iValue);
                    return iValue;
                }
                set
                {
                    this._userContextData.DicChar["UC_Location_Y"] = value.ToString();
                    this._userContextData.SaveUserSetting("UC_Location_Y", this._userContextData.DicChar["UC_Location_Y"]);
                }
            }

            /// <value>The UD_ width.</value>
            public int UD_Width
            {
                get
                {
                    // 600 applies only if the key is missing; the constructor preloads UD_Width
                    // with "1050".
                    int iValue = 600;
                    if (this._userContextData.DicChar.ContainsKey("UD_Width"))
                        int.TryParse(this._userContextData.DicChar["UD_Width"], out iValue);
                    return iValue;
                }
                set
                {
                    this._userContextData.DicChar["UD_Width"] = value.ToString();
                    this._userContextData.SaveUserSetting("UD_Width", this._userContextData.DicChar["UD_Width"]);
                }
            }

            /// <value>The UD_ height.</value>
            public int UD_Height
            {
                get
                {
                    int iValue = 800;
                    if (this._userContextData.DicChar.ContainsKey("UD_Height"))
                        int.TryParse(this._userContextData.DicChar["UD_Height"], out iValue);
                    return iValue;
                }
                set
                {
                    this._userContextData.DicChar["UD_Height"] = value.ToString();
                    this._userContextData.SaveUserSetting("UD_Height", this._userContextData.DicChar["UD_Height"]);
                }
            }

            /// <value>The UC_ width.</value>
            public int UC_Width
            {
                get
                {
                    // 700 applies only if the key is missing; the constructor preloads UC_Width
                    // with "1050".
                    int iValue = 700;
                    if (this._userContextData.DicChar.ContainsKey("UC_Width"))
                        int.TryParse(this._userContextData.DicChar["UC_Width"], out iValue);
                    return iValue;
                }
                set
                {
                    this._userContextData.DicChar["UC_Width"] = value.ToString();
                    this._userContextData.SaveUserSetting("UC_Width", this._userContextData.DicChar["UC_Width"]);
                }
            }

            /// <value>The UC_ height.</value>
            public int UC_Height
            {
                get
                {
                    int iValue = 800;
                    if (this._userContextData.DicChar.ContainsKey("UC_Height"))
                        int.TryParse(this._userContextData.DicChar["UC_Height"], out iValue);
                    return iValue;
                }
                set
                {
                    this._userContextData.DicChar["UC_Height"] = value.ToString();
                    this._userContextData.SaveUserSetting("UC_Height", this._userContextData.DicChar["UC_Height"]);
                }
            }
        }
    }
}
