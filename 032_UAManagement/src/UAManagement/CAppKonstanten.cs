using System;
using UAManagement.Helpers;

namespace UAManagement
{
	/// <summary>
	/// Allgemeine Datenbank Constanten
	/// </summary>
	public class CDefines
	{
		/// <summary>
		/// Maximale Länge eines Kürzels
		/// </summary>
		public const Int32 KUERZEL_MAX_LEN = 2;

		public const Int32 KUERZEL_MIN_LEN = 2;

		public const Int32 DEFAULT_CHAR_COLLUMN_LEN = 255;

		/// <summary>
		/// DEFAULT ist die Standardlänge für varchar-Felder
		/// </summary>
		public const Int32 DEFLEN = 255;

		/// <summary>
		/// Maximale Länge des Kürzels in der tua_Benutzer und tua_Gruppen Tabelle
		/// </summary>
		public const Int32 BEN_KUERZEL_DB_MAX_LEN = 12;

		/// <summary>
		/// Maximle Länge des Namens in der tua_Benutzer Tabelle
		/// </summary>
		public const Int32 BEN_NAME_DB_MAX_LEN = 255;

		/// <summary>
		/// Maximale Länge des Passworts in der tua_Benutzer Tabelle
		/// </summary>
		public const Int32 BEN_PASSWORT_DB_MAX_LEN = 128;

		/// <summary>
		/// Maximale Länge der Rechte in der tua_Benutzer Tabelle
		/// </summary>
		public const Int32 BEN_RECHTE_DB_MAX_LEN = 255;

		/// <summary>
		/// Maximale Länge des Windows-Kontonamens in der tua_Benutzer Tabelle
		/// </summary>
		public const Int32 BEN_WIN_KTO_NAME_DB_MAX_LEN = 255;

		/// <summary>
		/// Maximale Länge des Fibu-Benutzers in der tua_Benutzer Tabelle
		/// </summary>
		public const Int32 BEN_FIBUUSER_DB_MAX_LEN = 255;

		/// <summary>
		/// Maximale Länge des Fibu-Passworts
		/// </summary>
		public const Int32 BEN_FIBUPWD_DB_MAX_LEN = 255;

		/// <summary>
		/// Maximale Länge des Windows-Kontopassworts
		/// </summary>
		public const Int32 BEN_WIN_KTO_PASSWD_DB_MAX_LEN = 255;

		/// <summary>
		/// Maximle Länge des Namens in der tua_Gruppen Tabelle
		/// </summary>
		public const Int32 GRP_NAME_DB_MAX_LEN = 20;

		/// <summary>
		/// Maximale Länge der Beschreibung in der tua_Gruppen Tabelle
		/// </summary>
		public const Int32 GRP_BESCHR_DB_MAX_LEN = 255;

		/// <summary>
		/// Maximale Länge der Rechte in der tua_Gruppen Tabelle
		/// </summary>
		public const Int32 GRP_RECHTE_DB_MAX_LEN = 255;
	}

	public class WFArchivRechercheConstants
	{
		/// <summary>
		/// Name der Gruppe für die Workflow-Archivrecherche
		/// </summary>
		public const string GROUPNAME = "WF-Archivrecherche";
	}

	public class XRRechnung
	{
		public const string DefaultStackContainerName = "E-Rechnung";
	}

	public class SystemJobConstants
	{
		public const string SystemJobName = "SystemJob";
		public const string SystemJobWithoutDeleteName = SystemJobName + "WithoutDelete";
	}

	public class JobArchivConstants
	{
		/// <summary>
		/// Archivname des Archivs in dem die verarbeiteten Jobs abgelegt werden sollen
		/// </summary>
		public const string ArchivName = "SYSTEM";
		/// <summary>
		/// Regalname des Regals in dem die verarbeiteten Jobs abgelegt werden sollen
		/// </summary>
		public const string RegalName = "JOBS";
		/// <summary>
		/// Ordnername des Ordners in dem die verarbeiteten Jobs abgelegt werden sollen
		/// </summary>
		public const string OrdnerName = "ARCHIVIERT";

		public const string ARO = ArchivName + ":" + RegalName + ":" + OrdnerName;
		
		/// <summary>
		/// Name der temporären Jobgruppe
		/// </summary>
		public const string GROUPNAME = "Archivierte Jobs";
	}

	public class OriginConstants
	{
		/// <summary>
		/// Name der temporären Gruppe für Original-Leser
		/// </summary>
		public const string GruppenName = "Original-Leser";
		/// <summary>
		/// Archivname des Archivs in dem die Originale abgelegt werden sollen
		/// </summary>
		public const string ArchivName = "SYSTEM";
		/// <summary>
		/// Regalname des Regals in dem die Originale abgelegt werden sollen
		/// </summary>
		public const string RegalName = "ORGINALE";
		/// <summary>
		/// Ordnername des Ordners in dem die Originale abgelegt werden sollen
		/// </summary>
		public const string OrdnerName = "RECHNUNGEN";
		/// <summary>
		/// Gruppe der Originaladmins
		/// </summary>
		public const string GruppenNameAdmin = "Original-Admin";

		public const string ARO = ArchivName + ":" + RegalName + ":" + OrdnerName;
	}

	public class UAStandardMessages
	{
		public const string RestartWarning = "Die Änderungen werden erst nach dem Neustart der Dralalio Programme und Dienste wirksam.";
		public const string RestartWarningUD = "Die Änderungen werden erst nach dem Neustart des Unides Programms wirksam.";
		public const string RestartWarningArchivService = "Die Änderungen werden erst nach dem Neustart des TORDALIOArchivService wirksam.";
		public const string NoSavedDataInInputMaskProceedQuestion = "Es befinden sich nicht gespeicherte Daten in der Erfassung.\n\nSoll der Vorgang fortgesetzt werden?";
		public const string RestartWarningWorkflowServerPropertyChanged = "Die geänderten Einstellungen werden erst nach dem Neustart des WorkflowServers wirksam.";
		public const string NoUndoMsgWarningQuery = "Achtung!\nDiese Operation kann nicht rückgängig gemacht werden.\n\n\nFortfahren?";
		public const string FileNotSupported = "Die Dateiendung wird in diesem Kontext nicht unterstützt.";
		public const string MandantHasNoJobServerLicense = "Für diesen Mandanten ist keine JobServer Lizenz zugeordnet.";
		public const string CantAccessWorkflowServer = "Workflow-Service steht nicht zur Verfügung.";
	}

	public class WorkflowDefines
	{
		public const string GroupBasedMarker = "[Gruppenabhängig]";
		public const string GroupBasedMarkerExceptionText = "Der Workflow ist als Gruppenabhängig markiert die Gruppe null oder leer";

		public static void ThrowIfGroupRoleNotSet(string sGruppe)
		{
			if (string.IsNullOrWhiteSpace(sGruppe))
			{
				throw new Exception(GroupBasedMarkerExceptionText);
			}
		}
	}

	public class ServerPing
	{
		public const Int32 Delay = 600000;
	}

	public class UAEventLogSourceStrings
	{
		/// <summary>
		/// Gibt den standardmäßigen Eintrag für das Event-Log der Windows-Ereignisanzeige für Meldungen des TORDALIO DokumentenServer zurück.
		/// </summary>
		public const string DocServerLogSource = "TORDALIO DokumentenServer";
	}

	public class InternalServerVersions
	{
		public static Version WorkflowServerVersion { 
			get
			{
				return new Version(2,1);
			}
		}

		public static Version ImportWFDesignerVersion
		{
			get
			{
				return new Version("1.0.0.0");
			}
		}

		public static Version JobServerVersion
		{
			get
			{
				return new Version(1, 6);
			}
		}

		public static Version JobChargerServiceVersion
		{
			get
			{
				return new Version(1, 0);
			}
		}

		public static Version UADocSrvVersion
		{
			get
			{
				return new Version(1, 0);
			}
		}
	}

	[Serializable]
	public class CManageInfo : IManageInfo
	{
		public String Id { get; set; }
		public String Name { get; set; }
		public String Path { get; set; }
		public CManageError Error { get; set; }

		public static String BuildID(string sValue)
		{
			return System.Text.RegularExpressions.Regex.Replace(sValue.ToUpper(), "[^A-Z0-9]", "_").Substring(0, Math.Min(sValue.Length, 20));
		}
	}

	[Serializable]
	public partial class CManageError : ICloneable
	{
		public String ErrorMsg { get; set; }
		public String ErrorStackTrace { get; set; }

		public CManageError()
		{
		}

		public CManageError(String sErrorMsg)
		{
			ErrorMsg = sErrorMsg;
		}

		public CManageError(String sErrorMsg, Exception exc)
		{
			if (String.IsNullOrEmpty(sErrorMsg))
			{
				ErrorMsg = exc.Message;
			}
			else
			{
				ErrorMsg = $"{sErrorMsg}{Environment.NewLine}{exc.Message}";
			}

			ErrorStackTrace = exc.StackTrace;
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}

	public partial class ByteResult
	{
		private Byte[] m_Result = new Byte[0];

		public Byte[] Result
		{
			get { return m_Result; }
			set { m_Result = value; }
		}

		private CManageError _Error;

		public CManageError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}

		public ByteResult()
		{
			Result = new Byte[0];
		}

		public ByteResult(Byte[] result, String sErrorMsg)
		{
			m_Result = result;
			if (!String.IsNullOrEmpty(sErrorMsg))
			{
				_Error = new CManageError(sErrorMsg);
			}
		}
	}

	public partial class BoolResult
	{
		private bool m_Result;

		public bool Result
		{
			get
			{
				return m_Result;
			}
			set
			{
				m_Result = value;
			}
		}
		/// <summary>
		/// Gibt true zurück, wenn das Object gültig ist und Result auf true gesetzt ist. ansonsten false.
		/// </summary>
		/// <param name="br"></param>
		/// <returns></returns>
		public static bool ToBool(BoolResult br)
		{
			if (br != null && br.Result)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private CManageError _Error;

		public CManageError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}

		public BoolResult()
		{
		}

		public BoolResult(bool result, String sErrorMsg = null)
		{
			m_Result = result;
			if (!String.IsNullOrEmpty(sErrorMsg))
			{
				_Error = new CManageError(sErrorMsg);
			}
		}
	}

	public class Int64Result
	{
		private Int64 _Result = -1;

		public Int64 Result
		{
			get { return _Result; }
			set { _Result = value; }
		}

		private CManageError _Error;

		public CManageError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}

		public Int64Result(Int64 result, String sErrorMsg)
		{
			_Result = result;
			if (!String.IsNullOrEmpty(sErrorMsg))
			{
				_Error = new CManageError(sErrorMsg);
			}
		}

		public Int64Result()
		{
		}
	}

	public class IntResult
	{
		private Int32 _Result = -1;

		public Int32 Result
		{
			get { return _Result; }
			set { _Result = value; }
		}

		private CManageError _Error;

		public CManageError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}

		public IntResult(Int32 result, String sErrorMsg)
		{
			_Result = result;
			if (!String.IsNullOrEmpty(sErrorMsg))
			{
				_Error = new CManageError(sErrorMsg);
			}
		}

		public IntResult()
		{
		}
	}

	public class ResultAt<T> : IManageInfo
	{
		private CManageError _Error;
		private T _Result;

		public ResultAt()
		{ }

		/// <summary>
		/// basisKonstruktor
		/// </summary>
		/// <param name="value">value to set via constructor</param>
		/// <param name="errorText">if not set -> no Error will be set</param>
		public ResultAt(T value, string errorText = "")
		{
			_Result = value;
			if (!String.IsNullOrEmpty(errorText))
			{
				Error = new CManageError(errorText);
			}
		}

		public CManageError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}

		public T Result
		{
			get { return _Result; }
			set { _Result = value; }
		}
	}

	public class StringArrayResult : IManageInfo
	{
		private String[] _Result = new String[0];

		private CManageError _Error;

		public StringArrayResult()
		{
			_Result = new String[0];
		}
		public StringArrayResult(String[] result)
		{
			_Result = result;
		}

		public String[] Result
		{
			get { return _Result; }
			set { _Result = value; }
		}

		public CManageError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}
	}

	public class StringResult
	{
		private String _Result = String.Empty;

		public String Result
		{
			get { return _Result; }
			set { _Result = value; }
		}

		private CManageError _Error;

		public CManageError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}

		public StringResult()
		{
		}

		public StringResult(String result, String sErrorMsg)
		{
			_Result = result;
			if (!String.IsNullOrEmpty(sErrorMsg))
			{
				_Error = new CManageError(sErrorMsg);
			}
		}

		public StringResult(String result)
		{
			_Result = result;
		}
	}

	public class LongResult
	{
		private Int64 _Result = -1;

		public Int64 Result
		{
			get { return _Result; }
			set { _Result = value; }
		}

		private CManageError _Error;

		public CManageError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}

		public LongResult(long result, String sErrorMsg)
		{
			_Result = result;
			if (!String.IsNullOrEmpty(sErrorMsg))
			{
				_Error = new CManageError(sErrorMsg);
			}
		}

		public LongResult()
		{
		}
	}

	public class UAKInfo
	{
		public String Path { get; set; }

		public UAKInfo(String sPath)
		{
			Path = sPath;
		}
		public UAKInfo()
		{
		}
	}
}
