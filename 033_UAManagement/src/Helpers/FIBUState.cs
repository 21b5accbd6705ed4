namespace UAManagement.Helpers
{
    /// <summary>
    /// DATEV 0, DORRINEX 1, ADATA 2, SIMBA 4; 3 is unused, and UNKNOW continues at 5.
    /// </summary>
    public enum FIBUState
    {
        DATEV,
        DORRINEX,
        ADATA,
        SIMBA = 4,
        UNKNOW,
        WAC,
        INTEGRA
    }
}
