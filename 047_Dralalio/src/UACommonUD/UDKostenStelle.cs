/*
 * Plain data carriers for CUDKostenStelle: one entry with key, description, Art and keyword
 * strings, and a GetAll result holding either the entries array or an error.
 */
using System;
using UAManagement;

namespace Dralalio.UACommonUD
{
    public class UDKostenStelleInfo
    {
        public UDKostenStelleInfo()
        {
        }
        public String Kostenstelle { get; set; }
        public String Beschreibung { get; set; }
        public CUDKostenStelle.KStArt Art { get; set; }

        public String[] Schlagwoerter { get; set; }
    }
    public class UDKostenStelleInfosResult
    {
        public UDKostenStelleInfo[] KostenStellen { get; set; }
        public CManageError Error { get; set; }
    }
}
