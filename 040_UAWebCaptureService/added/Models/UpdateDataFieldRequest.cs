// Added: the request of CapIndexController "UpdateDependentFields" was missing. Written from its
// caller: the fields of the mask (the folder is taken from the first) and the document's index,
// whose values the dependent fields are recomputed in and which is sent back.
using UAManagement.Archiv;
using UAWebCommon.Models;

namespace UAWebCaptureService.Models
{
    public class UpdateDataFieldRequest
    {
        public FeldInfoExt[] feldInfos { get; set; }
        public CapIndexInfoObjects idx { get; set; }
    }
}
