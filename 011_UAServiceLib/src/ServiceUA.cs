/*
 * Implements the service calls that write document metadata, split bookings, a fix flag and an
 * archive id for documents in SYS_DMS_HEFT over ODBC. It also deletes folders and job entries
 * together with the index data of their documents, and builds document containers and pages. Each
 * method opens its own OdbcConnection from _SystemContext.Data.DBContext.ConnStrUD, and no
 * connection is shared between calls. Metadata flows from the public SetDocMetaData* entry points
 * into SetDocMetaDataUDIntern, which sets ZIELARO and then saves the index fields through
 * UDDocIndex; the *Ext variants then insert split rows through a typed table adapter. Container
 * and page creation are serialized on _jobCreatorLock. Most failures come back as a BoolResult
 * with Result and Error, but some paths let exceptions reach the caller.
 */
using common_cs;
using common_cs.WFJobManagment;
using Dralalio;
using Dralalio.Common;
using Dralalio.DB;
using Dralalio.UAServiceLib;
using UAManagement.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;


namespace UAServiceLib
{
    public partial class ServiceUA : IServiceUA
    {
        #region IUniarchService Members

        /// <summary>
        /// Hinzufügen von Dokumentmetadaten für ein UD Dokument
        /// (mit Splits)
        /// </summary>
        /// <param name="sHeftID"></param>
        /// <param name="nMandNr"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public UAManagement.BoolResult SetDocMetaDataUDExt( string sHeftID, int nMandNr, UDIndexData index )
        {
            // The main index goes through SetDocMetaDataUD, which passes Kanzlei 0, so the target
            // folder is always derived from nMandNr. Splits are written only if that step
            // succeeded; otherwise its failed result is returned unchanged.
            UAManagement.BoolResult UDResult = SetDocMetaDataUD( sHeftID, nMandNr, index.Main );
            if (!UDResult.Result)
                return UDResult;

            // jetzt die Splits hinzufügen ...
            dSBewegungsDaten.SYS_BU_SPLITDataTable tbl = new dSBewegungsDaten.SYS_BU_SPLITDataTable();
            Dralalio.DB.dSBewegungsDatenTableAdapters.SYS_BU_SPLITTableAdapter adp = new Dralalio.DB.dSBewegungsDatenTableAdapters.SYS_BU_SPLITTableAdapter(); 
            // Open sits outside the try, so an Open failure throws to the caller instead of
            // becoming a BoolResult. The using block still disposes the connection in that case.
            using (OdbcConnection openCon = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD ))
            {
                openCon.Open();

                // The adapter is bound to this already open connection, so Update runs on it
                // instead of opening one of its own.
                adp.Connection = openCon;
                // Each split entry becomes exactly one row. HEFT_ID comes from the sHeftID
                // parameter, not from the split, so every row belongs to this document. With an
                // empty SplitEntrys, Update runs on an empty table and Result stays true.
                foreach (SplitData split in index.SplitEntrys)
                {
                    dSBewegungsDaten.SYS_BU_SPLITRow row = tbl.NewRow() as dSBewegungsDaten.SYS_BU_SPLITRow;
                    row.BELEGFELD2 = split.BELEGFELD2;
                    row.BRUTTO = split.BRUTTO;
                    row.BUCHFLAG = split.BUCHFLAG;
                    row.BUTEXT = split.BUTEXT;
                    row.GKONTO = split.GKONTO;
                    row.HEFT_ID = sHeftID;
                    row.KOST1 = split.KOST1;
                    row.KOST2 = split.KOST2;
                    row.KOSTMENGE = split.KOSTMENGE;
                    row.MWST = split.MWST;
                    row.NETTO = split.NETTO;
                    row.SL_BU = split.SL_BU;
                    row.SPLITNR = split.SPLITNR;
                    tbl.AddSYS_BU_SPLITRow( row );
                }
                // If the insert fails, Result becomes false and carries the full exception text.
                // The main metadata written earlier stays in place, because nothing here rolls it
                // back.
                try
                {
                    adp.Update( tbl );
                    UDResult.Result = true;
                }
                catch ( System.Exception ex )
                {
                    UDResult.Result = false;
                    UDResult.Error = new UAManagement.CManageError("Fehler beim hinzufügen der Splitdaten.\nDetails : " + ex.ToString());
                }

            }

            // On this path UDResult is the object returned by SetDocMetaDataUD, with its Result
            // overwritten by the outcome of the split insert.
            return UDResult;
        }


        /// <summary>
        /// Hinzufügen von Dokumentmetadatan für ein KN Dokument
        /// (mit Splits)
        /// </summary>
        /// <param name="sHeftID"></param>
        /// <param name="nMandNr"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public UAManagement.BoolResult SetDocMetaDataUDExt3_VALLERA(string sHeftID, int nMandNr, int nKanzlei, UDIndexData_VALLERA index)
        {
            // Goes through SetDocMetaDataUDExt2, so nKanzlei greater than 0 selects the KANZLEI
            // target folder, and 0 or less falls back to the MANDANTEN folder built from nMandNr.
            UAManagement.BoolResult UDResult = SetDocMetaDataUDExt2(sHeftID, nMandNr, nKanzlei, index.Main);
            if (!UDResult.Result)
                return UDResult;

            // jetzt die Splits hinzufügen ...
            dSBewegungsDaten.SYS_BU_SPLITDataTable tbl = new dSBewegungsDaten.SYS_BU_SPLITDataTable();
            Dralalio.DB.dSBewegungsDatenTableAdapters.SYS_BU_SPLITTableAdapter adp = new Dralalio.DB.dSBewegungsDatenTableAdapters.SYS_BU_SPLITTableAdapter();
            // This connection is not in a using block. It is closed only by the finally around
            // Update, so an exception from Open or from building the rows reaches the caller
            // without going through that finally.
            OdbcConnection openCon = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            openCon.Open();

            adp.Connection = openCon;

            // SplitData_VALLERA entries are copied field by field exactly like SplitData, and
            // HEFT_ID again comes from sHeftID.
            foreach (SplitData_VALLERA split in index.SplitEntrys)
            {
                dSBewegungsDaten.SYS_BU_SPLITRow row = tbl.NewRow() as dSBewegungsDaten.SYS_BU_SPLITRow;
                row.BELEGFELD2 = split.BELEGFELD2;
                row.BRUTTO = split.BRUTTO;
                row.BUCHFLAG = split.BUCHFLAG;
                row.BUTEXT = split.BUTEXT;
                row.GKONTO = split.GKONTO;
                row.HEFT_ID = sHeftID;
                row.KOST1 = split.KOST1;
                row.KOST2 = split.KOST2;
                row.KOSTMENGE = split.KOSTMENGE;
                row.MWST = split.MWST;
                row.NETTO = split.NETTO;
                row.SL_BU = split.SL_BU;
                row.SPLITNR = split.SPLITNR;
                tbl.AddSYS_BU_SPLITRow(row);
            }
            // Only the adapter update is guarded. Its failure turns into Result false plus the
            // exception text, and the main metadata already saved stays in place.
            try
            {
                adp.Update(tbl);
                UDResult.Result = true;
            }
            catch (System.Exception ex)
            {
                UDResult.Result = false;
                UDResult.Error = new UAManagement.CManageError("Fehler beim hinzufügen der Splitdaten.\nDetails : " + ex.ToString());
            }
            finally
            {
                // Runs after success or failure of Update, so the connection is closed before the
                // result is returned.
                openCon.Close();
            }
            return UDResult;
        }


        /// <summary>
        /// Differs from SetDocMetaDataUDExt only in two ways: it routes the main index through
        /// SetDocMetaDataUDExt2 with nKanzlei, and it closes the connection in a finally instead of
        /// a using block.
        /// </summary>
        public UAManagement.BoolResult SetDocMetaDataUDExt3(string sHeftID, int nMandNr, int nKanzlei, UDIndexData index)
        {
            // Same flow as SetDocMetaDataUDExt3_VALLERA, but for split entries of type SplitData.
            UAManagement.BoolResult UDResult = SetDocMetaDataUDExt2(sHeftID, nMandNr, nKanzlei, index.Main);
            // Returns the failed metadata result unchanged, so no split rows are inserted for a
            // document whose ZIELARO update or index save failed.
            if (!UDResult.Result)
                return UDResult;

            // jetzt die Splits hinzufügen ...
            dSBewegungsDaten.SYS_BU_SPLITDataTable tbl = new dSBewegungsDaten.SYS_BU_SPLITDataTable();
            Dralalio.DB.dSBewegungsDatenTableAdapters.SYS_BU_SPLITTableAdapter adp = new Dralalio.DB.dSBewegungsDatenTableAdapters.SYS_BU_SPLITTableAdapter();
            OdbcConnection openCon = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            openCon.Open();

            adp.Connection = openCon;

            // Rows are only added in memory here. Nothing reaches the database until adp.Update
            // below sends all of them in one call.
            foreach (SplitData split in index.SplitEntrys)
            {
                dSBewegungsDaten.SYS_BU_SPLITRow row = tbl.NewRow() as dSBewegungsDaten.SYS_BU_SPLITRow;
                row.BELEGFELD2 = split.BELEGFELD2;
                row.BRUTTO = split.BRUTTO;
                row.BUCHFLAG = split.BUCHFLAG;
                row.BUTEXT = split.BUTEXT;
                row.GKONTO = split.GKONTO;
                row.HEFT_ID = sHeftID;
                row.KOST1 = split.KOST1;
                row.KOST2 = split.KOST2;
                row.KOSTMENGE = split.KOSTMENGE;
                row.MWST = split.MWST;
                row.NETTO = split.NETTO;
                row.SL_BU = split.SL_BU;
                row.SPLITNR = split.SPLITNR;
                tbl.AddSYS_BU_SPLITRow( row );
            }
            try
            {
                // Update inserts every row in the Added state. A failure on one row surfaces as an
                // exception and is turned into the error result below.
                adp.Update( tbl );
                UDResult.Result = true;
            }
            catch ( System.Exception ex )
            {
                UDResult.Result = false;
                UDResult.Error = new UAManagement.CManageError("Fehler beim hinzufügen der Splitdaten.\nDetails : " + ex.ToString());
            }
            finally
            {
                openCon.Close();
            }

            return UDResult;
        }

        /// <summary>
        /// Hinzufügen von Dokumentmetadatan für ein UD Dokument
        /// Bestandteile im UD-Archiv
        /// </summary>
        /// <param name="sHeftID"></param>
        /// <param name="nMandNr"></param>
        /// <param name="indexData"></param>
        /// <returns></returns>
        public UAManagement.BoolResult SetDocMetaDataUD(string sHeftID, int nMandNr, Dictionary<string, string> indexData)
        {
            // Passes Kanzlei 0, which makes SetDocMetaDataUDIntern always build the MANDANTEN
            // target folder from nMandNr.
            PrintInfo( new StackTrace(), String.Format("MandNr : {0}, DocId : {1}", nMandNr, sHeftID ));
            return SetDocMetaDataUDIntern( sHeftID, nMandNr, 0, indexData );
            
        }

        /// <summary>
        /// Hinzufügen von Dokumentmetadatan für ein KN Dokument
        /// Bestandteile im KN-Archiv
        /// </summary>
        /// <param name="sHeftID"></param>
        /// <param name="nMandNr"></param>
        /// <param name="indexData"></param>
        /// <returns></returns>
        public UAManagement.BoolResult SetDocMetaDataUDExt2(string sHeftID, int nMandNr, int nKanzlei, Dictionary<string, string> indexData)
        {
            // Forwards nKanzlei unchanged. SetDocMetaDataUDIntern uses it only when it is greater
            // than 0.
            PrintInfo(new StackTrace(),  String.Format("MandNr : {0}, DocId : {1}", nMandNr, sHeftID));
            return SetDocMetaDataUDIntern(sHeftID, nMandNr, nKanzlei, indexData);            
        }
        
        /// <summary>
        /// Builds the target folder name, writes it to SYS_DMS_HEFT.ZIELARO for the document, and
        /// then saves indexData through UDDocIndex under that folder. It returns Result false with
        /// an error when the connection cannot be opened, when the update throws, or when the
        /// update matches no row. Exceptions from SaveToDB are not caught here and reach the caller
        /// after the connection is closed.
        /// </summary>
        private UAManagement.BoolResult SetDocMetaDataUDIntern(string sHeftID, int nMandNr, int nKanzlei, Dictionary<string, string> indexData)
        {
            UAManagement.BoolResult result = new UAManagement.BoolResult();
            result.Result = true;
            string sZielARO = String.Empty;
            // The number is padded to eight digits. For example, nKanzlei 42 gives
            // "KANZLEI:00000042:RECHNUNGEN", while nKanzlei 0 with nMandNr 1234 gives
            // "MANDANTEN:00001234:RECHNUNGEN"; numbers with more than eight digits are not cut.
            if ( nKanzlei> 0 )
                sZielARO = String.Format("KANZLEI:{0}:RECHNUNGEN", nKanzlei.ToString("00000000"));
            else
                sZielARO = String.Format("MANDANTEN:{0}:RECHNUNGEN", nMandNr.ToString("00000000"));
            // SYS_ARO is overwritten only when the key already exists and differs; a missing key
            // is not added. The caller's dictionary object is changed in place. indexData must not
            // be null, because ContainsKey is called on it directly.
            if (indexData.ContainsKey("SYS_ARO") && indexData["SYS_ARO"].Equals(sZielARO) == false)
            {
                indexData["SYS_ARO"] = sZielARO;
            }

            // The connection is owned by this method. The outer finally closes it on every exit,
            // including the early returns below.
            OdbcConnection con = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD );
            try
            {
                try
                {
                    // An Open failure returns at once with Result false. The outer finally then
                    // sees the connection is not open and skips Close.
                    con.Open(); // arghhh auch eine verbindung    
                }
                catch (System.Exception )
                {
                    result.Result = false;
                    result.Error = new UAManagement.CManageError("Datenbankverbindung konnte nicht geöffnet werden");
                    return result;
                }
                try
                {
                    OdbcCommand updCmd = new OdbcCommand("", con);
                    // ODBC binds the ? placeholders by position, so the first parameter added
                    // (sZielARO) fills ZIELARO and the second (sHeftID) fills ID. The empty
                    // parameter names do not matter.
                    updCmd.CommandText = "update SYS_DMS_HEFT set ZIELARO=? where ID=?";
                    updCmd.Parameters.AddWithValue("", sZielARO);
                    updCmd.Parameters.AddWithValue("", sHeftID);
                    // Zero affected rows means no SYS_DMS_HEFT row has this ID. That counts as a
                    // failure, so no index fields are saved for an unknown document.
                    if (updCmd.ExecuteNonQuery() == 0)
                    {
                        result.Result = false;
                        result.Error = new UAManagement.CManageError("Fehler beim aktualisieren des ZielAro's");
                        return result;
                    }
                }
                catch (System.Exception )
                {
                    result.Result = false;
                    result.Error = new UAManagement.CManageError("Fehler beim aktualisieren des ZielAro's");
                    return result;
                }
                // The index is saved only after ZIELARO was updated on at least one row.
                // FolderNameIntern gets the same sZielARO that was just written to the database.
                UDDocIndex udIndex = new UDDocIndex( _SystemContext);
                udIndex.DocUID = sHeftID;
                udIndex.IndexFields = indexData;
                udIndex.FolderNameIntern = sZielARO;
                udIndex.SaveToDB( _SystemContext);            
            }
            finally
            {
                // The state check is needed because this finally also runs after a failed Open,
                // when the connection was never opened.
                if ( con.State == ConnectionState.Open)
                    con.Close();            
            }
            return result;
        }

        /// <summary>
        /// Löschen eines UA-Folders (incl. Struktur und Dokumente)
        /// </summary>
        /// <param name="sFolderID"></param>
        /// <returns></returns>
        public UAManagement.BoolResult  Delete(string sFolderID, common_cs.UniarchModul modul )
        {
            // Deletes a folder and then, for each document in it, its index entries.
            PrintInfo(new StackTrace(),  String.Format("FolderId : {0}", sFolderID));
            // Result starts as true and is lowered only by the failure branches or replaced by the
            // outcome of the folder delete.
            UAManagement.BoolResult result = new UAManagement.BoolResult( true );
            OdbcConnection openCon = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD );
            try
            {                
                openCon.Open();
            }
            catch (System.Exception )
            {
                result.Result = false;
                result.Error = new UAManagement.CManageError( "Fehler bei der Datenbankverbindung" );                              
            }
            try
            {
                // The stack manager is created with a fixed key and the requested module.
                // DeleteJob uses the same key and module pattern.
                Dralalio.UACommonUD.CSystemStackManager sm = new Dralalio.UACommonUD.CSystemStackManager( this._SystemContext, "5973916284575656", modul);
                Dralalio.UACommonUD.CStack systemStack = sm.GetSystemStack( false);
                if ( systemStack == null )
                {
                    result.Result = false;
                    result.Error = new UAManagement.CManageError( "Systemstapel konnte nicht geladen werden" );                              
                    
                }
                // The stack is marked as loaded, added to the manager and made the active stack,
                // and only after these three steps is the folder reloaded from it by id.
                systemStack.IsStructLoaded = true;
                sm.Add( systemStack, true );            
                sm.ActiveStackUid = systemStack.Guid;
                // If no folder is found for sFolderID, nothing is deleted and Result stays as it
                // was.
                Dralalio.UACommonUD.CFolder delFolder = systemStack.ReloadFolderFromDB( sFolderID );
                if ( delFolder != null )
                {                                        
                    // For each document in the folder, its index is loaded and then removed on the
                    // shared connection. A failed index delete is only logged as a warning; it
                    // neither stops the loop nor changes Result.
                    foreach ( Dralalio.UACommonUD.CCapUDDocument cap in delFolder.ItemCollection )
                    {                        
                        new  Dralalio.Common.UDDocIndex( _SystemContext).LoadFromDB( _SystemContext, cap.Guid, openCon );
                        if ( !Dralalio.Common.UDDocIndex.Delete( cap.Guid, this._SystemContext, openCon ) )
                            UAManagement.Logging.LogPool.Get( UAManagement.Logging.ProductName.UA_NG ).WriteLogEntry( UAManagement.Logging.LogEntryType.Warning, String.Format( "Fehler beim bereinigen des DokumentenIndexes : {0}", cap.Guid ) );
                    }
                    // Result comes from the folder's own Delete, which runs only after every
                    // contained document's index was processed.
                    result.Result = delFolder.Delete( openCon );

                }            
            }
            catch ( System.Exception )
            {
                // Any exception from stack setup, reload or delete ends up as this one generic
                // message, and the exception details are not kept.
                result.Result = false;
                result.Error = new UAManagement.CManageError( "Fehler bei der Initialisierung der Mappe" );                                              
            }
            finally
            {
                // Runs on every path, including after a failed Open, so the connection is always
                // closed before returning.
                openCon.Close();
            }

            return result;
        }

        /// <summary>
        /// Löschen einers Job-Eintrags (incl. Struktur und Dokumente)
        /// </summary>
        /// <param name="sJobID"></param>
        /// <returns></returns>
        public UAManagement.BoolResult  DeleteJob( string sJobID, String sKuerzel, common_cs.UniarchModul modul  )
        {
            // Looks up the job, deletes its folder together with the document indexes, deletes the
            // job entry, sets the job status and writes a protocol entry. Only the folder delete
            // and any exceptions decide Result.
            PrintInfo(new StackTrace(),  String.Format("JobID : {0}", sJobID), " Kuerzel : " + sKuerzel, " Modul : " + modul.ToString());
            // Result is set only by the failure branches and by the folder delete below. If no
            // folder is found, it keeps the value the default constructor gives it.
            UAManagement.BoolResult result = new UAManagement.BoolResult();
            // The same job store is used both to look up the job and to delete it.
            DBJobStore jobStore = new DBJobStore( _SystemContext ); 
            OdbcConnection openCon = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD );
            try
            {
                openCon.Open();
            }
            catch (System.Exception )
            {
                result.Result = false;
                result.Error = new UAManagement.CManageError( "Fehler bei der Datenbankverbindung" ); 
                return result;
            }

            UAManagement.Jobs.JSJobInfo jobInfos = null;
            try
            {
                // The lookup runs on the shared connection. If it throws, jobInfos is still null,
                // so the finally closes the connection and the exception reaches the caller.
                jobInfos = jobStore.GetJobInfo( sJobID, openCon );
            }
            finally
            {
                // The connection stays open only when the job was found, because every later step
                // reuses it.
                if ( jobInfos == null )
                    openCon.Close();
            }
            // An unknown sJobID, where the lookup returned null, ends here with Result false and
            // the connection already closed.
            if ( jobInfos == null )
            {                
                result.Result = false;
                result.Error = new UAManagement.CManageError( "Fehler beim ermitteln der Jobdaten" ); 
                return result;
            }            
            try
            {
                Dralalio.UACommonUD.CSystemStackManager sm = new Dralalio.UACommonUD.CSystemStackManager( _SystemContext, "5973916284575656", modul );
                Dralalio.UACommonUD.CStack systemStack = sm.GetSystemStack( false);
                // This return is inside the try, so the finally below still closes the connection.
                if ( systemStack == null )
                {
                    result.Result = false;
                    result.Error = new UAManagement.CManageError( "Systemstapel konnte nicht geladen werden" ); 
                    return result;
                }
                systemStack.IsStructLoaded = true;
                sm.Add( systemStack, true );            
                sm.ActiveStackUid = systemStack.Guid;
                // The folder to delete comes from the job record's FolderID, not from a caller
                // argument.
                Dralalio.UACommonUD.CFolder delFolder = systemStack.ReloadFolderFromDB( jobInfos.FolderID );
                if ( delFolder != null )
                {                    
                    foreach ( Dralalio.UACommonUD.CCapUDDocument cap in delFolder.ItemCollection )
                    {
                        new  Dralalio.Common.UDDocIndex( _SystemContext).LoadFromDB( _SystemContext, cap.Guid, openCon );
                        if ( !Dralalio.Common.UDDocIndex.Delete( cap.Guid, this._SystemContext, openCon ) )
                            UAManagement.Logging.LogPool.Get( UAManagement.Logging.ProductName.UA_NG ).WriteLogEntry( UAManagement.Logging.LogEntryType.Warning, String.Format( "Fehler beim bereinigen des DokumentenIndexes : {0}", cap.Guid ) );
                    }
                    // The name is read before Delete so that the log messages below can still show
                    // it.
                    string sFolderName = delFolder.Name;
                    // Result reflects only the folder delete. Whether the job entry can be deleted
                    // afterwards is logged but does not change Result.
                    result.Result = delFolder.Delete( openCon );

                    // jetzt noch job entfernen
                    string sInfoString = "";
                    // By default the user is the abbreviation passed in. It is replaced by
                    // CombinedUserString only when the lookup returns a user without an Error.
                    string sAktUser = sKuerzel; // AktUser kann für den Aufruf der Löschfunktion auch der angemeldete User sein
                    UAManagement.FENSAREX.UserInfo ubi = UAManagement.FENSAREX.User.GetById(sKuerzel, openCon );
                    if (ubi != null && ubi.Error == null)
                        sAktUser = ubi.CombinedUserString;

                    // The job entry is deleted by the job record's ID on the same connection, and
                    // any result other than OK counts as failure.
                    if (  jobStore.DeleteJob( jobInfos.ID, openCon ) != JobStoreResult.OK )
                    {
                        // For UNIARCH_CNN the message also contains MandNr, BetriebNr and Kanzlei.
                        // Other modules log only ID, user, NEXTWORKFLOW and folder name.
                        if (modul == common_cs.UniarchModul.UNIARCH_CNN )
                            sInfoString = String.Format("Fehler beim Löschen des Job Eintrags. \nID :{0} von {1}\nMandNr : {2}\nBetriebNr : {3}\nKanzlei : {4}\nJob : {5}\nMappenname : {6}",
                            jobInfos.ID, sAktUser, jobInfos.MandNr, jobInfos.BetriebNr, jobInfos.Kanzlei, jobInfos.NEXTWORKFLOW, sFolderName);
                        else
                            sInfoString = String.Format("Fehler beim Löschen des Job Eintrags. \nID :{0} von {1}\nJob : {2}\nMappenname : {3}",
                            jobInfos.ID, sAktUser, jobInfos.NEXTWORKFLOW, sFolderName);
                        // A failed job delete is written in red to the console and as an error log
                        // entry, and the protocol entry below is still written.
                        WriteDebugToConsole(sInfoString, ConsoleColor.Red );
                        UAManagement.Logging.LogPool.Get( UAManagement.Logging.ProductName.UA_NG ).WriteLogEntry( UAManagement.Logging.LogEntryType.Error, sInfoString );
                    }
                    else
                    {
                        if (modul == common_cs.UniarchModul.UNIARCH_CNN) 
                            sInfoString = String.Format("Der Job Eintrag mit der \nID :{0} von {1}\nMandNr : {2}\nBetriebNr : {3}\nKanzlei : {4}\nJob : {5}\nMappenname : {6} wurde erfolgreich gelöscht",
                            jobInfos.ID, sAktUser, jobInfos.MandNr, jobInfos.BetriebNr, jobInfos.Kanzlei, jobInfos.NEXTWORKFLOW, sFolderName );
                        else
                            sInfoString = String.Format("Der Job Eintrag mit der \nID :{0} von {1} \nJob : {2}\nMappenname : {3}  wurde erfolgreich gelöscht",
                            jobInfos.ID, sAktUser, jobInfos.NEXTWORKFLOW, sFolderName );

                        // Only on a successful job delete is the job status set to Deleted with
                        // the deleting user and the local time.
                        UAManagement.Jobs.JobArchiv.SetSysJobStatusAndMessage( sJobID, (int)common_cs.JobStatus.Deleted, String.Format("Gelöscht von {0} am {1}", sAktUser, System.DateTime.Now.ToString() ), openCon );

                    }                    
                    // The static DB logger is set again on every call, pointing at the same
                    // connection string, before the protocol entry is written.
                    CLogger.SetDbLogger( new CDBEventLogger( _SystemContext.Data.DBContext.ConnStrUD ) );
                    // Resolves the user a second time with the same rule as above, for the
                    // protocol entry.
                    string sAktUserTempl = sKuerzel; // AktUser kann für den Aufruf der Löschfunktion auch der angemeldete User sein
                    UAManagement.FENSAREX.UserInfo ubiTempl = UAManagement.FENSAREX.User.GetById(sKuerzel, openCon );
                    if (ubiTempl != null && ubiTempl.Error == null)
                        sAktUserTempl = ubiTempl.CombinedUserString;

                    try
                    {
                        // sInfoString holds either the success or the failure text, so both
                        // outcomes are recorded as a Löschen entry. The module is cast to
                        // UniarchModulInternal by its numeric value.
                        CLogger.WriteDBLogEntry(UAManagement.Logging.LogEntryType.Job, (UAManagement.UniarchModulInternal)modul, sKuerzel, sAktUserTempl, UAManagement.Logging.PROT_ART.Löschen, sInfoString, null);
                    }
                    catch (System.Exception ex)
                    {
                        // A failing protocol write is only logged. It does not change Result or
                        // stop the method.
                        LogPool.Get(UAManagement.Logging.ProductName.UA_NG).WriteLogEntry(UAManagement.Logging.LogEntryType.Error, string.Format("Event protokolierung von : \"{0}\" schlug fehl.\nDetails : {1}", sInfoString, ex.Message));
                    }
                }
            }
            catch ( System.Exception ex)
            {
                // Any unexpected exception after the lookup sets Result false, passes the
                // exception message back to the caller, and also logs the job id and user.
                result.Result = false;
                result.Error = new UAManagement.CManageError( "Fehler beim Löschen des Jobs : " + ex.Message );
                UAManagement.Logging.LogPool.Get( UAManagement.Logging.ProductName.UA_NG ).WriteLogEntry( UAManagement.Logging.LogEntryType.Error, String.Format("Funktion DeleteJob : JobId : {0} von Benutzer {1}\nDetails : {2}", sJobID, sKuerzel, ex.Message)  );
            }
            finally
            {
                // Closes the connection on every path after a successful lookup, including the
                // early return when the stack cannot be loaded.
                openCon.Close();
            }

            return result;
        }

        /// <summary>
        /// Holt von der DB die aktuelle ServerZeit
        /// </summary>
        /// <returns></returns>
        public DateTime GetServerDateTime()
        {
            // The value is read from the clock of the process running this service, and the same
            // instant is logged and returned in UTC.
            DateTime dt = DateTime.Now;            

            PrintInfo(new StackTrace(), String.Format("(UTC) : {0}", dt.ToUniversalTime().ToString()) );
            return dt.ToUniversalTime();
        }
       

        /// <summary>
        /// Follows the same steps as SetDocMetaDataUDIntern, except that the caller passes sZielARO
        /// directly instead of having it built from a client number.
        /// </summary>
        public UAManagement.BoolResult SetDocMetaDataUC(string sHeftID, string sZielARO, Dictionary<string, string> indexData)
        {
            PrintInfo(new StackTrace(), String.Format("DocId : {0}", sHeftID));
            UAManagement.BoolResult result = new UAManagement.BoolResult();
            result.Result = true;
            // The caller's dictionary is changed in place, and only when SYS_ARO is already
            // present and differs from sZielARO.
            if (indexData.ContainsKey("SYS_ARO") && indexData["SYS_ARO"].Equals(sZielARO) == false)
            {
                indexData["SYS_ARO"] = sZielARO;
            }

            // Owned by this method and closed in the outer finally, which also covers the early
            // returns.
            OdbcConnection con = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD );
            try
            {
                try
                {
                    con.Open(); // arghhh auch eine verbindung    
                }
                catch (System.Exception )
                {
                    result.Result = false;
                    result.Error = new UAManagement.CManageError("Datenbankverbindung konnte nicht geöffnet werden");
                    return result;
                }
                try
                {
                    OdbcCommand updCmd = new OdbcCommand("", con);
                    // Positional ODBC parameters: the first value added fills ZIELARO and the
                    // second fills ID.
                    updCmd.CommandText = "update SYS_DMS_HEFT set ZIELARO=? where ID=?";
                    updCmd.Parameters.AddWithValue("", sZielARO);
                    updCmd.Parameters.AddWithValue("", sHeftID);
                    // No matching row means an unknown document. The method returns a failure and
                    // saves no index fields.
                    if (updCmd.ExecuteNonQuery() == 0)
                    {
                        result.Result = false;
                        result.Error = new UAManagement.CManageError("Fehler beim aktualisieren des ZielAro's");
                        return result;
                    }
                }
                catch (System.Exception )
                {
                    result.Result = false;
                    result.Error = new UAManagement.CManageError("Fehler beim aktualisieren des ZielAro's");
                    return result;
                }
                // Reached only after a successful ZIELARO update. Exceptions from SaveToDB are not
                // caught here.
                UDDocIndex udIndex = new UDDocIndex( _SystemContext);            
                udIndex.DocUID = sHeftID;
                udIndex.IndexFields = indexData;
                udIndex.FolderNameIntern = sZielARO;
                udIndex.SaveToDB( _SystemContext);            
            }
            finally
            {
                // Skips Close when Open failed and the connection never reached the Open state.
                if ( con.State == ConnectionState.Open)
                    con.Close();            
            }
            return result;
        }

        /// <summary>
        /// Writes DOCFIX for one document and reports an error when no row matches or any database
        /// step throws.
        /// </summary>
        public UAManagement.BoolResult SetDocFixFlag(string sDocID, bool bDocFix)
        {
            UAManagement.BoolResult result = new UAManagement.BoolResult();
            using (System.Data.Odbc.OdbcConnection openCon = new System.Data.Odbc.OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD ))
            {
                try
                {
                    openCon.Open();
                    using (OdbcCommand delCmd = new OdbcCommand("", openCon))
                    {
                        // The bool is stored as the integer 1 or 0.
                        int bFlag = bDocFix ? 1 : 0;

                        delCmd.CommandText = "update SYS_DMS_HEFT set DOCFIX=? where ID=?";
                        delCmd.Parameters.AddWithValue("", bFlag);
                        delCmd.Parameters.AddWithValue("", sDocID);
                        // Zero affected rows, meaning no document with this ID, gets the same
                        // error text as a thrown exception.
                        if (delCmd.ExecuteNonQuery() == 0)
                        {
                            result.Result = false;
                            result.Error = new UAManagement.CManageError("Fehler beim update der Heftung");
                        }
                        else
                            result.Result = true;
                    }

                }
                catch (System.Exception)
                {
                    // Open failures land here as well, because Open is inside this try. The using
                    // block disposes the connection afterwards.
                    result.Result = false;
                    result.Error = new UAManagement.CManageError("Fehler beim update der Heftung");
                }
            }
            return result;
        }

        /// <summary>
        /// Erzeugt einen SmartDocument DocumentContainer
        /// </summary>
        /// <param name="jobby"></param>
        /// <param name="sHeftId"></param>
        /// <returns></returns>
        public string BuildDocumentContainerByDocId( JobData jobby, string sHeftId)
        {
            // Builds a folder container for jobby tied to sHeftId and returns the folder value
            // that BuildFolderDoc produces, or an empty string on any error.
            PrintInfo(new StackTrace( ) );
            string sFolderGuidWE = string.Empty;
            OdbcConnection csArkCn = null;

            // This is the same lock object used by BuildDocumentContainer and AddPage, so these
            // three calls never run their database steps at the same time.
            lock (_jobCreatorLock)
            {
                try
                {
                    csArkCn = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD );
                    try
                    {
                        csArkCn.Open();
                    }
                    catch (System.Exception )
                    {
                        throw new System.Exception("Verbindung zur Datenbank kann nicht hergestellt werden.");
                    }
                    // The system stack is resolved from the job data first. BuildFolderDoc then
                    // receives it, together with the job's folder guid, the open connection and
                    // sHeftId.
                    string strSysStackG = GetSystemStackFromJobby( jobby, csArkCn);
                    sFolderGuidWE = BuildFolderDoc( strSysStackG, jobby.StrFolderGuid, jobby, csArkCn, sHeftId);
                    // The normal path closes the connection here, and the finally closes it again
                    // only if it is still open.
                    csArkCn.Close();
                }
                catch (Exception ex)
                {
                    // Errors are written to the log and reported as critical, and the caller gets
                    // an empty string instead of an exception.
                    LogPool.Get(UAManagement.Logging.ProductName.UA_NG).WriteLogEntry(UAManagement.Logging.LogEntryType.Error, string.Format("(BuildDocumentContainer) HeftId : {0} -  Fehler : {1}", sFolderGuidWE, ex.ToString()));
                    ReportCriticalError(string.Format("(BuildDocumentContainer) HeftId : {0} -  Fehler : {1}", sFolderGuidWE, ex.ToString()));                    
                    return string.Empty;

                }
                finally
                {
                    if( csArkCn != null && csArkCn.State == ConnectionState.Open)
                        csArkCn.Close();
                }
            }
            return sFolderGuidWE;
        }


        /// <summary>
        /// Writes ARCHIVID for one document. Exceptions from Open or ExecuteNonQuery are not caught
        /// and reach the caller, while the using block still disposes the connection.
        /// </summary>
        public UAManagement.BoolResult SetArchivId(string sDocId, string sArchivId)
        {
            PrintInfo(new StackTrace());
            UAManagement.BoolResult result = new UAManagement.BoolResult( true );
            using (OdbcConnection openCon = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD ))
            {
                openCon.Open();
                OdbcCommand updCmd = new OdbcCommand("", openCon);
                updCmd.CommandText = "update SYS_DMS_HEFT set ARCHIVID=? where ID=?";
                updCmd.Parameters.AddWithValue("", sArchivId);
                updCmd.Parameters.AddWithValue("", sDocId);
                // Result starts as true and becomes false only when no row with this ID exists.
                if (updCmd.ExecuteNonQuery() == 0)
                {
                    result.Result = false;
                    result.Error = new UAManagement.CManageError("Es wurde kein Datensatz aktualisiert.");
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Erzeugt einen SmartDocument DocumentContainer
        /// </summary>
        /// <param name="jobby"></param>        
        /// <returns></returns>
        public string BuildDocumentContainer( JobData jobby )
        {
            // Works the same way as BuildDocumentContainerByDocId, but passes an empty HeftId to
            // BuildFolderDoc.
            PrintInfo(new StackTrace( ) );
            string sFolderGuidWE = string.Empty;
            OdbcConnection csArkCn = null;

            // Shares _jobCreatorLock with BuildDocumentContainerByDocId and AddPage.
            lock (_jobCreatorLock)
            {
                try
                {

                    csArkCn = new OdbcConnection( _SystemContext.Data.DBContext.ConnStrUD );
                    try
                    {
                        csArkCn.Open();
                    }
                    catch (System.Exception )
                    {
                        throw new System.Exception("Verbindung zur Datenbank kann nicht hergestellt werden.");
                    }
                    string strSysStackG = GetSystemStackFromJobby(jobby, csArkCn);
                    // The empty last argument is the only difference from the ByDocId variant.
                    sFolderGuidWE = BuildFolderDoc(strSysStackG, jobby.StrFolderGuid, jobby, csArkCn, "");
                    csArkCn.Close();
                }
                catch (Exception ex)
                {
                    LogPool.Get(UAManagement.Logging.ProductName.UA_NG).WriteLogEntry(UAManagement.Logging.LogEntryType.Error, string.Format("(BuildDocumentContainer) HeftId : {0} -  Fehler : {1}", sFolderGuidWE, ex.ToString()));
                    ReportCriticalError(string.Format("(BuildDocumentContainer) HeftId : {0} -  Fehler : {1}", sFolderGuidWE, ex.ToString()));                    
                    return string.Empty;

                }
                finally
                {
                    if( csArkCn != null && csArkCn.State == ConnectionState.Open)
                        csArkCn.Close();
                }
            }
            return sFolderGuidWE;
        }

        public string AddPage( string sHefttID, int nPos)
        {
            PrintInfo(new StackTrace( ) );
            // The connection is created before the lock is taken, but it is opened only while the
            // lock is held.
            OdbcConnection csArkCn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            lock (_jobCreatorLock)
            {
                try
                {
                    csArkCn.Open();
                }
                catch (System.Exception ex)
                {
                    LogPool.Get(UAManagement.Logging.ProductName.UA_NG ).WriteLogEntry(
                        UAManagement.Logging.LogEntryType.Error,
                        string.Format("(AddPage) HeftID : {0} - Fehler : {1}", sHefttID, ex.ToString()));
                    // The full error is logged with the HeftID, and the caller receives a generic
                    // exception without the details.
                    throw new System.Exception("Verbindung zur Datenbank kann nicht hergestellt werden.");
                }

                // Creates a page at position nPos in the document sHefttID, using the base system
                // context and the open connection.
                Dralalio.UACommonUD.CPage csPage = Dralalio.UACommonUD.CPage.AddNew( _SystemContext.Data.GetBaseSystemContext(), sHefttID, nPos, csArkCn, "");

                csArkCn.Close();
                // Returns the new page's SYS_ID, or falls through to an empty string when AddNew
                // returned null.
                if ( csPage != null )
                    return csPage.Data.SYS_ID;
            }
            return string.Empty;
        }

        /// <summary>
        /// Hinzufügen eines Dokumentteils
        /// </summary>
        /// <param name="sPageId"></param>
        /// <param name="dokArt"></param>
        /// <param name="DataBytes"></param>
        /// <param name="sFullFilename"></param>
        /// <param name="sErsteller"></param>
        /// <returns></returns>
        public bool AddFileItem(string sPageId, UAManagement.DOK_ART dokArt, byte[] DataBytes, string sFullFilename, string sErsteller)
        {
            // Delegates to AddFileItemEx and returns only its Result flag, so the error detail is
            // not passed on to the caller.
            return AddFileItemEx(sPageId, dokArt, DataBytes, sFullFilename, sErsteller ).Result;
        }
    }
}
