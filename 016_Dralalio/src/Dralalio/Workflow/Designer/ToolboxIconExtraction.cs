/*
 * Looks up the WPF DrawingBrush used as a toolbox icon for an activity type or name. On first use
 * it builds a static resource dictionary from the Workflow designer's icons theme and merges an
 * activity dictionary into it. Each request turns the name into a resource key ending in "Icon". A
 * key that is missing, or whose resource is not a DrawingBrush, falls back to
 * "GenericLeafActivityIcon".
 */
using System;
using System.Xml.XPath;
using System.Windows;
using System.Windows.Media;
using System.Data.Odbc;
using System.Linq;

using System.Drawing;

using Dralalio.ApproveService;
using Dralalio.AvalWorkflowLib;
using Dralalio.Workflow;
using Dralalio.Workflow.Activities;
using Dralalio.Workflow.ActivityDesigners;

namespace Dralalio.Workflow.Designer
{
    static class ToolboxIconExtraction
    {
        static ResourceDictionary iconsDict;
        static ResourceDictionary rdActivityIcons;
        static ResourceDictionary rdActivityIcons2;
        static ResourceDictionary rdActivityIcons3;

        public static object ExtractIconResource(string iconOrtypeName)
        {
            // The theme dictionary is built on the first call and kept in the static field for all
            // later calls.
            iconsDict = iconsDict ?? new ResourceDictionary() { Source = new Uri("pack://application:,,,/System.Activities.Presentation;component/themes/icons.xaml") };
            Uri uriActivityIcons = new Uri("ActivityLib;component/ActivityDictionary.xaml", UriKind.Relative);

            if (rdActivityIcons == null)
            {
                // The activity dictionary is loaded only once, and the Contains check stops it
                // from being merged twice.
                rdActivityIcons = (ResourceDictionary)Application.LoadComponent(uriActivityIcons);
                if (!iconsDict.MergedDictionaries.Contains(rdActivityIcons))
                {
                    iconsDict.MergedDictionaries.Add(rdActivityIcons);
                }
            }

            string resourceName = GetResourceName(iconOrtypeName);

            object resource = iconsDict.Contains(resourceName) ? iconsDict[resourceName] : null;
            // Both a missing key and a resource of another type give the generic leaf icon.
            if (!(resource is DrawingBrush))
            {
                resource = iconsDict["GenericLeafActivityIcon"];
            }
            return resource;
        }

        public static object ExtractIconResource(Type type)
        {
            // A generic type passes its definition name, such as "Switch`1", and GetResourceName
            // strips the backtick part.
            return ExtractIconResource(type.IsGenericType ? type.GetGenericTypeDefinition().Name : type.Name);
        }
        static string GetResourceName(string typeName)
        {
            string procesedName = typeName;

            // Example: "System.Activities.Statements.Switch`1" becomes "Switch`1" here, then
            // "Switch" on the next line.
            procesedName = procesedName.Split('.').Last();
            procesedName = procesedName.Split('`').First();

            if (procesedName == "Flowchart")
            {
                procesedName = "FlowChart";
            } 
            
            if (procesedName == "Switch<Int32>" || procesedName == "Switch<string>")
            {
                procesedName = "SwitchIcon";
            }

            // "Sequence" becomes "SequenceIcon", while a name already ending in "Icon", such as
            // "SwitchIcon", is left as it is.
            if (!procesedName.EndsWith("Icon"))
            {
                procesedName += "Icon";
            }

            return procesedName;
        }
    }
}
