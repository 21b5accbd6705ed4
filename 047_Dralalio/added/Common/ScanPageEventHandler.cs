// Missing type (not a GdPicture one: no GdPicture call takes it): UAScan raises its
// static event PageScanned with the sender (null) and the full path of each scanned page file.
namespace Dralalio.Common
{
    public delegate void ScanPageEventHandler(object sender, string pageFilePath);
}
