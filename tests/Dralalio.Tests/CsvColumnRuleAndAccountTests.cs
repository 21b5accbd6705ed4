using System;
using System.Collections.Generic;
using common_cs.AppSettings;
using common_cs.AppSettings.SubListSettings;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.CSVConnector;
using Dralalio.UACommonUD.Konten;
using Dralalio.UACommonUD.Rules;
using UAManagement.CAbgleich;
using UAManagement.Fibu;
using Xunit;

namespace Dralalio.Tests
{
    // The placeholder column of a CSV import, the comparison of two cost split rules, a personal
    // account added without its office, the lock flag of rule-set templates and the sub-list
    // dialog of the CSV settings. Runs on this machine's configuration and database with rows of
    // its own, removed afterwards.
    public sealed class CsvColumnRuleAndAccountTests : IDisposable
    {
        readonly CSystemContext _sc = new CSystemContext(false);
        readonly int _mand = 900000 + new Random().Next(90000);
        readonly string _tmpl = "UD_Vorlage_Test_" + Guid.NewGuid().ToString("N").Substring(0, 10);

        // A mapping that names its CSV column by the placeholder "Feld [n]" finds the n-th column.
        [Fact]
        public void PlaceholderColumnNameFindsTheColumnByItsIndex()
        {
            var table = new DataTable();
            table.Columns.Add("KtoNr");
            table.Columns.Add("Name");

            Assert.Same(table.Columns[1], ColumnSetting.GetColumn("Feld [1]", table.Columns));
        }

        // A rule without suggestion data differs from a rule with booking suggestions.
        [Fact]
        public void CostSplitRuleWithoutSuggestionsDiffersFromOneWithSuggestions()
        {
            var without = new RuleDataKostSplit();
            var with = new RuleDataKostSplit
            {
                VorschlagInfo = new SysVorschlagInfo { Buchungsvorschlaege = new[] { new SysBuVorschlagInfo() } }
            };

            Assert.False(without.IsEqual(with));
        }

        // A personal account added with office -1 is found under the key that Edit and Delete use.
        [Fact]
        public void AccountAddedWithoutOfficeIsFoundUnderTheClientNumber()
        {
            using (var konten = new CKonten(_sc, null))
            {
                var pk = new CPersonenkonto(70001, KontoTyp.Kreditor, _mand, -1, 0, _sc.Data.Fibu);
                pk.Bezeichung = "Elektro Blitz GmbH";

                Assert.Equal(0, konten.Add(pk));
            }
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Assert.NotNull(PersonenKonto.GetById(_mand, _mand, (int)_sc.Data.Fibu, 0, 70001, (int)KontoTyp.Kreditor, con, false));
            }
        }

        // A template saved and released reads as unlocked; one still held by its editor as locked.
        [Fact]
        public void RuleTemplatesReportWhetherTheyAreLocked()
        {
            string conn = _sc.Data.DBContext.ConnStrUD;
            Mask free = Mask.CreateNewMask(_tmpl + "F", "frei", "", "SU", -2, 0, 0, 0, Mask_Art.RULE_TEMPLATE, _sc.Data.Fibu);
            free.SaveMaskToDB(conn, "SU");
            free.UnlockMask(conn, "SU");
            Mask held = Mask.CreateNewMask(_tmpl + "H", "gesperrt", "", "SU", -2, 0, 0, 0, Mask_Art.RULE_TEMPLATE, _sc.Data.Fibu);
            held.SaveMaskToDB(conn, "SU");

            var templates = new RuleTemplate(conn, _sc.Data.Fibu).GetRuleTemplates();

            Assert.Equal(new[] { false, true }, new[] { templates.Single(m => m.Name == _tmpl + "F").Locked, templates.Single(m => m.Name == _tmpl + "H").Locked });
        }

        // Export fields handed to the sub-list dialog of the CSV settings (built without lists, as
        // the settings grid builds it) hang their setting views on that dialog.
        [Fact]
        public void SubListDialogTakesItsFieldsAndTheirViews()
        {
            using (var dlg = new DlgSubListSettings())
            {
                var item = new SubItem { sName = "Belegdatum", svProperty = new CSettingView() };
                dlg.SubSetItems = new List<SubItem> { item };
                Assert.Same(dlg, item.svProperty.Parent);
            }
        }

        public void Dispose()
        {
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                using (var cmd = new OdbcCommand("DELETE FROM LIEFERANTEN WHERE MANDNR = ?", con))
                {
                    cmd.Parameters.AddWithValue("", _mand);
                    cmd.ExecuteNonQuery();
                }
                using (var cmd = new OdbcCommand("DELETE FROM SYS_MASKEN WHERE MASK_NAME LIKE ?", con))
                {
                    cmd.Parameters.AddWithValue("", _tmpl + "%");
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
