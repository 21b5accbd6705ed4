/*
 * Declares export kinds, two interfaces of int keys, a scope flag set and an internal struct. The
 * struct's first four int fields match IMandantIdentification's four int properties in order and
 * type, and the struct adds a long after them.
 */
using System;
using UAManagement.Capture;
using Dralalio.Context;

namespace UAManagement.Fibu { 
    /// <summary>
    ///  Export Data Type. 
    ///  XML is Standard
    /// </summary>
    public enum DataExportType
    {
        NONE=0,

        XML,

        SaveAs
    }

    public interface IMandantIdentification
    {
        int MANDNR { get; set; }
        int KANZLEI { get; set; }
        int FIBU { get; set; }
        int BETRIEBNR { get; set; }
    }

    public interface IPersonenKontoBase
    {
        int SA { get; set; }
    }

    /// <summary>
    /// No member is 0 or 1, so default(SCOPE_TYPE) has no name; GLOBAL | ONLY_USER_MANDANT gives 4
    /// + 8 = 12.
    /// </summary>
    [Flags]
    public enum SCOPE_TYPE
    {
        ALL_MANDANT_ONLY_USER = 2,

        GLOBAL = 4,

        ONLY_USER_MANDANT = 8,

        ONLY_MANDANT_ALL_USER = 16
    }

    internal struct SysMandKasseHK
    {
        public int nMandNr;
        public int nKanzNr;
        public int nFibu;
        public int nBetriebNr;
        public long lKassenNr;
    }
}
