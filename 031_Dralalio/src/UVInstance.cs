/*
 * Represents the UV module to the base instance: it reports the UV module and a user-based light
 * licence model, and reads its version from the ini file that CHelpFunctions locates.
 */
namespace Dralalio
{
	#region Usings
	using Context;
	#endregion Usings

	public class UVInstance : UAInstance
	{
		#region Konstruktoren

		/// <summary>
		/// Both constructors only forward to the base class and add no state of their own.
		/// </summary>
		public UVInstance(CSystemContext systemContext, CUserContext userContext) : base(systemContext, userContext)
		{
		
		}
		
		public UVInstance() : base()
		{
			
		}

		#endregion Konstruktoren
	
		#region Properties
	
		public override common_cs.UniarchModul Modul
		{
			get
			{
				return common_cs.UniarchModul.UV;
			}
		}

		/// <summary>
		/// Gibt die Art der Lizenzierung zurück
		/// </summary>
		public override common_cs.LicenseModel LicModel
		{
			get
			{
				return common_cs.LicenseModel.UNIQUA_Light_As_User;
			}
		}
	
		#endregion Properties
		
		#region Methoden

		/// <summary>
		/// Gibt die VersionNr. aus der Ini-Datei zurück
		/// </summary>
		public override System.Version GetVersion()
		{	
            string bririvanIniPath = UAManagement.Helpers.CHelpFunctions.GetBririvanIniPath();

            // The System.Version constructor throws if the ini value is not a dotted number such
            // as "1.2.3"; "0.0.0" is passed as the fallback value.
            return new System.Version(UAManagement.Helpers.CHelpFunctions.GetValueFromBririvanIni("VER", "UA", "0.0.0", bririvanIniPath));
		}

		#endregion Methoden

	}
}
