/*
 * Shared client and server types: enumerations for addressees, storage kinds, actions, job and
 * session states, licensing, page formats and touch input, serializable file and page records, a
 * WCF contract for queuing print jobs, and interfaces for annotation views, export progress
 * dialogs, job pools and key-file pools. Several enums leave gaps or start above zero, so a stored
 * number may match no name. In the Flags enums values combine by bitwise OR, and a zero member,
 * where present, is the empty combination.
 */
using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;

namespace common_cs
{
	/// <summary>
	/// No member has the value 3, so a stored 3 converts to no name.
	/// </summary>
	public enum ADRESSAT_ART
	{
		Person = 0,
		Gruppe = 1,
		Workflow = 2,
		// Added for callers (role): own value, not an alias of Gruppe.
		ROLLE = 4
	}

	public struct AKT_DOK_INFO
	{
		public string strHeftUId;

		public int iPageNumber;
	}

	/// <summary>
	/// Unides is 0, so it is the empty combination and HasFlag(Unides) is true for every value; for
	/// example Unicapture | Ablage is 9.
	/// </summary>
	[Flags]
	public enum AblageTyp
	{
		Unides = 0,
		Unicapture = 1,
		Rechnungseingangsbuch = 2,
		Rechnungseingangsbuch_Only = 4,
		// Added for callers (WorkflowManager's inbox/outbox filters): own bits, not aliases.
		Ablage = 8,
		AblageMitherledigung = 0x10,
		ExternInWF = 0x20,
		ExternOutWF = 0x40
	}

	public enum Action
	{
		NONE = 0,
		HIDE_DOC = 1,
		DISABLE_FIELD = 2,
		DISABLE_FIELD_TYPE = 3,
		CLOSE = 4
	}

	public enum DOCUMENT_TYPE
	{
		UA_DOC = 0,
		CAP_DOC = 1
	}

	/// <summary>
	/// Values are distinct bits though the enum is not marked Flags, so GF_BEGIN | GF_END gives 5,
	/// which has no name.
	/// </summary>
	public enum GESTURE_FLAG
	{
		NONE = 0,
		GF_BEGIN = 1,
		GF_INERTIA = 2,
		GF_END = 4
	}

	/// <summary>
	/// Each method is a WCF operation; ConnectTest lets a client check reachability before
	/// enqueueing jobs.
	/// </summary>
	[ServiceContract]
	public interface IPrnServer
	{
		[OperationContract]
		int EnqueuePrintJob(string sPrintJobUID);

		[OperationContract]
		int StartEnqueueIncomingJobs();

		[OperationContract]
		int StartEnqueueFailedJobs();

		[OperationContract]
		bool ConnectTest();
	}

	/// <summary>
	/// Every member is a single bit and none is zero, so default(JobStatus) has no name; for
	/// example InProgess | Persisted is 0x101.
	/// </summary>
	[Flags]
	public enum JobStatus
	{
		InProgess = 1,
		Completed = 4,
		ReInitialize = 8,
		Idle = 0x10,
		Interupted = 0x20,
		Error = 0x40,
		Finished = 0x80,
		Persisted = 0x100,
		Fetched = 0x200,
		Deleted = 0x400,
		Restarted = 0x800,
		Sended = 0x1000,
		WaitingForAction = 0x2000,
		WaitingForPickUp = 0x4000,
		// Added for callers: own bits, not aliases (Enum.ToString under Mono picks either name of
		// a shared value).
		Invalid = 0x8000,
		STELLVERTRETER = 0x20000
	}

	public enum KeepOrigin
	{
		NONE = 0,
		ALL = 1,
		CONVERTED = 2
	}

	/// <summary>
	/// Numbering starts at 1, so the default value 0 is not a member.
	/// </summary>
	public enum LO_ART_TYP
	{
		WCF = 1,
		LOCAL = 2,
		GLOBAL = 3,
		NONE = 4
	}

	public enum LOCK_TYPE
	{
		NONE = 0,
		MULTIPLE = 1,
		EXCLUSIVE = 2
	}

	/// <summary>
	/// Values 0 to 8 are the core models and 100 upward the further names; STANDARD (138) and
	/// Standard (139) differ only by case and are separate members, which a case-sensitive
	/// Enum.Parse keeps apart.
	/// </summary>
	public enum LicenseModel
	{
		NOT_SET = 0,
		LIC_FREE = 1,
		VIEWER = 2,
		CAP = 3,
		UNIDES = 4,
		DMS = 5,
		WF_SERVER = 6,
		SYSTEM = 7,
		JOB_SERVER = 8,
		// further names the programs use, each with its own number
		BM = 100,
		Business = 101,
		Client = 102,
		COMBINED = 103,
		Concurrent = 104,
		Core = 105,
		DATEV = 106,
		Demo = 107,
		DMC_SERVER_WIN = 108,
		EncryptedArchive = 109,
		Enterprise = 110,
		Erfassung = 111,
		eServices = 112,
		LM_DocsOfWork = 113,
		LM_None = 114,
		LM_NURVIEW = 115,
		MAN_FIBU_TROUBLE = 116,
		ManagementRulesAndBooking = 117,
		MembershipOptionBeratungEnabled = 118,
		Model1 = 119,
		MODTYP_UNICAP = 120,
		MODTYP_UNIDES = 121,
		Modul_Finanzbuchhaltung = 122,
		MODUL_UD = 123,
		ModulWebClient = 124,
		Olymp = 125,
		Premium = 126,
		Professional = 127,
		QS = 128,
		Rechnungspruefung = 129,
		REMOTE = 130,
		RightAOcrTransmitter = 131,
		RULE = 132,
		SAP_MM = 133,
		Search = 134,
		SearchAdress = 135,
		SearchAro = 136,
		Single = 137,
		STANDARD = 138,
		Standard = 139,
		SuchControlUltra = 140,
		TormelinPortal = 141,
		TormelinPortal_UDSearch = 142,
		UA_MASTER = 143,
		UA_MASTER_WaWi = 144,
		UACLOUD = 145,
		UARCCapturing = 146,
		UBOSY = 147,
		UD = 148,
		UD_BASE = 149,
		UniDMS = 150,
		UniOffice = 151,
		UNIQUA_Light_As_User = 152,
		UniSubstitute = 153,
		Uniview = 154,
		UV = 155,
		UV_NEU_CLIENT = 156,
		VDE = 157,
		WEB_SERVICE = 158
	}

	/// <summary>
	/// Only the first three values are consecutive; eWorkflowApproveService starts the further
	/// range at 100.
	/// </summary>
	public enum LicenseType
	{
		NAMED = 0,
		CONCURENT = 1,
		MACHINE = 2,
		// further names the programs use, each with its own number
		eWorkflowApproveService = 100
	}

	public enum MacModus
	{
		NONE = 0,
		SIMPLE = 1,
		MULTI = 2,
		KOMPLEX = 3,
		UIDTHISMOD = 4,
		VOLLTEXTMOD = 5
	}

	public enum OCREngine
	{
		ALL = 0,
		LEAD_TOOLS = 1,
		SCAN_SOFT = 2
	}

	public enum PAGE_TYPE
	{
		TIF_BASED = 0,
		PNG_BASED = 1,
		PDF_BASED = 2,
		HTML_BASED = 3,
		BINARY_BASED = 4,
		MULTI_TIFF_BASED = 5
	}

	/// <summary>
	/// Groups the file records that belong to one page: the page content, its full text, its
	/// fRDataFile, its thumbnail and its annotations.
	/// </summary>
	[Serializable]
	public struct PAGE_UNION
	{
		public UA_FILE fDocFile;

		public UA_FILE fFullTextFile;

		public UA_FILE fRDataFile;

		public UA_FILE fThumbFile;

		public UA_FILE fAnnoFile;
	}

	public enum PaintProps
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	public enum PrintTarget
	{
		UNICAP = 0,
		UNIDES = 1,
		ARC = 2,
		DMS = 3,
		NORMAL_MANDANT_ARC = 4
	}

	public enum PruefEnum
	{
		PRUEF01 = 0,
		PRUEF02 = 1,
		PRUEF03 = 2,
		PRUEF04 = 3,
		PRUEF05 = 4,
		PRUEF06 = 5,
		PRUEF07 = 6
	}

	/// <summary>
	/// Values are implicit from 0, so NO_LICENSE is the default and OK is 2.
	/// </summary>
	public enum SESSION_RES
	{
		NO_LICENSE,
		ERROR,
		OK,
		CLOSED,
		LOCKED,
		SESSION_NOT_EXIST,
		LOC_NOT_EXIST
	}

	/// <summary>
	/// States run from open through deactivation and closing to the maintenance steps 8 to 10,
	/// which follow SHUTDOWN numerically.
	/// </summary>
	public enum SESSION_STATE
	{
		OPEN_RUNNING = 0,
		OPEN_REFRESH_SETTINGS_REQUESTED = 1,
		OPEN_DEACTIVATION_REQUESTED = 2,
		DEACTIVATED_ACTIVATION_REQUESTED = 3,
		DEACTIVATED = 4,
		CLOSED = 5,
		MAINTAINCE_MODE = 6,
		SHUTDOWN = 7,
		MAINTAINCE_REQUESTED = 8,
		MAINTAINCE_WAIT_FOR_USER = 9,
		MAINTAINCE_ACTIVATED = 10
	}

	public interface StemmerInterface
	{
		string stemTerm(string s);
	}

	public enum TOUCH_EVENTS
	{
		GID_BEGIN = 1,
		GID_END = 2,
		GID_ZOOM = 3,
		GID_PAN = 4,
		GID_ROTATE = 5,
		GID_TWOFINGERTAP = 6,
		GID_PRESSANDTAP = 7,
		GID_PRESSANDHOLD = 8
	}

	/// <summary>
	/// Describes one file by name, path and hash; Serializable lets it travel inside PAGE_UNION.
	/// </summary>
	[Serializable]
	public struct UA_FILE
	{
		public string strName;

		public string strPath;

		public string strHash;
	}

	public enum DralalioModulClient
	{
		NONE = 0,
		STAND_ALONE = 1,
		WEB = 2
	}

	/// <summary>
	/// No member is zero, and None is the bit 4, so "no result" must be tested as that bit and not
	/// as zero.
	/// </summary>
	[Flags]
	public enum WFCompletedStatus
	{
		Genehmigt = 1,
		Abgelehnt = 2,
		None = 4
	}

	/// <summary>
	/// The descriptions are read through DescriptionAttribute. None is 8; zero is UNKNOWN (not
	/// set).
	/// </summary>
	[Flags]
	public enum WF_MODUL
	{
		[System.ComponentModel.Description("Rechnungswesen (UD).")]
		Rechungswesen = 1,
		[System.ComponentModel.Description("Allgmein (UC, HVE).")]
		Allgemein = 2,
		[System.ComponentModel.Description("Scanstation.")]
		SS500 = 4,
		[System.ComponentModel.Description("Kein Modul.")]
		None = 8,
		[System.ComponentModel.Description("Workflow.")]
		WF = 0x10,
		// Added for callers: own values, not aliases (Enum.ToString under Mono picks either name
		// of a shared value). UNKNOWN is the unset value.
		UNKNOWN = 0,
		/// <summary>
		/// Bits 0x20 through 0x100 are unused; for example Archiv | DOK is 0xC00.
		/// </summary>
		NUTZERDOKUMENTE = 0x200,
		Archiv = 0x400,
		DOK = 0x800,
		ablagekorb = 0x1000,
		scanned = 0x2000,
		ZAWorkflow = 0x4000,
		CaptureWorkflow = 0x8000,
		WF_MODUL_KOST = 0x10000,
		WF_MODUL_HV = 0x20000
	}

	/// <summary>
	/// Exposes page size, zoom, the document origin inside the view and a paint event, so
	/// annotations can be drawn in page coordinates on ViewControl.
	/// </summary>
	public interface IAnnoSupportableView
	{
		int PageHeight { get; }

		int PageWidth { get; }

		double Zoom { get; set; }

		int GetDocumentLeft();

		int GetDocumentTop();

		event EventHandler<System.Windows.Forms.PaintEventArgs> UAPaint;

		System.Windows.Forms.Control ViewControl { get; }
	}

	/// <summary>
	/// Progress dialog for a document export; CancelClick raises a cancel request and
	/// GetUserCancelledFlag lets the exporting loop poll it between steps.
	/// </summary>
	public interface IDlgExportDocCancelableInfo
	{
		event EventHandler<System.ComponentModel.CancelEventArgs> CancelClick;

		bool IsRunning { get; }

		void SetMaxCountDocument(int nMaxCount);

		void StartDocument(int nMin, int nMax);

		void SetDocAction(string sDokAktion);

		void SetInfoText(string sInfoText);

		void StepDocument();

		void Stop();

		bool GetUserCancelledFlag();
	}

	/// <summary>
	/// Two-level export progress: packages and the documents within them each have a maximum, a
	/// start range and a step.
	/// </summary>
	public interface IDlgExportInfo
	{
		bool IsRunning { get; }

		void SetInfoText(string sInfoText);

		void SetMaxCountDocument(int nMaxCount);

		void SetMaxCountPackage(int nMaxCount);

		void StepDocument();

		void StepPackage();

		void Stop();

		void StartPackage(int nMin, int nMax);

		void StartDocument(int nMin, int nMax);

		void SetDocAction(string sDokAktion);
	}

	/// <summary>
	/// The WF_MODUL argument selects the storage location a job is copied to or read from.
	/// </summary>
	public interface IJobPoolProvider
	{
		UAManagement.BoolResult CopyJob(string jobItemDLL, string sWFName, WF_MODUL storagelocation);

		string[] GetUnidesJobs();

		string[] GetCaptureJobs();

		UAManagement.ByteResult GetJob(string sJobName, WF_MODUL storagelocation);
	}

	/// <summary>
	/// Copies and deletes key files by id; GetData reads key data from a path.
	/// </summary>
	public interface IUAKPoolManager
	{
		UAManagement.BoolResult CopyUAK(string sId, string sFileName);

		UAManagement.BoolResult Delete(string sId);

		CryptIni.KEY_DATA_SS500 GetData(string sPath);
	}
}
