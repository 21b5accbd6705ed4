// Added for the build: some activities name the assembly's string resources by the name they had
// in an earlier project (Activities.Properties.Resource). That name now stands for the
// resources of this assembly, ActivityLib.Resource (src/Resource.Designer.cs).
namespace Activities.Properties
{
    internal class Resource : ActivityLib.Resource
    {
        private Resource() { }
    }
}
