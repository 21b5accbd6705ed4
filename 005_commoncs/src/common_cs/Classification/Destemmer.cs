using System.Text;
using System.Text.RegularExpressions;

namespace common_cs.Classification
{
    /// <summary>
    /// German stemmer for the classifier's terms: umlauts folded, common endings (-em, -er, -nd,
    /// -e, -s, -n, -t) removed while the word stays longer than three letters (after the CISTEM
    /// procedure).
    /// </summary>
    public class Destemmer
    {
        public string Stem(string sWord)
        {
            if (string.IsNullOrEmpty(sWord))
                return sWord;
            string w = sWord.ToLowerInvariant()
                            .Replace("ü", "u").Replace("ö", "o").Replace("ä", "a").Replace("ß", "ss");
            w = Regex.Replace(w, @"(.)\1", "$1*");
            w = w.Replace("sch", "$").Replace("ei", "%").Replace("ie", "&");

            while (w.Length > 3)
            {
                if (w.Length > 5 && (w.EndsWith("em") || w.EndsWith("er") || w.EndsWith("nd")))
                    w = w.Substring(0, w.Length - 2);
                else if (w.EndsWith("e") || w.EndsWith("s") || w.EndsWith("n") || w.EndsWith("t"))
                    w = w.Substring(0, w.Length - 1);
                else
                    break;
            }

            w = w.Replace("&", "ie").Replace("%", "ei").Replace("$", "sch");
            StringBuilder sb = new StringBuilder();
            foreach (char c in w)
                sb.Append(c == '*' && sb.Length > 0 ? sb[sb.Length - 1] : c);
            return sb.ToString();
        }
    }
}
