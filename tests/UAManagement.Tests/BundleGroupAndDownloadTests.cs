using System;
using System.Data.Odbc;
using System.IO;
using UAManagement.Capture;
using UAManagement.DownloadableContent;
using UAManagement.FENSAREX;
using Xunit;

namespace UAManagement.Tests
{
    // A bundle's project number after load and save (Capture/Document), the
    // removal of a user from a group he is not in (FENSAREX/Gruppe) and the deletion of a download
    // entry without folder reference (DownloadableContent), on the database of db/create.sh.
    public class BundleGroupAndDownloadTests
    {
        // The system DSN of the database as db/create.sh names it; the login comes over its socket
        // (config/sn.ini), as in CConnectionContext's "DSN=unides;UID=;PWD=".
        internal static string ConnStrUD()
        {
            return "DSN=" + (Environment.GetEnvironmentVariable("UNIDES_DB") ?? "unides");
        }

        internal static object Scalar(OdbcConnection con, string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                return cmd.ExecuteScalar();
            }
        }

        // a bundle loaded with GetById and saved with Modify keeps its project number
        [Fact]
        public void BundleSavedAfterLoadKeepsItsProjectNumber()
        {
            string id = Guid.NewGuid().ToString("N").ToUpper();
            using (var con = new OdbcConnection(ConnStrUD()))
            {
                con.Open();
                try
                {
                    CDocumentData created = Document.Create(id, Guid.NewGuid().ToString("N").ToUpper(), "Rechnung", 0, 0, 0, 0, 0, 0,
                        DateTime.Now, "SU", 0, 0, "", "", "P-4711", false, "", null, false, 0, 0, false, con);
                    Assert.Null(created.Error);

                    CDocumentData loaded = Document.GetById(id, con);
                    Assert.Null(Document.Modify(loaded, con).Error);

                    Assert.Equal("P-4711", Scalar(con, "select PROJEKTNR from SYS_DMS_HEFT where ID = ?", id));
                }
                finally
                {
                    Scalar(con, "delete from SYS_DMS_HEFT where ID = ?", id);
                }
            }
        }

        // removing a user from a group he is not a member of leaves him outside the group
        [Fact]
        public void RemovingANonMemberDoesNotAddHimToTheGroup()
        {
            const string group = "NoMember", user = "Q9";
            using (var con = new OdbcConnection(ConnStrUD()))
            {
                con.Open();
                try
                {
                    Scalar(con, "insert into GRUPPE (NAME, BESCHR, RECHTE) values (?, ?, ?)", group, "Test", "");
                    Scalar(con, "insert into BENUTZER (KUERZEL, NAME) values (?, ?)", user, "Test");

                    Assert.NotNull(Gruppe.RemoveUser(group, user, con));

                    Assert.Equal(0, Convert.ToInt32(Scalar(con, "select count(*) from GRPBEN where GRPNAME = ? and BENKUERZEL = ?", group, user)));
                }
                finally
                {
                    Scalar(con, "delete from GRPBEN where GRPNAME = ?", group);
                    Scalar(con, "delete from BENUTZER where KUERZEL = ?", user);
                    Scalar(con, "delete from GRUPPE where NAME = ?", group);
                }
            }
        }

        // deleting an entry whose folder reference is empty keeps the other downloads
        [Fact]
        public void DeletingAnEntryWithoutFolderKeepsOtherDownloads()
        {
            string guid;
            string folder = DownloadableContentLib.CreateDownloadableContentFolder(out guid);
            Assert.NotNull(folder);
            try
            {
                using (var con = new OdbcConnection(ConnStrUD()))
                {
                    DownloadableContentLib.DeleteFullEntry(new DownloadableContentInfo { FOLDER_REFERENCE_ID = "" }, "SU", con);
                }
                Assert.True(Directory.Exists(folder), "the download folder of another entry was deleted");
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
