/*
 * Extension method that copies into first each entry of second whose key first does not yet
 * contain, so values already in first are kept. A null second leaves first unchanged.
 */
using System.Collections.Generic;
using System.Data.Odbc;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Windows.Forms.VisualStyles;
using UAManagement.Server;
using System.Security.AccessControl;

namespace common_cs
{
    public static class MergeDictionaries
    {
      public static void Merge<TKey, TValue>(
        this IDictionary<TKey, TValue> first,
        IDictionary<TKey, TValue> second)
      {
        if (second == null)
          return;
        if (first == null)
          first = (IDictionary<TKey, TValue>) new Dictionary<TKey, TValue>();
        foreach (KeyValuePair<TKey, TValue> keyValuePair in (IEnumerable<KeyValuePair<TKey, TValue>>) second)
        {
          // The ContainsKey check keeps first's value when keys clash, instead of letting Add
          // throw.
          if (!first.ContainsKey(keyValuePair.Key))
            first.Add(keyValuePair.Key, keyValuePair.Value);
        }
      }
    }
}
