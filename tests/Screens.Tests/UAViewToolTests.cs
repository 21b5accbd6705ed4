using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using common_cs;
using common_cs.Reporter;
using Dralalio.Context;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Tests.Shared;
using UAManagement.Archiv;
using Xunit;

namespace Screens.Tests
{
    // UAView's ribbon jobs of the journals, follow-ups and settings, behind the licence gate
    // (tests/Shared), under Xvfb: the tool is clicked in MainView's ribbon, the window or dialog it
    // opens works on rows this test makes in mandant 1 (DATEV) and removes afterwards.
    public class UAViewToolTests : IDisposable
    {
        // The licence grants the journals and follow-ups (their controls' lists).
        static readonly LicenseModel[] Grants = { LicenseModel.Olymp, LicenseModel.Modul_Finanzbuchhaltung, LicenseModel.STANDARD };
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        readonly OdbcConnection _con;
        readonly List<System.Action> _undo = new List<System.Action>();
        readonly List<Exception> _errors = new List<Exception>();
        readonly List<string> _dialogs = new List<string>();
        readonly List<Form> _worked = new List<Form>();
        readonly System.Windows.Forms.Timer _closer = new System.Windows.Forms.Timer { Interval = 200 };
        readonly string _tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        CSystemContext _sc;
        CUserContext _uc;
        UAView.MainView _mv;
        // A modal dialog the test works in (true: handled); other dialogs are noted and cancelled.
        Func<Form, bool> _onDialog = f => false;

        public UAViewToolTests()
        {
            _con = new OdbcConnection(new CSystemContext(false).Data.DBContext.ConnStrUD);
            _con.Open();
            Application.ThreadException += OnError;
            _closer.Tick += Dialogs;
            _closer.Start();
        }

        public void Dispose()
        {
            _closer.Stop();
            foreach (Form f in _worked)
                f.Dispose();
            if (_mv != null)
            {
                _mv.Close();
                _mv.Dispose();
            }
            Application.ThreadException -= OnError;
            for (int i = _undo.Count - 1; i >= 0; i--)
                _undo[i]();
            _con.Dispose();
        }

        void OnError(object sender, ThreadExceptionEventArgs e)
        {
            _errors.Add(e.Exception);
        }

        void Dialogs(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible || _onDialog(f))
                    continue;
                FieldInfo msg = f.GetType().GetField("msgbox_text", Any);
                _dialogs.Add(f.Text + ": " + (msg == null ? f.GetType().Name : msg.GetValue(f)));
                f.DialogResult = DialogResult.Cancel;
                f.Close();
            }
        }

        int Exec(string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, _con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v ?? DBNull.Value);
                return cmd.ExecuteNonQuery();
            }
        }

        object Scalar(string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, _con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                return cmd.ExecuteScalar();
            }
        }

        // A row made for the test, removed again by the statement given.
        void Make(string insert, object[] values, string delete, params object[] keys)
        {
            _undo.Add(() => Exec(delete, keys));
            Exec(insert, values);
        }

        static void Pump()
        {
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        // The program's start after the login (UAView Program), behind the gate.
        void Start(string user = "SU", string password = "unides")
        {
            _sc = BehindTheGate.SystemContext(desktop: true);
            _uc = BehindTheGate.UserContext(_sc, LicenseModel.Concurrent, user, password, grants: Grants);
            CReport.LogfileFullName = _uc.Data.DEF_TMP + "\\View.trace";
            _mv = new UAView.MainView(_sc, _uc);
            _mv.Show();
            Pump();
        }

        // A ribbon tool clicked: a state tool is switched on, a button raises its ToolClick.
        void Click(string key)
        {
            var tbm = Get<UltraToolbarsManager>(_mv, "ultraToolbarsManager1");
            var state = tbm.Tools[key] as StateButtonTool;
            if (state != null)
                state.Checked = true;
            else
                typeof(UltraToolbarsManager).GetMethod("RaiseToolClick", Any).Invoke(tbm, new object[] { tbm.Tools[key], null });
            Pump();
        }

        static List<T> Rows<T>(UltraGrid grid)
        {
            return grid.Rows.Cast<UltraGridRow>().Select(r => r.ListObject).OfType<T>().ToList();
        }

        static Dralalio.Controls.CtrlSelectionMandant MandantSelection(Control c)
        {
            return (Dralalio.Controls.CtrlSelectionMandant)c.GetType().GetField("ctrlSelectionMandant1", Any).GetValue(c);
        }

        [Fact]
        public void InvoiceJournalListsTheMandantsArchivedBookings()
        {
            const string aro = "MANDANTEN:00000001:RECHNUNGEN";
            Make("insert ignore into ARCHIVE (ANAME, BESCHR, PATH) values ('MANDANTEN', 'Mandanten', '')", new object[0],
                "delete from ARCHIVE where ANAME = 'MANDANTEN' and not exists (select 1 from REGALE where ANAME = 'MANDANTEN')");
            Make("insert ignore into REGALE (AR, ANAME, RNAME, BESCHR, PATH) values ('MANDANTEN:00000001', 'MANDANTEN', '00000001', 'Mandant 1', '')", new object[0],
                "delete from REGALE where AR = 'MANDANTEN:00000001' and not exists (select 1 from ORDNER where RNAME = '00000001')");
            Make("insert ignore into ORDNER (ARO, ONAME, RNAME, ANAME, BESCHR, PATH, ANZFELDER) values (?, 'RECHNUNGEN', '00000001', 'MANDANTEN', 'Rechnungen', '', 4)",
                new object[] { aro }, "delete from ORDNER where ARO = ?", aro);
            Make("insert ignore into GRUPPENRECHTE (NAME, ARO, SCHREIBEN, LESEN, LOESCHEN) values ('Administratoren', ?, 'J', 'J', 'J')",
                new object[] { aro }, "delete from GRUPPENRECHTE where ARO = ?", aro);
            var uids = new List<string>();
            for (int i = 1; i <= 2; i++)
            {
                string uid = Guid.NewGuid().ToString("N");
                uids.Add(uid);
                Make("insert into SYS_SUCHTAB (UID_THIS, UID_BASE, UID_HEFT, ARO, SYS_USER, A_NAME, A_DATUM, A_ZEIT) values (?, ?, ?, ?, 'SU', ?, '19.12.2026', ?)",
                    new object[] { uid, uid, uid, aro, "Rechnung " + _tag + i, "10:0" + i + ":00" }, "delete from SYS_SUCHTAB where UID_THIS = ?", uid);
                Make("insert into SYS_BU_MAIN_ARC (HEFT_ID, BELEGFELD1, BELEGDATUM, BRUTTO, NETTO, KONTO, GKONTO, BUTEXT, WKZ) values (?, ?, '2026-12-01', ?, ?, 70001, 4400, ?, 'EUR')",
                    new object[] { uid, "RE-" + _tag + i, 119.0 * i, 100.0 * i, "Buchung " + _tag }, "delete from SYS_BU_MAIN_ARC where HEFT_ID = ?", uid);
            }
            string split = Guid.NewGuid().ToString("N");
            Make("insert into SYS_BU_SPLIT_ARC (BU_SLPIT_GUID, HEFT_ID, GKONTO, BRUTTO, NETTO, BUTEXT) values (?, ?, 4400, 119, 100, ?)",
                new object[] { split, uids[1], "Teilbuchung " + _tag }, "delete from SYS_BU_SPLIT_ARC where BU_SLPIT_GUID = ?", split);
            KeepSetting("SU", "UAShowJournal");
            Start();

            Click("JournalKey");
            var wnd = Get<UAView.JournalWnd>(_mv, "_JournalWnd");
            MandantSelection(wnd._uaJouralCtrl1).SetMandantSelected(1, 0, 0);
            Pump();

            var rows = Rows<UAJournalMainAddInfo>(Get<UltraGrid>(wnd._uaJouralCtrl1, "_ugMain"));
            Assert.True(wnd.Visible);
            Assert.Equal(uids.OrderBy(u => u), rows.Where(r => r.Text == "Buchung " + _tag).Select(r => r.HEFT_ID).OrderBy(u => u));
            Assert.Contains(rows, r => r.Belegfeld_1 == "RE-" + _tag + "2" && r.Konto == 70001 && Math.Abs(r.Brutto.Value) == 238.0);
            // a booking activated: the archived split of the second in the lower grid
            var main = Get<UltraGrid>(wnd._uaJouralCtrl1, "_ugMain");
            foreach (string uid in uids)
            {
                main.ActiveRow = main.Rows.Cast<UltraGridRow>().Single(r => ((UAJournalMainAddInfo)r.ListObject).HEFT_ID == uid);
                Pump();
            }
            var splits = Rows<UAJournalSplitAddInfo>(Get<UltraGrid>(wnd._uaJouralCtrl1, "_ugSplit"));
            Assert.Equal("Teilbuchung " + _tag, Assert.Single(splits).Text);
            Assert.Empty(_dialogs);
            Assert.Empty(_errors);
        }
        // The SEPA journal is a tool of the OEM RALTAVIA (MainView's Load removes it elsewhere).
        [Fact]
        public void SepaJournalListsTheMandantsArchivedPayments()
        {
            Make("insert into SYSPARA_ (NAME, INT_WERT, CHAR_WERT) values ('OEM', ?, 'RALTAVIA')", new object[] { (int)UAManagement.OEM_TYPE.RALTAVIA },
                "delete from SYSPARA_ where NAME = 'OEM'");
            var ids = new List<string>();
            for (int i = 1; i <= 2; i++)
            {
                string id = Guid.NewGuid().ToString("N");
                ids.Add(id);
                Make("insert into SYS_ZV_ARC (ID, MANDNR, KANZLEI, BETRIEBNR, FIBU, HEFT_ID, ARCHIVID, BEZAHLT_AM, KREDITOR_NR, BELEGNR1, ZAHLUNGSBETRAG, EMPFAENGER_NAME, EMPFAENGER_IBAN, SEPA_STATE) " +
                    "values (?, 1, 0, 0, 0, ?, ?, '2026-12-18', 70001, ?, ?, ?, 'DE02120300000000202051', 1)",
                    new object[] { id, id, id, "RE-" + _tag + i, 119.0m * i, "Lieferant " + _tag }, "delete from SYS_ZV_ARC where ID = ?", id);
            }
            KeepSetting("SU", "UAShowSEPAJournal");
            Start();
            var tbm = Get<UltraToolbarsManager>(_mv, "ultraToolbarsManager1");
            Assert.True(tbm.Ribbon.Tabs["Ansicht_"].Groups["Fenster"].Tools.Exists("SEPAJournalKey"));

            Click("SEPAJournalKey");
            var wnd = Get<UAView.SEPAJournalWnd>(_mv, "_sepaJournalWnd");
            MandantSelection(wnd._uvSEPAJournalCtrl1).SetMandantSelected(1, 0, 0);
            Pump();

            var rows = Rows<UAManagement.Fibu.ZV_ARCInfo>(Get<UltraGrid>(wnd._uvSEPAJournalCtrl1, "gridZV"));
            Assert.True(wnd.Visible);
            Assert.Equal(ids.OrderBy(u => u), rows.Where(r => r.EMPFAENGER_NAME == "Lieferant " + _tag).Select(r => r.ARCHIVID).OrderBy(u => u));
            Assert.Contains(rows, r => r.BELEGNR1 == "RE-" + _tag + "2" && r.ZAHLUNGSBETRAG == 238m);
            Assert.Empty(_dialogs);
            Assert.Empty(_errors);
        }

        [Fact]
        public void FollowUpsListTheUsersFollowUp()
        {
            string uid = Guid.NewGuid().ToString("N"), doc = Guid.NewGuid().ToString("N");
            Make("insert into SYS_WIEDERVORLAGE (UID, HEFT_ID, WV_DATUM, AN_WEN, EMPFAENGERART, BETREFF, VON_WEM, MANDANTNR, FIBU) values (?, ?, '2026-12-21 09:00:00', 'SU', 0, ?, '[SU] - Systemverwalter', 1, 0)",
                new object[] { uid, doc, "Rechnung prüfen " + _tag }, "delete from SYS_WIEDERVORLAGE where UID = ?", uid);
            KeepSetting("SU", "UAShowWiedervorlagen");
            Start();

            Click("Wiedervorlagen");
            var wnd = Get<UAView.WiedervorlagenWnd>(_mv, "_WiedervorlagenWnd");
            Pump();

            var rows = Rows<UAManagement.Wiedervorlage.SysWiedervorlageInfoExt>(Get<UltraGrid>(wnd.wiedervorlagenCtrl1, "wvGrid"));
            Assert.True(wnd.Visible);
            var row = Assert.Single(rows, r => r.UID == uid);
            Assert.Equal(doc, row.HEFT_ID);
            Assert.Equal("Rechnung prüfen " + _tag, row.BETREFF);
            Assert.Equal(new DateTime(2026, 12, 21, 9, 0, 0), row.WV_DATUM);
            Assert.Empty(_dialogs);
            Assert.Empty(_errors);
        }
        // A user setting the test changes is set back afterwards.
        void KeepSetting(string user, string key)
        {
            object old = Scalar("select WERT from SYS_USER_PREF where KUERZEL = ? and SCHLUESSEL = ?", user, key);
            _undo.Add(() => Exec(old == null ? "delete from SYS_USER_PREF where KUERZEL = ? and SCHLUESSEL = ?"
                : "update SYS_USER_PREF set WERT = ? where KUERZEL = ? and SCHLUESSEL = ?", old == null ? new object[] { user, key } : new[] { old, user, key }));
        }

        string Setting(string user, string key)
        {
            return (string)Scalar("select WERT from SYS_USER_PREF where KUERZEL = ? and SCHLUESSEL = ?", user, key);
        }

        // The dialog of type T is worked in once, from its message loop (its actions may open
        // further dialogs, which the next ticks handle).
        void OnDialog<T>(System.Action<T> act) where T : Form
        {
            _onDialog = f =>
            {
                if (!(f is T))
                    return false;
                bool busy = true;
                _onDialog = x => x == f && busy;
                // disposed with the test (the program leaves it to the finalizer, which under Mono
                // lays out its owner again, a disposed main window)
                _worked.Add(f);
                f.BeginInvoke((MethodInvoker)(() => { act((T)f); busy = false; }));
                return true;
            };
        }

        static Control Find(Control c, Func<Control, bool> match)
        {
            return match(c) ? c : c.Controls.Cast<Control>().Select(x => Find(x, match)).FirstOrDefault(x => x != null);
        }

        [Fact]
        public void StandardFieldsDialogSavesTheUsersFields()
        {
            KeepSetting("SU", "UVStandardFieldSettings");
            Start();
            OnDialog<Dralalio.UACommonDlg.DlgUV_SysFieldsSettings>(f =>
            {
                foreach (string box in new[] { "uchbARCHIVORDNER", "uchbLock_Mode", "uchbSYS_ORIGINALE", "uchbSYS_STATUS" })
                    Get<CheckBox>(f, box).Checked = false;
                Get<CheckBox>(f, "uchbARCHIVAR").Checked = true;
                Get<CheckBox>(f, "uchbDOC_LINK").Checked = true;
                Get<Button>(f, "ButOK").PerformClick();
            });

            Click("Standardfelder");

            var saved = UV_SYSFIELDS.A_NAME | UV_SYSFIELDS.A_DATUM | UV_SYSFIELDS.A_ZEIT | UV_SYSFIELDS.FULLNAME | UV_SYSFIELDS.DOC_LINK;
            Assert.Equal(((int)saved).ToString(), Setting("SU", "UVStandardFieldSettings"));
            Assert.Equal(saved, _uc.Data.UVStandardFieldSettings);
            Assert.Contains(_dialogs, d => d.Contains("erst bei dem erneuten Suchen wirksam"));
            Assert.Empty(_errors);
        }

        // The styles of DEF_BIN\styles (a style library file made here): the one picked is the user's style.
        [Fact]
        public void StyleDialogSavesThePickedStyle()
        {
            KeepSetting("SU", "VIEW_UASTYLE");
            Start();
            string dir = Path.Combine(_sc.Data.DirectoryContext.DEF_BIN, "styles"), file = Path.Combine(dir, "Journal" + _tag + ".isl");
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, "<?xml version=\"1.0\"?><styleLibrary />");
            _undo.Add(() => File.Delete(file));
            OnDialog<UAStyleBrowserExample.UAStyleEx>(f =>
            {
                var list = (ListBox)Find(f, c => c is ListBox);
                list.SelectedItem = list.Items.Cast<UAStyleBrowse.StyleItem>().Single(i => i.Description == "Journal" + _tag);
                ((Button)Find(f, c => c is Button && c.Text == "Stil übernehmen")).PerformClick();
                f.Close();
            });

            Click("LoadStyle");

            Assert.Equal("Journal" + _tag + ".isl", Setting("SU", "VIEW_UASTYLE"));
            Assert.Equal(file, Infragistics.Win.AppStyling.StyleManager.LoadedFile);
            Assert.Empty(_dialogs);
            Assert.Empty(_errors);
        }

        // A user of the test's own changes its password; the new one is what the sign-in checks.
        [Fact]
        public void PasswordDialogStoresTheNewPassword()
        {
            string user = "P" + _tag;
            Make("insert into BENUTZER (KUERZEL, NAME, RECHTE, WIN_KTO_PASSWD) values (?, 'Passwort-Test', ?, MD5('alt-2026'))",
                new object[] { user, new string('1', 20).PadRight(255, '0') }, "delete from BENUTZER where KUERZEL = ?", user);
            _undo.Add(() => Exec("delete from SYS_SESSIONS where USER_ID = ?", user));
            _undo.Add(() => UAManagement.FENSAREX.User.DeleteUserOrdnerView(user, _con, _sc.Data.DBContext.DbType));
            Start(user, "alt-2026");
            OnDialog<DlgChangePwd>(f =>
            {
                Get<TextBox>(f, "tbCurPwd").Text = "alt-2026";
                Get<TextBox>(f, "tbNewPwd").Text = "Neu-2026";
                Get<TextBox>(f, "tbNewPwdRepeat").Text = "Neu-2026";
                Get<Button>(f, "btnOK").PerformClick();
            });

            Click("Passwort ändern");

            string clear = "";
            new UAManagement.Helpers.Blowfish("<BLOWFISH_KEY>").DecryptStr(user, (string)Scalar("select PASSWORT from BENUTZER where KUERZEL = ?", user), ref clear);
            Assert.Equal("Neu-2026", clear);
            Assert.Equal(new[] { "Dralalio: Das Passwort wurde erfolgreich aktualisiert!" }, _dialogs);
            Assert.Empty(_errors);
        }
    }
}
