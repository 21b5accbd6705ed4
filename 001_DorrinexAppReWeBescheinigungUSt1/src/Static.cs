/*
 * Helpers shared by the dialog: a trace source for logging, the profile folder that holds the
 * settings file, and a check that a rectangle is still on a connected screen.
 */
using Dorrinex.Diagnostics;
using Dorrinex.Framework.Base;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Dorrinex.App.ReWe.BescheinigungUSt1TG
{
    internal static class Static
    {
        /// <summary>
        /// The source is named after the executing assembly, so log output can be filtered per
        /// module.
        /// </summary>
        internal static TraceSource Trace = new TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
        internal static String GetProfilePath()
        {
            // ProfileHelper resolves the folder for this context. Callers treat a null or empty
            // result as "no profile" and skip the file.
            ProfileContext profileContext = new ProfileContext(ProfileType.Mandant, Dorrinex.Configuration.ModuleNumber.Buchhaltung, "KreditorFreistellungen");
            return ProfileHelper.GetProfileLocation(profileContext);
        }
        internal static Boolean IsVisibleOnAnyScreen(Rectangle rect)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                // WorkingArea leaves out taskbars. An overlap of a single pixel with any screen
                // returns true.
                if (screen.WorkingArea.IntersectsWith(rect))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
