/*
 * Manages UAK key files in a local folder below the base path from the constructor, with one
 * subfolder per id under UAKPOOL. GetData parses a key file without caching. CopyUAK copies a file
 * into the id's folder, and Delete removes that folder with its contents.
 */
using System;
using UAManagement;
using System.IO;

namespace common_cs
{
    public class StandardUAKPoolManager : IUAKPoolManager
    {

        private string _sPath = string.Empty;

        public StandardUAKPoolManager(string sPath)
        {
            _sPath = sPath;
        }

        public CryptIni.KEY_DATA_SS500 GetData(string sPath)
		{
			// sPath is resolved against the base path; Path.Combine returns sPath unchanged when
			// it is rooted.
			return CryptIni.ReadKeyData(Path.Combine(_sPath, sPath));
		}

		public BoolResult CopyUAK(string sId, string sFileName)
		{
			BoolResult br = new BoolResult(false);

			string sUAKPath = Path.Combine(_sPath, "UAKPOOL", sId);

			// The folder is created outside the try block, so a failure here propagates as an
			// exception instead of being returned in the BoolResult.
			if (!Directory.Exists(sUAKPath))
			{
				Directory.CreateDirectory(sUAKPath);
			}

			try
			{
				string sAA = Path.Combine(sUAKPath, Path.GetFileName(sFileName));

				// A file of the same name already in the id's folder is overwritten.
				File.Copy(sFileName, Path.Combine(sUAKPath, Path.GetFileName(sFileName)), true);

				br.Result = true;
			}
			catch (Exception ex)
			{
				br.Error = new CManageError(ex.ToString());
				br.Result = false;
			}

			return br;
		}

		public BoolResult Delete(string sId)
		{
			BoolResult br = new BoolResult(false);

			// check if exists
			string sUAKPath = Path.Combine(_sPath, "UAKPOOL", sId);
			// A missing folder counts as success, so deleting the same id twice returns true both
			// times.
			if (Directory.Exists(sUAKPath))
			{
				try
				{
					Directory.Delete(sUAKPath, true);
					br.Result = true;
				}
				catch (Exception ex)
				{
					br.Result = false;
					br.Error = new CManageError(ex.ToString());
				}
			}
			else
				return new BoolResult(true);

			return br;
		}
    }
}
