/*
 * Event data naming a document by id together with its index values as a string-to-string
 * dictionary. The constructor stores the dictionary reference as given, so later changes by either
 * side are shared. Both properties can be reassigned after construction.
 */
using System;
using System.Collections.Generic;

namespace Dralalio.UACommonUD
{
  public class DocumentIndexChangedEventArgs : EventArgs
  {
    private Dictionary<string, string> _IndexDictionary;
    private string _sDocId = string.Empty;

    public DocumentIndexChangedEventArgs(string sDocId, Dictionary<string, string> indexDictionary)
      : base()
    {
      _sDocId = sDocId;
      _IndexDictionary = indexDictionary;
    }

    public string DocId
    {
      get
      {
        return _sDocId;
      }
      set
      {
        _sDocId = value;
      }
    }

    public Dictionary<string, string> IndexDictionary
    {
      get
      {
        return _IndexDictionary;
      }
      set
      {
        _IndexDictionary = value;
      }
    }
  }
}
