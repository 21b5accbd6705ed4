// Missing own type: common_cs.Zipper, the zip archive that the export code of 007, 008,
// 013, 041 and 047 builds (AddItem, AddDirectory, Save, SaveProgress, MaxOutputSegmentSize for split
// archives, NumberOfSegmentsForMostRecentSave). All of that is DotNetZip's ZipFile (package
// DotNetZip, referenced by this project), so Zipper is a ZipFile.
namespace common_cs
{
    public class Zipper : Ionic.Zip.ZipFile
    {
        public Zipper()
        {
        }
    }
}
