// Stand-in for Katana's IReadableStringCollection (query string and form values), written from
// the callers: context.Parameters["scope"] in 003 ApplicationOAuthServerProvider (null when absent)
// and Request.Query.Get(name) for a query-string token provider.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Owin
{
    public class ReadableStringCollection : IEnumerable<KeyValuePair<string, string[]>>
    {
        private readonly IDictionary<string, string[]> _store;

        public ReadableStringCollection(IDictionary<string, string[]> store)
        {
            _store = store ?? new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>The values of <paramref name="key"/> joined with ",", or null when absent.</summary>
        public string this[string key]
        {
            get { return Get(key); }
        }

        public string Get(string key)
        {
            string[] values;
            return _store.TryGetValue(key, out values) && values != null ? string.Join(",", values) : null;
        }

        public IList<string> GetValues(string key)
        {
            string[] values;
            return _store.TryGetValue(key, out values) ? values : null;
        }

        /// <summary>Parses "a=1&amp;b=2" (query string or url-encoded form body).</summary>
        public static ReadableStringCollection Parse(string text)
        {
            var lists = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrEmpty(text))
            {
                if (text[0] == '?') text = text.Substring(1);
                foreach (string part in text.Split('&'))
                {
                    if (part.Length == 0) continue;
                    int eq = part.IndexOf('=');
                    string name = Decode(eq < 0 ? part : part.Substring(0, eq));
                    string value = eq < 0 ? "" : Decode(part.Substring(eq + 1));
                    List<string> list;
                    if (!lists.TryGetValue(name, out list)) lists[name] = list = new List<string>();
                    list.Add(value);
                }
            }
            var store = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in lists) store[pair.Key] = pair.Value.ToArray();
            return new ReadableStringCollection(store);
        }

        private static string Decode(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        public IEnumerator<KeyValuePair<string, string[]>> GetEnumerator()
        {
            return _store.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
