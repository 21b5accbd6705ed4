/*
 * Holds a field description as an external name, an internal name and an int kind; when no
 * internal name was given, it is derived from the external one on first read.
 */
namespace UAManagement.Archiv
{
    public class FelderbeschrBase
    {
        public string _externName;

        public int _art;

        public string _internName;

        public FelderbeschrBase(string extName, string intName, int art)
        {
            Initialize(extName, intName, art);
        }

        /// <summary>
        /// Single-name form: the same string serves as both the external and the internal name.
        /// </summary>
        public FelderbeschrBase(string sName, int art)
        {
            Initialize(sName, sName, art);
        }

        private void Initialize(string extName, string intName, int art)
        {
            _externName = extName;
            _art = art;
            _internName = intName;
        }

        public FelderbeschrBase() { }

        public static string GetFieldname2Description(string fieldDescription)
        {
            return Helpers.CDbFunctions.NormElementNameVorSql(fieldDescription);
        }

        public string InternName
        {
            get
            {
                // A null or empty internal name is replaced by the normalized external name and
                // cached in the field, so later reads skip the conversion.
                if (string.IsNullOrEmpty(_internName))
                {
                    _internName = GetFieldname2Description(_externName);
                }
                return _internName;
            }
        }
    }
}
