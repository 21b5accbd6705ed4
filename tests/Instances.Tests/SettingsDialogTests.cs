using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dralalio;
using LicenseModel = common_cs.LicenseModel;
using Dralalio.Common.Dlg;
using Dralalio.Context;
using Infragistics.Win.UltraWinEditors;
using Tests.Shared;
using UAManagement.FENSAREX;
using Xunit;

namespace Instances.Tests
{
    // The settings dialogs the instances open, behind the licence gate: each opened through the
    // instance's own method (modal), a value edited and OK pressed as a user would, then the
    // value read back from where the dialog's caller saves it.
    public class SettingsDialogTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        readonly CSystemContext _sc = BehindTheGate.SystemContext(true);
        readonly CUserContext _uc;
        readonly UDInstance _ud;
        readonly int _min = new Random().Next(2, 31);

        public SettingsDialogTests()
        {
            _uc = BehindTheGate.UserContext(_sc, LicenseModel.Professional);
            _ud = new UDInstance(_sc, _uc);
            InstanceTests.Start(_ud);
        }

        // Runs the instance's method; once its dialog is shown, edit sets its values and OK is pressed
        // (ok: the OK button's field; else the form's accept button, else its closing button).
        static void Ok(Action call, Action<Form> edit, string ok = null)
        {
            Exception err = null;
            var open = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && !open.Contains(x));
                if (f == null) return;
                timer.Stop();
                try
                {
                    edit(f);
                    (ok == null ? f.AcceptButton ?? f.CancelButton : Field<IButtonControl>(f, ok)).PerformClick();
                    if (f.DialogResult != DialogResult.OK)
                        throw new InvalidOperationException(f.Text + ": OK did not close the dialog");
                }
                catch (Exception ex) { err = ex; f.Close(); }
            };
            timer.Start();
            try { call(); } finally { timer.Dispose(); }
            if (err != null) throw err;
        }

        // A row of the settings dialog's property grid (DlgAppSettings), set as the grid sets it;
        // the rows before the last name open the nested settings they hold.
        static void SetRow(Form f, string category, object value, params string[] names)
        {
            object view = Field<common_cs.AppSettings.AppSettingsCtrl>(f, "appSettingsCtrl1").MainSettingView;
            for (int i = 0; ; i++)
            {
                var row = System.ComponentModel.TypeDescriptor.GetProperties(view).Cast<System.ComponentModel.PropertyDescriptor>()
                    .First(p => (i > 0 || p.Category.Trim() == category) && p.DisplayName == names[i]);
                if (i == names.Length - 1) { row.SetValue(view, value); return; }
                view = row.GetValue(view);
            }
        }

        static T Field<T>(Form f, string name) => Field<T>(f.GetType(), f, name);
        static T Field<T>(Type t, Form f, string name) => (T)t.GetField(name, Any).GetValue(f);

        string Pref(string key) => Scalar("SELECT WERT FROM SYS_USER_PREF WHERE KUERZEL = ? AND SCHLUESSEL = ?", _uc.Data.StrKuerzel, key);

        string MandPref(string key) => Scalar("SELECT WERT FROM SYS_MAND_PREF WHERE MANDANT = ? AND SCHLUESSEL = ?", _ud.MandantenContext.Data.MandantNr, key);

        string Scalar(string sql, params object[] args)
        {
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            using (var cmd = new OdbcCommand(sql, con))
            {
                con.Open();
                foreach (object a in args)
                    cmd.Parameters.AddWithValue("", a);
                return cmd.ExecuteScalar()?.ToString();
            }
        }

        [Fact]
        public void JobSettings_SavesIntervalAndClientFilter()
        {
            bool filter = !_uc.Data.EnableJobCtrlMandFilter;
            Ok(_ud.DlgJobSettings, f =>
            {
                Field<UltraComboEditor>(f, "ultraComboEditor1").SelectedIndex = _min - 1;
                Field<UltraCheckEditor>(f, "uceEnableMandantFilter").Checked = filter;
            });
            Assert.Equal((_min * 60000).ToString(), Pref("UD_Job_RefreshInterval"));
            Assert.Equal(filter ? "1" : "0", Pref("ENABLE_JOBCTRL_MANDFILTER"));
        }

        [Fact]
        public void DMSSettings_SavesInterval()
        {
            _ud.UAVorgang = new Dralalio.UACommonDlg.UAVorgangCtrl(); // the process inbox the dialog sets
            Ok(_ud.DlgDMSSettings, f => Field<UltraComboEditor>(f, "ultraComboEditor1").SelectedIndex = _min - 1);
            Assert.Equal((_min * 60000).ToString(), Pref("UD_Vorgang_RefreshInterval"));
        }

        [Fact]
        public void WorkflowOptions_SavesRedirectActionAndInterval()
        {
            object action = null;
            Ok(_ud.WorkflowOptionsDlg, f =>
            {
                var os = Field<UltraOptionSet>(f, "osView");
                os.CheckedItem = os.Items[_min % 2 * 2]; // "EMail senden" or "Keine Aktion"
                action = os.CheckedItem.DataValue;
                Field<UltraComboEditor>(f, "ultraComboEditor1").SelectedIndex = _min - 1;
            });
            Assert.Equal(action.ToString(), Pref("WORKFLOW_REDIRECT_ACTION"));
            Assert.Equal((_min * 60000).ToString(), Pref("UD_WORKFLOW_RefreshInterval"));
        }

        [Fact]
        public void KeyMapping_SavesTheBookingHotkeys()
        {
            string save = ((char)('A' + _min % 13)).ToString(), accept = ((char)('N' + _min % 13)).ToString();
            Ok(_ud.BookingHotKeysSettings, f =>
            {
                Field<ComboBox>(f, "cbSave").SelectedItem = save;
                Field<ComboBox>(f, "cbAccept").SelectedItem = accept;
            });
            Assert.Equal(save, Pref("HOTKEY_SAVE"));
            Assert.Equal(accept, Pref("HOTKEY_ACCEPT"));
        }

        [Fact]
        public void MandatoryFields_SavesTheTickedField() => FieldList(_ud.MandatoryFieldSettings, CUDFeldContext.PFLICHT_PREFIX);

        [Fact]
        public void ActiveFields_SavesTheTickedField() => FieldList(_ud.ActiveFieldsSettings, CUDFeldContext.ACTIV_PREFIX);

        // The field-list dialogs of a client of its own: the first field that can be changed is
        // ticked over, then its row in the client settings is read.
        void FieldList(Action call, string prefix)
        {
            _ud.SetMandant(new Random().Next(10000, 99999999));
            CUDFeldContext.ActiveField field = null;
            Ok(call, f =>
            {
                var boxes = (List<KeyValuePair<CheckBox, CUDFeldContext.ActiveField>>)typeof(DlgFeldListe).GetField("_boxes", Any).GetValue(f);
                var box = boxes.First(b => b.Key.Enabled);
                box.Key.Checked = !box.Key.Checked;
                field = box.Value;
            });
            Assert.Equal(field.Checked ? "J" : "N", MandPref(prefix + field.Name));
        }

        [Fact]
        public void ParallelOcr_WritesTheStartInfoFile()
        {
            int n = 0;
            Ok(_ud.ParallelOCRSettingsDlg, f =>
            {
                var nud = Field<NumericUpDown>(f, "_nudParallel");
                nud.Value = nud.Value == nud.Minimum ? nud.Maximum : nud.Minimum;
                n = (int)nud.Value;
            });
            Assert.Equal(n.ToString(), UAManagement.Helpers.CHelpFunctions.GetValueFromUnidesIni("OCR", "OCR_PARALLEL", "", UAManagement.Helpers.CHelpFunctions.GetStartInfoPath()));
        }

        [Fact]
        public void AnalyseSettings_SavesAutoAnalyse()
        {
            bool on = !_uc.Data.UD_AutoAnalyse;
            Ok(_ud.ShowAnalyseSettings, f => Field<UltraCheckEditor>(f, "chkEinladen").Checked = on, "btnApoplay");
            Assert.Equal(on ? "1" : "0", Pref("UD_AutoAnalyse"));
        }

        [Fact]
        public void DocAutosave_SavesTheOption()
        {
            int option = _min % 3;
            Ok(_ud.ShowDlgDocAutosaveSetting, f => Field<RadioButton[]>(f, "_options")[option].Checked = true);
            Assert.Equal(option.ToString(), Pref("DocAutoSave_UD"));
        }

        [Fact]
        public void TextField_SavesTheFixedEntry()
        {
            _ud.SetMandant(new Random().Next(10000, 99999999));
            Ok(_ud.TextFieldSettings, f =>
            {
                Field<RadioButton[]>(f, "_art")[3].Checked = true; // "Fester Eintrag:"
                Field<TextBox>(f, "txtEintrag").Text = "Wareneinkauf " + _min;
            });
            Assert.Equal("B", MandPref("UDTEXT_ART"));
            Assert.Equal("Wareneinkauf " + _min, MandPref("UDTEXT_EINTRAG"));
        }

        [Fact]
        public void ExternDms_SavesExportFolderAndXmlOnly()
        {
            // the administrators are given the right to change the DMS settings, as the user
            // manager gives it, and the instance is built with the user's new rights
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                GlobaleRechteInfo rights = CGlobaleRechte.GetByGroup("Administratoren", con, false);
                rights.CanChangeDmsSettings = true;
                Assert.Null(CGlobaleRechte.UpdateGlobaleRechte("Administratoren", rights, con));
            }
            var ud = new UDInstance(_sc, BehindTheGate.UserContext(_sc, LicenseModel.Professional));
            InstanceTests.Start(ud);
            string dir = "/tmp/instdlg-dms-" + _min;
            bool xmlOnly = !_sc.Data.ExtDmsExportXmlOnly;
            Ok(ud.ExternDMS, f =>
            {
                Field<TextBox>(f, "txtPath").Text = dir;
                Field<CheckBox>(f, "chkXmlOnly").Checked = xmlOnly;
            });
            CSystemContext reread = BehindTheGate.SystemContext(true);
            Assert.Equal(dir, reread.Data.DirectoryContext.ExtDMSPath);
            Assert.Equal(xmlOnly, reread.Data.ExtDmsExportXmlOnly);
        }

        [Fact]
        public void CaptureInstance_JobAndProcessSettings_SaveTheirIntervals()
        {
            var uci = new UCInstance(_sc, _uc);
            InstanceTests.Start(uci);
            uci.UAVorgang = new Dralalio.UACommonDlg.UAVorgangCtrl();
            Ok(uci.DlgJobSettings, f => Field<UltraComboEditor>(f, "ultraComboEditor1").SelectedIndex = _min - 1);
            Ok(uci.DlgDMSSettings, f => Field<UltraComboEditor>(f, "ultraComboEditor1").SelectedIndex = 31 - _min);
            Assert.Equal((_min * 60000).ToString(), Pref("UC_Job_RefreshInterval"));
            Assert.Equal(((32 - _min) * 60000).ToString(), Pref("UC_Vorgang_RefreshInterval"));
        }

        [Fact]
        public void FibuSettings_SavesTheAutomaticAccountImport()
        {
            _ud.SetMandant(new Random().Next(10000, 99999999));
            bool on = !_ud.AutoSachkontenImport;
            Ok(_ud.DlgFibuSettings, f => SetRow(f, "Automatischer Kontenimport", on, "Sachkonten"), "ubOK");
            Assert.Equal(on ? "1" : "0", MandPref("UD_KontenImportSachkonten"));
        }

        [Fact]
        public void CaptureInstance_ProcessingOptions_SaveClassifierTraining()
        {
            var uci = new UCInstance(_sc, _uc);
            InstanceTests.Start(uci);
            bool on = !_sc.Data.ClassifierSettings.ClassificTrainingEnabled;
            Ok(uci.DlgVerarbeitungsOptionen, f => SetRow(f, "Klassifikation", on, "Lernen beim Archivieren"), "ubOK");
            Assert.Equal(on, BehindTheGate.SystemContext(true).Data.ClassifierSettings.ClassificTrainingEnabled);
        }

        [Fact]
        public void DocManSettings_SaveTheActiveElementsFont()
        {
            bool bold = !_uc.Data.DocManLayoutUD.TordalioNodeAppreanceUD.FontBold_DMAE;
            Ok(_ud.EditDocManSettings, f => SetRow(f, "Aktives Element", bold, "Standard", "Fettschrift"), "ubOK");
            Assert.Equal(bold, BehindTheGate.UserContext(_sc, LicenseModel.Professional).Data.DocManLayoutUD.TordalioNodeAppreanceUD.FontBold_DMAE);
        }

        [Fact]
        public void ERechnungValidationOptions_SaveTheSystemSwitch()
        {
            bool allow = !_sc.Data.AllowE_RechnungWithoutBaseData;
            Ok(_ud.ShowERechnungValidationOptions, f => Field<CheckBox>(f, "_chkAllowWithoutBaseData").Checked = allow);
            Assert.Equal(allow, BehindTheGate.SystemContext(true).Data.AllowE_RechnungWithoutBaseData);
        }

        [Fact]
        public void CaptureInstance_TextField_SavesTheFixedEntry()
        {
            var uci = new UCInstance(_sc, _uc);
            InstanceTests.Start(uci);
            int mandant = new Random().Next(10000, 99999999);
            Assert.Equal(0, uci.SetMandant(mandant, 0, 0, -1));
            Ok(uci.TextFieldSettings, f =>
            {
                Field<RadioButton[]>(typeof(DlgTextFeld), f, "_art")[3].Checked = true;
                Field<TextBox>(typeof(DlgTextFeld), f, "txtEintrag").Text = "Eingang " + _min;
            });
            Assert.Equal("Eingang " + _min, Scalar("SELECT WERT FROM SYS_MAND_PREF WHERE MANDANT = ? AND SCHLUESSEL = ?", mandant, "UCTEXT_EINTRAG"));
        }

        [Fact]
        public void WorkflowStorage_SavesTheStacksPerOutcome()
        {
            Ok(_ud.WorkflowAblageDlg, f =>
            {
                Field<RadioButton>(f, "rbStack").Checked = true;
                foreach (ComboBox name in Field<ComboBox[]>(f, "_names").Concat(Field<ComboBox[]>(f, "_xrNames")))
                    name.Text = "Ablage " + _min;
            });
            var saved = BehindTheGate.UserContext(_sc, LicenseModel.Professional).Data.WorkflowStorageOptionTypUD;
            Assert.Equal(UAManagement.Jobs.WorkflowStorageOption.WorkflowStorageTypes.Stack, saved.WorkflowStorageType);
            Assert.Equal("Ablage " + _min, saved.ApprovedContainerName);
        }

        [Fact]
        public void DatevProExportSettings_SaveTheDocumentLink()
        {
            _ud.SetMandant(new Random().Next(10000, 99999999));
            Ok(_ud.ShowDatevProExportBD_SettingsDlg, f =>
            {
                Field<UltraTextEditor>(f, "uteDIMP_ExpDir").Text = Path.GetTempPath();
                Field<UltraCheckEditor>(f, "uchbDIMP_Beleg").Checked = true;
            }, "btnApply");
            Assert.Equal("1", MandPref("DTVBD_EXP_DIMP_BELEG"));
        }

        [Fact]
        public void ZUGFeRDSettings_SaveANewBookingSuggestion()
        {
            _ud.SetMandant(new Random().Next(10000, 99999999));
            Ok(_ud.DlgZUGFeRDKontierungsVorschlag, f => Ok(f.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().First(b => b.Text == "Neu").PerformClick, g =>
            {
                Field<UltraComboEditor>(g, "cbSTEUERART").SelectedIndex = 0;
                Field<UltraComboEditor>(g, "cbSTEUERKATEGORIE").SelectedIndex = 0;
                Field<UltraComboEditor>(g, "cbMWST").Text = "19";
                Field<TextBox>(g, "txtGKonto").Text = "4400";
            }, "btnOK"));
            var m = _ud.MandantenContext.Data;
            var saved = Dralalio.UACommonUD.CZUGFerd.GetKontierungsInfos(m.MandantNr, m.Kanzlei, m.GlbBetriebNr, (int)_sc.Data.Fibu, _sc).Result;
            Assert.Equal(4400, saved.Single().GKONTO);
        }

        [Fact]
        public void ExternUsers_SaveANewExternalUser()
        {
            _ud.SetMandant(new Random().Next(10000, 99999999));
            Ok(_ud.ExternUsersSettingsDlg, f => Ok(Field<Button>(f, "btnAdd").PerformClick, g =>
            {
                Field<TextBox>(g, "txtExternUsername").Text = "Prüfer " + _min;
                Field<TextBox>(g, "txtEMail").Text = "pruefer@example.org";
            }));
            Assert.Equal("pruefer@example.org", Scalar("SELECT EXT_EMAIL FROM EXTERN_WORKFLOW_USER WHERE MANDNR = ? AND EXT_USERNAME = ?",
                _ud.MandantenContext.Data.MandantNr, "Prüfer " + _min));
        }
    }
}
