using System;
using System.Drawing.Printing;
using WELTADOR;
using System.Windows.Forms;
using common_cs;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

namespace Dralalio.UACommonUD.UADocPrinter
{
   /// <summary>
   /// Diese Klasse kapselt die Inhalte für den externen Druck mit dem WindowsForm-WebBrowser (IE-Control). 
   /// </summary>
   public class WebBrowserPJItem : IExternPJItem
   {
     private PAGE_UNION _page;
     private PrinterSettings _settings;

     /// <summary>
     /// Win32 call that changes the system-wide default printer.
     /// </summary>
     [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
     private static extern bool SetDefaultPrinter(string Name);

     /// <summary>
     /// Initialisiert die Klasse.
     /// </summary>
     /// <param name="page">Die zu druckende Datei (jede Datei, die der IE anzeigen kann!)</param>
     /// <param name="settings">Aktuelle Drucker-Settings</param>
     public WebBrowserPJItem(PAGE_UNION page, PrinterSettings settings)
     {
        _page = page;
        _settings = settings;
     }

     /// <summary>
     /// Holt den derzeitig eingestellten Standard-Drucker aus dem Betriebssystem.
     /// </summary>
     /// <returns>Zeichenkette mit dem Druckernamen</returns>
     private string GetDefaultPrinter()
     {
         // A new PrintDocument starts out with the system default printer.
         PrintDocument oPrintDocument = new PrintDocument();
         return oPrintDocument.PrinterSettings.PrinterName;
     }

     /// <summary>
     /// Druckt ein Dokument (externe Oberfläche)
     /// </summary>
     /// <returns>Gibt am Ende TRUE zurück</returns>
     public bool PrintExtern()
     {
       //Backup des aktuellen Defaultdruckers
       string sDefaultPrinterBk = GetDefaultPrinter();

       // Aktuelle Druckeinstellungen  in die interne Struktur übernehmen.
       SetDefaultPrinter(this._settings.PrinterName);

       // create and initialize a new WebBrowser control object
       WebBrowser wb = new WebBrowser();
       // The control is never shown; it is used only to load and print the file.
       wb.Visible = false;
       // The path must be absolute, because the Uri constructor throws on a relative path.
       wb.Url = new Uri(_page.fDocFile.strPath);

       // Wait until the WebBrowser control is finished downloading
       while (wb.ReadyState != WebBrowserReadyState.Complete)
           Application.DoEvents();

       // Print the contents of wb, without Print Dialog
       wb.Print();

       // WebBrowser.Print prints to the system default printer without a dialog, which is why the
       // chosen printer was made the default above. The previous default is restored 500 ms later
       // on a thread-pool thread. PrintExtern returns before that happens, and other programs see
       // the changed default in the meantime.
       ThreadPrint tp = new ThreadPrint(Print);
       tp.BeginInvoke(sDefaultPrinterBk, null, null);

       return true;
     }

     /// <summary>
     /// Setzt nach kurzer Wartezeit in einem eigenen Thread den Standard-Drucker zurück.
     /// </summary>
     /// <param name="url">Name des wiederherzustellenden Standard-Druckers</param>
     /// <returns>immer NULL</returns>
     private static string Print(string url)
     {
        System.Threading.Thread.Sleep(500);
        SetDefaultPrinter(url);
        return null; 
     }

     /// <summary>
     /// Prüft, ob der derzeit ausgewählte File-Name vom Backlord unterstützt wird.
     /// </summary>
     /// <param name="sFileExtension">Datei-Erweiterung</param>
     /// <returns>TRUE = supported; FALSE = not supported</returns>
     public static bool IsFileTypeSupported(string sFileExtension)
     {
         // Same list as ChromiumPrintItem.IsFileTypeSupported. The name must not be null, and
         // matching is case-insensitive.
         string Ext = Path.GetExtension(sFileExtension).ToUpper();
         if (string.IsNullOrEmpty(Ext))
            return false;

         switch (Ext.Substring(1))
         {
           case "TXT":
           case "CPP":
           case "H":
           case "CS":
           case "VB":
           case "XML":
           case "HTM":
           case "HTML":
           case "XSD":
           case "VSD":
              return true;
         }
         return false;
     }

     /// <summary>
     /// Definiert einen Delegation-Handles für das Zurücksetzen des Standard-Druckers nach dem Druck. 
     /// </summary>
     /// <param name="url">Name des Druckers</param>
     /// <returns>Fehlermeldung</returns>
     delegate string ThreadPrint(string url);
   }
}
