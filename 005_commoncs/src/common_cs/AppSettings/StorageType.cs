namespace common_cs.AppSettings
{
	/// <summary>
	/// NO_STORAGE is 0, so a default value means nothing is stored.
	/// </summary>
	public enum StorageType
	{
		NO_STORAGE = 0,
		USER_BASED = 1,
		MAND_BASED = 2,
		GLOBAL = 3,
		/// <summary>Properties of a settings profile (CSV profiles, stored as XML in SYS_CSV_PROFILES).</summary>
		PROFILE = 4,
		/// <summary>Settings kept as an XML profile rather than in the setting tables.</summary>
		XMLFile = 5
	}
}
