/*
 * Looks up a document's pages over ODBC and copies each page's full-text file into a temp
 * directory, returning UID and path pairs. GetAllFulltextPages reads the page ids in POS order,
 * then loads each page through CPage.GetFromId and copies its file. GetFulltextPage does the same
 * for one page.
 */
using System.IO;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
using System.Collections.ObjectModel;
using System.Data.Odbc;
using System.Linq;
using System.Collections.Generic;
using UAWebCommon.Helpers;

namespace IxlaRio.Controller
{
	public class ControllerServiceDocManager : IBuWkDocManager
	{
		/// <summary>
		/// Expects an already open connection. Any exception while querying or reading is
		/// swallowed, and the ids read before it are returned, so an error looks like a shorter or
		/// empty list.
		/// </summary>
		public static string[] GetPageIdsFromDocumentId(OdbcConnection con, string sDocumentId)
		{
			List<string> lstIds = new List<string>();
			OdbcDataReader reader = null;
			try
			{
				OdbcCommand cmd = new OdbcCommand("SELECT SYS_ID FROM SYS_DMS_PAGES WHERE HEFT_ID = ? order by POS", con);
				// ODBC binds ? placeholders by position, so only the order of parameters matters,
				// not this name.
				cmd.Parameters.AddWithValue("@HEFT_ID", sDocumentId ?? string.Empty);
				reader = cmd.ExecuteReader();
				while (reader.Read())
					lstIds.Add(reader["SYS_ID"].ToString());
			}
			catch { }
			return lstIds.ToArray();
		}

		#region IBuWkDocManager-Member

		public string[] GetAllPages(string docUID)
		{
			ObservableCollection<PageFulltextInfo> pageInfo = new ObservableCollection<PageFulltextInfo>();

			string[] arrPageUIDs = null;
			using (OdbcConnection odbc_Connection = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
			{
				odbc_Connection.Open();
			}
			return arrPageUIDs;
		}

		public PageFulltextInfo[] GetAllFulltextPages(string docUID, string sTmpDir)
		{
			ObservableCollection<PageFulltextInfo> pageInfo = new ObservableCollection<PageFulltextInfo>();

			using (OdbcConnection tmpConnection = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
			{
				tmpConnection.Open();
				// The open connection serves only the id query; each page is then loaded through
				// the base system context.
				foreach (string pageUID in GetPageIdsFromDocumentId(tmpConnection, docUID))
				{
					PageFulltextInfo info = new PageFulltextInfo();
					var page = Dralalio.UACommonUD.CPage.GetFromId(MachineSettings.GetGlobalSettings().BaseSystemContext, pageUID);
					// A page that is missing or has no full-text file is skipped and does not end
					// the loop.
					if (page != null && page.FullTextFile != null)
					{
						FileInfo fi = page.FullTextFile.GetFile(sTmpDir);
						// One failed copy discards every page already collected, and the caller
						// gets null instead of an array.
						if (fi == null)
							return null;
						info.UID = page.Data.SYS_ID;
						info.Path = fi.FullName;
						pageInfo.Add(info);
					}
				}
			}

			return pageInfo.ToArray();
		}

		public PageFulltextInfo GetFulltextPage(string pageUID)
		{
			PageFulltextInfo info = new PageFulltextInfo();

			using (OdbcConnection tmpConnection = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
			{
				Dralalio.UACommonUD.CPage page = Dralalio.UACommonUD.CPage.GetFromId(MachineSettings.GetGlobalSettings().BaseSystemContext, pageUID);
				if (page == null || page.FullTextFile == null)
					return null;
				// The caller does not pass a temp folder here; the machine setting supplies it.
				string sTmpDir = MachineSettings.GetValue<string>("FILE_TMP_FOLDER");
				FileInfo fi = page.FullTextFile.GetFile(sTmpDir);
				if (fi == null)
					return null;
				info.UID = page.Data.SYS_ID;
				info.Path = fi.FullName;
			}

			return info;
		}

		public void ShowPage(string docUID, string pageUID)
		{

		}

		public void FireIndexChenged(string docUID, bool bUpdateInputMask)
		{

		}
		#endregion
	}
}
