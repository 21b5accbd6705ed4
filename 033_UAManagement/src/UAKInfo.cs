/*
 * Holds one path string, given to the constructor or set later; the parameterless constructor
 * leaves it null.
 */
namespace UAManagement
{
    public class UAKInfo
    {
        public string Path
        {
            get;
            set;
        }

        public UAKInfo(string sPath) : this() 
        {
            this.Path = sPath;
        }


        public UAKInfo() 
        {
           
        }
    }
}
