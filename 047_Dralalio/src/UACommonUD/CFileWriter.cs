using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.DB;

namespace Dralalio.UACommonUD
{
	public abstract class CExport
	{
		/// <summary>
		/// Öffnet einen Export
		/// </summary>
		/// <returns>true wenn Öffnen erfolgreich</returns>
		protected abstract bool Open();
		/// <summary>
		/// Schliesst einen Export
		/// </summary>
		/// <returns>true wenn Schliessen erfolgreich</returns>
		protected abstract bool Close();
		/// <summary>
		/// Exportiert ein Dokument
		/// </summary>
		/// <param name="Heftung">Dokument</param>
		/// <returns>true wenn Export erfolgreich</returns>
		public abstract bool ExpDocument(CCapUDDocument Heftung);
#region Properties
		/// <summary>
		/// Zähler für exportierte Dokumente
		/// </summary>
		public int ExportedDocCounter
		{
			get { return nExportedDocCounter; }
		}
		/// <summary>
		/// Zahler oder Dokumente, die zu exporieren sind
		/// </summary>
		public int ToExportedDocCounter
		{
			get { return nToExpotedDocCounter; }
		}
		/// <summary>
		/// Letzter Fehlertext
		/// </summary>
		protected string LastErrorMessage
		{
			get { return _sLastErrorMessage; }
			set { _sLastErrorMessage = value; }
		}
		#endregion
#region Indicators
		/// <summary>
		/// Wird gesetzt, wenn Export geöffnet ist (Open)
		/// </summary> 
		protected bool bIsOpen = false;
		/// <summary>
		/// Wird gesetzt, wenn Export geschlossen ist (Close)
		/// </summary>
		protected bool bIsClosed = false;
		/// <summary>
		/// Wird gesetzt, wenn ein gesamter Stapel exportiert wird
		/// </summary>
		protected bool bIsStapelEntry = false;
		/// <summary>
		/// Wird gesetzt, wenn eine gesamte Mappe exportiert wird
		/// </summary>
		protected bool bIsFolderEntry = false;
		/// <summary>
		/// Fehlermessage
		/// </summary>
		protected string sErrorMessage = "";
		#endregion
#region Product Fields
		/// <summary>
		/// Export wird abgebrochen
		/// </summary>
		protected bool bIsAborted = false;
		/// <summary>
		/// Zähler der exportierten Dokumente
		/// </summary>
		protected int nExportedDocCounter = 0;
		/// <summary>
		/// Zähler der noch zu exportierenden Dokumente innerhalb einer Mappe / eines Stapels
		/// </summary>
		protected int nToExpotedDocCounter = 0;
		/// <summary>
		/// Der letzte Fehlertext
		/// </summary>
		protected string _sLastErrorMessage = "";
		#endregion
		public event EventHandler<ArcExportUDD2.ExportProgressArgs> ProgressChanged;
		/// <summary>
		/// Konstruktor
		/// </summary>
		public CExport() { }
        #region Methods
		/// <summary>
		/// Interne "Close-Routine"
		/// </summary>
		private void InternClose()
		{
			// bIsClosed is never reset in this class, so InternClose calls Close at most once per
			// instance. It is used only on the failure paths.
			if (!bIsClosed)
			{
				Close();
				bIsClosed = true;
			}
		}
		/// <summary>
		/// Exportiert einen gesamten Stapel
		/// </summary>
		/// <param name="Stapel">Stapel</param>
		/// <returns>true wenn Export erfolgreich</returns>
		public bool ExpStapel(CStack Stapel)
		{
			// This flag makes the nested ExpFolder calls keep the stack-wide counter and skip
			// their own Close. The export is then closed only once, after the last folder.
			bIsStapelEntry = true;

			//Zählt die Anzahl der zu exportierenden Dokumente
			nToExpotedDocCounter = Stapel.ItemCollection.Cast<CFolder>().Select((folder) => folder.ItemCollection.Count).Sum();

			if (!bIsOpen)
			{
				bIsOpen = Open(); //öffnet einen Export
			}
			if (bIsOpen)
			{
				foreach (IStackItem f in Stapel.ItemCollection)
				{
					// An abort only leaves the loop. The export is still closed below and the
					// method returns true.
					if (bIsAborted) break;
					if (f is CFolder)
					{
						if (!ExpFolder(f as CFolder))
						{
							InternClose(); //schliesst einen Export
							return false;
						}
					}
				}
				// The flag is cleared before Close, so the close runs as a normal stack close.
				bIsStapelEntry = false;
				if (!Close()) //schliesst einen Export
					return false;

				return true;
			}
			return false;
		}
		/// <summary>
		/// Exportiert eine gesamte Mappe
		/// </summary>
		/// <param name="Mappe">Mappe</param>
		/// <returns>true wenn Export erfolgreich</returns>
		public bool ExpFolder(CFolder Mappe)
		{
			bIsFolderEntry = true;
			// A folder exported on its own counts only its own items. Inside a stack or a folder
			// batch, the total set by the caller stays.
			if (!bIsStapelEntry) //wenn kein Stapelexport, dann nur die Anzahl der Dokumente in einer Mappe zählen
				nToExpotedDocCounter = Mappe.ItemCollection.Count;

			if (!bIsOpen)
			{
				bIsOpen = Open(); //öffnet einen Export
			}
			if (!bIsOpen) return false;

			foreach (IStackItem f in Mappe.ItemCollection)
			{
				if (bIsAborted) break;
				if (f is CCapUDDocument)
				{
					if (!ExpDocument(f as CCapUDDocument))
					{
						InternClose(); //schliesst einen Export
						return false;
					}
				}
			}

			// bIsFolderEntry is reset before Close runs here, so CExportZip.Close deletes its temp
			// directory after a single-folder export as well as after ExpDocuments or ExpStapel.
			if (!bIsStapelEntry)
			{
				bIsFolderEntry = false;
				if (!Close()) //schliesst einen Export
					return false;
			}
			bIsFolderEntry = false;
			return true;
		}
		/// <summary>
		/// Exportiert mehrere Mappen
		/// </summary>
		/// <param name="Folders">Mappenarray</param>
		/// <returns></returns>
		public bool ExpFolders(CFolder[] Folders)
		{
			// Set so that each ExpFolder neither resets the batch total nor closes the export. The
			// export is opened lazily by the first ExpFolder and closed once here at the end.
			bIsStapelEntry = true;
			// Zähler zurücksetzen
			nToExpotedDocCounter = Folders.Cast<CFolder>().Select((folder) => folder.ItemCollection.Count).Sum();

			foreach (CFolder Folder in Folders)
			{
				if (bIsAborted) break;
				if (!ExpFolder(Folder)) //exportiert eine Mappe
				{
					InternClose(); //schliesst einen Export
					return false;
				}
			}
			// The result of Close is ignored, so a failing close still reports success.
			Close(); //schliesst einen Export
			return true;
		}
		/// <summary>
		/// Exportiert mehrere Dokumente
		/// </summary>
		/// <param name="Heftungen">Dokumentarray</param>
		/// <returns></returns>
		public bool ExpDocuments(CCapUDDocument[] Heftungen)
		{
			//Zähler zurücksetzen
			nToExpotedDocCounter = Heftungen.Length;
			//bedeutet hier nicht, dass eine Mappe exportiert wird sondern einzelne Dokumente
			bIsFolderEntry = true;

			foreach (CCapUDDocument Heft in Heftungen)
			{
				if (bIsAborted) break;
				if (!ExpDocument(Heft)) //exportiert ein Dokument
				{
					InternClose(); //schliesst einen Export
					return false;
				}
			}
			bIsFolderEntry = false;
			Close(); //schliesst einen Export
			return true;
		}
		/// <summary>
		/// Exportieren eines Objektes
		/// </summary>
		/// <param name="stackItem">StackObjekt</param>
		/// <returns></returns>
		public bool Export(IStackItem stackItem)
		{
			if (stackItem is CCapUDDocument)
                return ExpDocument((CCapUDDocument)stackItem);
            else if (stackItem is CFolder)
                return ExpFolder((CFolder)stackItem);
            else if (stackItem is CStack)
                return ExpStapel((CStack)stackItem);

            // Any item that is not a document, folder or stack is not exported.
            return false;
		}
		/// <summary>
		/// Gibt den Pfad des Exportierten Dokuments als String zurück
		/// </summary>
		/// <param name="MandantenContext">CMandantContext</param>
		/// <param name="ExportArt">Art des Exports</param>
		/// <returns>Pfad als String</returns>
		public static string GetExportPathSetting(CMandantContext MandantenContext, CSystemContextData.ExportType ExportArt)
		{
			string sPath = "";
			CSystemContext liSystemContext = MandantenContext.Data.SystemContext;
			// GetExportSavingSettingType may already fill sPath. In the AlwaysRelativeToKath40
			// case that value is returned unchanged.
			CSystemContextData.ExportSavingSettingsType savingType = liSystemContext.Data.GetExportSavingSettingType(ExportArt, ref sPath);
			string initialPath = string.Empty;
			// A user-specific start folder exists only for these two export types. All other types
			// open the dialog at the Desktop.
			if (ExportArt == CSystemContextData.ExportType.DATEV_CEDAR)
			{
				initialPath = MandantenContext.Data.UserContext.Data.KATHAGO_CSV_EXPORT_PATH;
			}
			else if (ExportArt == CSystemContextData.ExportType.DATEV_VERSUS_JVA)
			{
				initialPath = MandantenContext.Data.UserContext.Data.SAP_CSV_EXPORT_PATH;
				// BTO 2911 3.5 Testbereitschaft VERSUS
			}
			FolderBrowserDialog folderBrowserDialog;
			switch (savingType)
			{
				case CSystemContextData.ExportSavingSettingsType.AlwaysAsk:
					// always ask - Pfad immer abfragen
					folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
					// den aktuell im Mandant-Manager hinterlegten Pfad zurückgeben
					if (string.IsNullOrEmpty(initialPath))
					{
						folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
					}
					else
					{
						folderBrowserDialog.SelectedPath = initialPath;
					}
					// An empty return value means the user cancelled. Callers must treat "" as "no
					// path".
					if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
					{
						// Only the user context is updated here. The client preference in the
						// database stays as it is.
						sPath = folderBrowserDialog.SelectedPath;
						// Expoirtpfad im UserContext speichern / wird bei "Neustart" nach dem nächsten Login wieder vorgeschlagen
						if (ExportArt == CSystemContextData.ExportType.DATEV_CEDAR)
						{
							MandantenContext.Data.UserContext.Data.KATHAGO_CSV_EXPORT_PATH = sPath;
						}
						else if (ExportArt == CSystemContextData.ExportType.DATEV_VERSUS_JVA)
						{
							MandantenContext.Data.UserContext.Data.SAP_CSV_EXPORT_PATH = sPath;
						}
					}
					else
					{
						sPath = "";
					}
					break;
				case CSystemContextData.ExportSavingSettingsType.AlwaysRelativeToKath40:
					// don't ask, return the path to Dralalio\Kath40
					break;
				case CSystemContextData.ExportSavingSettingsType.TryAlwaysReuseLast:
					// try to find last path, if there is none, demand it
					sPath = MandantenContext.Data.GetMandExportPath(ExportArt);
					// A path made only of spaces counts as missing. Tabs or other whitespace are
					// not removed.
					if (sPath == null || sPath.Replace(" ", "") == "")
					{
						// ask for path
						liSystemContext.Resources.MessageBox.Show(
							"Für den aktuellen Mandanten wurde bisher kein Pfad hinterlegt! \n\n Bitte wählen Sie einen Pfad aus! \n\n Der Pfad kann anschließend im Mandanten-Manager unter 'Einstellungen' verändert werden!",
							ExportArt.ToString().Replace("_", "-"), MessageBoxButtons.OK,
							MessageBoxIcon.Warning);

						folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
						folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;

						if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
						{
							// The choice is stored as a client preference under the key
							// "<ExportType>_PATH", for example "DATEV_CEDAR_PATH".
							// GetMandExportPath can then return it on the next export without
							// asking again.
							UAManagement.Fibu.MandPrefInfo prefInfo = UAManagement.Fibu.MandPref.Create(
								MandantenContext.Data.MandantNr,
								ExportArt + "_PATH",
								folderBrowserDialog.SelectedPath,
								MandantenContext.Data.Kanzlei);

							var dbCon = new System.Data.Odbc.OdbcConnection(
								liSystemContext.Data.DBContext.ConnStrUD);
							dbCon.Open();
							UAManagement.Fibu.MandPref.Write(prefInfo, dbCon);
							dbCon.Close();

							sPath = folderBrowserDialog.SelectedPath;
						}
						else
						{
							sPath = "";
						}
					}
					break;
				// This branch shows the dialog just like AlwaysAsk. It is preselected with the
				// path stored in the user context, and a cancel returns "".
				case CSystemContextData.ExportSavingSettingsType.AlwaysReuseLast:
					// always reuse last, don't ask (abort if not existent)
					folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
					// den aktuell im Mandant-Manager hinterlegten Pfad zurückgeben
					if (string.IsNullOrEmpty(initialPath))
					{
						folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
					}
					else
					{
						folderBrowserDialog.SelectedPath = initialPath;
					}
					if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
					{
						sPath = folderBrowserDialog.SelectedPath;
						// Expoirtpfad im UserContext speichern / wird bei "Neustart" nach dem nächsten Login wieder vorgeschlagen
						if (ExportArt == CSystemContextData.ExportType.DATEV_CEDAR)
						{
							MandantenContext.Data.UserContext.Data.KATHAGO_CSV_EXPORT_PATH = sPath;
						}
						else if (ExportArt == CSystemContextData.ExportType.DATEV_VERSUS_JVA)
						{
							MandantenContext.Data.UserContext.Data.SAP_CSV_EXPORT_PATH = sPath;
						}
					}
					else
					{
						sPath = "";
					}
					break;
			}

			return sPath;
		}
		#endregion
	}

#region Export specific data sets
	public abstract class CExportDS : CExport, IMapping2Mandant
	{
		internal void SetLogStreaWriter(StreamWriter sw)
		{
			swLogStreaWriter = sw;
		}
		internal void LogNewLine(string sLogLineString)
		{
			// Does nothing when no writer is set or its stream can no longer be written. Each line
			// is flushed at once, so the log is complete up to the last written line.
			if (swLogStreaWriter != null && swLogStreaWriter.BaseStream.CanWrite)
			{
				swLogStreaWriter.WriteLine(sLogLineString);
				swLogStreaWriter.Flush();
			}
		}
        /// <summary>
        /// Datenspeicher
        /// </summary>
        public DataSet Data
        {
            get { return _Data; }
        }
        #region Product Fields
        /// <summary>
        /// Exportdaten
        /// </summary>
        protected DataSet _Data = null;
        /// <summary>
        /// Exportpfad
        /// </summary>
        protected string _ExportDir = string.Empty;
		protected bool rd = false;

		protected StreamWriter swLogStreaWriter = null;
        #endregion
		protected ArcExportUDD2.Mapped2MandantKeys _mappedMand = null;
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="strExportDir">Exportpfad</param>
		public CExportDS(string strExportDir)
		{
			_ExportDir = strExportDir;
		}
		/// <summary>
		/// Konstruktor
		/// </summary>
		public CExportDS() { }

		
		/// <summary>
		/// Zeigt die Annotations des Dokumentes in Abhängigkeit des Archiv IDs an.
		/// </summary>
		/// <param name="sHeft_ID">Archiv ID des Dokumentes</param>
		/// <returns>Die Anmerkungen des Dokumentes als formatierten String</returns>
		public static UAManagement.StringResult GetDMS_AnmerkungenByArchivId(string sHeft_ID, CSystemContext systemContext, System.Data.Odbc.OdbcConnection con)
		{
			// Notes are only read for the IFW database type. Every other type returns an empty
			// text.
			if (systemContext.Data.DBContext.DbType == DBType.IFW)
            {
				CWFInstanceInfo[] wfInstanceInfos = CDocument.GetDocumentHistoryDataFromArchivId(systemContext, sHeft_ID, con);
				List<CWFHistoryEntry> data = new List<CWFHistoryEntry>();
				foreach (CWFInstanceInfo wfInstanceInfo in wfInstanceInfos)
				{
					data.AddRange(wfInstanceInfo.History.ToArray());
				}

				StringBuilder sbAnno;
				sbAnno = new StringBuilder();
				for (int j = 0; j < data.Count; j++)
				{
					string sTimeStr;
					// Each entry is written as "<user> am dd.MM.yyyy um HH:mm:ss", then the note
					// text, then a blank line.
					sTimeStr = $"am {data[j].TIME_STAMP.ToString("dd.MM.yyyy")} um {data[j].TIME_STAMP.ToString("HH:mm:ss")}";
					string userString = common_cs.CHelpers.GetCombinedUserString(data[j].KUERZEL, con);
					sbAnno.AppendLine($"{userString} {sTimeStr}");
					sbAnno.AppendLine(data[j].TEXT.ToString());
					sbAnno.AppendLine();
				}

				return new UAManagement.StringResult(sbAnno.ToString(), "");
            }

			return new UAManagement.StringResult("", "");
		}

		/// <summary>
		/// Zeigt die Annotations des Dokumentes in Abhängigkeit der Doc UID an.
		/// </summary>
		/// <param name="sHeft_ID">Doc UID des Dokumentes</param>
		/// <returns>Die Anmerkungen des Dokumentes als formatierten String</returns>
		public static UAManagement.StringResult GetDMS_AnmerkungenByDocUid(string sHeft_ID, CSystemContext systemContext, System.Data.Odbc.OdbcConnection con)
		{
			if (systemContext.Data.DBContext.DbType == DBType.IFW)
			{
				CWFInstanceInfo[] wfInstanceInfos = CDocument.GetDocumentHistoryData(systemContext, sHeft_ID, con);
				List<CWFHistoryEntry> data = new List<CWFHistoryEntry>();
				foreach (CWFInstanceInfo wfInstanceInfo in wfInstanceInfos)
				{
					// Null workflow instances are skipped, so a document without history yields an
					// empty text.
					if (wfInstanceInfo == null)
					{
						continue;
					}
					data.AddRange(wfInstanceInfo.History.ToArray());
				}

				StringBuilder sbAnno;
				sbAnno = new StringBuilder();
				for (int j = 0; j < data.Count; j++)
				{
					string sTimeStr = $"am {data[j].TIME_STAMP.ToString("dd.MM.yyyy")} um {data[j].TIME_STAMP.ToString("HH:mm:ss")}";
                    string userString = common_cs.CHelpers.GetCombinedUserString(data[j].KUERZEL, con);
                    sbAnno.AppendLine($"{userString} {sTimeStr}");
					sbAnno.AppendLine(data[j].TEXT.ToString());
					sbAnno.AppendLine();
				}

				return new UAManagement.StringResult(sbAnno.ToString(), "");
			}

			return new UAManagement.StringResult("", "");
		}

		/// <summary>
		/// Erstellt EXPORT_FILE_INFO Struktur für Übergabe an DMS-Export
		/// </summary>
		/// <param name="sOutFileName"></param>
		/// <returns></returns>
		protected static EXPORT_FILE_INFO BuildExportFileInfo(string sOutFileName, UAManagement.DOK_ART docArt)
		{
			// The file must exist, because the hash, length and write time are read from disk.
			FileInfo oFileInfo = new System.IO.FileInfo(sOutFileName);
			EXPORT_FILE_INFO fi = new EXPORT_FILE_INFO()
			{
				DATEINAME = oFileInfo.Name,
				MD5 = common_cs.CHelpers.ComputeHash(oFileInfo.FullName),
				EXTENSION = Path.GetExtension(oFileInfo.FullName).Replace(".", ""),
				ERSTELLT = oFileInfo.LastWriteTime,
				FILESIZE = oFileInfo.Length,
				ART = docArt
			};
			return fi;
		}
		/// <summary>
		/// Zählergrenze der Export-Dateien im Anbebot.DAT-Format, deren Überschreitung auf eine Fehlkonfiguration hindeutet.<br/>
		/// Diese Grenze sollte bei normalem Betrieb nicht erreicht werden..
		/// </summary>
		/// <param name="systemContext">Zugriff auf die Datenbank</param>
		/// <param name="nExpFileCountExceedLim">Zählergrenze</param>
		protected static void GetExpFileCountExceedLim(CSystemContext systemContext, out int nExpFileCountExceedLim)
		{
			// The default is 5000. A database value replaces it only if it parses as an integer
			// greater than 0. Any database error keeps the default without notice.
			nExpFileCountExceedLim = 5000;
			try
			{
				using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
				{
					con.Open();
					string sSelStmt = "select NAME, INT_WERT from SYSPARA_ where NAME = ? and INT_WERT is NOT NULL";
					using (System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand(sSelStmt, con))
					{
						cmd.Parameters.AddWithValue("", "EXP_FILECOUNT_EXCEEDS_LIM");
						using (System.Data.Odbc.OdbcDataReader reader = cmd.ExecuteReader())
						{
							// Only the first matching row is read.
							if (reader.Read())
							{
								int i = 0;
								if (int.TryParse(reader["INT_WERT"].ToString(), out i) && i > 0) nExpFileCountExceedLim = i;
							}
						}
					}
				}
			}
			catch (Exception) { }
		}
		public void SetMapping2Mandant(ArcExportUDD2.Mapped2MandantKeys mappedMand)
		{
			_mappedMand = mappedMand;
		}

		/// <summary>
		/// This must run after _Data has been filled. Only the first row of MANDANTEN is changed. A
		/// null mapping, a missing table or column, or an empty table leaves the data untouched.
		/// </summary>
		protected void ApplyMapping2Mandant()
		{
			if (_mappedMand != null)
			{
				if (_Data.Tables.Contains("MANDANTEN") && _Data.Tables["MANDANTEN"].Rows.Count > 0)
				{
					DataTable mandTable = _Data.Tables["MANDANTEN"];
					if (mandTable.Columns.Contains("MANDANTENNR"))
					{
						mandTable.Rows[0]["MANDANTENNR"] = _mappedMand.MandantNr;
					}
					// Office and business numbers are optional in the mapping. They are written
					// only when set, and otherwise the exported values remain.
					if (_mappedMand.KanzleiNr.HasValue && mandTable.Columns.Contains("KANZLEI"))
					{
						mandTable.Rows[0]["KANZLEI"] = _mappedMand.KanzleiNr.Value;
					}
					if (_mappedMand.BetriebNr.HasValue && mandTable.Columns.Contains("BETRIEBNR"))
					{
						mandTable.Rows[0]["BETRIEBNR"] = _mappedMand.BetriebNr.Value;
					}
				}
			}
		}
	}
#endregion
#region Export to specific destinations
	//dummy class
	public abstract class CExportTxt: CExport
	{
		#region Product Fields
		/// <summary>
		/// Datenstrom
		/// </summary>
		protected StreamWriter sw = null;
		/// <summary>
		/// Der Exportdateiname
		/// </summary>
		protected string sFileName = string.Empty;
		CSystemContext _SystemContext = null;
		#endregion
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="systemContext">SystemContext</param>
		/// <param name="sDateiName">Dateiname</param>
		public CExportTxt(CSystemContext systemContext, string sDateiName)
		{
			sFileName = sDateiName;
			_SystemContext = systemContext;
		}
		/// <summary>
		/// Konstruktor
		/// </summary>
		public CExportTxt()
		{
		}
		#region Methods
		/// <summary>
		/// Öffnet einen Export
		/// </summary>
		/// <returns>true wenn Öffnen erfolgreich</returns>
		protected override bool Open()
		{
			// Without a file name the user picks one. On cancel sFileName stays empty, the
			// StreamWriter constructor throws, and Open returns false.
			if (string.IsNullOrEmpty(sFileName))
			{
				OpenFileDialog dlg = new OpenFileDialog();
				if (_SystemContext.Data.OEM != UAManagement.OEM_TYPE.NONE)
					dlg.RestoreDirectory = true;

				if (dlg.ShowDialog() == DialogResult.OK)
					sFileName = dlg.FileName;
			}
			try
			{
				// An existing file is overwritten, not appended. Encoding.Default is the system
				// ANSI code page.
				sw = new System.IO.StreamWriter(sFileName, false, Encoding.Default);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Schliesst einen Export
		/// </summary>
		/// <returns>true wenn Schliessen erfolgreich</returns>
		protected override bool Close()
		{
			if (sw != null)
			{
				sw.Flush();
				sw.Close();
				// The writer is set to null so that a second Close does nothing.
				sw = null;
				bIsOpen = false;
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}

			return true;
		}
		#endregion
	}

	public class CWACBuchungExport : CExportTxt
	{
		CSystemContext _SystemContext = null;
		public CWACBuchungExport(CSystemContext systemContext, string strDateiName)
			: base(systemContext, strDateiName)
		{
			_SystemContext = systemContext;
		}
		public override bool ExpDocument(CCapUDDocument Heftung)
		{
			if (!bIsOpen)
			{
				bIsOpen = Open(); //öffnet einen Export
			}
			if (!bIsOpen) return false;

			return true;
		}
		#region Methods
		#endregion
	}

	public class CAufteilungTxt : CExportTxt
	{
		bool bAdata = false;
		Dralalio.Context.FIBU _fibu = Dralalio.Context.FIBU.NONE;
		CSystemContext _SystemContext = null;
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="systemContext">SystemContext</param>
		/// <param name="sDateiName">Dateiname</param>
		/// <param name="bAdataModus">true für ADATA Modus</param>
		/// <param name="fibu">Welche FiBu wird verwendet?</param>
		public CAufteilungTxt(CSystemContext systemContext, string sDateiName, bool bAdataModus, Dralalio.Context.FIBU fibu) :
			 base(systemContext, sDateiName)
		{
			_SystemContext = systemContext;
			bAdata = bAdataModus;
			_fibu = fibu;
		}
		#region Methods
		/// <summary>
		/// Exportiert ein Dokument
		/// </summary>
		/// <param name="Heftung">Dokument</param>
		/// <returns>true wenn Export erfolgreich</returns>
		public override bool ExpDocument(CCapUDDocument Heftung)
		{
			// When called on its own, this call opens the file itself and closes it again after
			// this one document. In a batch, the file stays open until the caller closes it.
			bool bNeedToClose = false;
			if (!bIsOpen)
			{
				bIsOpen = Open(); //öffnet einen Export
				bNeedToClose = !bIsFolderEntry;
			}

			if (!bIsOpen) return false;

			// The index collection is built and loaded again for every document.
			UACommon.ExtendedDocIndex.CapIndexCollection capICollection = new UACommon.ExtendedDocIndex.CapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), "", false, false, false, false, false, true, true, true, false, false, false, false, false, false);
			capICollection.Load();

			UACommon.ExtendedDocIndex.CapIndexCollection.CreateAufteilungsText(sw, capICollection, bAdata, Heftung.AllData, _SystemContext.Data.Fibu, _SystemContext.Data.GetStaticCustomMaskConfig());

			if (bNeedToClose) Close();
			nExportedDocCounter++;
			return true;
		}
		#endregion
	}

	public class CJournalAddDS : CExportDS
    {
        #region Methods
        /// <summary>
        /// Öffnet einen Export
        /// </summary>
        /// <returns>true wenn Öffnen erfolgreich</returns>
        protected override bool Open()
        {
            // Each Open starts a new data set, so rows from an earlier export are dropped. Close
            // keeps the data, and the caller reads it through Data.
            _Data = new DsJournalAdd();
			if (_Data == null) return false;
            return true;
        }
        /// <summary>
        /// Schliesst einen Export
        /// </summary>
        /// <returns>true wenn Schliessen erfolgreich</returns>
        protected override bool Close()
        {
            return true;
        }
        /// <summary>
        /// Exportiert ein Dokument
        /// </summary>
        /// <param name="Heftung">Dokument</param>
        /// <returns>true wenn Export erfolgreich</returns>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            Dralalio.Common.UDDocIndex idx = new Dralalio.Common.UDDocIndex(Heftung.SystemContext);
			idx.LoadFromDB(Heftung.SystemContext, Heftung.Guid);
            // The date 1900-01-01 and an account of -1 mean "not set". The matching columns then
            // stay unassigned in the row.
            DateTime defaultdate = new DateTime(1900, 1, 1);
            try
            {
                DsJournalAdd.MainRow mr = ((DsJournalAdd)_Data).Main.NewMainRow();
                mr.Archiviert = (int)Heftung.DocumentState.ArchivingState;
                mr.Exportiert = (int)Heftung.DocumentState.ExportingState;
                mr.Gesperrt = (int)Heftung.DocumentState.EditingState;
                mr.Status = (int)Heftung.DocumentState.SignalLightState;
                mr._USt_ID = idx.Sys_bu_MainRow.UST_ID;
                mr.Text = idx.Sys_bu_MainRow.BUTEXT;
                mr.Belegfeld_1 = idx.Sys_bu_MainRow.BELEGFELD1;
                mr.Brutto = Math.Abs(idx.Sys_bu_MainRow.BRUTTO);
                // The amount is stored without its sign, and the sign goes into SH. For example,
                // -119.00 gives Brutto 119.00 and SH "H", and 119.00 gives "S". Zero counts as
                // "H".
                if (idx.Sys_bu_MainRow.BRUTTO <= 0) mr.SH = "H"; else mr.SH = "S";
                if (idx.Sys_bu_MainRow.BELEGDATUM != defaultdate) mr.Datum = idx.Sys_bu_MainRow.BELEGDATUM;
                if (idx.Sys_bu_MainRow.FAELLIGKEIT != defaultdate) mr.Fälligkeit = idx.Sys_bu_MainRow.FAELLIGKEIT;
                mr.HEFT_ID = Heftung.Guid;
                if (idx.Sys_bu_MainRow.KONTO != -1) mr.Konto = idx.Sys_bu_MainRow.KONTO;
                mr.Belegfeld_2 = idx.Sys_bu_MainRow.BELEGFELD2;
                if (idx.Sys_bu_MainRow.GKONTO != -1) mr.GKonto = idx.Sys_bu_MainRow.GKONTO;
                mr.SL = idx.Sys_bu_MainRow.SL_BU;
                mr.Kost_1 = idx.Sys_bu_MainRow.KOST1;
                mr.Kost_2 = idx.Sys_bu_MainRow.KOST2;
                mr.Kostmenge = idx.Sys_bu_MainRow.KOSTMENGE;
                mr.Leistungsdatum = idx.Sys_bu_MainRow.LEISTUNGSDATUM;
                ((DsJournalAdd)_Data).Main.AddMainRow(mr);

                DsJournalAdd.SplitRow sr = ((DsJournalAdd)_Data).Split.NewSplitRow();
                foreach (dSBewegungsDaten.SYS_BU_SPLITRow row in idx.Sys_bu_SplitDataTable.Rows)
                {
                    sr = ((DsJournalAdd)_Data).Split.NewSplitRow();
                    sr.Belegfeld_2 = row.BELEGFELD2;
                    sr.Brutto = row.BRUTTO;
                    sr.GKonto = row.GKONTO;
                    sr.HEFT_ID = Heftung.Guid;
                    sr.MWSt = row.MWST;
                    sr.Netto = row.NETTO;
                    sr.SL = row.SL_BU;
                    sr.Text = row.BUTEXT;
                    sr.Kost_1 = row.KOST1;
                    sr.Kost_2 = row.KOST2;
                    sr.Kostmenge = row.KOSTMENGE;
                    ((DsJournalAdd)_Data).Split.AddSplitRow(sr);
                }
            }
            catch (Exception)
            {
                // On an error the document is left out of the counter, but true keeps the batch
                // running. Rows added before the error stay in the data set.
                return true;
            }
            nExportedDocCounter++;
            return true;
        }
        #endregion
    }

	public class CJournalAdataDS : CJournalAddDS
	{
		#region Methods
		/// <summary>
		/// Exportiert ein Dokument
		/// </summary>
		/// <param name="Heftung">Dokument</param>
		/// <returns>true wenn Export erfolgreich</returns>
		public override bool ExpDocument(CCapUDDocument Heftung)
		{
			Dralalio.Common.UDDocIndex idx = new Dralalio.Common.UDDocIndex(Heftung.SystemContext);
			idx.LoadFromDB(Heftung.SystemContext, Heftung.Guid);
			try
			{
				DsJournalAdd.MainAdataRow mr = ((DsJournalAdd)_Data).MainAdata.NewMainAdataRow();
				SetMainRow(Heftung, idx, ref mr);
				((DsJournalAdd)_Data).MainAdata.AddMainAdataRow(mr);
				DsJournalAdd.SplitAdataRow sr = ((DsJournalAdd)_Data).SplitAdata.NewSplitAdataRow();
				foreach (dSBewegungsDaten.SYS_BU_SPLITRow row in idx.Sys_bu_SplitDataTable.Rows)
				{
					sr = ((DsJournalAdd)_Data).SplitAdata.NewSplitAdataRow();
					SetSplitRow(Heftung.Guid, row, ref sr);
					((DsJournalAdd)_Data).SplitAdata.AddSplitAdataRow(sr);
				}
			}
			catch (Exception)
			{
				// As in the base class, an error here leaves the document uncounted without
				// stopping the batch.
				return true;
			}
			nExportedDocCounter++;
			return true;
		}
		#endregion
		#region Static Helpers
		/// <summary>
		/// Füllt einen datarow mit Splitdaten
		/// </summary>
		/// <param name="sGUID"></param>
		/// <param name="row"></param>
		/// <param name="sr"></param>
		public static void SetSplitRow(string sGUID, dSBewegungsDaten.SYS_BU_SPLITRow row, ref DsJournalAdd.SplitAdataRow sr)
		{
			sr.GKonto = row.GKONTO;
			sr.HEFT_ID = sGUID;
			sr.MWSt = row.MWST;
			sr.Netto = row.NETTO;
			sr.Buchungstext = row.BUTEXT;
			sr.KST = row.KST;
			sr.KTR = row.KTR;
		}

		/// <summary>
		/// Füllt einen Datarow mit Hauptdaten
		/// </summary>
		/// <param name="Heftung"></param>
		/// <param name="idx"></param>
		/// <param name="mr"></param>
		public static void SetMainRow(CCapUDDocument Heftung, Dralalio.Common.UDDocIndex idx, ref DsJournalAdd.MainAdataRow mr)
		{
			DateTime defaultdate = new DateTime(1900, 1, 1);
			mr.Archiviert = (int)Heftung.DocumentState.ArchivingState;
			mr.Exportiert = (int)Heftung.DocumentState.ExportingState;
			// A read-only document is always reported as READONLY, whatever its stored editing
			// state is.
			mr.Gesperrt = (int)(Heftung.ReadOnly ? EditingState.READONLY : Heftung.DocumentState.EditingState);

			mr.Status = (int)Heftung.DocumentState.SignalLightState;
			mr.Belegfeld_1 = idx.Sys_bu_MainRow.BELEGFELD1;
			// Unlike the base class, the gross amount keeps its sign here, and no debit/credit
			// flag is set.
			mr.Brutto = idx.Sys_bu_MainRow.BRUTTO;
			mr.Netto = idx.Sys_bu_MainRow.NETTO;
			if (idx.Sys_bu_MainRow.BELEGDATUM != defaultdate) mr.Belegdatum = idx.Sys_bu_MainRow.BELEGDATUM;
			if (idx.Sys_bu_MainRow.FAELLIGKEIT != defaultdate) mr.Fälligkeit = idx.Sys_bu_MainRow.FAELLIGKEIT;
			mr.HEFT_ID = Heftung.Guid;
			if (idx.Sys_bu_MainRow.KONTO != -1) mr.Konto = idx.Sys_bu_MainRow.KONTO;
			mr._Beleg_2 = idx.Sys_bu_MainRow.BELEGFELD2;
			if (idx.Sys_bu_MainRow.GKONTO != -1) mr.GKonto = idx.Sys_bu_MainRow.GKONTO;
			mr.SA = idx.Sys_bu_MainRow.SA;
			mr.KST = idx.Sys_bu_MainRow.KST;
			mr.KTR = idx.Sys_bu_MainRow.KTR;
			mr.BKZ = idx.Sys_bu_MainRow.BKZ;
			mr._Eing_Datum = idx.Sys_bu_MainRow.EING_DATUM;
			mr.Mw1 = idx.Sys_bu_MainRow.MW1;
			mr._MwSt_Betrag_1 = idx.Sys_bu_MainRow.MWST_BETRAG_1;
			mr.Mw2 = idx.Sys_bu_MainRow.MW2;
			mr._MwSt_Betrag_2 = idx.Sys_bu_MainRow.MWST_BETRAG_2;
			mr._N_T = idx.Sys_bu_MainRow.N_T;
			mr._SK__ = idx.Sys_bu_MainRow.SK_PERCENT;
			mr._SK_Abzug = idx.Sys_bu_MainRow.SK_SKONTOABZUG;
			mr._SK_T = idx.Sys_bu_MainRow.SK_T;
			mr.RA = idx.Sys_bu_MainRow.RA;
			mr.Bankkonto = idx.Sys_bu_MainRow.BANKKONTO;
			mr.Verwendungszweck = idx.Sys_bu_MainRow.VERWENDUNGSZWECK;
			mr._SK_Frist = idx.Sys_bu_MainRow.SK_FRIST;
			mr.Auftragsnummer = idx.Sys_bu_MainRow.AUFTR_NR_;
			mr.Buchungstext = idx.Sys_bu_MainRow.BUTEXT;
			mr.WKZ = idx.Sys_bu_MainRow.WKZ;
			mr.ZKZ = idx.Sys_bu_MainRow.ZKZ;
			mr.BLZ = idx.Sys_bu_MainRow.BLZ;
		}
		#endregion
	}

	public class CExportZip : CExportFile
	{
		#region Product Fields
		string _strExportdir = string.Empty;
		string _strTempDir = string.Empty;
		#endregion
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="sDir">ExportDir</param>
		/// <param name="strTempDir">Temp Dir</param>
		/// <param name="bWithDoc">Dokument mit exportieren</param>
		/// <param name="bWithTXT">Auftragsdatei mit exportieren</param>
		/// <param name="bWithThmb">Thumbnails mit exportieren</param>
		/// <param name="bWithAnno">Anmerkungen mit exportieren</param>
		/// <param name="type">wie exportieren</param>
		/// <param name="bHoldStruct">Struktur beibehalten</param>
		/// <param name="bAnnoBranding">Annotations mit Branding</param>
		/// <param name="userContext">Userspez. Einstellungen</param>
		public CExportZip(string sDir, string strTempDir, bool bWithDoc, bool bWithTXT, bool bWithThmb, bool bWithAnno, Dralalio.Common.EXPORT_TYPE type, bool bHoldStruct, bool bAnnoBranding, Dralalio.Context.CUserContext userContext)
			: base(strTempDir, bWithDoc, bWithTXT, bWithThmb, bWithAnno, type, bHoldStruct, bAnnoBranding, userContext)
		{
			// Both the temp and the export directory are created here if missing. Open and Close
			// can then assume they exist.
			_strExportdir = sDir;
			_strTempDir = strTempDir;

			if (!System.IO.Directory.Exists(_strTempDir))
				System.IO.Directory.CreateDirectory(_strTempDir);

			if (!System.IO.Directory.Exists(_strExportdir))
				System.IO.Directory.CreateDirectory(_strExportdir);
		}
		/// <summary>
		/// Öffnet einen Export
		/// </summary>
		/// <returns>true wenn Öffnen erfolgreich</returns>
		protected override bool Open()
		{
			return base.Open();
		}

		private string _ZipFile = string.Empty;
		public string ZipFile { get { return _ZipFile; } }
		/// <summary>
		/// Schliesst einen Export
		/// </summary>
		/// <returns>true wenn Schliessen erfolgreich</returns>
		protected override bool Close()
		{
			common_cs.Zipper zip = new common_cs.Zipper();
			// The whole temp directory goes into the zip.
			zip.AddDirectory(_strTempDir);
			// DateTime.Now.ToString() follows the current culture. Colons are not allowed in
			// Windows file names, so they become dots and spaces become underscores. For example,
			// a time part "13:45:10" ends up as "13.45.10" in the zip name.
			string newFilename = "Export_" + System.DateTime.Now.ToString() + ".zip";
			newFilename = newFilename.Replace(":", ".").Replace(" ", "_");
			string newPathAndFilename = $@"{_strExportdir}\{newFilename}";
			// ZipFile holds the full path of the last archive written, and stays empty until Close
			// has run.
			_ZipFile = newPathAndFilename;
			zip.SaveProgress += zip_SaveProgress;
			zip.Save(newPathAndFilename);

			// The temp directory is deleted only when bIsFolderEntry is not set. ExpFolder clears
			// the flag before its own Close, so the folder's files are removed as well.
			if (!bIsFolderEntry)
			{
				if (System.IO.Directory.Exists(_strTempDir)) 
					System.IO.Directory.Delete(_strTempDir, true);
			}
			return true;
		}

		void zip_SaveProgress(object sender, Ionic.Zip.SaveProgressEventArgs e)
		{
		}
		#region Methods
		#endregion
	}
#endregion
}
