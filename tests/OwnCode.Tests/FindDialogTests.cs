using System.Windows.Forms;
using ImageViewerControl;
using Xunit;

namespace OwnCode.Tests
{
    public class FindDialogTests
    {
        // The find dialog's "select between two words" marks the text from the first word to the
        // second: forward with the caret at the start of the text, and backward (second word before
        // the first) with MatchCase as well.
        [Fact]
        public void SearchAndSelectBetweenSelectsFromTheStartAndBackwardWithMatchCase()
        {
            using (RichTextBox box = new RichTextBox())
            {
                box.Text = "Rechnung Nr 4711 Betrag 59,50";

                box.Select(0, 0);
                FindDialog.SearchAndSelectBetween("Rechnung", "Betrag", RichTextBoxFinds.None, box);
                Assert.Equal("Rechnung Nr 4711 Betrag", box.SelectedText);

                box.Select(box.Text.Length, 0);
                FindDialog.SearchAndSelectBetween("Betrag", "Rechnung", RichTextBoxFinds.Reverse | RichTextBoxFinds.MatchCase, box);
                Assert.Equal("Rechnung Nr 4711 Betrag", box.SelectedText);
            }
        }
    }
}
