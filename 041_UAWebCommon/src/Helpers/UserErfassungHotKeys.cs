/*
 * Plain data holder with five public string fields for hot key and button settings.
 */
namespace UAWebCommon.Helpers
{
    public class UserErfassungHotKeys
    {
        public string HOTKEY_SAVE;
        public string HOTKEY_ACCEPT;
        public string BUTTONS_ADD;
        public string BUTTONS_ENTER;
        public string BUTTONS_SPLIT;

    }
}
