using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Bririvan.UDInputMaskCtrl;
using Dralalio.Context;
using UAManagement.Archiv;
using Xunit;

namespace OwnCode.Tests
{
    // The appended fields of the invoice entry mask (AppendedFeldInPanelBuilder): built for one
    // document, then refilled for the next one as the mask does on a document change.
    public class AppendedFieldPanelTests
    {
        static Feldbeschreibung Field(string name, int extArt, int art, string value)
        {
            return new Feldbeschreibung { szName = name, ExtArt = extArt, art = art, Value = value, xa = 10, ya = 20, xe = 160, ye = 40 };
        }

        static AppendedFeldInPanelBuilder Build(UserControl panel, Feldbeschreibung field)
        {
            return new AppendedFeldInPanelBuilder(panel, new List<Feldbeschreibung> { field }, 0, "", 1, "Mandant 1", false, 0, 0, FIBU.DATEV, new CultureInfo("de-DE"));
        }

        // A field of a kind above 100 is shown as a text box; the next document's value replaces
        // the previous one.
        [Fact]
        public void FieldOfAKindAbove100ShowsTheValueOfTheNextDocument()
        {
            using (var panel = new UserControl())
            using (AppendedFeldInPanelBuilder builder = Build(panel, Field("Projekt", 150, 0, "Altbau")))
            {
                builder.SetMaskValues(new List<Feldbeschreibung> { Field("Projekt", 150, 0, "Neubau") }, false);

                Assert.Equal("Neubau", panel.Controls["Projekt"].Text);
            }
        }

        // A read-only mask shows a date field of a document that has no date yet as empty.
        [Fact]
        public void ReadOnlyDateFieldWithoutAValueShowsEmpty()
        {
            using (var panel = new UserControl())
            using (AppendedFeldInPanelBuilder builder = Build(panel, Field("Leistungsdatum", INPUTART.InputArtText, (int)Feldbeschreibung.eArt.DATUM, "")))
            {
                builder.SetMaskValues(new List<Feldbeschreibung> { Field("Leistungsdatum", INPUTART.InputArtText, (int)Feldbeschreibung.eArt.DATUM, null) }, true);

                Assert.Equal("", panel.Controls["Leistungsdatum"].Text);
            }
        }

        // A list field without favourites is a combo box without the "+" button of the favourites
        // list, so no button is placed on the panel.
        [Fact]
        public void ListFieldWithoutFavouritesGetsNoAddButton()
        {
            using (var panel = new UserControl())
            using (AppendedFeldInPanelBuilder builder = Build(panel, Field("Zahlart", INPUTART.InputArtDropDown, (int)Feldbeschreibung.eArt.LISTFIELD_NO_FAVORITE, "Bar")))
            {
                Assert.Empty(panel.Controls.OfType<ErfassungControlUltra.CErfasAddButton>());
            }
        }
    }
}
