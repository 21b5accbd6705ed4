/*
 * Reads and manages UAK key files held on the document server. Each parsed KEY_DATA_SS500 is
 * cached under the path it was requested with. GetData consults the cache before downloading,
 * CopyUAK passes straight through to the server, and Delete removes the server copy and then a
 * matching cache entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UAManagement;
using System.IO;
using Dralalio.Context;

namespace common_cs
{
    public class DocSrvUAKPoolManager : IUAKPoolManager
    {
        private CSystemContext _sysContext = null;

		/// <summary>
		/// Keys are the exact sPath strings given to GetData. Only non-empty downloads are stored,
		/// so an empty item is fetched again on every call and GetData returns null for it.
		/// </summary>
		private Dictionary<string, CryptIni.KEY_DATA_SS500> _dicUAKCache = new Dictionary<string, CryptIni.KEY_DATA_SS500>();

        public DocSrvUAKPoolManager(CSystemContext sysContext)
        {
            _sysContext = sysContext;
        }

        public CryptIni.KEY_DATA_SS500 GetData(string sPath)
		{
            CryptIni.KEY_DATA_SS500 kds500 = null;

			if(!_dicUAKCache.ContainsKey(sPath))
			{
				ByteResult br = _sysContext.Data.DocSrvManager.GetGeneralFileItem(sPath);

				if(br.Result.Length > 0)
				{
					using(MemoryStream ms = new MemoryStream(br.Result))
					{
                        kds500 = CryptIni.ReadKeyData(ms);
                        _dicUAKCache[sPath] = kds500;
					}
				}
			}
			else
			{
				kds500 = _dicUAKCache[sPath];
			}

            return kds500;
		}

		public BoolResult CopyUAK(string sId, string sFileName)
		{
			return _sysContext.Data.DocSrvManager.CopyUAK(sId, sFileName);
        }

        public BoolResult Delete(string sId)
        {
            BoolResult br = _sysContext.Data.DocSrvManager.DeleteUAK(sId);

            if (br.Error == null)
            {
                // remove from cache
                string sKey = null;
                // Matching is by substring of the cached path, and the loop stops at the first
                // hit, so at most one entry is removed per call.
                foreach (KeyValuePair<string, CryptIni.KEY_DATA_SS500> kvp in _dicUAKCache)
                {
                    if(kvp.Key.Contains(sId))
                    {
                        sKey = kvp.Key;
                        break;
                    }
                }

                if(!string.IsNullOrWhiteSpace(sKey))
                {
                    _dicUAKCache.Remove(sKey);
                }
            }

            return br;
        }

        

    }
}
