using System;
using Infragistics.Win.UltraWinToolbars;
using System.IO;
using System.Windows.Forms;
using UAManagement.Interfaces;
using Dralalio.Context;

namespace common_cs.Toolbar
{
    public class ToolbarHelper
    {
        /// <summary>
        /// Speichern einer Toolbarmanagerkonfiguration, siehe auch CreateConfigFileProvider
        /// </summary>
        /// <param name="systemContext">Context</param>
        /// <param name="ToolbarsManager">ToolbarManager mit der aktuellen Konfiguration</param>
        /// <param name="strStyleListFile">Dateiname, der Konfiguration angehängt wird</param>
        /// <param name="bSaveCustomizations">True=Auch die Standardeinstellungen der Toolbars speichern</param>
        public void SaveToolBarManagerAsXml(CSystemContext systemContext, UltraToolbarsManager ToolbarsManager, String strStyleListFile, bool bSaveCustomizations)
        {
            try
            {
                IUserConfigProvider Provider = CHelpers.CreateConfigFileProvider(systemContext, strStyleListFile);
                MemoryStream stream = new MemoryStream();
                ToolbarsManager.SaveAsXml(stream, bSaveCustomizations);
                Provider.Save(stream);

            }
            catch (Exception)
            {
                MessageBox.Show(null, "Die Einstellungen der ToolBar konnten nicht gespeichert werden.", "Toolbar", 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

        }

        /// <summary>
        /// Speichern einer Toolbarmanagerkonfiguration in eine Datei
        /// </summary>
        /// <param name="sPath">Verzeichnis der Konfigurationsdatei</param>
        /// <param name="ToolbarsManager">ToolbarManager mit der aktuellen Konfiguration</param>
        /// <param name="strStyleListFile">Dateiname, der Konfiguration angehängt wird</param>
        /// <param name="bSaveCustomizations">True=Auch die Standardeinstellungen der Toolbars speichern</param>
        public static void SaveToolBarManagerAsXml(string sPath, UltraToolbarsManager ToolbarsManager, String strStyleListFile, bool bSaveCustomizations)
        {
            try
            {
                ToolbarsManager.SaveAsXml(Path.Combine(sPath, strStyleListFile), bSaveCustomizations);
            }
            catch (Exception)
            {
                MessageBox.Show(null, "Die Einstellungen der ToolBar konnten nicht gespeichert werden.", "Toolbar",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }


        /// <summary>
        /// Konfiguration von toMerge mit den Dialogeinstellungen mergen (Dateibasierter Version)
        /// </summary>
        /// <param name="toMerge">UltraToolbarsManager, an den die Konfiguration angefügt werden soll</param>
        /// <param name="strIni">Pfad+Dateiname mit der individuellen Konfiguration</param>
        public static void MergeToolbarManager(UltraToolbarsManager toMerge, String strIni)
        {
            if (!File.Exists(strIni))
                return;
            UltraToolbarsManager newManager = new UltraToolbarsManager();
            string manager_ini = strIni;
            try
            {
                newManager.LoadFromXml(manager_ini);
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());
                return;
            }

            toMerge.Ribbon.QuickAccessToolbar.Location = newManager.Ribbon.QuickAccessToolbar.Location;
            toMerge.Ribbon.DisplayMode = newManager.Ribbon.DisplayMode;

            ToolsCollection t1 = newManager.Ribbon.QuickAccessToolbar.Tools;
            RootToolsCollection t2 = toMerge.Tools;
            foreach (ToolBase tb in t1)
            {
                foreach (ToolBase tb2 in t2)
                {
                    if (tb2.Key == tb.Key && !toMerge.Ribbon.QuickAccessToolbar.Tools.Exists(tb.Key))
                    {
                        toMerge.Ribbon.QuickAccessToolbar.Tools.AddTool(tb.Key);
                        //z.B. nicht mehr vorhande Toolbarelemente werden hier nicht berücksichtig
                    }
                }
            }
        }

        /// <summary>
        /// Konfiguration von toMerge mit den Dialogeinstellungen mergen (Benutzerkonfigurationsspeicherversion)
        /// </summary>
        /// <param name="sysContext">Context</param>
        /// <param name="toMerge">UltraToolbarsManager, an den die Konfiguration angefügt werden soll</param>
        /// <param name="strIni">Pfad+Dateiname mit der individuellen Konfiguration</param>
        public void MergeToolbarManager(CSystemContext sysContext, UltraToolbarsManager toMerge, String strIni)
        {
            UltraToolbarsManager newManager = new UltraToolbarsManager();
            IUserConfigProvider Provider = CHelpers.CreateConfigFileProvider(sysContext, Path.GetFileName(strIni));
            try
            {
                byte[] manager_cfg = Provider.Load();
                if (manager_cfg.Length == 0)
                    return;

                using (var input = (new MemoryStream(manager_cfg)))
                {
                    newManager.LoadFromXml(input);
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());
                return;
            }
            toMerge.Ribbon.QuickAccessToolbar.Location = newManager.Ribbon.QuickAccessToolbar.Location;
            toMerge.Ribbon.DisplayMode = newManager.Ribbon.DisplayMode;
            ToolsCollection t1 = newManager.Ribbon.QuickAccessToolbar.Tools;
            RootToolsCollection t2 = toMerge.Tools;
            foreach (ToolBase tb in t1)
            {
                foreach (ToolBase tb2 in t2)
                {
                    if (tb2.Key == tb.Key && !toMerge.Ribbon.QuickAccessToolbar.Tools.Exists(tb.Key))
                    {
                        toMerge.Ribbon.QuickAccessToolbar.Tools.AddTool(tb.Key);
                        //z.B. nicht mehr vorhande Toolbarelemente werden hier nicht berücksichtig
                    }
                }
            }
        }

    }
}
