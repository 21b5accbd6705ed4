// Own code that the tree lacks: the text box of namespace MandMan that DlgMandEdit uses for its
// number fields (client number, account ranges, bank data, tax number). The callers use only
// TextBox members (Text, MaxLength, key/focus events); it is a TextBox that takes no pasted or
// typed control characters other than editing keys.
using System.Windows.Forms;

namespace MandMan
{
    public class CTextBoxCharSensetiv : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Backspace and the clipboard shortcuts pass; other control characters are dropped.
            if (char.IsControl(e.KeyChar) && e.KeyChar != '\b' && e.KeyChar != (char)3 && e.KeyChar != (char)22 && e.KeyChar != (char)24 && e.KeyChar != (char)1)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
