/*
 * Two plain data classes and a Web API controller under api/man/system read and write system-wide
 * and per-user settings, the SMTP configuration, the theme stylesheet path and a custom logo. Most
 * actions take the connection string from the global MachineSettings, open their own ODBC
 * connection, read parameter rows or user preferences and wrap the answer in an ObservableResult,
 * while a few return raw values. The theme actions work together: SaveUserTheme and
 * SaveGlobalTheme write the values that GetUserTheme reads, trying the user value first, then the
 * global one, then a built-in default. UploadCustomLogo stores one uploaded file as
 * Content/Settings/MainLogo.png. Several readers have no try/catch, so database errors there leave
 * the action as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Management;
using System.Web.Script.Serialization;
using UAManagement;
using UAManagement.Context;
using UAManagement.Helpers;
using UAManagement.Logging;
using UAManagement.Server;
using UAWebCommon.Helpers;
using UAWebCommon.Models;
using UAWebManagementService;
using ClientError = UAWebCommon.Models.ClientError;

namespace UAWebManagementService.Controller
{
    /// <summary>
    /// Returned unchanged by GetSystemData; Fibu carries the integer value of the FIBU enum, and
    /// nOEM_Type and IsSBA are not assigned there, so they keep the values 0 and false.
    /// </summary>
    public class SystemContextData
    {
        public int Fibu { get; set; }
        public Boolean UKNRInUse { get; set; }        
        public Boolean ShowWarenEingangWf { get; set; }
        public int nOEM_Type { get; set; }
        public bool IsSBA { get; set; }
    }

    /// <summary>
    /// Flags filled by GetErfassungsSettingsData; when Error is set, that action sends Error in
    /// place of the data.
    /// </summary>
    public class ErfassungContextData
    {
        public bool AppendedFieldsInMask { get; set; }
        public bool WFAutoSplit { get; set; }
        public bool NoKontoKosStDescription { get; set; }
        public CManageError Error { get; set; }
    }

    /// <summary>
    /// Any of the three roles may call the actions here; UpdateSMTP carries its own Authorize, and
    /// because Web API runs every Authorize filter, that action needs the members role in addition.
    /// </summary>
    [RoutePrefix("api/man/system")]
    [Authorize(Roles = "members, deep_link_wf_view, deep_link_arc_view")]
    public class SystemController : ApiController
    {
        // GET: api/man/system/geterfassungsettingsdata
        [HttpGet]
        [Route("geterfassungsettingsdata")]
        public IHttpActionResult GetErfassungsSettingsData()
        {
            // No try/catch here, so a failure to open the connection or to read a key leaves the
            // action as an exception.
            ObservableResult<ErfassungContextData> obsRes = new ObservableResult<ErfassungContextData>(true);
            ErfassungContextData erfContext = new ErfassungContextData();

            using (OdbcConnection con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();

                erfContext.AppendedFieldsInMask = false;
                // Each flag is stored as an integer under its key; only the value 1 gives true,
                // any other value gives false.
                int AppendedFieldsInMask = SystemContextVarHelper.GetINT_WERTFromKey("ApendedFieldsInMask", con);
                erfContext.AppendedFieldsInMask = Convert.ToBoolean(AppendedFieldsInMask == 1);
                int WFAutoSplit = SystemContextVarHelper.GetINT_WERTFromKey("WFAutoSplit", con);
                erfContext.WFAutoSplit = Convert.ToBoolean(WFAutoSplit == 1);
                int NoKontoKosStDescription = SystemContextVarHelper.GetINT_WERTFromKey("NoKontoKosStDescription", con);
                erfContext.NoKontoKosStDescription = Convert.ToBoolean(NoKontoKosStDescription == 1);
            }

            if (erfContext != null)
            {
                if (erfContext.Error != null)
                {
                    obsRes.Error = erfContext.Error;
                    obsRes.ResultObject = null;
                }
                else
                {
                    obsRes.ResultObject = erfContext;
                }
            }
            else
            {
                obsRes.Error = null;
                obsRes.ResultObject = null;
            }

            return Ok(obsRes);
        }
        // GET: api/man/system/getUD_TEXT_AUSWAHL
        [HttpGet]
        [Route("getUD_TEXT_AUSWAHL")]
        public IHttpActionResult GetUD_TEXT_AUSWAHL(int mandNr, int kanzlei)
        {
            // "0" is the answer when no row matches; when several rows match, the last one read
            // wins. The value goes out as a plain string, not in an ObservableResult.
            string result = "0";

            using (OdbcConnection con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                OdbcCommand conmand = new OdbcCommand(String.Format("SELECT  WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = '{0}' AND KANZLEI={1} AND SCHLUESSEL = '{2}';",mandNr, kanzlei, "UDTEXT_AUSWAHL"), con);

                OdbcDataReader reader = conmand.ExecuteReader();
                while (reader.Read())
                {
                    result = reader["WERT"].ToString();
                }
            }

            return Ok(result);
        }
        // GET: api/man/system/getuknrinuse
        [HttpGet]
        [Route("getuknrinuse")]
        public IHttpActionResult GetUKNRInUse()
        {
            ObservableResult<bool> obsRes = new ObservableResult<bool>(true);

            // True only when the configured Fibu is ProfessionellMitText; GetSystemData applies
            // the same test for UKNRInUse.
            if(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.Fibu == Dralalio.Context.FIBU.ProfessionellMitText)
            {
                obsRes.ResultObject = true;
            } else
            {
                obsRes.ResultObject = false;
            }

            return Ok(obsRes);
        }
        // GET: api/man/system/getfibu
        [HttpGet]
        [Route("getfibu")]
        public IHttpActionResult GetFibu()
        {
            MachineSettings msettings = MachineSettings.GetGlobalSettings();

            // Sends the numeric value of the FIBU enum, so clients compare against the enum's
            // integer values.
            return Ok((int)msettings.BaseSystemContext.ConContext.Fibu);
        }
        // GET: api/man/system/getmwstlist
        [HttpGet]
        [Route("getmwstlist")]
        public IHttpActionResult GetMwStList()
        {
            ObservableResult<Double> obsRes = new ObservableResult<Double>(false);
            CBaseSystemContext bsContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                // The helper reads the list from the DEF_SYNC directory; the values go out through
                // ResultObjectCollection, matching the false passed to the constructor.
                obsRes.ResultObjectCollection = CHelpFunctions.GetMwstList(bsContext.Dirs.DEF_SYNC);
                obsRes.Error = null;
            }
            catch (Exception e)
            {
                return InternalServerError(e);
            }

            return Ok(obsRes);
        }
        // GET: api/man/system/getsystemdata
        [HttpGet]
        [Route("getsystemdata")]
        public IHttpActionResult GetSystemData()
        {
            MachineSettings msettings = MachineSettings.GetGlobalSettings();
            SystemContextData data = new SystemContextData();

            using (OdbcConnection con = new OdbcConnection(msettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();

                // Fibu and UKNRInUse come from the in-memory settings; only ShowWarenEingangWf
                // needs the open connection.
                data.Fibu = (int)msettings.BaseSystemContext.ConContext.Fibu;
                data.UKNRInUse = msettings.BaseSystemContext.ConContext.Fibu == Dralalio.Context.FIBU.ProfessionellMitText;

                // Empty or whitespace gives false; otherwise the text is parsed as Int16, so "0"
                // gives false and "1" or "5" give true, while non-numeric text throws
                // FormatException, which nothing here catches.
                string sValue = CHelpFunctions.GetValueFromSysPara("SHOW_WARENEINGANG_WF", CHelpFunctions.SysParaValueType.INT_WERT, con);
                if (string.IsNullOrWhiteSpace(sValue) == true)
                    data.ShowWarenEingangWf = false;
                else
                    data.ShowWarenEingangWf = Convert.ToBoolean(Convert.ToInt16(sValue));
            }

            return Ok(data);
        }
        // POST: api/man/system/updatesmtp
        [HttpPost]
        [Route("updatesmtp")]
        [Authorize(Roles = "members")]
        public IHttpActionResult UpdateSMTP(SMTPSettingsInfo smtpInfo)
        {
            // All SMTP and OAuth values go to SMTPSettings.Update in one positional call, so their
            // order must match that method's parameters; the returned SMTPSettingsInfo replaces
            // the empty default and its Error picks the branch.
            ObservableResult<SMTPSettingsInfo> obsRes = new ObservableResult<SMTPSettingsInfo>(true);
            SMTPSettingsInfo smtpInfoOut = new SMTPSettingsInfo();
            CBaseSystemContext bsContext = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                using (OdbcConnection con = new OdbcConnection(bsContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    smtpInfoOut = SMTPSettings.Update(smtpInfo.SMTPHOST, smtpInfo.SMTPPORT, smtpInfo.SMTPUSERNAME, smtpInfo.SMTPPASSWD, smtpInfo.OAUTH_SMTP_CLIENT_ID, smtpInfo.OAUTH_SMTP_TENANT_ID, smtpInfo.OAUTH_SMTP_MSALV3_TOKEN, smtpInfo.OAUTH_SMTP_REDIRECT_URI, smtpInfo.OAUTH_SMTP_MAIL_SCOPE, smtpInfo.OAUTH_REDIRECT_URI, smtpInfo.OAUTH_MAIL_SCOPE, smtpInfo.SMTPEMAILFROM, smtpInfo.AuthType, smtpInfo.SSLEnabled, con);
                    if(smtpInfoOut.Error != null)
                    {
                        obsRes.Error = smtpInfoOut.Error;
                        obsRes.ResultObject = null;
                    } else
                    {
                        obsRes.ResultObject = smtpInfoOut;
                        obsRes.Error = null;
                    }
                }

            }
            catch (Exception e)
            {
                return InternalServerError(e);
            }

            return Ok(obsRes);
        }
        // GET: api/man/system/getsmtp
        [HttpGet]
        [Route("getsmtp")]
        public IHttpActionResult GetSMTP()
        {
            ObservableResult<SMTPSettingsInfo> obsRes = new ObservableResult<SMTPSettingsInfo>(true);
            SMTPSettingsInfo SMTPInfo = new SMTPSettingsInfo();
            CBaseSystemContext bsContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            try
            {
                using (OdbcConnection con = new OdbcConnection(bsContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // If GetInfo returns null, neither branch runs and the client receives the
                    // ObservableResult exactly as it was constructed.
                    SMTPInfo = SMTPSettings.GetInfo(con);
                    if (SMTPInfo != null)
                    {
                        if (SMTPInfo.Error != null)
                        {
                            obsRes.Error = SMTPInfo.Error;
                            obsRes.ResultObject = null;
                        }
                        else
                        {
                            obsRes.ResultObject = SMTPInfo;
                            obsRes.Error = null;
                        }
                    }
                    
                }

            }
            catch (Exception e)
            {
                return InternalServerError(e);
            }

            return Ok(obsRes);
        }
        // GET: api/man/system/getworkflowsettingsdata
        [HttpGet]
        [Route("getworkflowsettingsdata")]
        public IHttpActionResult GetWorkflowSettingsData()
        {
            ObservableResult<WebWorkflowSettingsData> obsRes = new ObservableResult<WebWorkflowSettingsData>(true);
            WebWorkflowSettingsData WFSettingsData = new WebWorkflowSettingsData();
            // This action builds its own connection context through Init(null, null) instead of
            // taking it from the global MachineSettings, so its connection string is whatever that
            // call sets up.
            CConnectionContext conContext = new CConnectionContext();
            conContext.Init(null, null);

            using (OdbcConnection con = new OdbcConnection(conContext.ConnStrUD))
            {
                con.Open();

                OdbcCommand cmd = new OdbcCommand("", con);
                // ODBC binds "?" markers by position and ignores the names given to AddWithValue,
                // so the two AddWithValue calls must stay in marker order: KUERZEL first, then the
                // key.
                cmd.CommandText = "SELECT WERT FROM SYS_USER_PREF where KUERZEL=? and SCHLUESSEL=?";
                cmd.Parameters.AddWithValue("", User.Identity.Name);
                cmd.Parameters.AddWithValue("", "WF_SCROLL_HISTORY_TO_END");
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        int value;
                        // A failed TryParse leaves value at 0, so non-numeric WERT gives false;
                        // when the user has no such row, ScrollHistoryToEnd keeps its default.
                        int.TryParse(reader["WERT"].ToString(), out value);
                        WFSettingsData.ScrollHistoryToEnd = (value == 1);                        
                    }
                }

                OdbcCommand cmdWFSettings = new OdbcCommand("", con);
                cmdWFSettings.CommandText = "select INT_WERT from SYSPARA_ where NAME= 'WF_RejectWithNotice'";
                using (OdbcDataReader readerWFSettings = cmdWFSettings.ExecuteReader())
                {
                    if (readerWFSettings.Read())
                    {
                        // The unboxing cast needs INT_WERT to arrive as Int32; DBNull or another
                        // numeric type throws InvalidCastException. The three queries after this
                        // one follow the same pattern, and a missing row leaves its property at
                        // the default.
                        WFSettingsData.WF_RejectWithNotice = ((int)readerWFSettings["INT_WERT"] == 1);
                    }
                }

                OdbcCommand cmdWFSettings1 = new OdbcCommand("", con);
                cmdWFSettings1.CommandText = "select INT_WERT from SYSPARA_ where NAME= 'WF_SubmitWithNotice'";
                using (OdbcDataReader readerWFSettings = cmdWFSettings1.ExecuteReader())
                {
                    if (readerWFSettings.Read())
                    {
                        WFSettingsData.WF_SubmitWithNotice = ((int)readerWFSettings["INT_WERT"] == 1);
                    }
                }

                OdbcCommand cmdWFSettings2 = new OdbcCommand("", con);
                cmdWFSettings2.CommandText = "select INT_WERT from SYSPARA_ where NAME= 'WFAutoSplit'";
                using (OdbcDataReader readerWFSettings = cmdWFSettings2.ExecuteReader())
                {
                    if (readerWFSettings.Read())
                    {
                        WFSettingsData.WF_AutoSplit = ((int)readerWFSettings["INT_WERT"] == 1);
                    }
                }

                OdbcCommand cmdWFSettings3 = new OdbcCommand("", con);
                cmdWFSettings3.CommandText = "select INT_WERT from SYSPARA_ where NAME= 'WF_RedirectOnlyGroups'";
                using (OdbcDataReader readerWFSettings = cmdWFSettings3.ExecuteReader())
                {
                    if (readerWFSettings.Read())
                    {
                        WFSettingsData.WF_RedirectOnlyGroups = ((int)readerWFSettings["INT_WERT"] == 1);
                    }
                }
            }

            if (WFSettingsData != null)
            {
                if (WFSettingsData.Error != null)
                {
                    obsRes.Error = WFSettingsData.Error;
                    obsRes.ResultObject = null;
                }
                else
                {
                    obsRes.ResultObject = WFSettingsData;
                }
            }
            else
            {
                obsRes.Error = null;
                obsRes.ResultObject = null;
            }

            return Ok(obsRes);
        }
        // PUT: api/man/system/WriteErrorLog
        [HttpPut]
        [Route("WriteErrorLog")]
        public IHttpActionResult WriteErrorLog(ClientError clientError)
        {
            // Only an empty or null message is refused with 400; nothing else about the client
            // error is checked.
            if (String.IsNullOrEmpty(clientError.message))
            {
                return StatusCode(HttpStatusCode.BadRequest);
            }

            // Every client error is written as an Information entry to the UaManWindows log pool,
            // with no further details attached.
            LogPool.Get(ProductName.UaManWindows, "").WriteLogEntry(LogEntryType.Information, clientError.message, null);

            return Ok();
        }

        /// <summary>
        /// saves the users selected theme as User preferences
        /// </summary>
        /// <param name="sThemePath">path of selected css file</param>
        [HttpPost]
        [Route("saveUserTheme")]
        public IHttpActionResult SaveUserTheme(String sThemePath)
        {
            // The path is stored for the calling user under the key GetUserTheme reads first; a
            // false from SaveUserSettingExt reaches the client as ResultObject false while Error
            // stays null.
            CBaseSystemContext bsCont = MachineSettings.GetGlobalSettings().BaseSystemContext;
            ObservableResult<bool> obsRes = new ObservableResult<bool>(true);
            obsRes.Error = null;

            try
            {
                using(OdbcConnection con = new OdbcConnection(bsCont.ConContext.ConnStrUD))
                {
                    con.Open();                    
                    bool blResOK = UAManagement.FENSAREX.User.SaveUserSettingExt(User.Identity.Name, "GARLATIX_USER_THEME",sThemePath, "", con);
                    obsRes.ResultObject = blResOK;
                }
            } catch(Exception e)
            {
                return InternalServerError(e);
            }

            return Ok(obsRes);
        }
        /// <summary>
        /// reads the user selected css path as string
        /// if no user theme and no global theme was selected we will take a default css
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("getUserTheme")]
        public IHttpActionResult GetUserTheme()
        {
            CBaseSystemContext bsCont = MachineSettings.GetGlobalSettings().BaseSystemContext;
            ObservableResult<String> obsRes = new ObservableResult<String>(true);
            obsRes.Error = null;

            try
            {
                using(OdbcConnection con = new OdbcConnection(bsCont.ConContext.ConnStrUD))
                {
                    con.Open();
                    // load theme local
                    string LastModified = "";
                    string sTheme = "";
                    // An empty value here is what triggers the fallback to the global theme below.
                    UAManagement.FENSAREX.User.LoadUserSetting(User.Identity.Name, "GARLATIX_USER_THEME", out sTheme, out LastModified, con);
                    //if the user has no local theme we will try loading a global one
                    if (String.IsNullOrWhiteSpace(sTheme))
                    {
                        string sSysParaReturn = CHelpFunctions.GetValueFromSysPara("GARLATIX_GLOBAL_THEME", CHelpFunctions.SysParaValueType.CHAR_WERT, con);
                        //if there is no global theme aswell, we load the default theme
                        //we will load the blue theme if its not uni-office (because uni-office has its own default color-scheme in custom-add)
                        if (String.IsNullOrWhiteSpace(sSysParaReturn))
                        {
                            // Example: with no user and no global theme, a system whose Fibu is
                            // ProfessionellMitText gets the Custom_Add stylesheet, and any other
                            // Fibu value gets the Blue one.
                            if(bsCont.ConContext.Fibu != Dralalio.Context.FIBU.ProfessionellMitText)
                            {
                                sTheme = "Styles/Blue/dist/GarlaTix_BLUE.css";
                            } else
                            {
                                sTheme = "Styles/Custom_Add/dist/GarlaTix_Custom_Add.css";
                            }
                        } else
                        {
                            // The global value is passed on as stored, without checking that the
                            // file exists.
                            sTheme = sSysParaReturn;
                        }
                    }
                    obsRes.ResultObject = sTheme;
                }
            } catch(Exception e)
            {
                return InternalServerError(e);
            }

            return Ok(obsRes);
        }
        /// <summary>
        /// saves the users selected theme as global for common use
        /// </summary>
        /// <param name="sThemePath">path of selected css file</param>
        [HttpPost]
        [Route("saveglobaltheme")]
        public IHttpActionResult SaveGlobalTheme(string sThemePath)
        {
            ObservableResult<bool> obsRes = new ObservableResult<bool>(true);
            obsRes.Error = null;
            // ResultObject starts as true and turns false only when WriteValuesToSysPara reports
            // failure, in which case its Error is passed on; 0 and an empty string are written
            // alongside the path.
            obsRes.ResultObject = true;

            try
            {
                using(OdbcConnection con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    BoolResult wvRes = CHelpFunctions.WriteValuesToSysPara("GARLATIX_GLOBAL_THEME", 0, sThemePath,"", con);
                    if(wvRes.Result == false)
                    {
                        obsRes.Error = wvRes.Error;
                        obsRes.ResultObject = false;
                    }
                }
            } catch(Exception e)
            {
                return InternalServerError(e);
            }

            return Ok(obsRes);
        }
        /// <summary>
        /// uploads the selected image and moves it to the path '\UAWebNGManagement\Content\Settings\MainLogo.png'
        /// </summary>
        [HttpPost]
        [Route("uploadcustomlogo")]
        public async Task<IHttpActionResult> UploadCustomLogo()
        {
            CBaseSystemContext bsCont = MachineSettings.GetGlobalSettings().BaseSystemContext;
            ObservableResult<Boolean> obsRes = new ObservableResult<bool>(true);

            // MapPath resolves the folder under the web application root; the logo always ends up
            // there under one fixed name.
            string sDestPath = MachineSettings.MapPath("~/Content/Settings");
            StreamWriter swLogoPath = null;

            try
            {
                // Only a multipart request whose target folder is missing is refused here; content
                // that is not multipart reaches ReadAsMultipartAsync, which throws for it, and the
                // catch turns that into a 500.
                if (Request.Content.IsMimeMultipartContent() && !Directory.Exists(sDestPath))
                {
                    return InternalServerError(new Exception("Der Image-Pfad konnte nicht gefunden werden!"));
                }
                
                //DataStream des aktuellen Requests
                var provider = new UAWebCommon.Helpers.CustomMultipartFormDataStreamProvider(Path.GetTempPath());
                // The provider first writes every uploaded part to the system temp folder;
                // LocalFileName points at those temp files, which the code below either moves or
                // deletes.
                await Request.Content.ReadAsMultipartAsync(provider);
                
                List<FileInfo> StreamFileInfos = new List<FileInfo>();

                foreach (MultipartFileData file in provider.FileData)
                {
                    StreamFileInfos.Add(new FileInfo(file.LocalFileName));
                }
                // Exactly one file is accepted: none gives a 500, and more than one deletes every
                // temp file before answering with a 500, so nothing is left behind in the temp
                // folder.
                if(StreamFileInfos.Count <= 0)
                {
                    return InternalServerError(new Exception("Fehler beim Übertragen der Datei!"));
                } else if(StreamFileInfos.Count > 1)
                {
                    foreach (FileInfo fi in StreamFileInfos)
                    {
                        fi.Delete();
                    }
                    return InternalServerError(new Exception("Es wurden zu viele Dateien übertragen!\nEs darf maximal eine Datei übertragen werden!"));
                } else
                {
                    //we need to delete the old file before renaming it
                    if (System.IO.File.Exists(Path.Combine(sDestPath, "MainLogo.png")))
                    {
                        // FileInfo.MoveTo throws when the target already exists, so the old logo
                        // is removed first; if the move then fails, the old logo is already gone.
                        System.IO.File.Delete(Path.Combine(sDestPath, "MainLogo.png"));
                    }

                    StreamFileInfos[0].MoveTo(Path.Combine(sDestPath, "MainLogo.png"));
                }

                //wenn wirs geschafft haben sozusagen
                obsRes.Error = null;
                obsRes.ResultObject = true;
            } catch(Exception e)
            {
                return InternalServerError(e);
            }
            finally
            {
                if(swLogoPath != null)
                {
                    swLogoPath.Close();
                    swLogoPath.Dispose();
                }
            }

            return Ok(obsRes);
        }
    }
}
