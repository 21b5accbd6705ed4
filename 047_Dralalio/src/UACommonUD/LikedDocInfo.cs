/*
 * Holds a document UID together with a caption, both as plain read-write properties.
 */
namespace Dralalio.UACommonUD
{
    public class LikedDocInfo
    {
        string _DocUID;
        string _DocCaption;
        public string DocUID { get { return _DocUID; } set { _DocUID = value; } }
        public string DocCaption { get { return _DocCaption; } set { _DocCaption = value; } }

    }
}
