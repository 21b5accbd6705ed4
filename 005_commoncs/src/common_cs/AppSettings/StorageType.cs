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
		GLOBAL = 3
	}
}
