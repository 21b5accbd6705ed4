// Added for the build: the resources of Types that callers name (Types.Resource); the .resx is not
// in the snapshot. Default is the XAML of a new, empty workflow as the workflow designer seeds it:
// an ActivityBuilder with the "SystemVar" input argument of type CWFData that every workflow of
// the suite carries (see CTemplateBuilder, ApproveService.StartWorkflow) and an empty Flowchart.
namespace Types
{
    public static class Resource
    {
        public const string Default =
@"<Activity x:Class=""NeuerWorkflow""
  xmlns=""http://schemas.microsoft.com/netfx/2009/xaml/activities""
  xmlns:t=""clr-namespace:Types;assembly=Types""
  xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
  <x:Members>
    <x:Property Name=""SystemVar"" Type=""InArgument(t:CWFData)"" />
  </x:Members>
  <Flowchart />
</Activity>
";
    }
}
