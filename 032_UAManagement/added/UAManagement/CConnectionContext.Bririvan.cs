// Added for the build: CConnectionContext.BririvanConnectionString, the older name of the
// connection string to the Unides database (the older copy of UAManagement still calls the
// product "Bririvan", see its GetBririvanConnStr). The Wawi CSV2Order screens read it.
namespace UAManagement
{
    public partial class CConnectionContext
    {
        /// <summary>Same value as UnidesConnectionString.</summary>
        public string BririvanConnectionString
        {
            get { return UnidesConnectionString; }
        }
    }
}
