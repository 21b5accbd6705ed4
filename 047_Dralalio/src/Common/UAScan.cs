using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using Dralalio.Context;

using GdPicture;
using System.Windows.Forms;
using UAManagement;
using System.ServiceProcess;
using Dralalio.UACommon;
using System.Threading;
using System.Xml;

namespace Dralalio.Common
{
	/// <summary>
	/// Methoden zum Scannen von Akten
	/// </summary>
	public static class UAScan
	{
		/// <summary>
		/// Running page number. ScanNormal starts from the number passed in and raises it before
		/// naming each file, so the first page gets that number plus one. The Kodak paths pass this
		/// field back in, so numbering carries on across scans until LastScanNr is reset.
		/// </summary>
		private static int ScanImageCount = 0;
		private static bool bAutoRemoveBlanks = false;
		/// <summary>
		/// Size threshold in bytes, compared with the length of the saved page file. It only
		/// applies while AutoRemoveBlanks is true and the value is above 0.
		/// </summary>
		private static int _LenBlankPages = 0;
		private static string _ScanPath = string.Empty; // added damit Property nicht mehrmals initialisiert wird.

		public static int ImageID;

		private static IntPtr _handle = new IntPtr(0);
		/// <summary>
		/// Every method here shares this one instance, so TWAIN source state left by one call is
		/// what the next call sees.
		/// </summary>
		public static GdPicture.GdPictureImaging _Imaging = new GdPicture.GdPictureImaging();

		private static List<FileInfo> _ScannedFiles = new List<FileInfo>();
		private static System.Collections.Generic.Dictionary<System.IO.FileInfo, UAManagement.AdjustColorType> _dicScannedFilesWithColorType =
			new System.Collections.Generic.Dictionary<System.IO.FileInfo, UAManagement.AdjustColorType>();

		private const string GdPictureLicenseKey = "YOUR-GDPICTURE-LICENSE-KEY";

		// herstellerspezifische TWAIN Capabilities
		private const TwainCapabilities CapCustomResolution = (TwainCapabilities)32815;
		private const TwainCapabilities CapCustomDoubleFeedSensitivity = (TwainCapabilities)32807;


		#region Properties
		/// <summary>
		/// Aktuell eingelesene Pages
		/// </summary>
		public static int LastScanNr
		{
			get { return ScanImageCount; }
			set { ScanImageCount = value; }
		}

		/// <summary>
		/// Needed for AUTO_REMOVE_BLACKS
		/// </summary>
		public static int LenBlankPages
		{
			get { return _LenBlankPages; }
			set { _LenBlankPages = value; }
		}

		/// <summary>
		/// auf true setzen um den Speicherplatzverbrauch möglichst gering zu halten,
		/// da die Bildinformation, die nicht in die Datei gespeichert wird nicht sofort freigeben werden können (Heap belegt ca. 500 MB im Scan Client)
		/// </summary>
		public static bool AutoRemoveBlanks
		{
			get { return bAutoRemoveBlanks; }
			set { bAutoRemoveBlanks = value; }
		}


		/// <summary>
		/// Verzeichnis für die gescannten Seiten, wird beim Setzen angelegt.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static string ScanPath
		{
			get
			{
				return _ScanPath;
			}
			set
			{
				// An empty value still reaches CreateScanPath, which throws. A directory that
				// cannot be created leaves ScanPath empty.
				_ScanPath = value;
				if (string.IsNullOrEmpty(_ScanPath))
					_ScanPath = string.Empty;

				if (!CreateScanPath())
					_ScanPath = string.Empty;
			}
		}

		/// <summary>
		/// WindowHandle uses the scanner
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static IntPtr Handle
		{
			set
			{
				_handle = value;
			}
			get
			{
				return _handle;
			}
		}
		#endregion

		/// <summary>
		/// Zeigt Scannertreiber an und setzt ausgewählten Scanner auf default Source Device
		/// </summary>
		/// <returns>True wenn Twaintreiber gefunden wurden sonst false</returns>
		public static bool SelectTwainSource()
		{
			bool bDataIsSource = false;

			try
			{
				bDataIsSource = _Imaging.TwainSelectSource(Handle);
			}
			catch (Exception )
			{
				return false;

			}

			return bDataIsSource;
		}

		/// <summary>
		/// Es wird ermittelt ob ein vorhand Scanner verfügbar ist.
		/// </summary>
		/// <returns>True if a Scanner is found.</returns>
		public static bool TwainAvailable()
		{
			if (Handle.ToInt32() == 0)
				throw new Exception("UAScan.Handle darf nicht null sein.");

			// Only probes for a source: it opens it and always closes it again. Error messages
			// stay off so a failed open only yields false.
			_Imaging.TwainSetHideUI(false);
			// Open the default data source
			bool bRes = false;
			// Wird dem Twain eine falsche Session für Handle übergeben , so wird dieser fehler nun abgefangen.
			_Imaging.TwainSetErrorMessage(false);
			// TWAIN states below 4 mean no source is open yet. If one is already open, bRes stays
			// false and the method reports false after closing it.
			if (Convert.ToDouble(_Imaging.TwainGetState()) < 4)
			{
				bRes = _Imaging.TwainOpenDefaultSource(Handle);
			}

			if (!bRes)
			{
				_Imaging.TwainCloseSource();
				return false;
			}
			else
			{
				_Imaging.TwainCloseSource();
				return true;
			}
		}

		/// <summary>
		/// Prüft ob das Scanverzeichnis vorhanden ist.
		/// </summary>
		/// <returns>False im Fehlerfall</returns>
		private static bool CreateScanPath()
		{
			if (string.IsNullOrEmpty(_ScanPath))
				throw new Exception("ScanPath ist nicht gesetzt.");

			DirectoryInfo obj = new DirectoryInfo(ScanPath);

			if (!obj.Exists)
			{
				try
				{
					obj.Create();
				}
				catch (Exception )
				{
					return false;
				}

			}
			return true;
		}

		/// <summary>
		/// Liste der zuletzt gescannten Dokument-Seiten.
		/// </summary>
		/// <value>List(Of FileInfo)</value>
		/// <returns>Liste der zuletzt gescannten Dokument-Seiten.</returns>
		public static List<FileInfo> FileList
		{
			get
			{
				return _ScannedFiles;
			}
			set
			{
				_ScannedFiles = value;
			}

		}

		/// <summary>
		/// Liste der zuletzt gescannten Dokument-Seiten, zu jedem File wird der ColorType mitgegeben
		/// </summary>
		/// <value>Ein Dictionary mit FileInfo als Key und UAManagement.AdjustColorType als Value</value>
		/// <returns>Liste der zuletzt gescannten Dokument-Seiten.</returns>
		public static System.Collections.Generic.Dictionary<System.IO.FileInfo, UAManagement.AdjustColorType> FileListWithColorType
		{
			get
			{
				return _dicScannedFilesWithColorType;
			}
			set
			{
				_dicScannedFilesWithColorType = value;
			}

		}

		/// <summary>
		/// Bereinigt den Speicher der aktuellen Scandateien.
		/// </summary>
		/// <returns>0</returns>
		public static int ReleaseFileList()
		{
			// Deletes the whole ScanPath directory recursively, including pages dropped as blank.
			// FileList and FileListWithColorType are not cleared. Always returns 0.
			int rv = 0;
			DirectoryInfo obj = new DirectoryInfo(ScanPath);
			if (obj.Exists)
			{
				obj.Delete(true);
			}
			return rv;
		}

		/// <summary>
		/// Startet den Scanvorgang des angeschlossenen Scanners wird nichht mehr verwendet
		/// </summary>
		/// <param name="strScanPath">pfad für die gescannten Aktenteile</param>
		/// <param name="sPraefix">Unterverzeichnis für gescannte Akte</param>
		/// <param name="nCurrentNr">Aktuelle Seitennummer für die Akte</param>
		/// <returns>ScanStatus</returns>
		public static ScanStatus Scan(string strScanPath, string sPraefix, int nCurrentNr)
		{
			// Assigning ScanPath creates the directory or leaves the path empty; the inner Scan
			// then returns SCANPATH.
			ScanPath = strScanPath;
			return Scan(sPraefix, nCurrentNr);
		}

		/// <summary>
		/// Startet den Scanvorgang des angeschlossenen Scanners wird nichht mehr verwendet
		/// </summary>
		/// <param name="strScanPath">pfad für die gescannten Aktenteile</param>
		/// <param name="usrContext">UserContext</param>
		/// <returns>ScanStatus</returns>
		public static ScanStatus Scan(string strScanPath, CUserContext usrContext)
		{
			ScanPath = strScanPath;
			return Scan(usrContext.Data.StrKuerzel, usrContext.Data.SCAN_CURRENTNR);
		}

		private static ScanStatus Scan(string sPraefix, int nCurrentNr)
		{
			// The licence is set before any TWAIN call in this path.
			_Imaging.SetLicenseNumber(GdPictureLicenseKey);

			_Imaging.TwainSetAutoSourceClose(true);

			// Both lists are cleared before the checks, so even an early return leaves them empty.
			_ScannedFiles.Clear();
			_dicScannedFilesWithColorType.Clear();
			if (Handle.ToInt32() == 0)
			{
				return ScanStatus.HANDLE_NOT_SET;
			}

			if (string.IsNullOrEmpty(ScanPath))
			{
				return ScanStatus.SCANPATH;
			}


			Application.DoEvents();

			if (!string.IsNullOrEmpty(ScanPath))
			{
				// TwainAvailable closes the source it opened, so the state is back below 4 and the
				// default source is opened again further down.
				if (!TwainAvailable())
				{
					string strScannerName = _Imaging.TwainGetDefaultSourceName(Handle);
					if (string.IsNullOrEmpty(strScannerName))
						return ScanStatus.SCANNER_NOT_FOUND;
					_Imaging.TwainOpenSource(Handle, strScannerName);
				}
				_Imaging.TwainSetAutoFeed(true);
				_Imaging.TwainSetAutoScan(true);
				bool bRes = false;

				// Wird dem Twain eine falsche Session für Handle übergeben , so wird dieser fehler nun abgefangen.
				_Imaging.TwainSetErrorMessage(true);
				if (Convert.ToDouble(_Imaging.TwainGetState()) < 4)
				{
					bRes = _Imaging.TwainOpenDefaultSource(Handle);
				}

				if (!bRes)
				{
					_Imaging.TwainCloseSource();
					return ScanStatus.SCANNER_NOT_FOUND;
				}

				// Only CANCELD is passed on; every other ScanNormal result is reported as OK.
				if (ScanNormal(sPraefix, nCurrentNr).ScanStatus == ScanStatus.CANCELD)
				{
					_Imaging.TwainSetAutoSourceClose(true);

					_Imaging.TwainCloseSource();
					return ScanStatus.CANCELD;
				}
				_Imaging.TwainSetAutoSourceClose(true);

				_Imaging.TwainCloseSource();
			}

			return ScanStatus.OK;
		}

		#region KodakScanStation500 Sonderbehandlungen
		/// <summary>
		/// Liesst aus der KodakScanStation500.xml eine Konfigurationsvariablen aus, denn diese Funktion liefert einen default Wert zurück
		/// </summary>
		/// <param name="strKey"></param>
		/// <returns></returns>
		public static string GetDefaultKodakScanStation500(string strKey)
		{
			try
			{
				// The file is read again on every call. A missing key and a read failure both give
				// an empty string.
				Dralalio.UACommon.CScanConfig config = new Dralalio.UACommon.CScanConfig("KodakScanStation500.xml");
				Dralalio.DB.ScannerConfig.DsScanConfig.SYS_ScanConfigRow row = config.DsScanConfig.SYS_ScanConfig.FindBySCHLUESSEL(strKey);
				if (row != null)
				{
					return row.WERT;
				}
				else
				{
					return string.Empty;
				}
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Setzt eine Konfigurationsvariablen in die XML
		/// </summary>
		/// <param name="strKey"></param>
		/// <param name="strValue"></param>
		/// <returns></returns>
		public static bool SetDefaultKodakScanStation500(string strKey, string strValue)
		{
			// An existing key is overwritten and a new key is appended. The whole config is then
			// written back. Any exception gives false.
			bool bRetVal = false;
			try
			{
				Dralalio.UACommon.CScanConfig config = new Dralalio.UACommon.CScanConfig("KodakScanStation500.xml");
				Dralalio.DB.ScannerConfig.DsScanConfig.SYS_ScanConfigRow row = config.DsScanConfig.SYS_ScanConfig.FindBySCHLUESSEL(strKey);
				if (row != null)
				{
					row.WERT = strValue;
				}
				else
				{
					row = config.DsScanConfig.SYS_ScanConfig.NewSYS_ScanConfigRow();
					row.SCHLUESSEL = strKey;
					row.WERT = strValue;
					config.DsScanConfig.SYS_ScanConfig.AddSYS_ScanConfigRow(row);
				}

				config.WriteConfig();
				bRetVal = true;
			}
			catch
			{
				bRetVal = false;
			}
			return bRetVal;
		}


		/// <summary>
		/// Für den KodkScanStation On the Box must first restart the Wsserver before a scanner can be opened normaly
		/// </summary>
		private static void RestartWiaServiceOnKodakScanStation()
		{
			// Stops and restarts the Windows Image Acquisition service. Each wait is bounded by 30
			// s. Any failure, including missing rights to control services, returns silently; the
			// caller just tries to open the source again.
			ServiceController objServiceCtrl = new ServiceController("stisvc");
			TimeSpan timeout = TimeSpan.FromMilliseconds(30000);

			// Stop is only sent to a service that is not already stopped or stopping, because Stop
			// on a stopped service throws.
			if (!objServiceCtrl.Status.Equals(ServiceControllerStatus.Stopped) &&
				 !objServiceCtrl.Status.Equals(ServiceControllerStatus.StopPending))
			{
				try
				{
					objServiceCtrl.Stop();
				}
				catch
				{
					return;
				}
			}
			try
			{
				objServiceCtrl.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
			}
			catch (System.ServiceProcess.TimeoutException)
			{
				//Service can't terminate until 30 seconds
				return;
			}
			Thread.Sleep(1000);
			if (objServiceCtrl.Status.Equals(ServiceControllerStatus.Stopped))
			{
				try
				{
					objServiceCtrl.Start();
				}
				catch
				{
					return;
				}
			}

			try
			{
				objServiceCtrl.WaitForStatus(ServiceControllerStatus.Running, timeout);
			}
			catch (System.ServiceProcess.TimeoutException)
			{
				//Service can't start until 30 seconds
				return;
			}
			Thread.Sleep(2000);
		}


		/// <summary>
		/// Startet den Scanvorgang des KodakScanStation500 streamt die Bilder zunächst auf die Festplatte dann holt das System die Seiten ab wird nurmehr im ScanClient verwendet
		/// </summary>
		/// <param name="strScanPath"></param>
		/// <param name="bEnableDuplex"></param>
		/// <param name="doubleFeedSensitivity"></param>
		/// <param name="colorFormat"></param>
		/// <param name="bSaveAsJpeg"></param>
		/// <returns></returns>
		public static ScanResult InitAndScanKodakScanStation500(string strScanPath, bool bEnableDuplex, int doubleFeedSensitivity, ScanColorFormat colorFormat, bool bSaveAsJpeg)
		{
			// Leaves the halftone setting untouched and skips the Citrix availability probe.
			return InitAndScanKodakScanStation500(strScanPath, bEnableDuplex, doubleFeedSensitivity, colorFormat, bSaveAsJpeg, false, false);
		}
		/// <summary>
		/// Startet den Scanvorgang des KodakScanStation500 streamt die Bilder zunächst auf die Festplatte dann holt das System die Seiten ab
		/// </summary>
		/// <param name="strScanPath"></param>
		/// <param name="bEnableDuplex"></param>
		/// <param name="doubleFeedSensitivity"></param>
		/// <param name="colorFormat"></param>
		/// <param name="bSaveAsJpeg"></param>
		/// <returns></returns>
		public static ScanResult InitAndScanKodakScanStation500(string strScanPath, bool bEnableDuplex, int doubleFeedSensitivity, ScanColorFormat colorFormat, bool bSaveAsJpeg, bool bICAP_HALFTONES_Auto_ATP, bool bIsScanClientUD = false)
		{
			// Set default return val
			ScanResult bRetVal;
			bRetVal = new ScanResult();

			// --> 2021-11-26 - Catch Errors that prozuced problems connection to the ScannerDriver on Citrix Sessions. 
			if (bIsScanClientUD)
			{
				// TwainAvailable throws when Handle is not set, so Handle must be assigned before
				// this is called with bIsScanClientUD.
				if (!TwainAvailable())
				{
					bRetVal.ScanStatus = ScanStatus.SCANNER_NOT_FOUND;
					bRetVal.TwainCondition = null;
					bRetVal.TwainResult = null;
					bRetVal.TwainStatus = null;
					return bRetVal;
				}

			}
			// <-- 2021-11-26

			TwainPixelType pixelType = TwainPixelType.TWPT_BW;
			bool bRes = false;
			if (string.IsNullOrEmpty(strScanPath))
			{
				bRetVal.ScanStatus = ScanStatus.SCANPATH;
				bRetVal.TwainCondition = null;
				bRetVal.TwainResult = null;
				bRetVal.TwainStatus = null;
				return bRetVal;
			}

			ScanPath = strScanPath;
			if (string.IsNullOrEmpty(ScanPath))
			{
				bRetVal.ScanStatus = ScanStatus.SCANPATH;
				bRetVal.TwainCondition = null;
				bRetVal.TwainResult = null;
				bRetVal.TwainStatus = null;
				return bRetVal;
			}


			// The driver dialog stays hidden, so only the capabilities set below and by the config
			// take effect.
			_Imaging.TwainSetHideUI(true);
			string strScannerName = _Imaging.TwainGetDefaultSourceName(Handle);
			if (string.IsNullOrEmpty(strScannerName))
			{
				bRetVal.ScanStatus = ScanStatus.SCANNER_NOT_FOUND;
				bRetVal.TwainCondition = null;
				bRetVal.TwainResult = null;
				bRetVal.TwainStatus = null;
				return bRetVal;
			}


			// 2015-08-07: wegen (warum auch immer) Fehlermeldung beim ersten Scan nach jedem Start
			if (System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor == 2) // if Windows 8
			{
				// Up to 5 open attempts. The service is restarted only between failed attempts, at
				// most 4 times, each bounded by 30 s + 1 s + 30 s + 2 s, so up to 252 s in total.
				// Without an application manifest, later Windows versions also report 6.2 and take
				// this branch.
				for (int i = 1; i <= 5; i++)
				{
					bRes = _Imaging.TwainOpenSource(Handle, strScannerName);
					if (bRes)
						break;
					if (i < 5) // Im letzten Durchlauf nicht
						RestartWiaServiceOnKodakScanStation();
				}

			}
			else
			{
				bRes = _Imaging.TwainOpenSource(Handle, strScannerName);
			}

			// A source that will not open is reported as CANCELD with the last TWAIN codes, not as
			// SCANNER_NOT_FOUND.
			if (!bRes)
			{
				bRetVal.ScanStatus = ScanStatus.CANCELD;
				bRetVal.TwainCondition = _Imaging.TwainGetLastConditionCode();
				bRetVal.TwainResult = _Imaging.TwainGetLastResultCode();
				bRetVal.TwainStatus = _Imaging.TwainGetState();
				return bRetVal;
			}

			// Auflösung setzen: zunächst auf 120, wird weiter unten noch variiert
			_Imaging.TwainSetCapCurrentNumeric(CapCustomResolution, TwainItemTypes.TWTY_INT32, 120d);

			var scc = new CScanConfig("KodakScanStation500.xml");
			scc.SetPropertys(_Imaging);

			_Imaging.TwainEnableDuplex(bEnableDuplex);
			// Sent as UINT16, so doubleFeedSensitivity must lie within 0..65535.
			_Imaging.TwainSetCapCurrentNumeric(CapCustomDoubleFeedSensitivity, TwainItemTypes.TWTY_UINT16, Convert.ToDouble(doubleFeedSensitivity));
			// The item type is read from the driver, so the string is set with the type the source
			// itself reports.
			if (bICAP_HALFTONES_Auto_ATP)
				_Imaging.TwainSetCapCurrentString(TwainCapabilities.ICAP_HALFTONES, _Imaging.TwainGetCapItemType(TwainCapabilities.ICAP_HALFTONES), "Auto ATP");
			// Any format not listed falls back to black and white.
			switch (colorFormat)
			{
				case ScanColorFormat.MONOCHROME:
					pixelType = TwainPixelType.TWPT_BW;
					break;

				case ScanColorFormat.GRAYSCALE:
					pixelType = TwainPixelType.TWPT_GRAY;
					break;

				case ScanColorFormat.COLOR:
					pixelType = TwainPixelType.TWPT_RGB;
					break;

				default:
					pixelType = TwainPixelType.TWPT_BW;
					break;
			}
			_Imaging.TwainSetPixelType(pixelType);
			// Wird dem Twain eine falsche Session für Handle übergeben , so wird dieser fehler nun abgefangen.
			_Imaging.TwainSetErrorMessage(true);
			// No prefix, so files are named ScansNNNNN, continuing from ScanImageCount.
			bRetVal = ScanNormal(null, ScanImageCount, bSaveAsJpeg);
			_Imaging.TwainSetAutoSourceClose(true);
			return bRetVal;


		}



		/// <summary>
		/// Startet den Scanvorgang des KodakScanStation700UDSC streamt die Bilder zunächst auf die Festplatte dann holt das System die Seiten ab
		/// </summary>
		/// <param name="strScanPath"></param>
		/// <param name="bEnableDuplex"></param>
		/// <param name="doubleFeedSensitivity"></param>
		/// <param name="colorFormat"></param>
		/// <param name="bSaveAsJpeg"></param>
		/// <returns></returns>
		public static ScanResult InitAndScanKodakScanStationUDSC(string strScanPath, bool bEnableDuplex, int doubleFeedSensitivity, ScanColorFormat colorFormat, bool bSaveAsJpeg, bool bICAP_HALFTONES_Auto_ATP, bool bDeleteBlanckPages)
		{
			// Set default return val
			ScanResult bRetVal;
			bRetVal = new ScanResult();
			// --> 2021-11-26 - Catch Errors that prozuced problems connection to the ScannerDriver on Citrix Sessions. 
			if (!TwainAvailable())
			{
				bRetVal.ScanStatus = ScanStatus.SCANNER_NOT_FOUND;
				bRetVal.TwainCondition = null;
				bRetVal.TwainResult = null;
				bRetVal.TwainStatus = null;
				return bRetVal;
			}
			// <-- 2021-11-26

			TwainPixelType pixelType = TwainPixelType.TWPT_BW;
			bool bRes = false;
			if (string.IsNullOrEmpty(strScanPath))
			{
				bRetVal.ScanStatus = ScanStatus.SCANPATH;
				bRetVal.TwainCondition = null;
				bRetVal.TwainResult = null;
				bRetVal.TwainStatus = null;
				return bRetVal;
			}

			ScanPath = strScanPath;
			if (string.IsNullOrEmpty(ScanPath))
			{
				bRetVal.ScanStatus = ScanStatus.SCANPATH;
				bRetVal.TwainCondition = null;
				bRetVal.TwainResult = null;
				bRetVal.TwainStatus = null;
				return bRetVal;
			}


			_Imaging.TwainSetHideUI(true);
			string strScannerName = _Imaging.TwainGetDefaultSourceName(Handle);
			if (string.IsNullOrEmpty(strScannerName))
			{
				bRetVal.ScanStatus = ScanStatus.SCANNER_NOT_FOUND;
				bRetVal.TwainCondition = null;
				bRetVal.TwainResult = null;
				bRetVal.TwainStatus = null;
				return bRetVal;
			}


			// 2015-08-07: wegen (warum auch immer) Fehlermeldung beim ersten Scan nach jedem Start
			if (System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor == 2) // if Windows 8
			{
				for (int i = 1; i <= 5; i++)
				{
					bRes = _Imaging.TwainOpenSource(Handle, strScannerName);
					if (bRes)
						break;
					if (i < 5) // Im letzten Durchlauf nicht
						RestartWiaServiceOnKodakScanStation();
				}

			}
			else
			{
				bRes = _Imaging.TwainOpenSource(Handle, strScannerName);
			}

			if (!bRes)
			{
				bRetVal.ScanStatus = ScanStatus.CANCELD;
				bRetVal.TwainCondition = _Imaging.TwainGetLastConditionCode();
				bRetVal.TwainResult = _Imaging.TwainGetLastResultCode();
				bRetVal.TwainStatus = _Imaging.TwainGetState();
				return bRetVal;
			}

			_Imaging.TwainSetResolution(300);// --> Only for KodakStation700TWAIN.xml, for KodakStation500TWAIN.xml you must comment this out
			_Imaging.TwainSetBitDepth(1);   // --> Only for KodakStation700TWAIN.xml, for KodakStation500TWAIN.xml you must comment this out
			_Imaging.TwainSetCapCurrentNumeric(CapCustomDoubleFeedSensitivity, TwainItemTypes.TWTY_UINT16, Convert.ToDouble(doubleFeedSensitivity));
			if (bICAP_HALFTONES_Auto_ATP)
				_Imaging.TwainSetCapCurrentString(TwainCapabilities.ICAP_HALFTONES, _Imaging.TwainGetCapItemType(TwainCapabilities.ICAP_HALFTONES), "Auto ATP");
			// => another Attribute for ICAP_DOUBLEFEEDDETECTIONRESPONSE, but not supported on KodakStation700
			_Imaging.TwainEnableDuplex(bEnableDuplex);
			// Discarding is only switched off explicitly. When bDeleteBlanckPages is true, the
			// driver's current setting is left as it is.
			if (!bDeleteBlanckPages)
				_Imaging.TwainSetAutomaticDiscardBlankPages(false);
			switch (colorFormat)
			{
				case ScanColorFormat.MONOCHROME:
					pixelType = TwainPixelType.TWPT_BW;
					break;

				case ScanColorFormat.GRAYSCALE:
					pixelType = TwainPixelType.TWPT_GRAY;
					break;

				case ScanColorFormat.COLOR:
					pixelType = TwainPixelType.TWPT_RGB;
					break;

				default:
					pixelType = TwainPixelType.TWPT_BW;
					break;
			}
			_Imaging.TwainSetPixelType(pixelType);
			// Wird dem Twain eine falsche Session für Handle übergeben , so wird dieser fehler nun abgefangen.
			_Imaging.TwainSetErrorMessage(true);
			bRetVal = ScanNormal(null, ScanImageCount, bSaveAsJpeg);
			_Imaging.TwainSetAutoSourceClose(true);
			return bRetVal;


		}

		/// <summary>
		/// Derzeit noch nicht unterstüzt wurde auch im ScanClient noch nicht zum produktiven Einsatz eingebaut, dient nur als Notlösung
		/// </summary>
		/// <returns></returns>
		private static List<string> ReadTempFiles()
		{
			// Returns null if the temp folder cannot be listed; DeleteWastedTempFiles then deletes
			// nothing.
			List<string> firstTempFiles = null;
			try
			{
				firstTempFiles = new List<string>(Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp", SearchOption.TopDirectoryOnly));
			}
			catch
			{
			}
			return firstTempFiles;
		}

		/// <summary>
		/// Deletes only zero-length tmp*.tmp files in the user temp folder that were not there
		/// before the scan. Errors on single files are ignored.
		/// </summary>
		private static void DeleteWastedTempFiles(List<string> initialTempFiles)
		{
			try
			{
				//delete temp files from GdWinTwain which are in 0Kb
				DirectoryInfo fileSearcher = new DirectoryInfo(Path.GetTempPath());				
				FileInfo[] Files = fileSearcher.GetFiles("tmp*.tmp", SearchOption.TopDirectoryOnly);
				foreach (FileInfo tempFile in Files)
				{
					try
					{
						if (tempFile.Length == 0)
							if (initialTempFiles != null)
								if (!initialTempFiles.Contains(tempFile.FullName))
									tempFile.Delete();
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Raised once for each kept page, with a null sender and the full file path. Handlers run
		/// inside the acquire loop, before the next page is fetched.
		/// </summary>
		public static event ScanPageEventHandler PageScanned;

		/// <summary>
		/// Scannt die Seiten und speichert sie als TIFF
		/// </summary>
		/// <param name="sPraefix"></param>
		/// <param name="nCurrentNr"></param>
		/// <returns></returns>

		private static ScanResult ScanNormal(string sPraefix, int nCurrentNr)
		{
			return ScanNormal(sPraefix, nCurrentNr, false);
		}

		private static ScanResult ScanNormal(string sPraefix, int nCurrentNr, bool bSaveAsJpeg)
		{
			string strFileName = "";
			ScanResult bRetVal;

			// The snapshot is taken before acquisition, so temp files that already existed are
			// never deleted afterwards.
			List<string> initialTempFiles = ReadTempFiles();

			ScanImageCount = nCurrentNr;

			// Loops until the TWAIN state drops to source-enabled or below, which means no further
			// transfer is pending.
			do
			{
				ImageID = _Imaging.TwainAcquireToGdPictureImage(Handle);

				// 0 means no image came back. With the source still open this counts as a cancel
				// and the source is closed. In any other state it returns without closing.
				if (ImageID == 0)
				{
					TwainStatus curTwainStatus = _Imaging.TwainGetState();
					if (curTwainStatus == TwainStatus.TWAIN_SOURCE_OPEN)
					{
						TwainResultCode returnCode;
						TwainConditionCode condCode;
						returnCode = _Imaging.TwainGetLastResultCode();
						condCode = _Imaging.TwainGetLastConditionCode();

						// 2017-06-06: destroyTWAINClassInstance(); missing, stellt sich jetzt ein fehlschlag eines Scanvorganges beim Citrix Server ein? -> kommt einem scan canceld gleich.
						bRetVal = new ScanResult();
						bRetVal.ScanStatus = ScanStatus.CANCELD;
						bRetVal.TwainCondition = condCode;
						bRetVal.TwainResult = returnCode;
						bRetVal.TwainStatus = curTwainStatus;
						_Imaging.TwainCloseSource();
						return bRetVal;

					}
					else
					{
						bRetVal = new ScanResult();
						bRetVal.ScanStatus = ScanStatus.CANCELD;
						bRetVal.TwainCondition = null;
						bRetVal.TwainResult = null;
						bRetVal.TwainStatus = curTwainStatus;
						return bRetVal;
					}

				}

				if (ImageID != 0)
				{
					UAManagement.AdjustColorType actType = UAManagement.AdjustColorType.None;
					if (_Imaging.IsBitonal(ImageID))
					{
						actType = UAManagement.AdjustColorType.Monochrome;
					}
					else if (_Imaging.IsGrayscale(ImageID))
					{
						actType = UAManagement.AdjustColorType.Grayscale;
					}
					// Example: with ScanPath C:\Scan and a counter of 6, the next page becomes
					// C:\Scan\Scans00007.tif, or C:\Scan\SAB00007.tif with prefix "AB". Past 99999
					// the number simply gets a sixth digit.
					ScanImageCount += 1;
					if ((sPraefix == null))
					{
						strFileName = string.Format("{0}\\Scans{1}", ScanPath, ScanImageCount.ToString("00000"));
					}
					else
					{
						strFileName = string.Format("{0}\\S{1}{2}", ScanPath, sPraefix, ScanImageCount.ToString("00000"));
					}

					if (bSaveAsJpeg)
					{
						strFileName += ".jpg";
						_Imaging.SaveAsJPEG(ImageID, strFileName, 80);
					}
					else
					{
						strFileName += ".tif";
						_Imaging.SaveAsTIFF(ImageID, strFileName, TiffCompression.TiffCompressionCCITT4);
					}

					// The image is freed right after saving so memory does not grow with each
					// page. FileInfo reads its length from the saved file.
					_Imaging.ReleaseGdPictureImage(ImageID);
					FileInfo fiPage = new FileInfo(strFileName);

					//For Autoremove BLankspage
					if (AutoRemoveBlanks && LenBlankPages > 0)
					{
						// A page dropped here keeps its number, so the numbering has a gap, and
						// its file stays in ScanPath.
						if ((AutoRemoveBlanks && fiPage.Length < LenBlankPages))
						{
							continue;
						}
					}

					_ScannedFiles.Add(fiPage);
					// FileInfo does not override Equals, so lookups in this dictionary need the
					// same instances that are held in FileList.
					_dicScannedFilesWithColorType.Add(fiPage, actType);
					if (PageScanned != null)
					{
						PageScanned(null, fiPage.FullName);
					}

					Console.WriteLine("Speichern von " + ImageID.ToString());
				}
			}
			while (!(_Imaging.TwainGetState() <= TwainStatus.TWAIN_SOURCE_ENABLED));

			// Only reached at the normal end; the cancel paths return before the temp cleanup.
			DeleteWastedTempFiles(initialTempFiles);

			bRetVal = new ScanResult();
			bRetVal.ScanStatus = ScanStatus.OK;
			bRetVal.TwainCondition = null;
			bRetVal.TwainResult = null;
			bRetVal.TwainStatus = null;
			return bRetVal;
		}


		private static void GetScannerValues()
		{
			double dblValue = 0;
			string strDataSourceName = _Imaging.TwainGetDefaultSourceName(Handle);
			if (string.IsNullOrEmpty(strDataSourceName)) return;
			_Imaging.TwainOpenSource(Handle, strDataSourceName);
			GdPictureImaging gd = new GdPictureImaging();

			gd.TwainGetCapCurrentNumeric(TwainCapabilities.CAP_XFERCOUNT, ref dblValue);

			_Imaging.TwainSetAutoSourceClose(true);

			MessageBox.Show("(CAP_XFERCOUNT) Value : " + dblValue.ToString());
		}

		/// <summary>
		/// Liest die Serial Nr eines verstecken Attributs aus dem TWAIN Driver aus. Die Folgenden Imgaging Scanner unterstützen dieses Feature: Kodak ScanStation 700, Kodak ScanStation 700 UDSC, Kodak ScanStation 1000
		/// </summary>
		/// <returns></returns>
		public static string GetScannerSerialNr()
		{
			// Every failure yields an empty string. The source is closed again only after it was
			// opened successfully.
			try
			{
				_Imaging.SetLicenseNumber(GdPictureLicenseKey);

				string strDataSourceName = _Imaging.TwainGetDefaultSourceName(Handle);
				string strValue = string.Empty;
				if (string.IsNullOrEmpty(strDataSourceName)) return string.Empty;

				if (!_Imaging.TwainOpenSource(Handle, strDataSourceName)) return string.Empty;
				if (!_Imaging.TwainGetCapCurrentString(TwainCapabilities.CAP_SERIALNUMBER, ref strValue))
					strValue = string.Empty;

				_Imaging.TwainCloseSource();
				return strValue.Trim();
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Liest Anzahl gescannter Seiten (Meterpagecount) von einer Kodak ScanStation aus, die nicht mitTwain Api angesprochen werden kann.
		/// (funktioniert für Kodak ScanStation 700, Kodak ScanStation 700 UDSC, Kodak ScanStation 1000)
		/// </summary>
		/// <param name="serialNr">Serial Nummer des Scanners</param>
		/// <returns></returns>
		public static long GetKodakScanStation700ScannedPages(string serialNr = "")
		{
			try
			{
				if (String.IsNullOrEmpty(serialNr))
					serialNr = GetScannerSerialNr();

				// CommonApplicationData is usually C:\ProgramData, giving
				// C:\ProgramData\kds_kodak\kds_i2000\data\<serial>\device.xml. With no serial
				// readable, the path ends in data\device.xml.
				string deviceXMLPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
												"kds_kodak", "kds_i2000", "data", serialNr, "device.xml");
				if (!File.Exists(deviceXMLPath))
				{
					return -1;
				}
				XmlDocument xDoc = new XmlDocument();
				xDoc.Load(deviceXMLPath);
				// The root element must be "device". A missing node throws on InnerText, which is
				// caught and returns -1, the same as a missing file or a non-numeric value.
				XmlNode xNode = xDoc.SelectSingleNode("device/meterpagecount");
				string strValue = xNode.InnerText;
				if (String.IsNullOrEmpty(strValue))
					return -1;
				long lngValue;
				if (long.TryParse(strValue.Trim(), out lngValue))
					return lngValue;
				return -1;
			}
			catch
			{
				return -1;
			}
		}


		private static void ScanMultiTif()
		{
			int iPageCounter = 0;
			int iIDMultiTiff = 0;
			// All pages go into one file named from ScanImageCount, which this method does not
			// advance.
			string strFileName = string.Format("{0}\\Scans{1}", ScanPath, ScanImageCount.ToString("00000") + ".tif");
			do
			{
				ImageID = _Imaging.TwainAcquireToGdPictureImage(Handle);

				if (ImageID != 0)
				{
					iPageCounter += 1;
					if (iPageCounter == 1)
					{
						iIDMultiTiff = ImageID;
						_Imaging.TiffSaveAsMultiPageFile(iIDMultiTiff, strFileName, TiffCompression.TiffCompressionCCITT4);
					}
					else
					{
						_Imaging.TiffAddToMultiPageFile(iIDMultiTiff, ImageID);
						_Imaging.ReleaseGdPictureImage(ImageID);
					}

				}
			}
			while (!(Convert.ToInt64(_Imaging.TwainGetState()) <= Convert.ToInt64(TwainStatus.TWAIN_SOURCE_ENABLED)));
		}
		#endregion




	}

}
