/*
 * Handles the save and accept action of a posting-entry form and the checks that go with it.
 * OnUebernehmen is reached from the hotkeys in ProcessCmdKey. It either saves the form or only
 * runs the cash-account check in CheckDatevUnternehmenOnline. It then offers to store a default
 * posting for the person account through DoKontierungsvorschlag. When a GMI API key is configured,
 * it compares the company the document was downloaded for with the company currently linked to the
 * creditor account, and may write that link into the mandant company table. The mandatory-field
 * helpers share _dicPflichtFelder and the "Key:Value | " fingerprint in _strCheckString_Fields,
 * and the leave handlers fill description labels and refresh dependent fields.
 */
using UAManagement.Helpers;
using Infragistics.Win.UltraWinEditors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UAManagement;
using UAManagement.Fibu;
using Dralalio;
using Dralalio.Common;
using Dralalio.Common.Dlg.Flat;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Common.UnidesDLL;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.ExtensionArchivServer.External;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.ExternalDestWord;
using Dralalio.UACommonUD.ExternalFibu;
using Dralalio.UACommonUD.ExternalFibu.FIBU;
using Dralalio.UACommonUD.Konten;
using Dralalio.UACommonUD.Log;
using Dralalio.UACommonUD.OCR;
using Dralalio.UACommonUD.UC;
using Dralalio.Bririvan.UDHotkey;
using Dralalio.UniCapture.UCInputMaskCtrl;
using UA.GMI2.Model;
using System.Data.SqlClient;
using UA.GMI2;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public partial class UDErfassungBasicMain : UDFibuValidatableCtrl, IErfassungMain
    {
        /// <summary>
        /// Runs the whole accept sequence in a fixed order: save or check, then the posting
        /// proposal, then the GMI company check, and finally the AfterUserSaveFormData event.
        /// bIsLocalDataSave is only passed on in the event arguments.
        /// </summary>
        private void OnUebernehmen(bool bIsLocalDataSave = false)
        {
            // Returns without doing anything while the save button is disabled, so the hotkeys
            // cannot get past that state.
            if (!butUserSave.Enabled)
                return;


            // Writes the fingerprint from the previous run to the console before
            // FillDicPflichtFelder overwrites it.
            System.Console.WriteLine("CheckStringFields : " + _strCheckString_Fields);
            // The order matters: BuildCheckStringFields fingerprints the dictionary as it was
            // loaded last time, and FillDicPflichtFelder then reloads it from the mandant settings
            // and returns the new fingerprint. Swapping the two lines would always compare a
            // fingerprint with itself.
            string strPflichtFelderCheck = BuildCheckStringFields();
            _strCheckString_Fields = FillDicPflichtFelder();
            // Save is skipped only when the form is not dirty, the mandatory-field settings are
            // unchanged and the fingerprint is not empty. For example, if "BU:True | " was loaded
            // before and is loaded again and DirtyFlag is false, only the cash check runs.
            if (!DirtyFlag && strPflichtFelderCheck.Equals(_strCheckString_Fields) && !string.IsNullOrEmpty(_strCheckString_Fields))
            {
                CheckDatevUnternehmenOnline();
            }
            else
                Save();
            // Runs on both branches above, so the proposal dialog can appear even when nothing was
            // saved.
            DoKontierungsvorschlag();

            // The company comparison below runs only when the mandant has a GMI key.
            string strGmiKey = Context.MandantContext.Data.GMI_API_KEY;
            if (!string.IsNullOrEmpty(strGmiKey))
            {
                // The main row's account is looked up only as a creditor; if it is not a creditor
                // account, the whole comparison is skipped.
                CPersonenkonto CPersonKonto = ExternFibu.Konten.GetPersonenkonto(_udDocIndex.Sys_bu_MainRow.KONTO, UAManagement.CAbgleich.KontoTyp.Kreditor);
                if (CPersonKonto != null)
                {
                    bool isWarning = false, isDialogoverride = false;
                    int gmiId = 0;
                    string strCompanyName = "";
                    // One ODBC connection serves the query and every GMIMandantCompanies call
                    // below, and it is disposed at the end of this block.
                    using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        // The left join still returns the downloaded document when its company has
                        // no mapping row for this mandant; in that case Prim_Uid comes back as DB
                        // null. ODBC binds the ? placeholders by position, so the parameters must
                        // be added in the order MandNr, Kanzlei, BetriebNr, Fibu, HEFT_ID.
                        using (OdbcCommand cmd = new OdbcCommand("select COMP_ID, COMP_NAME, sgmc.Prim_Uid, KontoNr  from SYS_GETMYINVOICE_DOWNLOADED sgd  left join SYS_GMI_MANDANT_COMPANIES sgmc on ( sgd.COMP_ID = sgmc.Prim_Uid  and sgmc.MandNr = ? and sgmc.Kanzlei = ?  and sgmc.BetriebNr = ? and sgmc.Fibu = ?  ) \r\n where HEFT_ID = ?", conn))
                        {
                            cmd.Parameters.AddWithValue("", Context.MandantContext.Data.MandantNr);
                            cmd.Parameters.AddWithValue("", Context.MandantContext.Data.Kanzlei);
                            cmd.Parameters.AddWithValue("", Context.MandantContext.Data.GlbBetriebNr);
                            cmd.Parameters.AddWithValue("", (int)Context.SystemContext.Data.Fibu);
                            cmd.Parameters.AddWithValue("", _udDocIndex.DocUID);
                            using (OdbcDataReader reader = cmd.ExecuteReader())
                            {
                                // Only the first matching row is evaluated.
                                if (reader.Read())
                                {
                                    // A null or non-numeric COMP_ID leaves gmiId at 0, and then
                                    // none of the comparison or linking below takes place.
                                    int.TryParse(reader["COMP_ID"].ToString(), out gmiId);
                                    if (gmiId > 0)
                                    {
                                        strCompanyName = reader["COMP_NAME"].ToString();
                                        // A company without a mapping row for this mandant is
                                        // flagged so that a link can be created further down.
                                        if (reader.IsDBNull(reader.GetOrdinal("Prim_Uid")))
                                        {
                                            isWarning = true;
                                        }
                                        else
                                        {
                                            int nPrimUid;
                                            // A mapping that exists but stores a negative KontoNr
                                            // is flagged in the same way.
                                            if (int.TryParse(reader["Prim_Uid"].ToString(), out nPrimUid) && nPrimUid > 0)
                                            {
                                                long lKontoNr;
                                                if (long.TryParse(reader["KontoNr"].ToString(), out lKontoNr) && lKontoNr < 0)
                                                    isWarning = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Compares only when the document carries a company id.
                        if (gmiId > 0 || isDialogoverride)
                        {
                            // Looks up which company is currently linked to the creditor's account
                            // number for this mandant.
                            GMIMandantCompanyInfo gmiMandantCompanyInfoByKontonr = GMIMandantCompanies.GetByKonto(Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei, Context.MandantContext.Data.GlbBetriebNr, (int)Context.SystemContext.Data.Fibu, CPersonKonto.Nr, conn);
                            // A null result or a result carrying an Error skips the comparison and
                            // shows no message.
                            if (gmiMandantCompanyInfoByKontonr == null)
                            {
                            }
                            else if (gmiMandantCompanyInfoByKontonr.Error == null)
                            {
                                // Reports differing ids. With the flag set, the user gets a Yes/No
                                // question, and any answer other than Yes clears the flag so
                                // nothing is written. Example: the document is from company 17,
                                // the account is linked to 23, and 17 has no mapping row; Yes then
                                // links 17 to the account.
                                if (gmiMandantCompanyInfoByKontonr.nPrim_Uid != gmiId)
                                {
                                    string strOpt = "";
                                    if (isWarning)
                                    {
                                        strOpt = Environment.NewLine + Environment.NewLine + "Soll die Zuordnung trotzdem gespeichert Werden?";
                                    }

                                    string strMsg = string.Format("Es wurden Unterschiede in der Firmenzuordnung vestgestellt.\r\nDas Dokument wurde mit CompanyId: {0} und  CompanyName: {1} heruntergeladen.\r\nDie aktuelle Personenkonto ist zur Zeit aber mit CompanyId: {2} und CompanyName: {3} verknüpft.{4}",
                                        gmiId, strCompanyName,
                                        gmiMandantCompanyInfoByKontonr.nPrim_Uid, gmiMandantCompanyInfoByKontonr.Name,
                                        strOpt);

                                    DialogResult dlResult = MessageBox.Show(strMsg, "GetMyInvoices Kontoprügung",
                                        isWarning ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
                                        isWarning ? MessageBoxIcon.Question : MessageBoxIcon.Exclamation);
                                    if (isWarning && dlResult != DialogResult.Yes)
                                        isWarning = false;
                                }
                            }
                        }
                        // Links company gmiId to the creditor account, either by creating a local
                        // company row or by updating the existing one.
                        if (isWarning)
                        {
                            GMIMandantCompanyInfo gmiMandantCompanyInfo = GMIMandantCompanies.GetById(
                                Context.MandantContext.Data.MandantNr,
                                Context.MandantContext.Data.Kanzlei, Context.MandantContext.Data.GlbBetriebNr, (int)Context.SystemContext.Data.Fibu, gmiId, conn);

                            // When no local row exists for gmiId, the company data is fetched from
                            // the GMI API and a row is created.
                            if (gmiMandantCompanyInfo == null)
                            {
                                Blowfish Blowfish = new Blowfish("<BLOWFISH_KEY_PLACEHOLDER>");
                                string strApiKey = "";
                                // The stored key is decrypted before it is handed to the API
                                // client.
                                if (!string.IsNullOrWhiteSpace(strGmiKey))
                                    strApiKey = Blowfish.Decrypt(strGmiKey);

                                IGMI_API_BASE mApi = new GMI2(strApiKey);
                                // A connection test comes before the company request; if it fails,
                                // the user sees the "not reachable" message and nothing is
                                // written.
                                RespStatus status = mApi.ConnectTest();
                                if (status.Success)
                                {
                                    RespCompany companyInfo = mApi.GetCompany(gmiId);
                                    if (companyInfo != null)
                                    {
                                        string tags = companyInfo.tags;
                                        string[] tagarray = new string[] { };
                                        // Tags arrive as one semicolon-separated string; an empty
                                        // value gives an empty array.
                                        if (!string.IsNullOrEmpty(tags))
                                            tagarray = tags.Split(';');
                                        // Create only inserts the company data, so the account
                                        // number and SA are set afterwards and stored with
                                        // UpdateKonto.
                                        GMIMandantCompanyInfo VMandantCompanyInfo = GMIMandantCompanies.Create(Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei, Context.MandantContext.Data.GlbBetriebNr, (int)Context.SystemContext.Data.Fibu, companyInfo.prim_uid, companyInfo.name, companyInfo.company_type, companyInfo.note, tagarray, conn);
                                        if (VMandantCompanyInfo != null)
                                        {
                                            VMandantCompanyInfo.KontoNr = CPersonKonto.Nr;
                                            VMandantCompanyInfo.SA = (int)CPersonKonto.SA;
                                            GMIMandantCompanies.UpdateKonto(VMandantCompanyInfo, conn);
                                        }
                                    }
                                    else
                                    {
                                        string message = string.Format("Die Firmendaten für GMI_ID {0} konnten nicht abgerufen werden. Die automatische Kontenzuordnung ist fehlgeschlagen.", gmiId);
                                        MessageBox.Show(message, "GetMyInvoices Kontozuordnung");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Das Portal 'GetMyInvoces' ist nicht erreichbar. Die automatische Kontenzuordnung ist fehlgeschlagen.", "GetMyInvoices Kontozuordnung");
                                }
                            }
                            else
                            {
                                // An existing row only gets the creditor's account number and SA
                                // written to it.
                                gmiMandantCompanyInfo.KontoNr = CPersonKonto.Nr;
                                gmiMandantCompanyInfo.SA = (int)CPersonKonto.SA;
                                GMIMandantCompanies.UpdateKonto(gmiMandantCompanyInfo, conn);
                            }
                        }
                    }
                }
            }
            // Raised at the end of every run that passed the button check, whether Save ran or
            // not.
            if (this.AfterUserSaveFormData != null)
                this.AfterUserSaveFormData(this, new AfterUserSaveFormDataEventArgs(bIsLocalDataSave));
        }

        /// <summary>
        /// Runs only for mandants with the DTV_XML_ONLINE_PF flag. When the main account is a cash
        /// account, the document has no split rows and BUTEXT is empty, it warns with the caption
        /// of the field behind ultraLabel9. The warning does not stop the rest of OnUebernehmen.
        /// </summary>
        private void CheckDatevUnternehmenOnline()
        {
            if (Context.MandantContext.Data.DTV_XML_ONLINE_PF)
            {
                var Result = IsKassenNummer(_udDocIndex.Sys_bu_MainRow.KONTO);
                if (Result.Error == null)
                {
                    if (Result.Result)
                    {
                        if (_udDocIndex.Sys_bu_SplitDataTable.Rows.Count == 0 && string.IsNullOrEmpty(_udDocIndex.Sys_bu_MainRow.BUTEXT))
                        {
                            string STR_ERROR = string.Format("Es existiert ein leeres für die Schnittstelle benötigtes Feld '{0}'.",
                                 ultraLabel9.Text);
                            MessageBox.Show(STR_ERROR, "Prüfung für 'DATEV Unternehmen online' ",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                {
                    // A failed cash-account lookup is shown as an error, and the field check is
                    // skipped.
                    MessageBox.Show(Result.Error.ErrorMsg, "Fehler bei der Prüfung des Kassenbelegs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Passes the account number, together with the current mandant, office, Fibu and
        /// connection string, to SachKonto.IsKassenNummer. The returned BoolResult carries either
        /// an Error or the Result.
        /// </summary>
        private UAManagement.BoolResult IsKassenNummer(long nlKassenNr2Check)
        {
            return UAManagement.Fibu.SachKonto.IsKassenNummer(nlKassenNr2Check, Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei, (int)Context.SystemContext.Data.Fibu, Context.MandantContext.Data.GlbBetriebNr, Context.MandantContext.Data.SystemContext.Data.DBContext.ConnStrUD);
        }

        /// <summary>
        /// Offers to store the values currently entered as the person account's default posting,
        /// when that account has no default yet. The counter account is read as
        /// "account.subaccount", split on '.' or ','. "4400.2" gives lKonto 4400 and nUKNr 2,
        /// "4400" gives nUKNr -1, "abc" gives lKonto -1, and "4400.x" resets both values and clears
        /// the label text.
        /// </summary>
        private void DoKontierungsvorschlag()
        {
            string nKonto = "";
            long lKonto = 0;
            int nUKNr = -1;
            string sGKonto = ulGKontoName.Text;
            if (edGKonto.Value == null || string.IsNullOrEmpty(edGKonto.Value.ToString()))
            {
                lKonto = -1;
            }
            else
            {
                string[] sarrGKonto = edGKonto.Value.ToString().Split(new char[] { '.', ',' });
                nKonto = sarrGKonto[0];
                if (!long.TryParse(nKonto, out lKonto))
                {
                    lKonto = -1;
                }
                else
                {
                    if (sarrGKonto.Length > 1)
                    {
                        if (!int.TryParse(sarrGKonto[1], out nUKNr))
                        {
                            lKonto = -1;
                            nUKNr = -1;
                            sGKonto = "";
                        }
                    }
                }
            }

            long lPersKonto;
            // The person account must parse as a long; otherwise it becomes -1 and the method does
            // nothing further.
            if (edKonto.Value == null || string.IsNullOrEmpty(edKonto.Value.ToString()) || !long.TryParse(edKonto.Value.ToString(), out lPersKonto))
            {
                lPersKonto = -1;
            }

            // Goes on only with a positive person account and at least one thing to propose: a
            // counter account, a cost centre or a BU key.
            if (lPersKonto > 0 && (lKonto > 0 || !string.IsNullOrEmpty(edKost1.Text) || !string.IsNullOrEmpty(edKost2.Text) || !string.IsNullOrEmpty(edBU.Text)))
            {
                bool bValidTaxReference = false;
                CSachkonto sKonto = _ExternFibu.Konten.GetSachkonto(lKonto);
                CPersonenkonto person = null;
                // bValidTaxReference becomes true only when the counter account exists and either
                // no sub-account was entered or the entered one is among its Unterkonten. An
                // unknown sub-account discards the counter account altogether.
                if (sKonto != null)
                {
                    if (nUKNr > -1)
                    {
                        if (sKonto.Unterkonten == null || sKonto.Unterkonten.Length == 0 || sKonto.Unterkonten.FirstOrDefault(f => f.UKNR == nUKNr) == null)
                        {
                            lKonto = -1;
                            nUKNr = -1;
                            sGKonto = "";
                            bValidTaxReference = false;
                        }
                        else
                        {
                            bValidTaxReference = true;
                        }
                    }
                    else
                        bValidTaxReference = true;
                }



                // Returns when discarding the counter account has left nothing to propose.
                if (lKonto == -1 && string.IsNullOrEmpty(edKost1.Text) && string.IsNullOrEmpty(edKost2.Text) && string.IsNullOrEmpty(edBU.Text))
                {
                    return;
                }

                // When the number exists both as creditor and as debitor, the creditor is used.
                CPersonenkonto p2 = _ExternFibu.Konten.GetPersonenkonto(lPersKonto, UAManagement.CAbgleich.KontoTyp.Kreditor);
                CPersonenkonto p1 = _ExternFibu.Konten.GetPersonenkonto(lPersKonto, UAManagement.CAbgleich.KontoTyp.Debitor);
                if (p2 != null)
                {
                    person = p2;
                }
                else if (p1 != null)
                {
                    person = p1;
                }

                if (person != null)
                {
                    // The dialog appears only when a StandardKontierung object exists and is
                    // empty; a null default or one that is already filled is never touched.
                    if (person.StandardKontierung != null && person.StandardKontierung.IsEmpty())
                    {
                        string sBU = edBU.Value != null ? edBU.Value.ToString() : "";
                        string sPersonenkonto = edKonto.Value != null ? edKonto.Value.ToString() : "";
                        // The counter account is offered only when it passed the check above.
                        string sKonto1 = (bValidTaxReference && edGKonto.Value != null) ? edGKonto.Value.ToString() : "";
                        string sKost1 = edKost1.Value != null ? edKost1.Value.ToString() : "";
                        string sKost2 = edKost2.Value != null ? edKost2.Value.ToString() : "";
                        string sMWST = cmbMWST.Value != null ? cmbMWST.Value.ToString() : "";
                        string sBuchtext = edText.Value != null ? edText.Value.ToString() : "";

                        CDlgKontierungsvorschlag dlg = null;
                        bool bKontenVorschlag = false;
                        bool bShowFormFieldInfo = false;

                        // BU keys found in STSL13b_LIST make the dialog show its form-field info.
                        string confirmManual = System.Array.Find(Context.MandantContext.Data.SystemContext.Data.STSL13b_LIST, c => c == sBU);
                        if (!string.IsNullOrWhiteSpace(confirmManual))
                        {
                            bShowFormFieldInfo = true;
                        }

                        // The last text argument depends on whether the VAT combo is visible: the
                        // booking text when it is hidden, the combo's VAT text when it is shown.
                        if (!cmbMWST.Visible)
                        {
                            dlg = new CDlgKontierungsvorschlag(sBU, sPersonenkonto, sKonto1, sKost1, sKost2, ulKonto.Text, sGKonto, ulKost1.Text, ulKost2.Text, sBuchtext, bShowFormFieldInfo);

                            // Marks the case where only BU key and person account are filled, with
                            // no counter account, cost centres or, when shown, VAT.
                            if (!string.IsNullOrWhiteSpace(sBU) && !string.IsNullOrWhiteSpace(sPersonenkonto) && string.IsNullOrWhiteSpace(sKonto1) && string.IsNullOrWhiteSpace(sKost1) && string.IsNullOrWhiteSpace(sKost2))
                            {
                                bKontenVorschlag = true;
                            }
                        }
                        else
                        {
                            dlg = new CDlgKontierungsvorschlag(sBU, sPersonenkonto, sKonto1, sKost1, sKost2, ulKonto.Text, sGKonto, ulKost1.Text, ulKost2.Text, cmbMWST.Text, bShowFormFieldInfo);

                            if (!string.IsNullOrWhiteSpace(sBU) && !string.IsNullOrWhiteSpace(sPersonenkonto) && string.IsNullOrWhiteSpace(sKonto1) && string.IsNullOrWhiteSpace(sKost1) && string.IsNullOrWhiteSpace(sKost2)
                                && string.IsNullOrWhiteSpace(cmbMWST.Text))
                            {
                                bKontenVorschlag = true;
                            }
                        }

                        dlg.SetCustomLabel(ultraLabel3.Text, ultraLabel4.Text, ultraLabel13.Text, ultraLabel15.Text, ultraLabel18.Text, ultraLabel9.Text);

                        bool switchKontoVorschlag = true;
                        // With a CAddConnect Fibu, that BU-plus-person-only case is not shown at
                        // all when the BU key is in STSL13b_LIST.
                        if (ExternFibu is CAddConnect)
                        {
                            confirmManual = System.Array.Find(Context.MandantContext.Data.SystemContext.Data.STSL13b_LIST, c => c == sBU);
                            if (bKontenVorschlag && !string.IsNullOrWhiteSpace(confirmManual))
                            {
                                switchKontoVorschlag = false;
                            }


                        }

                        if (switchKontoVorschlag)
                        {
                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                KONTIERUNGSVORSCHLAG res = dlg.GetResult();
                                if (person != null)
                                {
                                    // The person account is reloaded by its SA so that the edit
                                    // starts from current data. If it no longer exists, the
                                    // exception is not caught in this file and leaves
                                    // OnUebernehmen.
                                    person = ExternFibu.Konten.GetPersonenkonto(lPersKonto, person.SA);
                                }
                                if (person == null) throw new System.Exception("UDErfassungBasicMain.DoKontierungsvorschlag: Personenkonto in inkonsistenten Zustand.");
                                CLiefKonto autoKonto = new CLiefKonto();
                                autoKonto.MandNr = Context.MandantContext.Data.MandantNr;
                                autoKonto.Kanzlei = Context.MandantContext.Data.Kanzlei;
                                autoKonto.Fibu = (int)Context.SystemContext.Data.Fibu;
                                autoKonto.BetriebsNr = Context.MandantContext.Data.GlbBetriebNr;

                                // The counter account is stored only when the user ticked it and
                                // it passed validation; otherwise Nr 0 and UKNR -1 are stored. For
                                // DATEV_XML_ONLINE and COMB the sub-account is also set on the
                                // person account itself.
                                if (res.bGKonto && bValidTaxReference)
                                {
                                    if (Context.SystemContext.Data.Fibu == FIBU.DATEV_XML_ONLINE || Context.SystemContext.Data.Fibu == FIBU.COMB)
                                    {
                                        person.UkNr = nUKNr;
                                    }
                                    autoKonto.Nr = lKonto;
                                    autoKonto.UKNR = nUKNr;
                                }
                                else
                                {
                                    if (Context.SystemContext.Data.Fibu == FIBU.DATEV_XML_ONLINE || Context.SystemContext.Data.Fibu == FIBU.COMB)
                                    {
                                        person.UkNr = -1;
                                    }
                                    autoKonto.Nr = 0;
                                    autoKonto.UKNR = -1;
                                }

                                int i = 0;

                                // A BU value that cannot be parsed as an int is stored as 0.
                                if (res.bBU && int.TryParse(edBU.Value.ToString(), out i))
                                    autoKonto.BU = i;
                                else
                                    autoKonto.BU = 0;


                                i = 0;
                                if (res.bKost1)
                                {
                                    autoKonto.Kost_1 = edKost1.Value.ToString();
                                }
                                if (res.bBuText)
                                {
                                    autoKonto.Text = edText.Value.ToString();
                                }

                                i = 0;
                                if (res.bKost2)
                                {
                                    autoKonto.Kost_2 = edKost2.Value.ToString();
                                }
                                // The VAT text is parsed, and a value that cannot be parsed counts
                                // as 0. When the combo's Tag is "MWST_INT", the rate is scaled by
                                // 10 before it is rounded to an int, so "19" is stored as 190;
                                // otherwise it is stored as 19.
                                if (res.bMWST)
                                {
                                    var ust = 0.0d;
                                    double.TryParse(cmbMWST.Text, out ust);
                                    if (cmbMWST.Tag.ToString() == "MWST_INT")
                                    {
                                        ust *= 10.0d;
                                    }
                                    autoKonto.STEUERSATZ = Convert.ToInt32(ust);

                                }

                                person.StandardKontierung = autoKonto;

                                // A non-zero return from Edit counts as failure. That case and any
                                // exception from Edit both end in the same message, and the person
                                // account is not saved.
                                try
                                {
                                    if (ExternFibu.Konten.Edit(person) != 0)
                                    {
                                        throw new Exception();
                                    }
                                }
                                catch (Exception)
                                {
                                    Context.SystemContext.Resources.MessageBox.Show("Fehler beim aktualisieren des Kontenvorschlags.", "Kontenvorschlag", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void UDErfassungBasicMain_Load(object sender, EventArgs e)
        {
        }

        #region - Methodes -

        /// <summary>
        /// Rebuilds _dicPflichtFelder from the mandant settings and stores and returns its
        /// fingerprint. Example: {BU: true, KOST1: false} gives "BU:True | KOST1:False | ". Add
        /// throws on a duplicate key, so the settings must yield each key once.
        /// </summary>
        private string FillDicPflichtFelder()
        {
            _dicPflichtFelder.Clear();

            _strCheckString_Fields = string.Empty;

            foreach (KeyValuePair<string, bool> p in Context.MandantContext.Data.PflichtFelder.GetPublicDicAllItems())
            {
                _dicPflichtFelder.Add(p.Key, p.Value);
                _strCheckString_Fields += p.Key + ":" + p.Value.ToString() + " | ";
            }
            return _strCheckString_Fields;
        }

        /// <summary>
        /// Builds the fingerprint in the same format as FillDicPflichtFelder, but from the
        /// dictionary as it stands now, without reloading it, so the two results can be compared
        /// directly.
        /// </summary>
        private string BuildCheckStringFields()
        {
            string str = string.Empty;
            foreach (KeyValuePair<string, bool> p in _dicPflichtFelder)
            {
                str += p.Key + ":" + p.Value.ToString() + " | ";
            }
            return str;
        }

        //Public to get access from Outside
        public void SetFocusByTag(string tag)
        {
            UCInputMask.SetFocusByTag(tag, this.Controls);
        }


        /// <summary>
        /// Reloads the mandatory fields, then maps each upper-cased key to a control name through
        /// _dicTagToCtrlCorrelation. It returns false at the first required field whose control has
        /// empty Text. Keys without a mapping, or whose control is not a direct child in Controls,
        /// are skipped. When any of the three lookups is null, the method returns true.
        /// </summary>
        private bool PruefePflichtFelder()
        {
            FillDicPflichtFelder();

            if (_udDocIndex != null && _dicPflichtFelder != null && _dicTagToCtrlCorrelation != null)
            {
                foreach (KeyValuePair<string, bool> f in _dicPflichtFelder)
                {
                    if (_dicTagToCtrlCorrelation.ContainsKey(f.Key.ToUpper()))
                    {
                        if (this.Controls.ContainsKey(_dicTagToCtrlCorrelation[f.Key.ToUpper()]))
                        {
                            string strCtrl = _dicTagToCtrlCorrelation[f.Key.ToUpper()];
                            Control ctrl = this.Controls[strCtrl];
                            if (ctrl != null && f.Value && string.IsNullOrEmpty(ctrl.Text))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Selects the whole text of an Infragistics text editor when it gains focus, so typing
        /// replaces the old value.
        /// </summary>
        private void InputControl_Enter(object sender, EventArgs e)
        {
            if (sender is UltraTextEditor)
            {
                (sender as UltraTextEditor).SelectAll();
            }
        }

        public virtual void UpdateOCRTransmitter()
        {
        }
        #endregion

        /// <summary>
        /// The description is empty when there is no Fibu connection or the field is empty.
        /// SetTextFieldBySettings gets true here, and false from the person-account handler.
        /// </summary>
        void edGKonto_Leave(object sender, EventArgs e)
        {
            SetUltraLableText4Description(ulGKontoName,
                _ExternFibu == null || _ExternFibu.Konten == null || string.IsNullOrEmpty(edGKonto.Text) ? "" : _ExternFibu.Konten.GetSachkontoDescription(edGKonto.Text));

            SetTextFieldBySettings(true);

            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(sender);
        }

        /// <summary>
        /// Looks the number up first as a general-ledger account, then as a creditor, then as a
        /// debitor, and shows the first description found. A missing, non-numeric or zero value
        /// only clears the label and raises no selection event.
        /// </summary>
        void edKonto_Leave(object sender, EventArgs e)
        {
            if (_ExternFibu == null || edKonto.Value == null)
            {
                ulKonto.Text = "";
            }
            else
            {
                long person14 = 0;
                long.TryParse(edKonto.Value.ToString(), out person14);
                if (person14 == 0)
                {
                    ulKonto.Text = "";
                }
                else
                {
                    CSachkonto sk = _ExternFibu.Konten.GetSachkonto(person14);
                    CPersonenkonto pk = _ExternFibu.Konten.GetPersonenkonto(person14, UAManagement.CAbgleich.KontoTyp.Debitor);
                    CPersonenkonto pk2 = _ExternFibu.Konten.GetPersonenkonto(person14, UAManagement.CAbgleich.KontoTyp.Kreditor);

                    if (sk != null)
                        ulKonto.Text = sk.StrBeschreibung;
                    else
                    if (pk2 != null)
                        ulKonto.Text = pk2.Bezeichung;
                    else if (pk2 == null && pk != null)
                        ulKonto.Text = pk.Bezeichung;
                    else
                    {
                        ulKonto.Text = "";
                    }

                    // Raised for any non-zero number, even when none of the three lookups found an
                    // account.
                    FirePersKontoNrSelected(person14);

                    SetUltraLableText4Description(ulKonto, ulKonto.Text);
                    SetTextFieldBySettings(false);

                    if (_apendedFieldBuilder != null)
                        _apendedFieldBuilder.UpdateDependentFields(sender);

                }
            }
        }

        void Field_ValueChanged(object sender, System.EventArgs e)
        {
            if (_bAllowHandleChangeValueEvent == false)
            {
            }
        }

        void SetFocusByNextAktiv(object sender)
        {
            UCInputMask.SetFocusByNextAktiv(sender, butUserSave, _strlCtrNames, this.Controls);
        }
        /// <summary>
        /// Return moves focus to the next active control taken from _strlCtrNames.
        /// </summary>
        void edSH_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
                SetFocusByNextAktiv(sender);
        }


        /// <summary>
        /// Turns a configured hotkey name into a Keys value, upper-casing it first, so "s" becomes
        /// Keys.S. A name that Enum.TryParse rejects falls back to defaultKeys.
        /// </summary>
        internal static Keys GetKeysObj2StringChar(string sChr, Keys defaultKeys)
        {
            Keys objKeys = defaultKeys;
            if (!Enum.TryParse<Keys>(sChr.ToUpper(), out objKeys)) objKeys = defaultKeys;
            return objKeys;
        }

        /// <summary>
        /// The hotkeys are read from the user settings on every keystroke. Ctrl plus the save key
        /// (S by default) accepts with the local-save flag, and Ctrl plus the accept key (U by
        /// default) accepts without it; if both keys are the same, save wins. Numeric-pad plus
        /// accepts in the listed fields and is swallowed in the date and first document-number
        /// fields.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys objKeysSave = GetKeysObj2StringChar(Context.UserContext.Data.HOTKEY_SAVE,
                Keys.S);
            Keys objKeysAccept = GetKeysObj2StringChar(Context.UserContext.Data.HOTKEY_ACCEPT,
                Keys.U);

            if (keyData == (objKeysSave | Keys.Control))
            {
                OnUebernehmen(true);
                return true;
            }
            else if (keyData == (objKeysAccept | Keys.Control))
            {
                OnUebernehmen(false);
                return true;
            }
            else if (keyData == Keys.Add &&
                (edKonto.Focused || edText.Focused || edUStID.Focused || edKost1.Focused || edKost2.Focused || edKostMenge.Focused ||
                edBeleg2.Focused || calFaelligkeit.Focused))
            {
                OnUebernehmen(false);
                return true;
            }
            else if (keyData == Keys.Add && (calDatum.Focused || edBeleg1.Focused))
            {
                // Returning true without doing anything keeps the plus sign from being typed into
                // these fields.
                return true;
            }
            else return base.ProcessCmdKey(ref msg, keyData);
        }



        void ubtnKost1_Click(object sender, EventArgs e)
        {
            // ScanClientModusUD selects the dialog variant: the V2 dialog works from the mandant
            // numbers, the other from the Fibu connection. Both fill the same field and label.
            if (Context.SystemContext.Data.ScanClientModusUD)
            {
                DlgKostenstellenV2 dlg = new DlgKostenstellenV2(Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei,
                    Context.MandantContext.Data.GlbBetriebNr, Context.SystemContext, KostArt.Kostenstellen);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    edKost1.Text = dlg.KostenStelle;
                    SetUltraLableText4Description(ulKost1, dlg.StrBeschreibung);
                }
            }
            else
            {
                DlgKostenStellen dlg = new DlgKostenStellen(_ExternFibu, Context.MandantContext, Context.SystemContext, DlgKostenStellen.KostenstellenArt.KOST1);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    edKost1.Text = dlg.KostenStelle;
                    SetUltraLableText4Description(ulKost1, dlg.StrBeschreibung);
                }
            }
            // Dependent fields are refreshed even when the dialog was cancelled.
            if (_apendedFieldBuilder != null)
                _apendedFieldBuilder.UpdateDependentFields(edKost1);
        }


    }

}
