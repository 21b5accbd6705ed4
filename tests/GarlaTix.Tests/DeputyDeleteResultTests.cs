using System;
using Xunit;

namespace GarlaTix.Tests
{
    // Deleting several deputy entries at once through the management service (/api/man), signed
    // in behind the licence gate (WebApi): the answer tells whether every entry was deleted.
    public sealed class DeputyDeleteResultTests : IClassFixture<WebApi>
    {
        readonly WebApi _api;

        public DeputyDeleteResultTests(WebApi api)
        {
            _api = api;
        }

        // An entry already deleted before (e.g. in another window) and an existing one: the
        // existing one is deleted, and the answer is no success, since the first was not.
        [Fact]
        public void DeletingAnEntryGoneAlreadyAndAnExistingOneIsNoSuccess()
        {
            string absent = WebApi.NewUserWithoutRights(), token = WebApi.Token(absent);
            Func<int, string> add = day => (string)_api.Post(token, "api/man/SV/addstellvertreter", new
            {
                KUERZEL = absent, KuerzelFullname = "Ohne Rechte", Description = "Urlaub",
                BeginDateTime = DateTime.Now.AddDays(day).ToString("s"), EndDateTime = DateTime.Now.AddDays(day + 7).ToString("s"),
                StellvertreterTyp = 0, StellvertreterIdentifier = WebApi.NewUserWithoutRights(), StellvertreterFullname = "Ohne Rechte"
            }).Json["ResultObject"]["ID"];
            string gone = add(1), id = add(10);
            Assert.True((bool)_api.Post(token, "api/man/SV/deletestellvertreter", new[] { gone }).Json);

            Answer both = _api.Post(token, "api/man/SV/deletestellvertreter", new[] { gone, id });

            Assert.False((bool)both.Json, both.ToString());
            Assert.Equal(0L, Convert.ToInt64(WebApi.Sql("select count(*) from SYS_BENUTZER_STELLVERTRETER where ID = ?", id)));
        }
    }
}
