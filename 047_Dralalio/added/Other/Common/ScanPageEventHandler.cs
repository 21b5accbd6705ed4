// Missing type (survey A lists it under GdPicture, but no GdPicture call takes it): UAScan raises its
// static event PageScanned with the sender (null) and the full path of each scanned page file.
namespace Dralalio.Common
{
    public delegate void ScanPageEventHandler(object sender, string pageFilePath);
}
