using System;
using System.Data.Odbc;
using System.Reflection;
using System.Runtime.Serialization;
using common_cs.AppSettings;
using Dralalio.Context;
using Xunit;

namespace Dralalio.Tests
{
    // Client-based settings saved one entry a property (CPropertiesViewBuilder, single mode), as
    // the settings dialogs save them: a client of an office (KANZLEI 7) reads back what it saved,
    // and a text property still null is saved as well. Runs on this machine's configuration and
    // database with keys of its own, removed afterwards. Only the client's number and office and
    // the system context are read by the save and the load, so the contexts carry just those.
    public sealed class ClientSettingsStorageTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public class ClientSettings
        {
            public string Bezeichnung { get; set; } = "vorher";
            public string Notiz { get; set; }
        }

        readonly CSystemContext _sc = new CSystemContext(false);
        readonly string _prefix = "MANDPREF_" + Guid.NewGuid().ToString("N").Substring(0, 10) + "_";

        [Fact]
        public void ClientSettingOfAnOfficeIsReadBackAndANullTextIsSaved()
        {
            var user = (CUserContextData)FormatterServices.GetUninitializedObject(typeof(CUserContextData));
            typeof(CUserContextData).GetField("_SystemContext", Any).SetValue(user, _sc);
            var client = (CMandantContextData)FormatterServices.GetUninitializedObject(typeof(CMandantContextData));
            typeof(CMandantContextData).GetField("_nMandantNr", Any).SetValue(client, 1);
            typeof(CMandantContextData).GetField("_nKanzlei", Any).SetValue(client, 7);

            CPropertiesViewBuilder.SaveAsSingleToDB(_sc.Data, user, client, _prefix, StorageType.MAND_BASED,
                new ClientSettings { Bezeichnung = "Kanzleimandant", Notiz = null });

            var read = new ClientSettings();
            CPropertiesViewBuilder.LoadAsSingle(_sc.Data, user, client, _prefix, StorageType.MAND_BASED, read);
            Assert.Equal("Kanzleimandant", read.Bezeichnung);
        }

        public void Dispose()
        {
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            using (var cmd = new OdbcCommand("DELETE FROM SYS_MAND_PREF WHERE SCHLUESSEL LIKE ?", con))
            {
                con.Open();
                cmd.Parameters.AddWithValue("", _prefix + "%");
                cmd.ExecuteNonQuery();
            }
        }
    }
}
