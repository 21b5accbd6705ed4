using System;
using System.Data;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Dralalio.UACommonUD.UADocPrinter
{
   /// <summary>
   /// Prints a DataTable as a grid over as many pages as the rows need, with the caption and
   /// subcaption drawn on the first page only.
   /// </summary>
   public class UADataTablePJItem : IDrawablePJItem, IPrintJobItem
   {
     private PrinterSettings _setting;
     private CDataGridImageBuilder _dgiBuilder;

     /// <summary>
     /// Referenz auf die zu druckende Datentabelle
     /// </summary>
     public DataTable Table
     {
       get { return _Table; } 
       private set { _Table = value; }
     }

     /// <summary>
     /// Enthält die Überschrift
     /// </summary>
     public String Caption
     {
       get { return _sCaption; } 
       private set { _sCaption = value; }
     }

     /// <summary>
     /// Enthält die Unterschrift
     /// </summary>
     public String SubCaption
     {
       get { return _sSubCaption; } 
       private set { _sSubCaption = value; }
     }

     /// <summary>
     /// These attributes belong to the _Table field declared below; the region directive does not
     /// separate them from it.
     /// </summary>
     [EditorBrowsable(EditorBrowsableState.Never)]
     [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
     #region "Variablen"
     // Referenz auf die Datentabelle
     private DataTable _Table = null;

     // aktuelle Seite
     private int _iCurPageIndex = 0;

     // Seiteninhalt
     [EditorBrowsable(EditorBrowsableState.Never)]
     [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
     private String _sCaption = String.Empty;

     [EditorBrowsable(EditorBrowsableState.Never)]
     [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
     private String _sSubCaption = String.Empty;
     #endregion

     /// <summary>
     /// Initialisiert das Objekt
     /// </summary>
     /// <param name="settings"></param>
     /// <param name="sCaption"></param>
     /// <param name="sSubCaption"></param>
     /// <param name="tIndexData"></param>
     public UADataTablePJItem(PrinterSettings settings, String sCaption, String sSubCaption, DataTable tIndexData)
     {
       _sCaption = sCaption;
       _sSubCaption = sSubCaption;
       _Table = tIndexData;
       _setting = settings;
     }

     /// <summary>
     /// Erzeugt und zeichnet die aktuelle Seite.
     /// </summary>
     /// <param name="args">Zeichei-Kontext</param>
     public bool DrawPage(PrintPageEventArgs args)
     {
       #region "Seite neu anlegen"
       // Index 0 means a new print run. The builder is created from this first page's bounds and
       // keeps that layout for all following pages.
       if (_iCurPageIndex == 0)
       {
         // Iniitialisieren des Bildoutput-Buildes
         DataGrid dg = new DataGrid();
         dg.GridLineColor = Color.LightGray;
         dg.HeaderBackColor = Color.LightGray;

         _dgiBuilder = new CDataGridImageBuilder(dg, _Table, args.MarginBounds, args.PageBounds);
         _dgiBuilder.InitPageLayout(args.PageBounds, args.MarginBounds);

         // Überschriften und Unterschrit hinzufügen.
         _dgiBuilder.DrawCaptionText(args.Graphics, Caption, SubCaption);
         
         // Falls keine Datensätze vorhanden, Meldungsseite ausgeben und beenden.
         if (_Table.Rows.Count == 0)
         {
           // Meldungsseite mit Kopfzeile und Hinweistext auswerfen
           _dgiBuilder.DrawNoRowsText(args.Graphics, "Keine DMS-Information vorhanden.");
           // An empty table gives a single page with the caption and the notice text, and no grid.
           args.HasMorePages = false;
           return false;
         }
       }
       #endregion

       // Kopfzeile zeichnen
       _dgiBuilder.DrawHeader(args.Graphics);

       #region "Datenzeilen zeichnen"
       // Daten zeichnen und prüfen, ob noch weitere Seiten zu drucken sind.
       args.HasMorePages = _dgiBuilder.DrawRows(args.Graphics);
       // DrawRows returns true while rows remain for a following page. The builder keeps track of
       // where it stopped, and the header is repeated on every page.
       if (args.HasMorePages)
       { // Weiter
         _iCurPageIndex++;
       }
       else
       { // Ende

         // Resetting both counters lets the same item be printed again from the first row.
         _iCurPageIndex = 0;
         _dgiBuilder.RowCount = 0;
       }
       #endregion

       return args.HasMorePages;
     }
   }
}
