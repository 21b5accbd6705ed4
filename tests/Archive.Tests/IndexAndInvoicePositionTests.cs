using System;
using System.Data.Odbc;
using System.Linq;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon;
using UAManagement.Context;
using UAManagement.Fibu;
using Tests.Shared;
using Xunit;

namespace Archive.Tests
{
    // 047's archive and index classes on this machine's database, behind the licence gate: an
    // index-only version refused by the archive gives no UID (Archive.UpdateDocIndex), a capture
    // document whose index is linked to its binder is reported as linked (SysDocIndex.CheckIndex),
    // the main annotations of the e-invoice positions survive a Save, and positions added without
    // annotations reach the archive (InvoicePositionDataCollection). Rows are made under new UIDs
    // and removed afterwards.
    public sealed class IndexAndInvoicePositionTests : IDisposable
    {
        readonly CSystemContext _sc = BehindTheGate.SystemContext();
        readonly string _uid = Guid.NewGuid().ToString("N");
        readonly string _arcUid = Guid.NewGuid().ToString("N");

        OdbcConnection Open()
        {
            var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD);
            con.Open();
            return con;
        }

        static void Run(OdbcConnection con, string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            using (OdbcConnection con = Open())
            {
                Run(con, "DELETE FROM SYS_INDEX WHERE HEFT_ID = ?", _uid);
                Run(con, "DELETE FROM SYS_DMS_HEFT WHERE ID = ?", _uid);
                Run(con, "DELETE FROM SYS_XRECH_ANNO WHERE X_RECH_POSITION_ID IN (SELECT ID FROM SYS_XRECH_POSITIONS WHERE UID = ?)", _uid);
                Run(con, "DELETE FROM SYS_XRECH_ANNO WHERE ANNOTEXT = ?", "Anmerkung " + _uid);
                Run(con, "DELETE FROM SYS_XRECH_POSITIONS WHERE UID = ?", _uid);
                Run(con, "DELETE FROM SYS_XRECH_POSITIONS_ARC WHERE UID = ?", _arcUid);
            }
        }

        // A version of a document that is not in the archive: the archive refuses it, so no UID
        // comes back.
        [Fact]
        public void IndexVersionRefusedByTheArchiveGivesNoUID()
        {
            CUserContext uc = BehindTheGate.UserContext(_sc, LicenseModel.Professional);
            var arc = new Dralalio.Common.Archive(_sc, uc);
            string aro;
            using (OdbcConnection con = Open())
            using (var cmd = new OdbcCommand("SELECT o.ARO FROM ORDNER o INNER JOIN V_BENUTZERRECHTE r ON (r.ARO = o.ARO AND r.KUERZEL = 'SU' AND r.SCHREIBEN = 'J')" +
                                             " WHERE o.ANAME <> 'SYSTEM' ORDER BY o.ARO", con))
                aro = (string)cmd.ExecuteScalar();
            Assert.NotNull(aro);

            var idx = new UADocIndex { FolderNameIntern = aro };
            idx.SetNewDocUID();
            idx.SetIndexField("A_NAME", "Testbeleg");
            idx.ParentDocUID = Guid.NewGuid().ToString("N");

            string uid = arc.UpdateDocIndex(idx);
            Assert.True(uid == null, "UpdateDocIndex returned " + uid + " for a version the archive refused");
        }

        // One index row of a capture document that is in SYS_DMS_HEFT: linked.
        [Fact]
        public void IndexWithOneRowOfALinkedDocumentIsLinked()
        {
            using (OdbcConnection con = Open())
            {
                Run(con, "INSERT INTO SYS_DMS_HEFT (ID, NAME) VALUES (?, ?)", _uid, "Testbeleg");
                Run(con, "INSERT INTO SYS_INDEX (HEFT_ID, NAME, WERT) VALUES (?, ?, ?)", _uid, "A_NAME", "Testbeleg");

                Assert.Equal(SysDocIndex.IndexCheckRet.EXIST_LINKED, SysDocIndex.CheckIndex(_uid, con));
            }
        }

        // A main annotation, the document saved, loaded again: the annotation is still there.
        [Fact]
        public void MainAnnotationIsStillThereAfterSaveAndLoad()
        {
            CBaseSystemContext bc = _sc.Data.GetBaseSystemContext();
            using (OdbcConnection con = Open())
            {
                var positions = new InvoicePositionDataCollection(bc, _uid);
                Assert.True(positions.Load(con));
                Assert.Null(positions.InsertMainAnnotation("SU", "Anmerkung " + _uid, bc.ConContext.DbType, con).Error);
                Assert.True(positions.Save(con), string.Join("; ", positions.LastExceptions.Select(e => e.ErrorMsg)));

                var loaded = new InvoicePositionDataCollection(bc, _uid);
                Assert.True(loaded.Load(con));
                Assert.Equal(new[] { "Anmerkung " + _uid }, loaded.MainAnnotations.Select(a => a.ANNOTEXT).ToArray());
            }
        }

        // A position added without annotations is archived.
        [Fact]
        public void PositionWithoutAnnotationsIsArchived()
        {
            var positions = new InvoicePositionDataCollection(_sc.Data.GetBaseSystemContext(), _uid);
            positions.AddRow(new InvoicePositionDataViewModelInfo { InvoiceLineIdentifier = "1", ItemName = "Position 1" });

            Assert.True(positions.TransferToArchive(_arcUid), string.Join("; ", positions.LastExceptions.Select(e => e.ErrorMsg)));
            using (OdbcConnection con = Open())
            using (var cmd = new OdbcCommand("SELECT ITEMNAME FROM SYS_XRECH_POSITIONS_ARC WHERE UID = ?", con))
            {
                cmd.Parameters.AddWithValue("", _arcUid);
                Assert.Equal("Position 1", cmd.ExecuteScalar());
            }
        }
    }
}
