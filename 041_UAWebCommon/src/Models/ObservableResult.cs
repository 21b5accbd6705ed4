using System.Runtime.Serialization;
using UAManagement;

namespace UAWebCommon.Models;

[DataContract]
public class ObservableResult<T>
{
    /// <summary>
    /// A new result counts as a single result unless the constructor says otherwise.
    /// </summary>
    private bool _bIsSingle = true;
    private CManageError _Error;
    private T[] _ResultObjectCollection;
    private T _ResultObject;

    [DataMember]
    public T[] ResultObjectCollection
    {
        get => _ResultObjectCollection;
        set => _ResultObjectCollection = value;
    }
    [DataMember]
    public T ResultObject
    {
        get => _ResultObject;
        set => _ResultObject = value;
    }

    [DataMember]
    public CManageError Error
    {
        get => _Error;
        set => _Error = value;
    }

    [DataMember]
    public bool IsSingle
    {
        get => _bIsSingle;
        set => _bIsSingle = value;
    }

    /// <summary>
    /// A result made without arguments is a single result. The collection and the single object
    /// both start as null in either mode, so callers must assign them.
    /// </summary>
    public ObservableResult() : this(true)
    {
    }

    public ObservableResult(bool bIsSingle)
    {
        this._bIsSingle = bIsSingle;
        this._Error = null;
        if (bIsSingle)
        {
            this._ResultObjectCollection = null;
        }
    }
}
