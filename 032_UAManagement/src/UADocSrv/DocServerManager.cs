/*
 * Wraps a WCF client for a document server and keeps the current connection in _client. The
 * constructors either validate a given ServerInfo or probe a Uri to build one, then open a
 * UADocSrvClientManager. Most public methods first call IsOpenOrReconnect, which replaces a
 * channel that has left the Opened state with a fresh client before the service call. Downloads
 * pull data by offset in fixed-size slices until a slice comes back short, writing to client files
 * or collecting bytes. Uploads hash the source with MD5, open a TransferChunk, send 2 MiB pieces
 * and then commit the chunk, with cancelable Before events and success-only After events around
 * adds and deletes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Threading.Tasks;
using System.Xml.Serialization;
using UAManagement;
using UAManagement.Logging;
using UAManagement.Server;

namespace UADocSrv
{
    /// <summary>
    /// Dispose releases the connection held in _client, which is the only resource the class holds
    /// across calls.
    /// </summary>
    public class DocServerManager : IDisposable
    {
        /// <summary>
        /// Connection target for every client this class creates; GetClient returns null while this
        /// is null, and only the constructors set it.
        /// </summary>
        private ServerInfo _srvInfo;
        /// <summary>
        /// Current client shared by every service call, including the parallel loops in
        /// AddFileItems and DeleteFileItem; IsOpenOrReconnect may swap it for a new instance at any
        /// call.
        /// </summary>
        private UAManagement.UADocSrvClientManager<IUADocSrv> _client;
        /// <summary>
        /// Holds client.Error from the last successful connect, or the failing probe result when
        /// the Uri constructor cannot reach the server at all.
        /// </summary>
        private ClientError _clientLastConnectionState;

        public ServerInfo DocServerInfo
        {
            get { return _srvInfo; }
        }

        #region FileItemAdded Event

        /// <summary>
        /// Handlers may set Cancel on the shared args; a cancelled add returns Result true without
        /// transferring anything.
        /// </summary>
        public event System.EventHandler<FileItemCancelableEventArgs> BeforeFileItemAdded;
        /// <summary>
        /// Raised only after the server reports Result true for the add.
        /// </summary>
        public event System.EventHandler<FileItemEventArgs> AfterFileItemAdded;

        #endregion FileItemAdded Event

        #region FileItemDeleted Event

        /// <summary>
        /// Same cancel rule as for adds: a cancelled delete reports success without calling the
        /// server.
        /// </summary>
        public event System.EventHandler<FileItemCancelableEventArgs> BeforeFileItemDeleted;
        /// <summary>
        /// Raised only when the server's delete returned Result true.
        /// </summary>
        public event System.EventHandler<FileItemEventArgs> AfterFileItemDeleted;

        #endregion FileItemDeleted Event
///////////////////////////////////////////////////////////////////////////////////////////////////////
        public int ArchivierenViaDocSrv(string heftId)
        {
            // Uses a separate short-lived client for the IUADocSrvTransfer contract with its own
            // new client id, disposed right after the call; _client is neither checked nor
            // reconnected here.
            using (UADocSrvClientManager<IUADocSrvTransfer> o = this.GetClient<IUADocSrvTransfer>())
            {
                return o.Service.ArchivierenViaDocSrv(heftId);
            }
        }
//////////////////////////////////////////////////////////////////////////////////////////////////////
        // ARC EINTRAG VON SERVER HOLEN 
        // Diese Methode zieht das ScanDokument eines ARC-Objektes vom ARC auf den Client.
        public BoolResult GetArcEntryFromId(string sUID_THIS, int nSeite, string sClientDokPath, string sClientTxtPath, string sClientThmbPath, string sClientAnnoPath, string sClientIdxPath)
        {

            // Starts as failure; each branch either returns an early failure or sets Result true
            // at its end.
            BoolResult bResult = new BoolResult(false);

            
            

            // Reconnect failures are not caught here, so they reach the caller as an Exception
            // rather than a BoolResult.
            IsOpenOrReconnect();


         

            // Three cases by page and document path: page 0 without a document path fetches every
            // container of the entry; page 0 with a path fetches the companion containers plus the
            // document file from PrepareForTransfer; any other page, e.g. nSeite 3, fetches only
            // that page's document in the last branch.
            if (nSeite == 0 && String.IsNullOrWhiteSpace(sClientDokPath))
            {
                // The server prepares container info under this client's id; DeleteArcDocInfo at
                // the end of the branch releases it.
                ArcDocInfo docInfo = _client.Service.GetArcDocContainerInfoAndPrepareForTransfer(sUID_THIS, _client.ClientId);

                

                if (!Directory.Exists(sClientDokPath) && !String.IsNullOrWhiteSpace(sClientDokPath))
                {
                    Directory.CreateDirectory(sClientDokPath);
                }

                // Directory.Exists is false for blank paths, so the whitespace check keeps
                // CreateDirectory from being called with them; an existing directory is left as
                // is.
                if (!Directory.Exists(sClientTxtPath) && !String.IsNullOrWhiteSpace(sClientTxtPath))
                {
                    Directory.CreateDirectory(sClientTxtPath);                   
                }

                if (!Directory.Exists(sClientThmbPath) && !String.IsNullOrWhiteSpace(sClientThmbPath))
                {
                    Directory.CreateDirectory(sClientThmbPath);
                }

                if (!Directory.Exists(sClientIdxPath) && !String.IsNullOrWhiteSpace(sClientIdxPath))
                {
                    Directory.CreateDirectory(sClientIdxPath);
                }

                
                // Containers are fetched in the fixed order document, full text, index data,
                // thumbnails; the first failure returns that result, so later containers and the
                // DeleteArcDocInfo call are not reached.
                if (docInfo.DocEntry != null)
                {
                    bResult = GetFilesFromArcObject(docInfo.UID_THIS, sClientDokPath, docInfo.DocEntry.Entrys, ArcContainerType._OCRIN, _client);
                    if (bResult.Result == false) { return bResult; }
                }

               
                if (docInfo.FullTextEntry != null)
                {
                    bResult = GetFilesFromArcObject(docInfo.UID_THIS, sClientTxtPath, docInfo.FullTextEntry.Entrys, ArcContainerType._OCROUT, _client);
                    if (bResult.Result == false) { return bResult; }
                }
                

                if (docInfo.RdataEntry != null)
                {
                    bResult = GetFilesFromArcObject(docInfo.UID_THIS, sClientIdxPath, docInfo.RdataEntry.Entrys, ArcContainerType.RDATA, _client);
                    if (bResult.Result == false) { return bResult; }
                }

                if (docInfo.ThmbEntry != null)
                {
                    bResult = GetFilesFromArcObject(docInfo.UID_THIS, sClientThmbPath, docInfo.ThmbEntry.Entrys, ArcContainerType.THMB, _client);
                    if (bResult.Result == false) { return bResult; }
                }


                // Releases the server-side container info once every present container has been
                // written.
                _client.Service.DeleteArcDocInfo(docInfo.UID_THIS, _client.ClientId);
                // Success is reported even when the info carried no containers at all.
                bResult.Result = true;
            }
            else if (nSeite == 0 && !String.IsNullOrWhiteSpace(sClientDokPath))
            {
                // Same preparation as the first branch, but the document itself is taken from
                // PrepareForTransfer below instead of from DocEntry.
                ArcDocInfo docInfo = _client.Service.GetArcDocContainerInfoAndPrepareForTransfer(sUID_THIS, _client.ClientId);

                if (!Directory.Exists(sClientDokPath) && !String.IsNullOrWhiteSpace(sClientDokPath))
                {
                    Directory.CreateDirectory(sClientDokPath);
                }

                if (!Directory.Exists(sClientTxtPath) && !String.IsNullOrWhiteSpace(sClientTxtPath))
                {
                    Directory.CreateDirectory(sClientTxtPath);
                }

                if (!Directory.Exists(sClientThmbPath) && !String.IsNullOrWhiteSpace(sClientThmbPath))
                {
                    Directory.CreateDirectory(sClientThmbPath);
                }

                if (!Directory.Exists(sClientIdxPath) && !String.IsNullOrWhiteSpace(sClientIdxPath))
                {
                    Directory.CreateDirectory(sClientIdxPath);
                }

                // DocEntry is not read in this branch; only the full-text, index and thumbnail
                // containers are copied here.
                if (docInfo.FullTextEntry != null)
                {
                    bResult = GetFilesFromArcObject(docInfo.UID_THIS, sClientTxtPath, docInfo.FullTextEntry.Entrys, ArcContainerType._OCROUT, _client);
                    if (bResult.Result == false) { return bResult; }
                }

                if (docInfo.RdataEntry != null)
                {
                    bResult = GetFilesFromArcObject(docInfo.UID_THIS, sClientIdxPath, docInfo.RdataEntry.Entrys, ArcContainerType.RDATA,_client);
                    if (bResult.Result == false) { return bResult; }
                }

                if (docInfo.ThmbEntry != null)
                {
                    bResult = GetFilesFromArcObject(docInfo.UID_THIS, sClientThmbPath, docInfo.ThmbEntry.Entrys, ArcContainerType.THMB, _client);
                    if (bResult.Result == false) { return bResult; }
                }

                // For page 0 the server returns one ArcDocEntry whose Filename becomes the local
                // document file name.
                ArcDocEntry docEntry = _client.Service.PrepareForTransfer(sUID_THIS, nSeite, _client.ClientId);


                // The container info is released before the document download; the prepared
                // transfer document is released separately after a successful download.
                _client.Service.DeleteArcDocInfo(docInfo.UID_THIS, _client.ClientId);
                // FileMode.Create truncates an existing file, so no delete beforehand is needed
                // here.
                using (FileStream transferFs = new FileStream(Path.Combine(sClientDokPath, docEntry.Filename), FileMode.Create))
                {
                    // Offset into the server document and a slice size of 1024 * 1024 = 1048576
                    // bytes.
                    int nStart = 0;
                    int nLength = 1024 * 1024;
                    try
                    {
                        ByteResult br;
                        do
                        {
                            // Each call returns up to nLength bytes starting at nStart from the
                            // _OCRIN container.
                            br = _client.Service.GetArchivEntryFrom(sUID_THIS, _client.ClientId, docEntry, ArcContainerType._OCRIN, nStart, nLength);
                            transferFs.Write(br.Result, 0, br.Result.Length);
                            transferFs.Flush();
                            // The loop repeats only while a slice is exactly 1048576 bytes; a 2.5
                            // MiB file takes slices of 1048576, 1048576 and 524288 bytes, and a
                            // file of exactly 2 MiB needs a third call that returns 0 bytes.
                            nStart += br.Result.Length;
                        } while (br.Result.Length >= nLength && br.Result.Length == nLength);
                    }
                    catch (FaultException fEx) { bResult.Result = false; bResult.Error = new CManageError(fEx.ToString()); return bResult; }
                }

                // Only reached after the whole document was written; a FaultException returns
                // earlier with Result false and the transfer document still prepared.
                _client.Service.DeleteArcTransferDoc(sUID_THIS, _client.ClientId);
                bResult.Result = true;
            }

            else
            {
                // Pages other than 0: only the requested page is prepared and downloaded; no
                // container info is requested.
                ArcDocEntry docEntry = _client.Service.PrepareForTransfer(sUID_THIS, nSeite, _client.ClientId);
                string outFile = Path.Combine(sClientDokPath, docEntry.Filename);
                if (!Directory.Exists(sClientDokPath) && !String.IsNullOrWhiteSpace(sClientDokPath))
                {
                    Directory.CreateDirectory(sClientDokPath);
                }

                // Deleting first and then opening with Append gives a fresh file, so slices are
                // appended in order from offset 0.
                if (File.Exists(outFile))
                {
                    File.Delete(outFile);
                }

                using (FileStream transferFs = new FileStream(outFile, FileMode.Append))
                {
                    // A FaultException during the loop ends the method with Result still false
                    // from its initial value and the exception text as Error; other exception
                    // types propagate.
                    int nStart = 0;
                    int nLength = 1024 * 1024;
                    try
                    {
                        ByteResult br;
                        do
                        {
                            br = _client.Service.GetArchivEntryFrom(sUID_THIS, _client.ClientId, docEntry, ArcContainerType._OCRIN, nStart, nLength);
                            transferFs.Write(br.Result, 0, br.Result.Length);
                            transferFs.Flush();
                            nStart += br.Result.Length;
                        } while (br.Result.Length >= nLength && br.Result.Length == nLength);
                    }
                    catch (FaultException fEx) { bResult.Error = new CManageError(fEx.ToString()); return bResult; }
                }

                _client.Service.DeleteArcTransferDoc(sUID_THIS, _client.ClientId);
                bResult.Result = true;
            }

            return bResult;
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////
        public BoolResult AddVorlage(string sPageId, string sVorlageName)
        {
            // Reconnect runs outside the try, so connection failures throw while errors from the
            // service call come back as a BoolResult.
            BoolResult bResult = new BoolResult(false);

            IsOpenOrReconnect();

            try
            {
                // The server's BoolResult replaces the local one unchanged.
                bResult = _client.Service.AddVorlage(sPageId, sVorlageName);
            } catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(ex.ToString());
            }

            return bResult;
        }
        ////////////////////////////////////////////////////////////////////////////////////////////////
        public BoolResult DeleteVorlage(string sVorlagenName)
        {
            // Same pattern as AddVorlage: reconnect may throw, service errors become a BoolResult
            // with the exception text.
            BoolResult bResult = new BoolResult(false);

            IsOpenOrReconnect();

            try
            {
                bResult = _client.Service.DeleteVorlage(sVorlagenName);
            }
            catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(ex.ToString());
                return bResult;
            }

            return bResult;
        }
        //////////////////////////////////////////////////////////////////////////////////////////////
        public BoolResult RenameVorlage(string sVorlagenName, string sNeuerName)
        {
            BoolResult bResult = new BoolResult(false);

            // Connection failures throw here; only the rename call itself is wrapped.
            IsOpenOrReconnect();

            try
            {
                bResult = _client.Service.RenameVorlage(sVorlagenName, sNeuerName);

            } catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(ex.ToString());
            }

            return bResult;

        }
        ////////////////////////////////////////////////////////////////////////////////////////////////
        public StringResult GetVorlage(string sVorlage)
        {
            // Downloads a template into a new temp directory: the template file under Vorlagen
            // holds the name of a data file, which is then fetched with its .txt and .ann
            // companions from a subfolder named after the template. For "form.tpl" containing
            // "page.tif", it reads Vorlagen\form\page.tif, page.txt and page.ann into
            // <temp>\<guid>\form.
            StringResult stringResult = new StringResult(string.Empty);
           

            try
            {
                string sTmpDir = Path.GetTempPath();
                // The "N" format gives 32 hex digits without hyphens, so each call gets its own
                // directory.
                sTmpDir = Path.Combine(sTmpDir, Guid.NewGuid().ToString("N"));

                if (!Directory.Exists(sTmpDir))
                {
                    Directory.CreateDirectory(sTmpDir);
                }


                // GetGeneralFileItem does not reconnect first, so this method relies on _client
                // already being open.
                ByteResult getResult = GetGeneralFileItem(Path.Combine("Vorlagen", sVorlage));

                string DateiName = String.Empty;
                if (getResult.Error == null)
                {
                    File.WriteAllBytes(Path.Combine(sTmpDir, sVorlage), getResult.Result);
                    // The template's content is decoded with Encoding.Default and every newline
                    // sequence is removed, leaving a bare file name such as "page.tif".
                    DateiName = System.Text.Encoding.Default.GetString(getResult.Result);
                    DateiName = DateiName.Replace(Environment.NewLine, "");
                }
                else
                {
                    // A failed step records its Error but processing continues, and each later
                    // failure overwrites Error, so only the last failure's message remains.
                    stringResult.Result = null;
                    stringResult.Error = new CManageError("Fehler beim Übertragen der Vorlage : " + sVorlage);
                }

                // The per-template subfolder locally mirrors the server path, e.g.
                // <temp>\<guid>\form for "form.tpl".
                string outPath = Path.Combine(sTmpDir, Path.GetFileNameWithoutExtension(sVorlage));

                if (!Directory.Exists(outPath))
                {
                    Directory.CreateDirectory(outPath);
                }


                string dateiPath = Path.Combine("Vorlagen", Path.GetFileNameWithoutExtension(sVorlage), DateiName);
                getResult = GetGeneralFileItem(dateiPath);

                if (getResult.Error == null)
                {
                    File.WriteAllBytes(Path.Combine(outPath, Path.GetFileName(dateiPath)), getResult.Result);
                }
                else
                {
                    stringResult.Result = null;
                    stringResult.Error = new CManageError("Fehler beim Übertragen der Datei in der Vorlage : " + DateiName);
                }

                // ChangeExtension swaps only the last extension, so "page.tif" becomes "page.txt"
                // and the .ann path below is built the same way.
                string volltextPath = Path.Combine("Vorlagen", Path.GetFileNameWithoutExtension(sVorlage), Path.ChangeExtension(DateiName, "txt"));
                getResult = GetGeneralFileItem(volltextPath);

                if (getResult.Error == null)
                {
                    File.WriteAllBytes(Path.Combine(outPath, Path.GetFileName(volltextPath)), getResult.Result);
                }
                else
                {
                    stringResult.Result = null;
                    stringResult.Error = new CManageError("Fehler beim Übertragen der Volltextdatei in der Vorlage : " + volltextPath);
                }

                string annotationenPath = Path.Combine("Vorlagen", Path.GetFileNameWithoutExtension(sVorlage), Path.ChangeExtension(DateiName, "ann"));
                getResult = GetGeneralFileItem(annotationenPath);

                if (getResult.Error == null)
                {
                    File.WriteAllBytes(Path.Combine(outPath, Path.GetFileName(annotationenPath)), getResult.Result);
                }
                else
                {
                    stringResult.Result = null;
                    stringResult.Error = new CManageError("Fehler beim Übertragen der Anmerkungsdatei in der Vorlage : " + annotationenPath);
                }

                // Result is set to the temp directory even when a step above recorded an Error, so
                // callers must check Error as well as Result.
                stringResult.Result = sTmpDir;
            }
            
            catch (Exception ex)
            {
                // Catches IO errors and also the ArgumentException that GetGeneralFileItem throws
                // for names containing "..".
                stringResult.Result = null;
                stringResult.Error = new CManageError("Fehler beim Übertragen der Vorlage : \n" + ex.ToString());
            }


            return stringResult;
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        protected bool? OnBeforeFileItemAdded(object sender, FileItemCancelableEventArgs e)
        {
            // Copying the delegate to a local keeps a handler that unsubscribes after the null
            // check from causing a null invocation.
            var handler = this.BeforeFileItemAdded;
            if (handler != null)
            {
                // All handlers see the same args object, so Cancel reflects whatever the last
                // handler left; the method returns null with no subscribers and callers treat null
                // like false.
                handler(sender, e); // do not lock when raising event

                if (e.Cancel)
                    return true;
                else
                    return false;
            }

            return null;
        }

        protected void OnAfterFileItemAdded(object sender, FileItemEventArgs e)
        {
            var handler = this.AfterFileItemAdded;
            if (handler != null)
            {
                // Handlers are invoked one at a time from the invocation list; an exception in one
                // stops the rest and propagates into the add method.
                foreach (System.EventHandler<FileItemEventArgs> singleCast in handler.GetInvocationList())
                {
                    singleCast(sender, e);
                }
            }
        }

        protected bool? OnBeforeFileItemDeleted(object sender, FileItemCancelableEventArgs e)
        {
            var handler = this.BeforeFileItemDeleted;
            if (handler != null)
            {
                handler(sender, e); // do not lock when raising event

                if (e.Cancel)
                    return true;
                else
                    return false;
            }

            return null;
        }

        protected void OnAfterFileItemDeleted(object sender, FileItemEventArgs e)
        {
            var handler = this.AfterFileItemDeleted;
            if (handler != null)
            {
                // Same one-by-one invocation as for adds; an exception here escapes the delete
                // method after the server delete has already succeeded.
                foreach (System.EventHandler<FileItemEventArgs> singleCast in handler.GetInvocationList())
                {
                    singleCast(sender, e);
                }
            }
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////////
        public UADocSrvClientManager<IUADocSrv> Client
        {
            // Returns the current instance; after a reconnect this is a different object, so
            // callers should not keep an old reference.
            get
            {
                return _client;
            }
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////////
        public ClientError ClientLastConnectionState
        {
            get { return _clientLastConnectionState; }
        }
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        private void IsOpenOrReconnect()
        {
              // Any state other than Opened, such as Faulted or Closed, triggers a rebuild; the
              // old channel is aborted rather than closed because a faulted channel cannot close
              // cleanly.
              if (((ICommunicationObject)_client.Service).State != CommunicationState.Opened)
              {
                  ((ICommunicationObject)_client.Service).Abort();

                  // The new client gets a new client id, since GetClient creates a fresh GUID each
                  // time.
                  UADocSrvClientManager<IUADocSrv> client = this.GetClient<IUADocSrv>();

                  if (client.Error != ClientError.NONE)
                  {
                      // On failure _client still points at the aborted client, so the next call
                      // tries to reconnect again.
                      throw new Exception(string.Format("Zugriff zum DokumentenServer fehlgeschlagen : {0}\nServer: {1}\nPort: {2}", client.Error.ToString(), _srvInfo.HOST, _srvInfo.PORT.ToString()));
                  }

                  _client = client;
                  // Only ClientError.NONE reaches this line, so the stored state after a reconnect
                  // is always NONE.
                  _clientLastConnectionState = client.Error;
              }  
        }
///////////////////////////////////////////////////////////////////////////////////////////////////
        // CONSTRUKTOR 
        public DocServerManager(ServerInfo srvInfo)
        {
            // Rejects a missing ServerInfo, ART 0, a blank HOST or a PORT of 0 or less before any
            // connection attempt.
            _srvInfo = srvInfo;
            if (_srvInfo == null || _srvInfo.ART == 0 || string.IsNullOrWhiteSpace(_srvInfo.HOST) || _srvInfo.PORT <= 0)
            {throw new System.ArgumentException("ServerInfo nicht initialisiert.");}

            // Not null here because _srvInfo passed the checks above; a connection error throws
            // and no instance is produced.
            UADocSrvClientManager<IUADocSrv> client = this.GetClient<IUADocSrv>();
            _clientLastConnectionState = client.Error;
            if (client.Error != ClientError.NONE)
            {
                throw new Exception(string.Format("Zugriff zum DokumentenServer fehlgeschlagen : {0}\nServer: {1}\nPort: {2}", client.Error.ToString(), _srvInfo.HOST, _srvInfo.PORT.ToString()));
            }
            _client = client;


        }
        ////////////////////////////////////////////////////////////////////////////////////////////
        public string[] GetJobList(Storagelocation modul)
        {
            // Thin pass-through: the reconnect and service exceptions both propagate to the
            // caller.
            IsOpenOrReconnect();
            return _client.Service.GetJobList(modul);
        }
        /////////////////////////////////////////////////////////////////////////////////////////////
        public StringArrayResult GetFileNamesRel2DataPath(string sRelPath, string sSearchPattern)
        {
            // Pass-through with reconnect; the server builds the StringArrayResult.
            IsOpenOrReconnect();
            return _client.Service.GetFileNamesRel2DataPath(sRelPath, sSearchPattern);
        }
        ///////////////////////////////////////////////////////////////////////////////////////////
        public DocServerManager(Uri uri)
        {
            // Probes the URI first with the secured binding and then without security, and builds
            // a ServerInfo from the URI for the mode that answered.
            if (uri == null)
            {throw new System.ArgumentException("Uri nicht initialisiert.");}
                
            // Writes the host to standard output on every construction.
            Console.WriteLine("Host : " + uri.Host);

            IUADocSrvBase serv = null;
            // First probe uses message security and passes the fixed identity string as the
            // expected DNS identity of the service.
            ClientError ret1 = TryGetClient(uri, true, "Dralalio", ref serv);

            if (ret1 != ClientError.NONE)
            {
                // Second probe drops security; its result decides whether a ServerInfo is built or
                // only the error is kept.
                ClientError ret2 = TryGetClient(uri, false,null, ref serv);

                if (ret2 == ClientError.NONE)
                {
                    if (_srvInfo == null)
                    {
                        _srvInfo = new ServerInfo();
                        // ART 8 matches the value GetOrCreateServerInfo uses when it creates a
                        // record.
                        _srvInfo.ART = 8;
                        _srvInfo.BESCHR = "DokumentenServer auf " + uri.Host;
                        _srvInfo.FINGERABDRUCK = "";
                        _srvInfo.HOST = uri.Host;

                        try
                        {
                            // The server id is optional: a failure leaves ID unset but still lets
                            // the ServerInfo be used.
                            _srvInfo.ID = serv.GetServerId();
                        }
                        catch(Exception ex)
                        {

                        }
                        
                        _srvInfo.NAME = "DokumentenServer_" + uri.Host;
                        _srvInfo.PORT = uri.Port;
                        _srvInfo.SECURITY = false;
                    }                  
                }              
                else
                {
                    // Both probes failed: _srvInfo stays null, no client is created below and
                    // _client remains null, with the reason kept in ClientLastConnectionState.
                    _clientLastConnectionState = ret2;
                }
            }
            else
            {
                if (_srvInfo == null)
                {
                    _srvInfo = new ServerInfo();
                    _srvInfo.ART = 8;
                    _srvInfo.BESCHR = "DokumentenServer auf " + uri.Host;
                    // The secured case stores the same identity string that the probe used, and
                    // SECURITY is set true, unlike the unsecured case.
                    _srvInfo.FINGERABDRUCK = "Dralalio";
                    _srvInfo.HOST = uri.Host;
                    try
                    {
                        _srvInfo.ID = serv.GetServerId();
                    }
                    catch (Exception ex)
                    {

                    }
                    
                    _srvInfo.NAME = "DokumentenServer_" + uri.Host;
                    _srvInfo.PORT = uri.Port;
                    _srvInfo.SECURITY = true;
                }
            }


            // The real client is created from the derived ServerInfo through
            // UADocSrvClientManager; the probe channel is not reused.
            if (_srvInfo != null)
            {
                UADocSrvClientManager<IUADocSrv> client = this.GetClient<IUADocSrv>();

                if (client.Error != ClientError.NONE)
                {
                    throw new Exception(string.Format("Zugriff zum DokumentenServer fehlgeschlagen : {0}\nServer: {1}\nPort: {2}", client.Error.ToString(), _srvInfo.HOST, _srvInfo.PORT.ToString()));
                }

                _clientLastConnectionState = client.Error;
                _client = client;
            }
            
        }
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // PINGT DEN DOC-SERVER ÜBER WSHTTP AN BZGL SICHERHEIT (SICHER / UNSICHER)
        private ClientError TryGetClient<T>(Uri uri, bool bSecurity, string sCert, ref T service)
        {
          

            // Builds a WSHttpBinding channel for the URI and classifies the server as not running,
            // shutting down, undefined, version mismatch or NONE.
            ChannelFactory<T> serviceClient = null;
            EndpointAddress endpointServerAddress = null;

            // Both modes allow messages up to Int32.MaxValue bytes and reader quotas of 150000000,
            // which lets large byte arrays and strings through deserialization.
            WSHttpBinding ws = new WSHttpBinding();

            endpointServerAddress = new EndpointAddress(uri, new AddressHeader[] { });


            if (!bSecurity)
            {
                
                // MTOM encoding is set only for the unsecured binding; the secured one keeps the
                // binding's default encoding.
                ws.MessageEncoding = WSMessageEncoding.Mtom;
                ws.Security.Mode = SecurityMode.None;
                ws.MaxReceivedMessageSize = Int32.MaxValue;
                ws.ReaderQuotas.MaxArrayLength = 150000000;
                ws.ReaderQuotas.MaxBytesPerRead = 150000000;
                ws.ReaderQuotas.MaxNameTableCharCount = 150000000;
                ws.ReaderQuotas.MaxStringContentLength = 150000000;

                serviceClient = new ChannelFactory<T>(ws, endpointServerAddress);

            }
            else
            {
                // The endpoint is rebuilt with a DNS identity, which WCF compares with the
                // identity the service presents under message security.
                endpointServerAddress = new EndpointAddress(uri, EndpointIdentity.CreateDnsIdentity(sCert), new AddressHeader[] { });

                // Message-level security with user name credentials; the fixed user name and
                // password are set on the factory below.
                ws.Security.Mode = SecurityMode.Message;           
                ws.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                ws.MaxReceivedMessageSize = Int32.MaxValue;
                ws.ReaderQuotas.MaxArrayLength = 150000000;
                ws.ReaderQuotas.MaxBytesPerRead = 150000000;
                ws.ReaderQuotas.MaxNameTableCharCount = 150000000;
                ws.ReaderQuotas.MaxStringContentLength = 150000000;

                serviceClient = new ChannelFactory<T>(ws, endpointServerAddress);

                serviceClient.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.None;
                serviceClient.Credentials.UserName.UserName = "docclient";
                serviceClient.Credentials.UserName.Password = "<password>";
            }

            // CreateChannel does not contact the server; the first network traffic is the Alive
            // call below.
            service = serviceClient.CreateChannel();

            try
            {
                // The type checks let T be any contract; for a T that is not IUADocSrvBase the
                // first two checks are skipped.
                if (service is IUADocSrvBase)
                {
                    ((IUADocSrvBase)service).Alive();
                }
            }
            catch (Exception ex)
            {
                // Any failure of Alive, e.g. an unreachable host or a rejected credential, is
                // reported as NOT_RUNNING and the out service is cleared.
                service = default(T);
                return UAManagement.ClientError.NOT_RUNNING;
            }


            try
            {
                if (service is IUADocSrvBase)
                {
                    // A server that answers but is shutting down is refused with ISSHUTTINGDOWN.
                    if (((IUADocSrvBase)service).IsShuttingDown() == true)
                    {
                        service = default(T);
                        return UAManagement.ClientError.ISSHUTTINGDOWN;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from IsShuttingDown, after Alive succeeded, maps to UNDEFINED.
                service = default(T);
                return UAManagement.ClientError.UNDEFINED;
            }

            try
            {
                // Errors from GetInternalVersion are swallowed by the empty catch, so a server
                // that cannot report its version still yields NONE.
                Version intVersion = ((IUADocSrvBase)service).GetInternalVersion();
                // Only a client version higher than the server's fails: client 2.1 against server
                // 2.0 logs an error and returns VERSION_MISMATCH, while an equal or newer server
                // passes.
                if (InternalServerVersions.UADocSrvVersion > intVersion)
                {
                    UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.FIX_UADocSrv, string.Empty).WriteLogEntry(LogEntryType.ERROR, String.Format("Client-Version ist größer als die DocumentServer Version.\n\tClient-Version: {0} - Server-Version: {1}\nBitte aktualisieren Sie den DocumentServer.", InternalServerVersions.UADocSrvVersion, intVersion), null);
                    service = default(T);
                    return UAManagement.ClientError.VERSION_MISMATCH;
                }
            }
            catch (Exception ex) { }

            return UAManagement.ClientError.NONE;
        }

        private UADocSrvClientManager<T> GetClient<T>() where T : IUADocSrvBase
        {
            // Returns null without a ServerInfo; otherwise every call yields a new client with a
            // fresh uppercase 32-character GUID as its client id.
            if (_srvInfo != null)
            {
                string sClientId = Guid.NewGuid().ToString("N").ToUpper();
                return new UADocSrvClientManager<T>(_srvInfo, sClientId);
            }
            return null;
        }
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Alle Schlüssel der SN.ini 
        public SN_INI_ENTRYS GetSNIniValues()
        {
            // Calls _client directly without reconnecting, so a faulted channel throws here.
            return _client.Service.GetSNIniValues();
        }

        // SCHREIBT SN.INI
        public BoolResult GetSNIni(string sOutDir)
        {
            // Fetches the sn.ini content from the server and writes it as sn.ini into sOutDir,
            // overwriting an existing file.
            BoolResult result = new BoolResult(false);


            try
            {

                IsOpenOrReconnect();

                ByteResult br = _client.Service.GetSNIniContent();

                // An empty content array is treated as failure and the server's Error is passed
                // on; a null Result would throw and land in the catch.
                if (br.Result.Length == 0)
                {
                    result.Error = br.Error;
                    return result;
                }

                File.WriteAllBytes(Path.Combine(sOutDir, "sn.ini"), br.Result);

                result.Result = true;


            }

            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(ex.ToString());

            }

            return result;
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////
        public bool Alive()
        {
            // Any exception, including a failed reconnect, is reported as false, so false covers
            // both an unreachable and a non-alive server.
            try
            {
                IsOpenOrReconnect();
                return _client.Service.Alive();
            }
            catch (Exception ex) { return false; }
        }
        ///////////////////////////////////////////////////////////////////////////////////////////
        // PRÜFT OB DER SERVER ZUM SHUTDOWN BEREIT IST
        public bool CanShutDown()
        {
            try
            {
                IsOpenOrReconnect();
                // False is also returned when the check itself fails, so callers cannot tell "not
                // ready" from "unreachable".
                return _client.Service.CanShutDown();
            }
            catch (Exception ex) { return false; }
        }
        //////////////////////////////////////////////////////////////////////////////////////////
        // PRÜFT OB DER SERVER HERUNTERFÄHRT
        public bool IsShuttingDown()
        {
            try
            {
                IsOpenOrReconnect();
                // A failure of the call reports false, i.e. "not shutting down", even when the
                // server could not be asked.
                return _client.Service.IsShuttingDown();
            }
            catch (Exception ex) { return false; }
        }
        ////////////////////////////////////////////////////////////////////////////////////////////
        public string GetServerId()
        {
            try
            {
                IsOpenOrReconnect();
                // Any failure returns string.Empty instead of throwing.
                return _client.Service.GetServerId();
            }
            catch { return string.Empty; }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////
        public static ServerInfo[] GetServerInfo(OdbcConnection con)
        {
            // Reads all server records of the document-server type through the given ODBC
            // connection.
            return Server.GetAllByType(WCFServerType.UADocSrv, con);
        }
        /////////////////////////////////////////////////////////////////////////////////////////////
        // SERVER INFOS BEZÜGLICH DER SERVER ID 
        public static ServerInfo GetOrCreateServerInfo(string sServerId, OdbcConnection con)
        {
            // Takes the first record whose ID matches; when none exists, one is created from the
            // local machine name with the fixed values 8005 and 8 and security off.
            ServerInfo srvInfo = Server.GetAllByType(WCFServerType.UADocSrv, con).Where(c => c.ID == sServerId).FirstOrDefault();
            if (srvInfo == null)
            {
                srvInfo = Server.Create(sServerId, "DokumentenServer_" + Environment.MachineName, "DokumentenServer auf " + Environment.MachineName, Environment.MachineName, 8005, 8, "", false, con);


                return srvInfo;
            }
            return srvInfo;

        }
        ////////////////////////////////////////////////////////////////////////////////////////////
        // SERVER STATISTIK 
        public ServerStatistik GetServerStatistik()
        {
            try
            {
                IsOpenOrReconnect();
                // Returns null on any failure, including a failed reconnect.
                return _client.Service.GetServerStatistik();
            }
            catch (Exception ex) { return null; }

        }
        //////////////////////////////////////////////////////////////////////////////////////////
        // ADDFILEITEMS
        public bool AddFileItems(FileItemContainer[] fileInfos, string sErsteller)
        {
            try
            {
                // Files are uploaded in parallel over the shared _client; each AddFileItem result
                // is discarded, so true only means no exception escaped, not that every file was
                // stored.
                Parallel.ForEach(fileInfos, fi =>
                {
                    AddFileItem(fi, sErsteller, _client);
                });
            }
            catch (Exception)
            {
                // Parallel.ForEach wraps thrown exceptions in an AggregateException, which is
                // rethrown unchanged.
                throw;
            }

            return true;
        }
        /////////////////////////////////////////////////////////////////////////////////////////
        public BoolResult AddFileItem(FileItemContainer fi, string sErsteller)
        {
            // Uses the client current at the time of the call.
            return AddFileItem(fi, sErsteller, _client);
        }

        public BoolResult AddGeneralFileItem(byte[] byteArray, string sFileName, string sErsteller)
        {
            try
            {
                // Any exception from the transfer is turned into a failed BoolResult carrying the
                // exception text.
                return AddGeneralFileItem(byteArray, sFileName, sErsteller, _client.Service);
            }
            catch (Exception ex)


            {
                return new BoolResult(false, ex.ToString());
            }
        }
        ////////////////////////////////////////////////////////////////////////////////////////
        public BoolResult AddGeneralFileItem(byte[] byteArray, string sFileName, string sErsteller, IUADocSrvTransfer client)
        {
            // The reconnect refreshes _client, but the transfer below goes through the client
            // argument, which can be a different channel.
            IsOpenOrReconnect();

            BoolResult bResult = new BoolResult();
            bResult.Result = false;

            var cancel = OnBeforeFileItemAdded(this, new FileItemCancelableEventArgs("BeforeFileItemAdded", FileAction.ADD, sFileName));
            // A cancel from a Before handler skips the transfer and reports success.
            if (cancel.HasValue && cancel.Value == true)
            {
                bResult.Result = true;
                return bResult;
            }

            // 2097152 bytes = 2 MiB per transferred piece.
            int nBufferSize = 2097152;
            byte[] b = new byte[nBufferSize];

            TransferChunk chunk;

            using (MD5 md5 = MD5.Create())
            {
                // The MD5 of the whole array is sent as uppercase hex pairs joined by hyphens, 47
                // characters for the 16-byte hash, and the server returns the chunk handle for it.
                byte[] hash = md5.ComputeHash(byteArray);

                chunk = client.BeginChunk(BitConverter.ToString(hash));  // Berechnung des MD5-Hash der Transferdatei -> chunkhash
            }
            
            try
            {
                using (Stream stream = new MemoryStream(byteArray))
                {
                      int nRead;
                    while((nRead = stream.Read(b,0,nBufferSize)) > 0)
                    {
                        // Each piece is copied to an array of exactly nRead bytes, so the last one
                        // is not padded; 5 MiB of data goes out as 2 MiB, 2 MiB and 1 MiB.
                        byte[] b1 = new byte[nRead];
                        Buffer.BlockCopy(b, 0, b1, 0, nRead);
                        client.TransferChunk(chunk, b1);   // Übertragung der Datei vom Client zum Server in 2MB-Blöcken
                        b1 = null;
                    }
                } 
            }
            catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(String.Format("Fehler bei der Übertragung : {0}", ex.Message));
                return bResult;
            }

            // Commits the transferred pieces under sFileName; the server's BoolResult is returned
            // as is.
            bResult = client.AddGeneralChunkItem(chunk, sFileName);

            if (bResult.Result == true)
            {
                // The After event is raised only when the server confirmed the add.
                OnAfterFileItemAdded(this, new FileItemEventArgs("AfterFileItemAdded", FileAction.ADD, sFileName));
            }

            return bResult;
        }
        ////////////////////////////////////////////////////////////////////////////////////////////
        public BoolResult AddFileItem(FileItemContainer fi, string sErsteller, UADocSrvClientManager<IUADocSrv> client)
        {
            // Reconnect is outside the try, so a connection failure throws instead of returning a
            // BoolResult.
            IsOpenOrReconnect();

            BoolResult bResult = new BoolResult();
            bResult.Result = false;

            // Events use fi.File.Name while the server call below uses fi.FileName, so the two
            // names can differ.
            var cancel = OnBeforeFileItemAdded(this, new FileItemCancelableEventArgs("BeforeFileItemAdded", FileAction.ADD, fi.File.Name));
            if (cancel.HasValue && cancel.Value == true)
            {
                bResult.Result = true;
                return bResult;
            }

            int nBufferSize = 2097152;
            byte[] b = new byte[nBufferSize];

            try
            {
                // The hash is computed from the file on disk before it is opened for transfer,
                // through a separate read-only stream.
                TransferChunk chunk = client.Service.BeginChunk(ComputeHash(fi.File.FullName));
                // FileStream(path, FileMode.Open) requests read/write access, so a read-only or
                // locked file raises an exception that ends in the catch below.
                using (FileStream fs = new FileStream(fi.File.FullName, FileMode.Open))
                {
                    // The StreamReader is only used for its BaseStream; bytes are read raw without
                    // any text decoding.
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        int nRead = sr.BaseStream.Read(b, 0, nBufferSize);
                        while (nRead > 0)
                        {
                            byte[] b1 = new byte[nRead];
                            Buffer.BlockCopy(b, 0, b1, 0, nRead);
                            client.Service.TransferChunk(chunk, b1);
                            b1 = null;

                            nRead = sr.BaseStream.Read(b, 0, nBufferSize); // read 2 MB 
                        }
                    }
                }
                // The chunk is committed with the document kind, unlike AddGeneralChunkItem, which
                // takes only a name.
                bResult = client.Service.AddChunkItem(chunk, fi.FileName, fi.DokArt);
            }
            catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(String.Format("Fehler bei der Übertragung : {0}", ex.Message));
                return bResult;
            }

            if (bResult.Result == true)
            {
                OnAfterFileItemAdded(this, new FileItemEventArgs("AfterFileItemAdded", FileAction.ADD, fi.File.Name));
            }

            return bResult;
        }
        ////////////////////////////////////////////////////////////////////////////////////////////////
        public BoolResult[] DeleteFileItem(string[] filenames, DOK_ART DokArt, string sUserId)
        {
            
            // A thread-safe collection gathers only failed results, so an empty array means every
            // delete succeeded or was cancelled.
            BlockingCollection<BoolResult> result = new BlockingCollection<BoolResult>();

            try
            {
                try
                {
                    // Deletes run in parallel over the shared _client; each one may trigger
                    // IsOpenOrReconnect and so replace _client while others run.
                    Parallel.ForEach(filenames, file =>
                    {
                        BoolResult bResult = DeleteFileItem(file, DokArt, sUserId, _client.Service);
                        if (bResult.Result == false)
                        { 
                            result.Add(bResult);
                        }
                    });
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // An exception escaping the loop adds one entry with its text next to any failures
                // already collected.
                result.Add(new BoolResult(false, ex.ToString()));
                return result.ToArray();
            }

            return result.ToArray();
        }

        public BoolResult Rotate(string sFileName, DOK_ART dokArt, RotateFlipType type)
        {
            try
            {
                // Reconnect is inside the try here, so connection failures also come back as a
                // failed BoolResult.
                IsOpenOrReconnect();

                return _client.Service.Rotate(sFileName,dokArt,type);
               

            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.ToString());
            }
        }

        public BoolResult Invert(string sFileName, DOK_ART dokArt)
        {
            try
            {
                IsOpenOrReconnect();
                // Same pattern as Rotate: any exception becomes BoolResult(false, text).
                return _client.Service.Invert(sFileName, dokArt);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.ToString());
            }
        }
        ////////////////////////////////////////////////////////////////////////////////////////////////
        public BoolResult DeleteFileItem(string sFilename, DOK_ART DokArt, string sUserId)
        {
            try
            {
                // Catches exceptions from reconnect, event handlers and the server call alike.
                return DeleteFileItem(sFilename, DokArt, sUserId, _client.Service);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.ToString());
            }
        }

        public BoolResult DeleteFileItem(string sFilename, DOK_ART DokArt, string sUserId, IUADocSrvTransfer client)
        {
            // Order is reconnect, cancelable Before event, server delete, then After event only on
            // success.
            IsOpenOrReconnect();

            BoolResult bResult = new BoolResult(false);

            var cancel = OnBeforeFileItemDeleted(this, new FileItemCancelableEventArgs("BeforeFileItemDeleted", FileAction.DELETE, sFilename));
            if (cancel.HasValue && cancel.Value == true)
            {
                bResult.Result = true;
                return bResult;
            }

            // The deletion goes through the client argument, not necessarily _client.
            bResult = client.DeleteFileItem(sFilename, DokArt, sUserId);

            if (bResult.Result == true)
            {
                OnAfterFileItemDeleted(this, new FileItemEventArgs("AfterFileItemDeleted", FileAction.DELETE, sFilename));
            }

            return bResult;
        }
///////////////////////////////////////////////////////////////////////////////////////////////////
        // CHECK FILE EXIST
        public bool FileExists(string sFilename, DOK_ART DokArt)
        {
            try
            {
                // False also covers failures of the check, so it does not prove the file is
                // absent.
                IsOpenOrReconnect();
                return _client.Service.FileExists(sFilename, DokArt);
            }
            catch (Exception ex) { return false; }
        }
        ////////////////////////////////////////////////////////////////////////////////////////////
        // Bytes[] TRANSFER
        public ByteResult GetFileItem(string sFilename, DOK_ART DokArt)
        {
            // Collects the whole file in memory from 125000-byte slices; a 300000-byte file takes
            // 125000, 125000 and 50000 bytes in three calls.
            ByteResult bRet = new ByteResult();
            List<byte> result = new List<byte>();

            // A reconnect failure throws before the try.
            IsOpenOrReconnect();

            int nStart = 0;
            int nLength = 125000;


            try
            {
                do
                {
                    bRet = _client.Service.GetFileItemFrom(sFilename, DokArt, nStart, nLength);
                    result.AddRange(bRet.Result);
                    nStart += bRet.Result.Length;
                }
                while (bRet.Result.Length >= nLength && bRet.Result.Length == nLength);
            }

            catch (Exception ex)
            {
                // On an exception the partial data is dropped and an empty array is returned with
                // the exception text.
                bRet.Result = new byte[0];
                bRet.Error = new CManageError(ex.ToString());
                return bRet;
            }

            // bRet is the last slice's response, so only Result is replaced with the assembled
            // bytes; its other fields come from that last response.
            bRet.Result = result.ToArray();
            return bRet;
        }
        //////////////////////////////////////////////////////////////////////////////////////////
        public FileInfo GetFileItem(string sFilename, DOK_ART DokArt, string sTmpDir)
        {
            IsOpenOrReconnect();

            // The name is combined directly with sTmpDir, so a name with subfolders needs those
            // folders to exist already.
            string outFile = Path.Combine(sTmpDir, sFilename);

            // FileMode.Create truncates a previous copy, and slices are written in order as they
            // arrive.
            using (FileStream transferFs = new FileStream(outFile, FileMode.Create))
            {
                int nStart = 0;
                int nLength = 125000;
                try
                {
                    ByteResult br;
                    do
                    {
                        br = _client.Service.GetFileItemFrom(sFilename, DokArt, nStart, nLength);
                        transferFs.Write(br.Result, 0, br.Result.Length);
                        transferFs.Flush();
                        nStart += br.Result.Length;
                    } while (br.Result.Length >= nLength && br.Result.Length == nLength);
                }
                catch (Exception ex)
                {
                    // Any exception returns null; the partly written file stays on disk because
                    // the stream is still closed by the using block.
                    return null;
                }
            }

            return new FileInfo(outFile);
        }

        // Holt eine Datei inkl. Pfad und legt sie auf dem Client im angegebenen Verzeichnis ab
        public FileInfo GetGeneralFileItem(string sFilename, string sTmpDir)
        {
            // Any occurrence of "..", including names like "a..b", is rejected before anything is
            // touched.
            if (sFilename.Contains(@"..")) { throw new ArgumentException(@"Unzulässige Zeichen im Pfad: ""..""");  }

            // Only the file name part is kept locally, e.g. Vorlagen\form\page.tif is written as
            // sTmpDir\page.tif.
            string outFile = Path.Combine(sTmpDir, Path.GetFileName(sFilename));
            if (File.Exists(outFile))
            {
                File.Delete(outFile);
            }

            ByteResult result = GetGeneralFileItem(sFilename);
            // On a download error null is returned, and a local file with that name has already
            // been deleted.
            if (result.Error != null) { return null; }
            File.WriteAllBytes(outFile, result.Result);

            return new FileInfo(outFile);
        }

        public BoolResult DeleteGeneralFileItem(string sFullPath)
        {
            try
            {
                IsOpenOrReconnect();
                // Leading separators are trimmed, so \SYNC\a.ini is sent as SYNC\a.ini.
                return _client.Service.DeleteGeneralFileItem(sFullPath.TrimStart(Path.DirectorySeparatorChar));
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.ToString());
            }
        }

        public BoolResult RenameGeneralFileItem(string sNewFull, string sOldFull)
        {
            // No reconnect and no try: a faulted channel or service exception reaches the caller.
            return _client.Service.RenameGeneralFileItem(sNewFull, sOldFull);
        }

        public bool GeneralFileItemExists(string sRelPath)
        {
            // Also a direct call without reconnect or error handling.
            return _client.Service.GeneralFileItemExists(sRelPath);
        }

        public ByteResult GetGeneralFileItem(string sFilename)
        {
            // Assembles a general file from 1 MiB slices in memory; names containing ".." throw an
            // ArgumentException.
            if (sFilename.Contains(@"..")) { throw new ArgumentException(@"Unzulässige Zeichen im Pfad: ""..""");  }

            List<byte> result = new List<byte>();

            int nStart = 0;
            int nLength = 1024 * 1024;

            ByteResult bResult;

            do
            {
                try
                {
                    bResult = _client.Service.GetGeneralFileItemFrom(sFilename.TrimStart(Path.DirectorySeparatorChar), nStart, nLength);
                    result.AddRange(bResult.Result);
                    nStart += bResult.Result.Length;

                    // A slice shorter than 1048576 bytes ends the download, e.g. 1.5 MiB arrives
                    // as 1048576 + 524288 bytes in two calls.
                    if (bResult.Result.Length < nLength)
                    {
                        break;
                    }
                }
                catch (FaultException fEx)
                {
                    // Only FaultException is mapped to an error result with an empty array; other
                    // exceptions, such as communication errors, propagate.
                    return new ByteResult(new byte[0], fEx.ToString());
                }
            }
            while (bResult.Result.Length == nLength);

            // A null Error marks success; callers such as GetVorlage test Error == null to decide.
            return new ByteResult(result.ToArray(), null);
        }
        ///////////////////////////////////////////////////////////////////////////////////
        public BoolResult AddGeneralFileItem(FileInfo fi, string sFileName, string sErsteller)
        {
            try
            {

                // Exceptions from the overload below are already caught there; this catch handles
                // anything thrown before it, e.g. from _client.Service.
                return AddGeneralFileItem(fi, sFileName, sErsteller, _client.Service);

            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.ToString());
            }
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////
        private string ComputeHash(string path)
        {
            // Hashes a file with MD5 while allowing other readers to keep it open.
            FileStream fs;
            byte[] hash;

            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read, System.IO.FileShare.Read);

                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

                hash = md5.ComputeHash(fs);

                fs.Close();
            }
            catch (Exception ex)
            {
                // When the file cannot be opened or read, the hash falls back to a zero-length
                // array instead of throwing.
                hash = new byte[0];
            }

            // BitConverter.ToString gives uppercase hex pairs joined by hyphens, the same format
            // the byte-array upload sends.
            return BitConverter.ToString(hash);
        }
        ///////////////////////////////////////////////////////////////////////////////////////////////////
        public BoolResult AddGeneralFileItem(FileInfo fi, string sFileName, string sErsteller, IUADocSrvTransfer client)
        {
            // Unlike the other add methods, this overload raises no Before or After events.
            BoolResult bResult = new BoolResult(false);


            int nBufferSize = 2097152;
            byte[] b = new byte[nBufferSize];

            try
            {
                // Reconnect failures are caught below and returned as a transfer error.
                IsOpenOrReconnect();

                // The MD5 of the file on disk opens the chunk; the pieces then follow in 2 MiB
                // steps as in AddFileItem.
                TransferChunk chunk = client.BeginChunk(ComputeHash(fi.FullName));

                using (FileStream fs = new FileStream(fi.FullName, FileMode.Open))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        int nRead = sr.BaseStream.Read(b, 0, nBufferSize);
                        while (nRead > 0)
                        {
                            byte[] b1 = new byte[nRead];
                            Buffer.BlockCopy(b, 0, b1, 0, nRead);
                            client.TransferChunk(chunk, b1);
                            b1 = null;

                            nRead = sr.BaseStream.Read(b, 0, nBufferSize); // read 2 MB 
                        }
                    }
                }
                // Commits the chunk under sFileName; a server-side failure is returned as its own
                // BoolResult.
                bResult = client.AddGeneralChunkItem(chunk, sFileName);
            }
            catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(String.Format("Fehler bei der Übertragung : {0}", ex.Message));
                return bResult;
            }


            return bResult;


        }
        ///////////////////////////////////////////////////////////////////////////////////////
        // Holt die Arcdocuments vom Server und schreibt diese im Zielverzeichnis der Klienten.
        private BoolResult GetFilesFromArcObject(string sUID_THIS, string sOutPath, ArcDocEntry[] entry, ArcContainerType type, UADocSrvClientManager<IUADocSrv> client)
        {

            // Downloads every ArcDocEntry of one container type into sOutPath; reconnect refreshes
            // _client, but the downloads use the client argument and its ClientId.
            BoolResult bResult = new BoolResult(false);

            try
            {
                IsOpenOrReconnect();

                // An empty array writes nothing and succeeds; a null array throws and ends in the
                // outer catch.
                foreach (ArcDocEntry docEntry in entry)
                {
                    string outFile = Path.Combine(sOutPath, docEntry.Filename);
                    // Deleting first and opening with Append gives each entry a fresh file written
                    // from offset 0.
                    if (File.Exists(outFile))
                    {
                        File.Delete(outFile);
                    }

                    using (FileStream transferFs = new FileStream(outFile, FileMode.Append))
                    {
                        int nStart = 0;
                        int nLength = 1024 * 1024;
                        try
                        {
                            ByteResult br;
                            do
                            {
                                // Slices of 1048576 bytes are requested until one comes back
                                // shorter, as in GetArcEntryFromId.
                                br = client.Service.GetArchivEntryFrom(sUID_THIS, client.ClientId, docEntry, type, nStart, nLength);
                                transferFs.Write(br.Result, 0, br.Result.Length);
                                transferFs.Flush();
                                nStart += br.Result.Length;
                            } while (br.Result.Length >= nLength && br.Result.Length == nLength);
                        }
                        catch (FaultException fEx)
                        {
                            // A FaultException stops at the current entry; files already written
                            // stay in sOutPath.
                            bResult.Result = false;
                            bResult.Error = new CManageError(fEx.ToString());
                            return bResult;
                        }
                    }
                }

                // Reached only after every entry was written completely.
                bResult.Result = true;
            }
            catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(ex.ToString());
            }

            return bResult;
        }
        ////////////////////////////////////////////////////////////////////////////////
        public BoolResult UpdateBinary(byte[] bytes, string sFileName, DOK_ART DokArt)
        {
            BoolResult bResult = new BoolResult(false);

            try
            {
                IsOpenOrReconnect();

                // The whole byte array is sent in one call, without chunking.
                return _client.Service.UpdateBinary(bytes, sFileName, DokArt);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.ToString());
            }
        }
        ////////////////////////////////////////////////////////////////////////////////////
        public BoolResult TransferCommonSyncFiles(SyncFileInfo[] commonClientSyncFileInfo, string sTargetDir)
        {
            // Downloads every server sync file that the client lacks, whose size differs or whose
            // client copy is older, and leaves the rest untouched.
            BoolResult bResult = new BoolResult(false);

            List<SyncFileInfo> commonServerSyncFileInfo = new List<SyncFileInfo>();

            try
            {
                IsOpenOrReconnect();

                // The server's list drives the loop, so client files unknown to the server are
                // neither checked nor removed.
                SyncFileInfo[] serverSyncFileInfo = _client.Service.GetSyncFileInfo();

                for (int i = 0; i < serverSyncFileInfo.Length; i++)
                {
                    SyncFileInfo syncInfo = serverSyncFileInfo[i];

                    bool bDlFile = false;
                    // Matching is by FileName alone, so SubDir is ignored and same-named files
                    // from different subfolders match each other.
                    SyncFileInfo clientSyncInfo = commonClientSyncFileInfo.Where(c => c.FileName == syncInfo.FileName).FirstOrDefault();
                    if (clientSyncInfo == null)
                    {
                        bDlFile = true;
                    }
                    else if (clientSyncInfo.Length != syncInfo.Length || clientSyncInfo.LastWriteTime < syncInfo.LastWriteTime)
                    {
                        bDlFile = true;
                    }
                    else
                    {
                        bDlFile = false;
                    }


                    if (bDlFile)
                    {
                        // Files come from the server's SYNC folder and are written flat into
                        // sTargetDir, without any subfolder.
                        ByteResult bin = GetGeneralFileItem(Path.Combine(@"SYNC", syncInfo.FileName));
                        // An empty result, from an error or a zero-length file, is skipped without
                        // being reported.
                        if (bin.Result.Length > 0)
                        {
                            string sFile = Path.Combine(sTargetDir, syncInfo.FileName);
                            File.WriteAllBytes(sFile, bin.Result);
                            // Copying the server's write time makes the next comparison see equal
                            // times, so the file is not downloaded again.
                            File.SetLastWriteTime(sFile, syncInfo.LastWriteTime);
                        }
                    }
                }
                bResult.Result = true;
            }
            catch (Exception ex)
            {
                bResult.Result = false;
                bResult.Error = new CManageError(ex.ToString());
            }

            return bResult;
        }
        //-------------------------------------------------
        public static SyncFileInfo[] GetSyncInfos(string sDir, string sBaseDir)
        {
            // Recursively lists the files under sDir; a missing start directory returns null, and
            // missing subdirectories cannot occur because only existing ones are visited.
            List<SyncFileInfo> info = new List<SyncFileInfo>();

            if (Directory.Exists(sDir))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(sDir);
                FileInfo[] fileInfos = dirInfo.GetFiles();
                DirectoryInfo[] dirInfos = dirInfo.GetDirectories();
                foreach (FileInfo fileInfo in fileInfos)
                {
                    SyncFileInfo fInfo = new SyncFileInfo();
                    fInfo.FileName = fileInfo.Name;
                    fInfo.LastWriteTime = fileInfo.LastWriteTime;
                    fInfo.Length = fileInfo.Length;

                    // The base path is removed from the directory path to give a relative SubDir,
                    // e.g. base C:\Sync and dir C:\Sync\a\b give "a\b" after the leading backslash
                    // is dropped.
                    string sSubDir = sDir.Replace(sBaseDir, "");
                    if (sSubDir.StartsWith(@"\")) { sSubDir = sSubDir.Substring(1); }
                    fInfo.SubDir = sSubDir;

                    info.Add(fInfo);
                }
                foreach (DirectoryInfo currDir in dirInfos)
                {
                    // Each recursion passes the same base, so SubDir stays relative to the
                    // original root at any depth.
                    info.AddRange(GetSyncInfos(currDir.FullName, sBaseDir));
                }
            }
            else
            {
                return null;
            }

            return info.ToArray();
        }
        ////////////////////////////////////////////////////////////////////////////////////////////
        public static SyncFileInfo[] GetSyncInfos(string[] sFiles)
        {
            // Builds sync entries for a flat list of paths; SubDir is left unset and missing files
            // are skipped.
            List<SyncFileInfo> info = new List<SyncFileInfo>();

            foreach (string file in sFiles)
            {
                if (File.Exists(file))
                {
                    FileInfo fInfo = new FileInfo(file);
                    info.Add(new SyncFileInfo { FileName = fInfo.Name, LastWriteTime = fInfo.LastWriteTime, Length = fInfo.Length });
                }
            }
            return info.ToArray();
        }
        //////////////////////////////////////////////////////////////////////////////////
        public StringArrayResult GetUserStamps()
        {
            // Pass-through: reconnect and service exceptions propagate.
            IsOpenOrReconnect();
            return _client.Service.GetUserStamps();
        }
        /////////////////////////////////////////////////////////////////////////////////
        public BoolResult CopyUAK(string sId, string sFileName)
        {
            // The whole local file is read into memory and sent with only its file name, not its
            // directory.
            IsOpenOrReconnect();
            if (File.Exists(sFileName))
            {
                return _client.Service.CopyUAK(sId, Path.GetFileName(sFileName), File.ReadAllBytes(sFileName));
            }
            else
            {
                // A missing local file is reported as a failed BoolResult without contacting the
                // server.
                return new BoolResult(false, "UAK Datei existiert nicht.");
            }
        }

        public BoolResult DeleteUAK(string sId)
        {
            IsOpenOrReconnect();
            // Pass-through with reconnect; errors propagate as exceptions.
            return _client.Service.DeleteUAK(sId);
        }
        ///////////////////////////////////////////////////////////////////////////

        #region IDisposable members

        public void Dispose()
        {
            // With _client null, as after a failed Uri probe, Dispose does nothing.
            if (_client != null)
            {
                try
                {
                    ((IClientChannel)_client).Close();
                }
                catch (Exception ex) { ((IClientChannel)_client).Abort(); }
            }
        }
        #endregion IDisposable members


    }
}
