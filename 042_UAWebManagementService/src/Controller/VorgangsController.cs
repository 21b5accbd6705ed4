/*
 * A single endpoint turns a stack's documents into a process entry (Vorgang). It first prepares
 * the folder: either it creates a new one and moves the documents into it, or it renames and
 * retypes an existing folder. When FIX is "1", the folder becomes read-only and each document is
 * marked read-only and saved. It then fills a SysDmsInfo2Info record from the request, the stack
 * and the client record, appends one tab-separated line of booking index data per document, and
 * writes the entry. Any exception, or a failed write, is returned as HTTP 500.
 */
using System;
using System.Net.Http;
using System.Data.Common;
using System.Data.Odbc;
using System.Web.Http;
using UAManagement.Helpers;
using UAManagement;
using UAManagement.AlgorithmConfig;
using UAManagement.AlgorithmConfig.ValueObjects;
using UAManagement.Handles;
using UAManagement.Context;
using UAManagement.Schema;
using UAM.Helpers;
using UAM.Dispatcher;
using UAManagement.FENSAREX;
using UAManagement.Vorgang;

using UAWebCommon.Helpers ;
using UAWebCommon.Models ;
using UAWebCommon.Models.RequestInfos ;

namespace UAWebManagementService.Controller
{
    [RoutePrefix("api/man/vorgang")]
    [AuthorizeAttribute(Roles = "members")]
    public class VorgangsController : ApiController
    {
        #region Vorgang anlegen
        /// <summary>
        /// Legt einen Vorgang an
        /// </summary>
        [HttpPost]
        [Route("writevorgangentry")]
        public IHttpActionResult WriteVorgangEntry(string sStackID, CreateVorgangRequestInfo vorgangRequestInfo)
        {
            // This result is sent only when the final write succeeds, and ResultObject then
            // carries that write's outcome.
            ObservableResult<bool> observableResult = new ObservableResult<bool>(true);
            try
            {
                CBaseSystemContext client = MachineSettings.GetGlobalSettings().BaseSystemContext;

                using (OdbcConnection odbcCon = new OdbcConnection(client.ConContext.ConnStrUD))
                {
                    odbcCon.Open();

                    //1. Ordner erstellen und DocIDs paren
                    UAManagement.Vorgang.SysDmsInfo2Info info = new UAManagement.Vorgang.SysDmsInfo2Info();

                    UAManagement.Capture.FolderInfo folderInfo;
                    // When IS_FOLDER is false, a new folder is created from BETREFF; when it is
                    // true, the existing folder given by FOLDER_ID is reused.
                    if (!vorgangRequestInfo.IS_FOLDER)
                    {
                        //Ordner muss erst angelegt werden
                        if (vorgangRequestInfo.FIX == "1")
                        {
    
                            // Only the exact string "1" counts as fixed; any other value of FIX,
                            // including null, takes the NORMAL branch.
                            folderInfo = UAManagement.Capture.Folder.Create(vorgangRequestInfo.BETREFF, User.Identity.Name, UAManagement.FolderTypes.READ_ONLY, "", "", "", "", odbcCon);

                            //Die dokumente werden einzeln verschoben. 
                            foreach (string docID in vorgangRequestInfo.DOC_UIDS)
                            {
                                //Wenn fix nix weiter editierbar

                                UAManagement.Capture.CDocumentData docData = UAManagement.Capture.Document.GetById(docID, odbcCon);

                                // Both flags are set before Modify, and Move receives the document
                                // that Modify returns, so the move works on the saved, locked
                                // state.
                                docData.READ_ONLY = true;

                                docData.STAT_GESP = (int)UAManagement.GlobalCs.CStaticData.DocState.Gespeichert;

                                UAManagement.Capture.Document.Move(UAManagement.Capture.Document.Modify(docData, odbcCon), folderInfo.ID, odbcCon);
                                
                            }
                        }
                        else
                        {
                            folderInfo = UAManagement.Capture.Folder.Create(vorgangRequestInfo.BETREFF, User.Identity.Name, UAManagement.FolderTypes.NORMAL, "", "", "", "", odbcCon);


                            //Die dokumente werden einzeln verschoben. 
                            foreach (string docID in vorgangRequestInfo.DOC_UIDS)
                            {
                                // In the non-fixed case, documents are moved as they are loaded,
                                // with no change to their flags.
                                UAManagement.Capture.Document.Move(UAManagement.Capture.Document.GetById(docID, odbcCon), folderInfo.ID, odbcCon);

                            }
                        }
                    }
                    else
                    {
                        if (vorgangRequestInfo.FIX == "1")
                        {
                            // The existing folder keeps its ID and gets BETREFF as its new name
                            // and READ_ONLY as its type.
                            folderInfo = UAManagement.Capture.Folder.GetById(vorgangRequestInfo.FOLDER_ID, odbcCon);

                            folderInfo.NAME = vorgangRequestInfo.BETREFF;
                            folderInfo.FolderType = (int)UAManagement.FolderTypes.READ_ONLY;

                            UAManagement.Capture.Folder.Modify(folderInfo, odbcCon);

                            // Here documents are locked and saved in place, but unlike the
                            // new-folder branch they are not moved; only the folder itself is
                            // moved afterwards.
                            foreach (string docID in vorgangRequestInfo.DOC_UIDS)
                            {
                                //Wenn fix nix weiter editierbar

                                UAManagement.Capture.CDocumentData docData = UAManagement.Capture.Document.GetById(docID, odbcCon);

                                docData.READ_ONLY = true;

                                docData.STAT_GESP = (int)UAManagement.GlobalCs.CStaticData.DocState.Gespeichert;

                                UAManagement.Capture.Document.Modify(docData, odbcCon);

                            }
                            UAManagement.Capture.Folder.Move(folderInfo, "", odbcCon);
                        }
                        else
                        {
                            // Same as the fixed branch without touching the documents, except that
                            // the folder type is reset to NORMAL.
                            folderInfo = UAManagement.Capture.Folder.GetById(vorgangRequestInfo.FOLDER_ID, odbcCon);

                            folderInfo.NAME = vorgangRequestInfo.BETREFF;
                            folderInfo.FolderType = (int)UAManagement.FolderTypes.NORMAL;

                            UAManagement.Capture.Folder.Modify(folderInfo, odbcCon);
                            

                            UAManagement.Capture.Folder.Move(folderInfo, "", odbcCon);
                        }


                    }


                    // The stack supplies ARO and the operation, office and client numbers copied
                    // below, as well as the keys for the client lookup.
                    UAManagement.Capture.StapelInfo stapelInfo = UAManagement.Capture.Stapel.GetById(sStackID, odbcCon);
                    // The "N" format gives 32 hex digits without hyphens, upper-cased here.
                    info.U_ID = System.Guid.NewGuid().ToString("N").ToUpper();
                    info.ARO = stapelInfo.ARO;
                    info.FOLDER_ID = folderInfo.ID;
                    info.AN = vorgangRequestInfo.AN;
                    info.ART = 0;
                    info.BETREFF = vorgangRequestInfo.BETREFF;
                    info.EMPFAENGER_ART = vorgangRequestInfo.EMPFAENGERART;
                    info.ERSTELLER = vorgangRequestInfo.ERSTELLER;

                    DateTime dtErstellt = DateTime.MinValue;
                    // If the text is null or cannot be parsed with the current culture, TryParse
                    // leaves DateTime.MinValue, so the entry is still written with that date.
                    DateTime.TryParse(vorgangRequestInfo.ERSTELLT, out dtErstellt);
                    info.ERSTELLT = dtErstellt;

                    DateTime dtFaellig = DateTime.MinValue;
                    DateTime.TryParse(vorgangRequestInfo.FAELLIG, out dtFaellig);
                    info.FAELLIG = dtFaellig;

                    info.LETZTE_AENDERUNG = dtFaellig.Date;
                    info.FIX = vorgangRequestInfo.FIX;
                    info.VERLAUF = "";
                    info.VERSION = 0;
                    info.WICHTIGKEIT = 0;
                    info.ANSICHT = "0";
                    info.NEU = 0;
                    info.BETRIEBNR = stapelInfo.BETRIEBNR;
                    info.KANZLEI = stapelInfo.KANZLEI;
                    info.MANDANTENNR = stapelInfo.MANDNR;

                    // The client's description becomes MANDANTNAME; the lookup uses the stack's
                    // client and office numbers and the configured accounting system.
                    UAManagement.Fibu.MandantInfo mandInfo = UAManagement.Fibu.Mandant.GetById(stapelInfo.MANDNR, stapelInfo.KANZLEI, (int)client.ConContext.Fibu, odbcCon);

                    info.MANDANTNAME = mandInfo.BESCHR;

                    info.MODUL = 0;
                    info.INFO = "";

                    // INFO gets one line per document whose extended index has data: KONTO,
                    // KONTO_BEZ_, BELEGDATUM, BUTEXT, BELEGFELD1 and BRUTTO, each trimmed,
                    // separated by tabs and ended by a newline; for example, three documents of
                    // which two have data give two lines.
                    foreach (string sDocID in vorgangRequestInfo.DOC_UIDS)
                    {
                        Dralalio.UACommon.SysBuMainIndex extIndex = new Dralalio.UACommon.SysBuMainIndex(client, sDocID);
                        ((Dralalio.UACommon.ExtendedDocIndex.IExtendedDocIndex)extIndex).Load();

                        if (extIndex.Data != null)
                        {
                            info.INFO += (extIndex.Data.KONTO.ToString().Trim() + '\t' + extIndex.Data.KONTO_BEZ_.ToString().Trim() + '\t' + extIndex.Data.BELEGDATUM.ToString().Trim() + '\t' + extIndex.Data.BUTEXT.ToString().Trim() + '\t' + extIndex.Data.BELEGFELD1.ToString().Trim() + '\t' + extIndex.Data.BRUTTO.ToString().Trim() + '\n');
                        }
                    }


                    // By this point the folder and document changes are already written; a failed
                    // write is reported as HTTP 500, and this method does not undo those changes.
                    BoolResult boolRes = UAManagement.Vorgang.SysDmsInfo2.WriteEntry(info, odbcCon);
                    if (boolRes.Result == false)
                    {
                        return InternalServerError(new Exception(boolRes.Error.ErrorMsg));
                    }

                    observableResult.ResultObject = boolRes.Result;
                    observableResult.Error = boolRes.Error;
                }
            }
            catch (Exception e)
            {

                return InternalServerError(e);

            }
            return Ok(observableResult);
        }
        #endregion



    }
}
