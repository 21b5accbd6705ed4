// Stand-in for GdPicture.LicenseManager: the key is kept; nothing is checked.
namespace GdPicture
{
    public class LicenseManager
    {
        public string Key { get; private set; }

        public bool RegisterKEY(string key)
        {
            Key = key;
            return true;
        }
    }
}
