/*
 * Queues document pages, index data and DMS history as print-job items, then prints them, previews
 * them or writes them to a PDF file. CPrinter turns each page file into an item chosen by file
 * type. It groups consecutive items that one job type can handle into a CPrintJob, and Close runs
 * those jobs and empties the list. ExpDocument opens the printer on first use and closes it after
 * each document, unless bIsFolderEntry or bIsStapelEntry is set; ExpDocuments uses this to print
 * all documents in one Close. CPdfPrinter skips the dialog and sends drawable items into PDF jobs.
 * CUDPrintJob draws its items in sequence through the PrintDocument page event, using one index
 * that persists across callbacks.
 */
using common_cs;
using GdPicture14;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.Context;

namespace Dralalio.UACommonUD.UADocPrinter
{
	/// <summary>
	/// Printer
	/// </summary>
	public class CPrinter : CExport
	{

		protected PrinterSettings _setting;
		protected PrintingModus _prnModus;
		
		protected string _sErstellerKuerzel;

		protected System.IntPtr _handle;

		protected List<CPrintJob> _lstPrintJobs = null;
		protected bool _bPreviewMode = false;
		protected CUserContext _UserContext = null;
		private common_cs.UniarchModul _Modul;

		public CPrinter(CUserContext userContext, PrintingModus printModus, PrinterSettings settings, System.IntPtr handle, common_cs.UniarchModul modul)
		{
			_UserContext = userContext;

			_lstPrintJobs = new List<CPrintJob>();

			_setting = settings;
			_prnModus = printModus;

			_sErstellerKuerzel = "";

			_handle = handle;

			_Modul = modul;
		}

		protected override bool Open()
		{
			// Without print permission this returns false before any dialog is shown, so callers
			// queue nothing.
			if (!_UserContext.Data.CanPrint)
				return false;

			PrintDocument pd = new PrintDocument();

			PrintDialog PrgPrintRtf = new PrintDialog();
			PrgPrintRtf.PrintToFile = false;
			PrgPrintRtf.AllowSelection = false;
			PrgPrintRtf.AllowSomePages = false;
			PrgPrintRtf.AllowCurrentPage = false;
			PrgPrintRtf.Document = pd;

			// With no settings passed in, the dialog is shown once and its choice is kept in
			// _setting, so later Open calls reuse it without asking again.
			if (_setting == null)
			{
				PrgPrintRtf.PrinterSettings.DefaultPageSettings.PaperSize.RawKind = 9; //DIN Größe A4
				if (PrgPrintRtf.ShowDialog() == DialogResult.OK)
				{
					_setting = PrgPrintRtf.PrinterSettings;
				}
				else
					return false;
			}
			else
				PrgPrintRtf.PrinterSettings = _setting;

            foreach (PaperSize pSize in pd.PrinterSettings.PaperSizes)
            {
				Console.WriteLine("  {0}", pSize.PaperName.ToString());
				if (pSize.PaperName.Equals("Letter"))
					pd.DefaultPageSettings.PaperSize = pSize;
			}

			pd.DefaultPageSettings.Margins.Top = 1;
			pd.DefaultPageSettings.Margins.Bottom = 1;
			pd.DefaultPageSettings.Margins.Left = 1;
			pd.DefaultPageSettings.Margins.Right = 1;

			return true;
		}

		protected override bool Close()
		{
			// An empty queue still counts as success.
			if (_lstPrintJobs.Count == 0)
				return true;

			// In preview mode only the first job is shown; the Clear below drops the other jobs
			// without printing them.
			if (_bPreviewMode)
			{
				if (_lstPrintJobs.Count > 0)
					_lstPrintJobs[0].Preview();
			}
			else
			{
				foreach (CPrintJob pj in _lstPrintJobs)
					pj.Print();
			}

			// Clearing lets the same printer object run another batch.
			_lstPrintJobs.Clear();

			return true;
		}

		public override bool ExpDocument(CCapUDDocument Heftung)
		{
			return ExpDocument(Heftung.GetAsUADocumentExt(true));
		}

		public bool ExpDocuments(UADocument[] Heftungen)
		{
			if (!Open())
				return false;

			// While this flag is set, ExpDocument does not call Close, so items from all documents
			// pile up and are printed together by the single Close below. The result is true even
			// when a single document adds nothing.
			bIsFolderEntry = true;
			foreach (var Heftung in Heftungen)
				ExpDocument(Heftung);
			bIsFolderEntry = false;

			Close();

			return true;
		}

		public bool ExpDocument(UADocument Heftung)
		{
			return ExpDocument(Heftung.DocPages.ToArray(), Heftung.GetDocIndex());
		}

		public bool ExpDocument(PAGE_UNION[] pages, UADocIndex docIndex)
		{
			// Opens lazily, so a batch opens once and later calls reuse the open state.
			if (!bIsOpen)
				bIsOpen = Open();
			if (!bIsOpen)
				return false;

			//Dokument
			if (!_prnModus.IsFlagIncluded(PrintingModus.NO_DOCUMENT))
            {
				// The NO_DOCUMENT flag skips only the pages; index and DMS tables can still be
				// printed for the same document.
				AddPageUnionsToPrintQueue(pages);
            }

			//Index
			if (_prnModus.IsFlagIncluded(PrintingModus.INDEX))
			{
				DataTable docIndexTable = BuildIndexTable(docIndex);
				IPrintJobItem indexItem = new UADataTablePJItem(_setting, "Indexdaten", string.Format("(Heftung - ID : {0})", docIndex.DocUID), docIndexTable);
				AddPJItemToPrintQueue(indexItem);
			}

			//DMS Information
			if (_prnModus.IsFlagIncluded(PrintingModus.DMS))
			{
				DataTable dmsInformationTable = BuildDMSTable(docIndex);
				IPrintJobItem indexItem = new UADataTablePJItem(_setting, "DMS-Information", string.Format("(Heftung - ID : {0})", docIndex.DocUID), dmsInformationTable);
				AddPJItemToPrintQueue(indexItem);
			}
			
			// Single calls print at once; inside a folder or stack batch the caller's Close prints
			// everything.
			if (!bIsFolderEntry && !bIsStapelEntry)
				Close();

			return true;
		}

		public bool ExpPageUnions(PAGE_UNION[] pages)
		{
			if (!bIsOpen)
				bIsOpen = Open();
			if (!bIsOpen)
				return false;

			AddPageUnionsToPrintQueue(pages);

			// Unlike ExpDocument, this always closes, whatever the batch flags are.
			Close();

			return true;
		}

		public bool ExpPageUnion(PAGE_UNION page)
		{
			ExpPageUnions(new PAGE_UNION[] { page });

			return true;
		}

		public bool ExpPageUnion(PAGE_UNION page, string sDestinationPath)
		{
			ExpPageUnion(page);

			return true;
		}


		/// <summary>
		/// Pages whose file is missing or of an unsupported type yield null and are skipped without
		/// notice.
		/// </summary>
		private void AddPageUnionsToPrintQueue(IList<PAGE_UNION> pages)
		{
			foreach (var page in pages)
			{
				IPrintJobItem curPJItem = CreatePJItemFromPage(page);
				if (curPJItem == null)
					continue;
                AddPJItemToPrintQueue(curPJItem);
            }
		}

        private void AddPJItemToPrintQueue(IPrintJobItem curPJItem)
        {
            CPrintJob pj = null;
            //Wenn die aktuelle PrintJob Queue mit dem PrintJob übereinstimmmt, dann verwende die Queue
            //Ansonsten erstelle eine Neue Queue
            if (_lstPrintJobs.Count > 0)
                pj = _lstPrintJobs[_lstPrintJobs.Count - 1];
            // Only the last job is checked, so order is kept. For example, items image, image,
            // shell, image become three jobs: drawable(2), extern(1), drawable(1).
            if (pj == null || !pj.IsPJItemSupported(curPJItem))
            { //Add Print Job
                pj = CreatePrintJobFromPJItem(curPJItem);
                _lstPrintJobs.Add(pj);
            }
            else
            { //Pj exitiert bereits -> Verwende die aktuelle PJ Queue
                pj.Pages.Add(curPJItem);
            }

        }


        /// <summary>
        /// The first matching check wins, so a file type accepted by more than one item class goes
        /// to the earlier branch.
        /// </summary>
        protected virtual IPrintJobItem CreatePJItemFromPage(PAGE_UNION page)
        {
            string fileName = page.fDocFile.strPath;
            if (!File.Exists(fileName))
                return null;

            IPrintJobItem PJ = null;
            //Gdp
            if (GdpPJImageItem.IsFileTypeSupported(fileName))
            {
                PJ = new GdpPJImageItem(_setting, page, _prnModus, _handle, _sErstellerKuerzel, _UserContext.Data.SystemContext);
            }
            else if (GdpPJPdfItem.IsFileTypeSupported(fileName))
            {
                PJ = new GdpPJPdfItem(_setting, page, _prnModus, _handle, _sErstellerKuerzel);
            }
            //Shell
            else if (ShellPJItem.IsFileTypeSupported(fileName))
            {
                PJ = new ShellPJItem(page, _setting);
            }
            //CEFSharp
            else if (ChromiumPrintItem.IsFileTypeSupported(fileName))
            {
                PJ = new ChromiumPrintItem(_setting, page, _prnModus, _handle, _sErstellerKuerzel, _UserContext.Data.SystemContext);
            }
            return PJ;
        }

        protected virtual CPrintJob CreatePrintJobFromPJItem(IPrintJobItem curPJItem)
        {
            CPrintJob PJ = null;
            // The job type follows the item's interface; an item that is both drawable and extern
            // gets a drawable job.
            if (curPJItem is IDrawablePJItem)
                PJ = new CUDPrintJob(_setting);
            else if (curPJItem is IExternPJItem)
                PJ = new CExternPrintJob(_setting);

            PJ.Pages.Add(curPJItem);
			return PJ;
		}


		public void ExportPreview(IStackItem item)
		{
			// The flag is set only for the length of Export, so any Close reached meanwhile
			// previews instead of printing. Afterwards it is reset to normal printing.
			_bPreviewMode = true;
			Export(item);
			_bPreviewMode = false;
		}

		private DataTable BuildDMSTable(UADocIndex docIndex)
		{
			//Holt die Verlaufsdaten aus der History-Tabelle. Der Zugriff liefert die Zusammengefügten Daten zurück. Es ist nicht zu erkennen ob der Datensatz vom doc_index_search-View oder arch_doc_history-View zurückgegeben wird.
			CWFHistoryEntry[] docDmsHistory = null;

			// UA and Undefiniert gather the history entries of every workflow instance, in
			// instance order. HIS reads the history through the archive lookup.
			switch (_Modul)
			{
				case common_cs.UniarchModul.Undefiniert:
				case common_cs.UniarchModul.UA:
					{
						CWFInstanceInfo[] cwfInstanceInfos = CDocument.GetDocumentHistoryData(_UserContext.Data.SystemContext, docIndex.DocUID);
						List<CWFHistoryEntry> lvCWFHistoryEntries = new List<CWFHistoryEntry>();
						foreach (var item in cwfInstanceInfos)
							lvCWFHistoryEntries.AddRange(item.History.ToArray());

						docDmsHistory = lvCWFHistoryEntries.ToArray();
						break;
					}
				case common_cs.UniarchModul.HIS:
					{
						docDmsHistory = Dralalio.Common.Archive.GetDmsHistoryExt(docIndex.DocUID, _UserContext.Data.SystemContext);
						break;
					}
			}

			DataTable result = new DataTable("DMS-Information");

			result.Columns.Add("Benutzer");
			result.Columns.Add("Aktion/Anmerkung");

			foreach (var dmsItem in docDmsHistory)
			{
				// The user column combines the user info and the timestamp, in day.month.year and
				// 24-hour time format.
				string UserInfo = string.Format("{0} am {1}", dmsItem.UserInfo, dmsItem.TIME_STAMP.ToString("dd.MM.yyyy HH:mm:ss"));
				string TextInfo = dmsItem.TEXT;

				result.Rows.Add(new object[] { UserInfo, TextInfo });
			}

			return result;
		}

		private DataTable BuildIndexTable(UADocIndex docIndex)
		{
			DataTable result = new DataTable("Indexdaten");

			result.Columns.Add("Feldname");
			result.Columns.Add("Feldinhalt");


			UAManagement.Archiv.FieldInputMaskConfig config = _UserContext.Data.SystemContext.Data.GetStaticCustomMaskConfig();
			// Field names are sorted, so rows appear alphabetically rather than in dictionary
			// order.
			List<string> fieldNames = new List<string>(docIndex.IndexFields.Keys);
			fieldNames.Sort();
			foreach (string fieldName in fieldNames)
			{
				//Interne besondere Felder nicht drucken
				switch (fieldName.ToUpper())
				{
					case "VOLLTEXT":
					case "A_NAME":
					case "A_DATUM":
					case "A_ZEIT":
					case "UID_THIS":
					case "UID_PARENT":
					case "UID_BASE":
					case "ARO":
					case "UID_HEFT":
					case "SYS_USER":
					case "CHILD_COUNT":
					case "SYS_ARO":
					case "SYS_KTO_ART":
					case "SYS_GUT":
					case "WIEDERVORLAGEN":
						continue;
				}

				string fieldContent = docIndex.IndexFields[fieldName];

				//Wenn Belegfeld1 vorhanden ist, dann keine Ausgabe von Belegfeld 1
				if (fieldName.ToUpper() == "BELEGFELD 1")
				{
					// "Belegfeld 1" is printed only when no "Belegfeld1" key exists, so the value
					// is not shown twice.
					if (docIndex.IndexFields.ContainsKey("Belegfeld1"))
						continue;
				}

				//Wenn Brutto vorhanden ist, dann keine Ausgabe von Umsatz
				if (fieldName.ToUpper() == "UMSATZ")
				{
					if (docIndex.IndexFields.ContainsKey("Brutto"))
						continue;
				}

				//Werte nicht ausgeben, wenn ein null- oder leerstring oder ein 1900-01-01 Datum übergeben wird
				if (String.IsNullOrEmpty(fieldContent) || fieldContent == "1900-01-01")
				{
					continue;
				}

				string lablName = fieldName;
				if (config != null)
				{
					// The label comes from the mask configuration when a field there has exactly
					// this name. Otherwise the raw field name is used.
					var field = Array.Find(config.Fields, f => f.Name == fieldName);
					if (field != null)
						lablName = field.Label;
				}

				result.Rows.Add(new object[] { lablName, fieldContent });
			}

			return result;
		}


	}

	/// <summary>
	/// Printet in eine Pdf Datei
	/// </summary>
	public class CPdfPrinter : CPrinter
	{

		private string _sPdfFileName;


		/// <summary>
		/// No printer settings or window handle are used; output goes to the given PDF file name.
		/// </summary>
		public CPdfPrinter(string sPdfFileName, CUserContext userContext, PrintingModus printModus, common_cs.UniarchModul modul)
			: base(userContext, printModus, null, IntPtr.Zero, modul)
		{

			_sPdfFileName = sPdfFileName;
		}

		/// <summary>
		/// Skips the permission check and the print dialog, so PDF output never asks the user.
		/// </summary>
		protected override bool Open()
		{
			return true;
		}

		/// <summary>
		/// Same as the base mapping but without the ShellPJItem branch, so file types only the
		/// shell can handle yield no item here.
		/// </summary>
		protected override IPrintJobItem CreatePJItemFromPage(PAGE_UNION page)
		{
			string fileName = page.fDocFile.strPath;
			if (!File.Exists(fileName))
				return null;

			IPrintJobItem PJ = null;
			//Gdp
			if (GdpPJImageItem.IsFileTypeSupported(fileName))
			{
				PJ = new GdpPJImageItem(_setting, page, _prnModus, _handle, _sErstellerKuerzel, _UserContext.Data.SystemContext);
			}
			else if (GdpPJPdfItem.IsFileTypeSupported(fileName))
			{
				PJ = new GdpPJPdfItem(_setting, page, _prnModus, _handle, _sErstellerKuerzel);
			}
			//CEFSharp
			else if (ChromiumPrintItem.IsFileTypeSupported(fileName))
			{
				PJ = new ChromiumPrintItem(_setting, page, _prnModus, _handle, _sErstellerKuerzel, _UserContext.Data.SystemContext);
			}
			return PJ;
		}

		protected override CPrintJob CreatePrintJobFromPJItem(IPrintJobItem curPJItem)
		{
			CPrintJob PJ = null;
			if (curPJItem is IDrawablePJItem)
			{
				// Each run of consecutive drawable items becomes a new CPdfPrintJob aimed at the
				// same file name.
				PJ = new CPdfPrintJob(_sPdfFileName);
				PJ.Pages.Add(curPJItem);
			}
			return PJ;
		}
	}

	/// <summary>
	/// Print Job Z.B. ein Output Dokument an den aktuell ausgewählten Drucker
	/// </summary>
	public abstract class CPrintJob
	{

		protected PrinterSettings _Settings;
		/// <summary>
		/// Left null here; each subclass must create the list in its constructor before Pages is
		/// used.
		/// </summary>
		protected List<IPrintJobItem> _lstPages = null;

		public List<IPrintJobItem> Pages { get { return this._lstPages; } }


		public CPrintJob(PrinterSettings settings)
		{
			_Settings = settings;
		}

		public abstract bool IsPJItemSupported(IPrintJobItem pj);
		public abstract void Print();

		/// <summary>
		/// The default does nothing, so previewing a job without an override shows nothing.
		/// </summary>
		public virtual void Preview()
		{
		}

	}

	/// <summary>
	/// Print Job für Extern-zu-behandelnde print-items
	/// </summary>
	public class CExternPrintJob : CPrintJob
	{
		public CExternPrintJob(PrinterSettings settings) : base(settings)
		{
			_lstPages = new List<IPrintJobItem>();
		}

		public void Add(IExternPJItem item)
		{
			_lstPages.Add(item);
		}

		public override void Print()
		{
			// The cast holds because the queue only adds items that IsPJItemSupported accepted.
			foreach (IExternPJItem item in _lstPages)
				item.PrintExtern();
		}

		public override bool IsPJItemSupported(IPrintJobItem pj)
		{
			return pj is IExternPJItem;
		}

	}

	/// <summary>
	/// Print Job für zeichenbaren print-items (z.B. Gdp-Pdf-Dokument)
	/// </summary>
	public class CUDPrintJob : CPrintJob
	{
		/// <summary>
		/// Index of the item being drawn. It persists across PrintPage callbacks and is reset to 0
		/// after the last page.
		/// </summary>
		private int _iCurJobIndex;
		private PrintDocument _pd;

		public CUDPrintJob(PrinterSettings settings) : base(settings)
		{
			_lstPages = new List<IPrintJobItem>();

			_pd = new PrintDocument
			{
				PrinterSettings = _Settings,
			};
			// All drawing happens in printPage, raised once per physical page by Print or by the
			// preview.
			_pd.PrintPage += new PrintPageEventHandler(printPage);
		}

		public void Add(IDrawablePJItem item)
		{
			_lstPages.Add(item);
		}

		public override void Print()
		{
			_pd.Print();
		}

		public override void Preview()
		{
			PrintPreviewDialog preview = new PrintPreviewDialog();

			preview.Document = _pd;
			preview.ShowDialog();
		}

		/// <summary>
		/// An item keeps HasMorePages true while it has pages left, and the index moves on only
		/// when it reports false. Example with A (2 pages) and B (1 page): call 1 draws A, index 0,
		/// more; call 2 finishes A, index 1, more; call 3 draws B, index 2, 2&lt;2 is false, so the
		/// index resets to 0 and a later Print starts again at A.
		/// </summary>
		private void printPage(object sender, PrintPageEventArgs e)
		{
			IDrawablePJItem curItem = (IDrawablePJItem)_lstPages[_iCurJobIndex];

			curItem.DrawPage(e);

			//Do we start another page 
			if (!e.HasMorePages)
				_iCurJobIndex++;
			//Dertermine if more pages need printing

			e.HasMorePages = _iCurJobIndex < _lstPages.Count;

			//If no more pages reset to first page
			if (!e.HasMorePages)
			{
				_iCurJobIndex = 0;
			}
		}

		public override bool IsPJItemSupported(IPrintJobItem pj)
		{
			return pj is IDrawablePJItem;
		}
	}

}
