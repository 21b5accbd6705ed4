/*
 * Builds the full-text search entry for archived documents by OCR, and defines cancelable event
 * data raised before a document is processed. CreateFullText does nothing unless AutoArcOcr is
 * set. Otherwise it fills a temporary table of candidate documents, reads one of them on the first
 * connection and runs every update and insert on the second, so writes never use the connection
 * that holds the open reader. For that document it fetches the files through the native library,
 * OCRs each file and attaches each text to its page. It joins page text and index values into
 * SYS_SUCHTAB.VOLLTEXT and then records the UID in SYS_ARC_DOC_OCR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data.Odbc;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Dralalio.Context;
using Dralalio.Common;
using common_cs;
using UAManagement.Logging;

namespace Dralalio.UACommon
{
    public class ArcFullTextBuilder
    {
        private CLoggerInst _logger;
        private CSystemContext _sysContext;

        bool _Canceled = false;
        public bool Canceled { get { return _Canceled; } set { _Canceled = value; } }

        #region Imports

        /// <summary>
        /// CreateFullText ignores the int result and judges success by whether files appear in the
        /// folder.
        /// </summary>
        [DllImport("commonVALLERA.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		private static extern int v0HoleDokSilent(String szUID, int nSeite, String szDokPath, String szTxtPath, String szThmbPath, string szAnnoPath, string szIdxPath, int bSilence);

		[DllImport("commonVALLERA.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		private static extern int OPEN_arcHoleDok();

		[DllImport("commonVALLERA.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		private static extern int CLOSE_arcHoleDok();

		/// <summary>
		/// CreateFullText passes each file's position in the fetched file list as nSeite.
		/// </summary>
		[DllImport("commonVALLERA.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern int CPP_AddExistingVt2ArcPage(string strUIDHeft, int nSeite, string sFileNameVT);

		#endregion


		public ArcFullTextBuilder(CSystemContext context, CLoggerInst logger)
		{
			_sysContext = context;
			_logger = logger;
		}

		public void CreateFullText()
		{
			if (!_sysContext.Data.AutoArcOcr) return;
			//Create Temporary Directory
			string	tmpPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\TORDALIO\ArcFTBuilder";
			// Creates the folders one level at a time; each document then gets a subfolder under
			// proc_docs named after its UID_HEFT.
			if (!Directory.Exists(tmpPath)) Directory.CreateDirectory(tmpPath);
			tmpPath += @"\proc_docs";
			if (!Directory.Exists(tmpPath)) Directory.CreateDirectory(tmpPath);

			try
			{
				OdbcConnection sqlConnection1 = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
				OdbcConnection sqlConnection2 = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

				sqlConnection1.Open();
				sqlConnection2.Open();

				// Parameters are bound by position: VOLLTEXT first, then UID_THIS, matching the
				// two placeholders.
				OdbcCommand cmdUpdVolltext = new OdbcCommand("update SYS_SUCHTAB set VOLLTEXT=? where UID_THIS=?", sqlConnection2);
				cmdUpdVolltext.Parameters.Add("VOLLTEXT", OdbcType.Text, 0, "VOLLTEXT");
				cmdUpdVolltext.Parameters["VOLLTEXT"].Direction = System.Data.ParameterDirection.Input;
				cmdUpdVolltext.Parameters.Add("UID_THIS", OdbcType.VarChar);

				string sqlSelect;

				// The temporary table is created on sqlConnection1, so the select below uses that
				// connection; the table handler is disposed when this block ends.
				using (TempTableHandler temp_tab = TempTableHandler.Create_TAB_NO_OCR_DOCS(_sysContext.Data.DBContext.DbType, sqlConnection1))
				{
					// A row qualifies when FT holds one of two fixed marker values. SQL Server
					// takes one row with TOP 1; other databases use LIMIT 1.
					if (_sysContext.Data.DBContext.DbType == DBType.SQLSERVER)
					{
						sqlSelect = @"select top 1 UID_THIS, UID_HEFT from " + temp_tab.TableName + @" where FT = 'IDX::' or FT = ':::EN'"; //only get one doc because of TempTable Transaction problems!
					}
					else
					{
						sqlSelect = @"select UID_THIS, UID_HEFT from " + temp_tab.TableName + @" where  FT = 'IDX::' or FT = ':::EN' limit 1"; //only get one doc because of TempTable Transaction problems!
					}

					OdbcCommand cmdSelect = new OdbcCommand(sqlSelect, sqlConnection1);

					using (OdbcDataReader sqlReader = cmdSelect.ExecuteReader())
					{
						OPEN_arcHoleDok();
						while (sqlReader.Read())
						{
							string sUIDThis = "";
							string sUIDHeft;

							string procDir = "";
							
							try
							{
								sUIDHeft = sqlReader["UID_HEFT"].ToString();

								sUIDThis = sqlReader["UID_THIS"].ToString();
								procDir = tmpPath + @"\" + sUIDHeft;

								// Create processing directory
								if (Directory.Exists(procDir))
								{
									// An existing folder for this UID_HEFT stops the document: the
									// exception is logged below, and the finally block still
									// records the UID in SYS_ARC_DOC_OCR.
									string message = string.Format("Die Heftung mit der ID: {0} im Verzeichnis {1} konnte nicht automatisch bearbeitet werden!", sUIDHeft, tmpPath);
									throw new Exception(message);
								}
								Directory.CreateDirectory(procDir);

								try
								{
									// If the native call throws, the native session is closed and
									// reopened before the error is rethrown.
									v0HoleDokSilent(sUIDHeft, 0, procDir, null, null, null, null, 1);
								}
								catch
								{
									CLOSE_arcHoleDok();
									OPEN_arcHoleDok();
									throw new Exception("Fehler in der Funktion HoleDokSilent!");
								}

								string[] fileEntries = Directory.GetFiles(procDir);
								if (fileEntries.Length == 0) throw new Exception("Keine Dokumente vorhanden!");
								
								common_cs.OCR ocr_create = new common_cs.OCR();
								// ProcDirTmp is only a path here. DoOCR receives it as a working
								// folder, and it is deleted after each file if it exists. The .txt
								// results go to ProcTempDir, a second random folder under the
								// system temp path.
								string ProcDirTmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

								DirectoryInfo ProcTempDir = null;
								try
								{
									ProcTempDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
								}
								catch (Exception)
								{
									// Leaves CreateFullText entirely; the finally block below
									// still runs and marks the document in SYS_ARC_DOC_OCR.
									return;
								}

								// Starts at -1 and is raised at the top of each pass, so the first
								// file is page 0 and skipped files still use up a number.
								int count = -1;
								string volltext = string.Empty;

								#region Get Documents and OCR Doc/Annos
								foreach (string dokPath in fileEntries)
								{
									FileInfo dokInfo = null;
									FileInfo volltextInfo = null;
									++count;

									//Process doc file
									try
									{
										dokInfo = new FileInfo(dokPath);
										if (!dokInfo.Exists)
										{
											continue;
										}

										// The text file is named after the document file; for
										// example, 0001.tif gives 0001.txt in ProcTempDir.
										string volltextPath = Path.Combine(ProcTempDir.FullName, Path.GetFileNameWithoutExtension(dokInfo.Name) + ".txt");
										common_cs.OCR.DoOCR(((UAManagement.Context.CBaseContext)_sysContext.Data).OcrMode, dokInfo.FullName, volltextPath, ProcDirTmp, null, null, null);

										volltextInfo = new FileInfo(volltextPath);
										if (!volltextInfo.Exists)
										{
											continue;
										}
										if (Directory.Exists(ProcDirTmp))
										{
											try { Directory.Delete(ProcDirTmp, true); }
											catch { }
										}
									}
									catch (Exception)
									{
										// Any failure while OCRing one file aborts the whole
										// document with this generic message, and the original
										// exception is not kept as the inner exception.
										throw new Exception("Fehler beim OCR-Vorgang!");
									}

									CPP_AddExistingVt2ArcPage(sUIDHeft, count, volltextInfo.FullName);

									StreamReader srVolltext = new StreamReader(volltextInfo.FullName, Encoding.Default);
									string line;
									while ((line = srVolltext.ReadLine()) != null)
									{
										if (line.Contains(":::::~~~~~S2D~~~~~:::::"))
										{
											break; //do not proccess information added "custom OCR"
										}
										// Backslashes are doubled and apostrophes become
										// underscores. Each kept line ends with °° and each page
										// with :::END_PAGE:::. Example: the lines Foo and Bar's
										// give Foo°°Bar_s°°:::END_PAGE:::.
										line = line.Replace(@"\", @"\\");
										line = line.Replace(@"'", @"_");
										if (!string.IsNullOrEmpty(line)) volltext += line + "°°";
									}
									volltext += ":::END_PAGE:::";

									srVolltext.Close();
								}
								#endregion


								// Append IDX_FT
								volltext += "IDX:::IDX";
								// Index values follow the IDX:::IDX marker, each escaped like page
								// text and preceded by a space. The VOLLTEXT field is skipped so
								// that the previous full text is not folded back in. The string
								// ends with :::FT_V1:::.
								UADocIndex idx = Archive.GetIdx(sUIDThis, null, sqlConnection2);
								foreach (KeyValuePair<string, string> idxEntry in idx.IndexFields)
								{
									if (idxEntry.Key.ToUpper() == "VOLLTEXT")
									{
										continue;
									}

									string value = idxEntry.Value;
									value = value.Replace(@"\", @"\\");
									value = value.Replace(@"'", @"_");
									volltext += " " + value;
								}
								volltext += ":::FT_V1:::";

								cmdUpdVolltext.Parameters["VOLLTEXT"].Value = volltext;
								cmdUpdVolltext.Parameters["UID_THIS"].Value = sUIDThis;

								cmdUpdVolltext.ExecuteNonQuery();

								

								//Cleanup
								System.IO.Directory.Delete(procDir, true);
								ProcTempDir.Delete(true);
							}
							catch (Exception exc)
							{
								try
								{
                                    // After a failure only the files inside procDir are deleted;
                                    // the folder itself remains.
                                    if (!string.IsNullOrEmpty(procDir) && Directory.Exists(procDir))
                                    {
                                        string[] fileEntries = Directory.GetFiles(procDir);
                                        foreach (string f in fileEntries)
                                        {
                                            try
                                            {
                                                System.IO.File.Delete(f);
                                            }
                                            catch { }
                                        }
                                    }
								}
								catch { }

								string message = exc.Message;
                                if (exc.InnerException != null) message += " INNER EXC: " + exc.InnerException.Message;
								// UID_THIS stays empty in the log line if reading the row failed.
								_logger.WriteLogEntry(LogEntryType.ERR, string.Format("Fehler bei der Volltextaktualisierung: '{0}', Error-Message: '{1}' ({2} {3})", sUIDThis, message, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString()));
							}
							finally
							{
								try
								{
									// Runs on success and failure alike, so each document whose
									// UID_THIS was read is marked whether OCR worked or not;
									// errors from this insert are ignored.
									if (!string.IsNullOrEmpty(sUIDThis))
									{
										OdbcCommand insComm = new OdbcCommand("insert into SYS_ARC_DOC_OCR values(?)", sqlConnection2);
										insComm.Parameters.AddWithValue("UID_THIS", sUIDThis);
										insComm.ExecuteNonQuery();
									}
								}
								catch { }
							}

							// Checked after each processed row, so setting Canceled takes effect
							// only once the current document is finished.
							if (_Canceled)
							{
								break;
							}
						}

					}
				}
				// Reached only when no exception escapes the loop; the outer catch just logs and
				// does not run these calls.
				CLOSE_arcHoleDok();
				sqlConnection1.Close();
				sqlConnection2.Close();
			}
			catch (Exception exc)
			{
                string message = exc.Message;
                if (exc.InnerException != null) message += " INNER EXC: " + exc.InnerException.Message;
				_logger.WriteLogEntry(LogEntryType.ERR, string.Format("Fehler beim Volltextaktualisierungsdienst: '{0}' ({1} {2})",message, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString()));
			}
		}
    }

    /// <summary>
    /// Cancelable event data naming the document about to be processed and, through CancelReason,
    /// why it was cancelled.
    /// </summary>
    public class CBeforeDocProcessingEventArgs : CancelEventArgs
    {
        public enum CancelReasonEn
        {
            NONE,
            ERROR,
            AKTIV_DOCIDX_NOT_SAVED,
            ANNOTATION_NOT_SAVED
        }
        
        /// <summary>
        /// Starts as NONE. CancelReason and the inherited Cancel flag are set independently, and
        /// nothing here keeps them consistent.
        /// </summary>
        private CancelReasonEn _CancelReason = CancelReasonEn.NONE;
        private string _sDocId = "";

        public CBeforeDocProcessingEventArgs(string sDocId)
        {
            _sDocId = sDocId;
            _CancelReason = CancelReasonEn.NONE;
        }

        public CancelReasonEn CancelReason
        {
            get
            {
                return _CancelReason;
            }
            set
            {
                _CancelReason = value;
            }
        }

        public string DocId
        {
            get
            {
                return _sDocId;
            }
            set
            {
                _sDocId = value;
            }
        }
    }
}
