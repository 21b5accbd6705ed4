/*
 * Mutable bag of document file paths, text file paths, index field names and values, and a ZielARO
 * string.
 */
using System.Collections.Generic;

namespace common_cs;

public class UAPrnDescripter
{
    List<string> slDocFiles = new List<string>();
    List<string> slTxtFiles = new List<string>();
    /// <summary>
    /// The lists start empty, but the setters accept any list, including null. Nothing keeps names
    /// and values at the same length.
    /// </summary>
    List<string> _IndexFieldNames = new List<string>();
    List<string> _IndexFieldValues = new List<string>();
    string _ZielARO;

    public List<string> DocFiles { get { return slDocFiles; } set { slDocFiles = value; } }
    public List<string> TxtFiles { get { return slTxtFiles; } set { slTxtFiles = value; } }
    public List<string> IndexFieldNames { get { return _IndexFieldNames; } set { _IndexFieldNames = value; } }
    public List<string> IndexFieldValues { get { return _IndexFieldValues; } set { _IndexFieldValues = value; } }
    public string ZielARO { get { return _ZielARO; } set { _ZielARO = value; } }
}
