using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using WELTADOR;
using System.IO;
using System.Drawing.Printing;
using common_cs;
using System.Windows.Forms;

namespace Dralalio.UACommonUD.UADocPrinter
{
   /// <summary>
   /// Diese Klasse kapselt die Inhalte für den externen Druck mittes Shell-Kommandos. 
   /// Kann z.B. für das Drucken von PowerPoint-Seiten verwendet werden.
   /// </summary>
   public class ShellPJItem : IExternPJItem
   {
     private PAGE_UNION _page;
     private PrinterSettings _ps;

     // Shell COM Befehl für die externe Zeichnenanwendung
     public enum ShowCommands : int
     {
         /// <summary>
         /// Values of the Win32 SW_ show-window constants. Aliases such as SW_NORMAL and
         /// SW_SHOWNORMAL share a value, as the API defines them.
         /// </summary>
         SW_HIDE = 0,
         SW_SHOWNORMAL = 1,
         SW_NORMAL = 1,
         SW_SHOWMINIMIZED = 2,
         SW_SHOWMAXIMIZED = 3,
         SW_MAXIMIZE = 3,
         SW_SHOWNOACTIVATE = 4,
         SW_SHOW = 5,
         SW_MINIMIZE = 6,
         SW_SHOWMINNOACTIVE = 7,
         SW_SHOWNA = 8,
         SW_RESTORE = 9,
         SW_SHOWDEFAULT = 10,
         SW_FORCEMINIMIZE = 11,
         SW_MAX = 11
     }

       // Declare Shell COM Routine
     [DllImport("shell32.dll")]
     static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation,
      string lpFile, IntPtr lpParameters, IntPtr lpDirectory, ShowCommands nShowCmd);

     /// <summary>
     /// Initialisiert die Instanz
     /// </summary>
     /// <param name="page">Zu druckende Datei</param>
     /// <param name="ps">Aktuelle Printer Settings</param>
     public ShellPJItem(PAGE_UNION page, PrinterSettings ps)
     {
       _page = page;
       _ps = ps;
     }

     /// <summary>
     /// Druckt eine Datein per Shell-Kommando auf dem Drucker
     /// </summary>
     /// <returns>Immer TRUE</returns>
     public bool PrintExtern()
     {
        // Hands the file to the shell "printto" verb with the chosen printer, so the program
        // registered for the extension does the printing. The outcome is not checked, and true is
        // always returned.
        CHelpers.StartProcess(_page.fDocFile.strPath, _ps.PrinterName, "printto", true, false, true, ProcessWindowStyle.Hidden);
      return true;
     }

     /// <summary>
     /// Prüft, ob eine Datei im ShellPJItem auf dem Drucker gedruckt werden kann.
     /// </summary>
     /// <param name="sFileExtension">Name der Datei</param>
     public static bool IsFileTypeSupported(string sFileExtension)
     {
         // Accepts only the office-type extensions listed below. The file name must not be null,
         // and matching is case-insensitive.
         string Ext = Path.GetExtension(sFileExtension).ToUpper();
         if (string.IsNullOrEmpty(Ext))
            return false;

         switch (Ext.Substring(1))
         {
           case "PPT":
           case "PPTX":
           case "DOC":
           case "DOCX":
           case "XLS":
           case "XLSX":
           case "RTF":
              return true;
         }
         return false;
     }
   }
}
