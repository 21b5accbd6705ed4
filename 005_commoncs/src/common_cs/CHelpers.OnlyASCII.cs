using System.Text;

namespace common_cs
{
    public partial class CHelpers
    {
        /// <summary>
        /// Keeps the ASCII characters of s. Callers compare the result with the input position by
        /// position (031 UAInstance.FilterPwd) and use it in file names (037), so by default every
        /// other character is replaced by '_' and the length stays; bRemove drops them instead.
        /// </summary>
        public static string OnlyASCII(string s, bool bRemove)
        {
            if (string.IsNullOrEmpty(s))
                return s ?? string.Empty;
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c < 128)
                    sb.Append(c);
                else if (!bRemove)
                    sb.Append('_');
            }
            return sb.ToString();
        }
    }
}
