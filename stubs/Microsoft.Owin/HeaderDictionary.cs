// Stand-in for Katana's header collection (IHeaderDictionary): a view over the OWIN header
// dictionary (name -> values, case-insensitive). Only what the other stand-ins use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Owin
{
    public class HeaderDictionary : IEnumerable<KeyValuePair<string, string[]>>
    {
        private readonly IDictionary<string, string[]> _store;

        public HeaderDictionary(IDictionary<string, string[]> store)
        {
            if (store == null) throw new ArgumentNullException("store");
            _store = store;
        }

        /// <summary>All values of the header joined with ", ", or null when it is absent.</summary>
        public string this[string key]
        {
            get { return Get(key); }
            set { Set(key, value); }
        }

        public string Get(string key)
        {
            string[] values;
            return _store.TryGetValue(key, out values) && values != null ? string.Join(", ", values) : null;
        }

        public IList<string> GetValues(string key)
        {
            string[] values;
            return _store.TryGetValue(key, out values) ? values : null;
        }

        public void Set(string key, string value)
        {
            if (value == null) _store.Remove(key);
            else _store[key] = new[] { value };
        }

        public void SetValues(string key, params string[] values)
        {
            _store[key] = values;
        }

        public void Append(string key, string value)
        {
            string[] values;
            if (_store.TryGetValue(key, out values) && values != null)
            {
                var list = new List<string>(values) { value };
                _store[key] = list.ToArray();
            }
            else _store[key] = new[] { value };
        }

        public bool ContainsKey(string key)
        {
            return _store.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return _store.Remove(key);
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
