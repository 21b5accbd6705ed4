// Stand-in for GdPicture.NET 14 (namespace GdPicture14). The files of 035 and 047 that
// import this namespace use none of its types by name; the namespace only has to exist.
namespace GdPicture14
{
    public enum GdPictureStatus
    {
        OK = 0, GenericError = 1, InvalidParameter = 2, NotImplemented = 6, Aborted = 9, FileNotFound = 10
    }
}
