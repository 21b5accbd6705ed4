// Added: the operations of the workflow administration that the clients' WorkflowManager (047)
// calls: the workflows a client (Mandant) may start (MAND_WF, as GRP_WF for the groups), the
// settings of the approval steps kept in the system settings (CSystemContextData WF_*WithNotice,
// WF_RedirectOnlyGroups), the texts of the redirect and inquiry e-mails, the invoice capture mask
// fields the workflow view is laid out from and the archive fields a user may search.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using Dralalio;
using Dralalio.Context;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.FENSAREX;

namespace ApproveService
{
    public partial class ApproveService
    {
        #region workflows per client

        public BoolResult CreateMandantRightsForWorkflow(string sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
            return CreateMandantRightsForWorkflows(new[] { sWorkflowName }, nMandNr, nKanzlei, nFiBu, nBetriebNr);
        }

        public BoolResult CreateMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
            PrintInfo(new StackTrace(), "MandNr : " + nMandNr);
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                foreach (var wName in sWorkflowName)
                {
                    if (!Mand_WF.Create(nMandNr, nKanzlei, nFiBu, nBetriebNr, wName, con))
                        return new BoolResult(false, "Fehler beim Aktualisieren der Workflow Mandantenrechte.");
                }
            }
            return new BoolResult(true);
        }

        public BoolResult DeleteMandantRightsForWorkflow(string sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
            return DeleteMandantRightsForWorkflows(new[] { sWorkflowName }, nMandNr, nKanzlei, nFiBu, nBetriebNr);
        }

        public BoolResult DeleteMandantRightsForWorkflows(string[] sWorkflowName, int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
            PrintInfo(new StackTrace(), "MandNr : " + nMandNr);
            try
            {
                using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    foreach (var wName in sWorkflowName)
                        Mand_WF.DeleteByPK(nMandNr, nKanzlei, nFiBu, nBetriebNr, wName, con);
                }
            }
            catch (Exception)
            {
                return new BoolResult(false, "Fehler beim Aktualisieren der Workflow Mandantenrechte.");
            }
            return new BoolResult(true);
        }

        public Mand_WFInfo[] GetWorkflowRightsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
            PrintInfo(new StackTrace(), "MandNr : " + nMandNr);
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                return Mand_WF.GetByMandant(nMandNr, nKanzlei, nFiBu, nBetriebNr, con);
        }

        /// <summary>The workflows (last revisions, as GetAllWorkflows lists them) the client may start.</summary>
        public CWFInfo[] GetAllWorkflowsByMandant(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr)
        {
            HashSet<string> names = new HashSet<string>(GetWorkflowRightsByMandant(nMandNr, nKanzlei, nFiBu, nBetriebNr).Select(m => m.WF_NAME));
            return GetAllWorkflows().Where(w => names.Contains(w.Name)).ToArray();
        }

        public CWFInfo[] GetStdWorkflowByMandantAndName(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, string sWF_Name)
        {
            return GetAllWorkflowsByMandant(nMandNr, nKanzlei, nFiBu, nBetriebNr).Where(w => w.Name == sWF_Name).ToArray();
        }

        #endregion

        #region settings of the approval steps

        public BoolResult GetRejectWithNotice()
        {
            return new BoolResult(_sysContext.Data.WF_RejectWithNotice);
        }

        public BoolResult SetRejectWithNotice(bool data)
        {
            _sysContext.Data.WF_RejectWithNotice = data;
            return new BoolResult(true);
        }

        public BoolResult GetSubmitWithNotice()
        {
            return new BoolResult(_sysContext.Data.WF_SubmitWithNotice);
        }

        public BoolResult SetSubmitWithNotice(bool data)
        {
            _sysContext.Data.WF_SubmitWithNotice = data;
            return new BoolResult(true);
        }

        public BoolResult GetInquiryWithNotice()
        {
            return new BoolResult(_sysContext.Data.WF_InquiryWithNotice);
        }

        public BoolResult SetInquiryWithNotice(bool data)
        {
            _sysContext.Data.WF_InquiryWithNotice = data;
            return new BoolResult(true);
        }

        public BoolResult GetRedirectOnlyGroups()
        {
            return new BoolResult(_sysContext.Data.WF_RedirectOnlyGroups);
        }

        public BoolResult SetRedirectOnlyGroups(bool data)
        {
            _sysContext.Data.WF_RedirectOnlyGroups = data;
            return new BoolResult(true);
        }

        #endregion

        #region e-mail texts of redirect and inquiry

        // System settings (SYSPARA_) holding a text of one's own: subject in CHAR_WERT, text in
        // XML_SETTINGS. Without one the standard text applies, the subject the server sends a
        // redirect with (CreateInvitedUserAlias).
        private const string RedirectEMailSetting = "WF_REDIRECT_EMAIL";
        private const string InquiryEMailSetting = "WF_INQUIRY_EMAIL";

        public WorkflowConfigurableEMail GetConfigurableRedirectEMailData()
        {
            return GetConfigurableEMail(RedirectEMailSetting, "Eingegangener Workflow (Weiterleitung) : ");
        }

        public WorkflowConfigurableEMail GetConfigurableInquiryEMailData()
        {
            return GetConfigurableEMail(InquiryEMailSetting, "Eingegangener Workflow (Rückfrage) : ");
        }

        public BoolResult SaveConfigurableEMailData(string sSubject, string sMessage, bool bIsAnfrage)
        {
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                if (!_sysContext.Data.SaveSysPara(bIsAnfrage ? InquiryEMailSetting : RedirectEMailSetting, null, sSubject, sMessage, con))
                    return new BoolResult(false, "Fehler beim Speichern des E-Mail-Textes.");
            }
            return new BoolResult(true);
        }

        public BoolResult ResetConfigurableEMailData(bool bIsAnfrage)
        {
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                OdbcCommand cmd = new OdbcCommand("delete from SYSPARA_ where NAME=?", con);
                cmd.Parameters.AddWithValue("", bIsAnfrage ? InquiryEMailSetting : RedirectEMailSetting);
                cmd.ExecuteNonQuery();
            }
            return new BoolResult(true);
        }

        private WorkflowConfigurableEMail GetConfigurableEMail(string sSetting, string sStandardSubject)
        {
            WorkflowConfigurableEMail mail = new WorkflowConfigurableEMail { Subject = sStandardSubject, Message = string.Empty, IsStandardText = true };
            try
            {
                using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    int? nValue = null;
                    string sSubject = null, sMessage = null;
                    if (UAManagement.Context.CBaseContext.LoadSysPara(sSetting, ref nValue, ref sSubject, ref sMessage, con) && (!string.IsNullOrEmpty(sSubject) || !string.IsNullOrEmpty(sMessage)))
                    {
                        mail.Subject = sSubject ?? string.Empty;
                        mail.Message = sMessage ?? string.Empty;
                        mail.IsStandardText = false;
                    }
                }
            }
            catch (Exception ex)
            {
                mail.Error = new CManageError(ex.Message);
            }
            return mail;
        }

        #endregion

        #region fields

        public WFD_FieldInfo[] WFD_GetRechnungsErfassungMainMaskFields()
        {
            return GetInvoiceMaskFields(false);
        }

        public WFD_FieldInfo[] WFD_GetRechnungsErfassungSplitMaskFields()
        {
            return GetInvoiceMaskFields(true);
        }

        /// <summary>The fields of the invoice capture mask of the accounting system (main or
        /// split mask, as the web capture names them: DATEV/DatevSplit, Dorrinex/DorrinexSplit,
        /// WAC/WACSplit), all shown and editable.</summary>
        private WFD_FieldInfo[] GetInvoiceMaskFields(bool bSplit)
        {
            string sMask;
            switch (_sysContext.Data.Fibu)
            {
                case FIBU.DATEV:
                    sMask = bSplit ? "DatevSplit" : "DATEV";
                    break;
                case FIBU.DORRINEX:
                    sMask = bSplit ? "DorrinexSplit" : "Dorrinex";
                    break;
                case FIBU.WAC:
                    sMask = bSplit ? "WACSplit" : "WAC";
                    break;
                default:
                    return new WFD_FieldInfo[0];
            }

            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                ErfMaskeInfo mask;
                ErfMaske.GetByName(sMask, con, out mask, true, 1);
                if (mask == null || mask.Felder == null)
                    return new WFD_FieldInfo[0];
                return mask.Felder.Select(f => new WFD_FieldInfo
                {
                    Name = f.Name,
                    Label = string.IsNullOrWhiteSpace(f.Label) ? f.Name : f.Label,
                    EXT_ART = f.EXT_ART,
                }).ToArray();
            }
        }

        /// <summary>The index fields of the archive folders the user may read, each name once.</summary>
        public FeldInfo[] GetArcFieldInfos(string sKuerzel)
        {
            PrintInfo(new StackTrace(), "Kuerzel : " + sKuerzel);
            List<FeldInfo> fields = new List<FeldInfo>();
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                RechteInfos rights = Rechte.GetUserRechteByKuerzel(sKuerzel, con);
                if (rights.Error != null)
                    throw new Exception(rights.Error.ErrorMsg);
                foreach (RechteInfo right in (rights.Result ?? new RechteInfo[0]).Where(r => r.LESEN))
                {
                    foreach (FeldInfo field in Feld.GetByOrdner(right.ARO, con, true, true))
                    {
                        if (!fields.Any(f => string.Equals(f.Name, field.Name, StringComparison.OrdinalIgnoreCase)))
                            fields.Add(field);
                    }
                }
            }
            return fields.ToArray();
        }

        #endregion
    }
}
