/*
 * Holds two strings, SLText and MLText, which are set through the constructor and can be changed
 * later through their properties.
 */
namespace Dralalio.UACommonUD
{
    public class TextAreaSelectedEventArgs
    {
        public TextAreaSelectedEventArgs(string sSLText, string sMLText)
        {
            _SLText = sSLText;
            _MLText = sMLText;
        }

        string _SLText;
        public string SLText { get { return _SLText; } set { _SLText = value; } }

        string _MLText;
        public string MLText { get { return _MLText; } set { _MLText = value; } }
    }
}
