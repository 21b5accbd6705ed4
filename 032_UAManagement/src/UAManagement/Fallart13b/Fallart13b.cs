/*
 * Keeps a process-wide table mapping a BU number and an AblKezi code to a Fallart13b value. The
 * static constructor reads the BU list from DEF_SYNC and gives each BU its own copy of three
 * default entries. UpdateFallart overrides or adds entries, and GetFallart13b reads them,
 * returning 0 when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using UAManagement.Helpers;
using Dralalio.Context;

namespace UAManagement.Fallart13b
{
    public class CFallart13bEntry
    {
        public int nAblKezi;
        public int nFallart13b;
    }
    public static class CFallart13b
    {
        private static Dictionary<int, List<CFallart13bEntry>> _dicFallart13b_New;
        private static Dirs _dirContext;
        
        /// <summary>
        /// Runs once before first use of the class; an exception here makes every later access
        /// throw TypeInitializationException.
        /// </summary>
        static CFallart13b()
        {
            _dicFallart13b_New = new Dictionary<int, List<CFallart13bEntry>>();

            _dirContext = new Dirs();
            _dirContext.Initialize();

            var bus = CHelpFunctions.GetSTSL13b_List(_dirContext.DEF_SYNC).ToArray();

            List <CFallart13bEntry >keztab =new List<CFallart13bEntry>();
            keztab.Add(new CFallart13bEntry() { nAblKezi = 46, nFallart13b = 1 });
            keztab.Add(new CFallart13bEntry() { nAblKezi = 73, nFallart13b = 4 });
            keztab.Add(new CFallart13bEntry() { nAblKezi = 84, nFallart13b = 5 });

            // A BU that does not parse as an int is stored under key 0. A duplicate key keeps a
            // single entry holding the default table.
            foreach (var bu in bus)
            {
                int nbu = 0;
                int.TryParse(bu, out nbu);
                // Select creates new entry objects per BU, so updating one BU never changes
                // another BU's entries.
                _dicFallart13b_New[nbu] = keztab.Select(e => new CFallart13bEntry() { nAblKezi = e.nAblKezi, nFallart13b = e.nFallart13b }).ToList();
            }
        }

        /// <summary>
        /// A BU not yet in the table gets a list holding only this entry, without the three
        /// defaults.
        /// </summary>
        public static void UpdateFallart(int nBU, int nAblKezi, int nValue)
        {
            if (_dicFallart13b_New.ContainsKey(nBU))
            {
                var x = _dicFallart13b_New[nBU].Find(c => c.nAblKezi == nAblKezi);
                if (x == null)
                {
                    _dicFallart13b_New[nBU].Add(new CFallart13bEntry() { nAblKezi = nAblKezi, nFallart13b = nValue });
                }
                else
                {
                    x.nFallart13b = nValue;

                }
            }
            else
            {
                List<CFallart13bEntry> keztab= new List<CFallart13bEntry>();
                keztab.Add(new CFallart13bEntry() { nAblKezi = nAblKezi, nFallart13b = nValue });
                _dicFallart13b_New.Add(nBU, keztab);
            }

        }
        /// <summary>
        /// Example: a BU from the startup list with AblKezi 73 returns 4 unless it was updated; an
        /// unknown BU or code returns 0.
        /// </summary>
        public static int GetFallart13b(int nBU, int nAblKezi)
        {
            if (_dicFallart13b_New.ContainsKey(nBU))
            {
                var x = _dicFallart13b_New[nBU].Find(c => c.nAblKezi == nAblKezi);

                if (x != null)
                {
                    return x.nFallart13b;
                }
            }
            return 0;

        }
    }
}
