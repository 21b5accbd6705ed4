namespace DatevConnectApiClient.Management
{
    /// <summary>
    /// The two cost centre kinds; the numbers start at one, so zero is no valid kind.
    /// </summary>
    public enum KostenStellenArt
    {
        /// <summary>
        /// also known as KOST-1
        /// </summary>
        KOST1 = 1,

        /// <summary>
        /// also known as KOST-2
        /// </summary>
        KOST2 = 2,
    }
}
