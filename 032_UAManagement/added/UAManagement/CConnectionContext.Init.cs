// Added for the build: CConnectionContext.Init() without arguments, as UDInstance (031) and the
// UserAuthenticator (011) call it: both DSNs are then read from UA.ini (LOGIN/DSN, LOGIN/DSNDMS),
// which is what Init(string, string) does for empty names.
namespace UAManagement
{
    public partial class CConnectionContext
    {
        public Status Init()
        {
            return Init(null, null);
        }
    }
}
