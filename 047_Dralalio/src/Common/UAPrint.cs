/*
 * Prints archived document bundles: PrintStapling asks for a printer through a PrintDialog,
 * deletes the temporary folders of bundles printed before, then for each UID has the bundle's
 * files extracted into a per-user temp folder and sends every page to a printer by file type.
 * Images go through the GdPicture imaging object, with the annotation layer drawn in when the
 * filter asks for it. Text and HTML-like files load in hidden WebBrowser controls that print once
 * loading completes. PDF, RTF and Office files go to the shell print verb. When the INDEX flag is
 * set, an HTML page of the bundle's index fields is written and printed the same way as the text
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Printing;

using GdPicture;
using Infragistics.Win.UltraWinToolbars;
using UAManagement.Interfaces;
using System.Drawing.Text;

using Dralalio.Context;
using Dralalio.UAAnnotations;
using common_cs;
using Microsoft.VisualBasic;


namespace Dralalio.Common
{
    /// <summary>
    /// Print Extension to be used with DralaLioe DocumentViewer User Control
    /// </summary>
    public class UAPrint : System.Windows.Forms.Control
    {
        #region Variables

        /// <summary>
        /// Both contexts are handed on to Archive for extraction and to the annotation and stamp
        /// setup; the user context also supplies the per-user folder name.
        /// </summary>
        private CSystemContext _SystemContext;
        private CUserContext _UserContext;


        private List<string> _lstUIDs = null;

        /// <summary>
        /// Every bundle extracted by PrintStapling is appended here, and nothing in this class
        /// removes entries, so DeleteStaplingDirs walks the bundles of all earlier calls on this
        /// instance.
        /// </summary>
        private List<UADocument> _stackList = null;

        private string _UATmpDir = string.Empty;

        /// <summary>
        /// Set to each UID before its extraction; PrintHTMLIndex and PrintWebDocument both build
        /// the .htm file name from it.
        /// </summary>
        private string _currentHeftID = string.Empty;

        /// <summary>
        /// Root of the per-bundle extraction folders, for example "C:\Tmp\ARCVIEW\ab\PRINT" for
        /// temp dir "C:\Tmp" and StrKuerzel "ab".
        /// </summary>
        private string _StackTmpDirs = null;

        /// <summary>
        /// Shared dialog whose chosen settings SetPrinterSettingsImaging later copies, so the
        /// dialog must have been confirmed first.
        /// </summary>
        private PrintDialog _dlg = null;



        /// <summary>
        /// GdPicture images are addressed by integer IDs; every ID created in ProcessExtension is
        /// released after printing.
        /// </summary>
        private GdPictureImaging _Imaging1 = null;

        /// <summary>
        /// With the default NONE, neither annotations nor the index page are printed.
        /// </summary>
        private PrintingModus _printModus = PrintingModus.NONE;
        private PrintDocument _printDocument;

        /// <summary>
        /// Get or set print filter (parts that should be printed)
        /// </summary>
        public PrintingModus PrintFilter
        {

            get
            {
                return _printModus;

            }
            set
            {
                _printModus = value;

            }
        }

        /// <summary>
        /// get current Heftungs UID 
        /// </summary>
        public string CurrentHeftID
        {
            get { return _currentHeftID; }
        }

        public string StackTmpDirs
        {
            get { return _StackTmpDirs; }
        }


        public List<UADocument> StackList
        {
            get { return _stackList; }
        }

        #endregion

        #region Import DLL Functions

        /// <summary>
        /// Frees the HBITMAP made by Bitmap.GetHbitmap, which the GDI handle table keeps until
        /// DeleteObject is called.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        [DllImport("commonVALLERA.dll", EntryPoint = "v0HoleDok")]
        public static extern int v0HoleDok(
                string szUID,
                int    nSeite,
                string  szDokPath,
                string  szTxtPath,
                string  szThmbPath,
                string  szAnnoPath,
                string  szIdxPath,
                string  szDsn
        );

        #endregion 

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="systemContext"> System context to be used service connections</param>
        public UAPrint(CSystemContext  systemContext,CUserContext userContext,string  strUATmpDir)
        {
            _SystemContext = systemContext;
            _UserContext   = userContext;           

            _lstUIDs   = new List<string>();
            _stackList = new List<UADocument>();
            _UATmpDir  = strUATmpDir;
            _StackTmpDirs = String.Format("{0}\\ARCVIEW\\{1}\\PRINT", _UATmpDir,_UserContext.Data.StrKuerzel);

            // One dialog and one PrintDocument serve every call; SetPrinterSettingsPrintDialog
            // binds them together.
            _dlg = new PrintDialog();
           

            _Imaging1 = new GdPictureImaging();
            _Imaging1.SetLicenseNumber("YOUR-GDPICTURE-LICENSE-KEY");

        
            _printDocument = new PrintDocument();



        }


        /// <summary>
        /// Print documents stored in stapling type
        /// </summary>
        /// <param name="lstUIDS">UIDs of the staplings to print</param>
        /// <returns></returns>
        public int PrintStapling(List<string> lstUIDS)
        {

            // get printer settings
            if (SetPrinterSettingsPrintDialog(_dlg) == -1)
                return -1;

            // The folders of earlier prints are deleted only now: the browsers and shell print
            // handlers read their files after PrintStapling has returned.
            int nNotDeleted = DeleteStaplingDirs();

            // There is no try/catch here, so an exception while extracting or printing one UID
            // ends the loop, and bundles already handled stay sent to the printer.
            foreach (string stUID in lstUIDS)
            {
                Console.WriteLine("Extract UID <{0}>",stUID);
                _currentHeftID = stUID;

                UADocument uaDoc = ExtractFilesFromStapling(stUID);
                    
                // Added before processing, so the bundle's folder is still cleaned up on the next
                // call if processing throws.
                _stackList.Add(uaDoc);
                ProcessExtension(uaDoc);

            }





            // Returns the number of earlier bundle folders that could not be deleted, so 0 means
            // all were removed. -1 is returned only when the print dialog is cancelled.
            return nNotDeleted;
     

        }


       private   int SetPrinterSettingsPrintDialog(PrintDialog dlg)
       {
            // Binding the document makes the dialog edit _printDocument's PrinterSettings, which
            // the later paper-size loop reads.
            dlg.Document = _printDocument;

            // A4 is preset before the dialog opens, so it is the initial choice shown.
            dlg.PrinterSettings.DefaultPageSettings.PaperSize.RawKind = (int)PaperKind.A4;

            // Any result other than OK, such as Cancel or closing the window, returns -1 and
            // leaves the margins untouched.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
              
            }
            else
            {
                return -1;
            }
                


            // Each size is logged. If the printer lists a size whose name is exactly "Letter"
            // (case-sensitive), that size becomes the default page size; otherwise the size chosen
            // in the dialog remains.
            foreach (PaperSize ps in _printDocument.PrinterSettings.PaperSizes )
            {
                Console.WriteLine("  {0}", ps.PaperName.ToString());

                if (ps.PaperName.Equals("Letter"))
                    _printDocument.DefaultPageSettings.PaperSize = ps;
            }

           

            // Margins are in hundredths of an inch, so each edge is set to 0.01 inch.
            _printDocument.DefaultPageSettings.Margins.Top = 1;
            _printDocument.DefaultPageSettings.Margins.Bottom = 1;
            _printDocument.DefaultPageSettings.Margins.Left = 1;
            _printDocument.DefaultPageSettings.Margins.Right = 1;

            return 0;

       }

        /// <summary>
        /// Copies the confirmed dialog choices onto GdPicture's print settings; it is called again
        /// for every image page and always returns 0.
        /// </summary>
        private int SetPrinterSettingsImaging()
        {
            _Imaging1.PrintSetActivePrinter(_dlg.PrinterSettings.PrinterName);
            _Imaging1.PrintSetAlignment((PrintAlignment)PrintAlignment.PrintAlignmentCentered);
            _Imaging1.PrintSetAutoRotation(true);
            // A printer page setting with Color false selects black-and-white mode; true selects
            // colour.
            _Imaging1.PrintSetColorMode(!_dlg.PrinterSettings.DefaultPageSettings.Color ? (PrinterColorMode)PrinterColorMode.PrinterModeBW : (PrinterColorMode)PrinterColorMode.PrinterModeColor);
            _Imaging1.PrintSetCopies(_dlg.PrinterSettings.Copies);
            _Imaging1.PrintSetDuplexMode(_dlg.PrinterSettings.Duplex);
            // The page range from the dialog is passed through unchanged to GdPicture.
            _Imaging1.PrintSetFromToPage(_dlg.PrinterSettings.FromPage, _dlg.PrinterSettings.ToPage);
            _Imaging1.PrintSetOrientation(_dlg.PrinterSettings.DefaultPageSettings.Landscape ? (PrinterOrientation)PrinterOrientation.PrinterOrientationLandscape : (PrinterOrientation)PrinterOrientation.PrinterOrientationPortrait);
            _Imaging1.PrintSetQuality(PrintQuality.PrintQualityHigh);
            _Imaging1.PrintSetStdPaperSize(_dlg.PrinterSettings.DefaultPageSettings.PaperSize.RawKind);
            return 0;
        }

    

        /// <summary>
        /// DocumentCompleted handler: prints, disposes the browser, then deletes the index .htm for
        /// _currentHeftID as it is when the event fires. It is attached to page browsers too, so it
        /// runs once per loaded file; File.Delete does not throw when the file is already gone.
        /// </summary>
        private void PrintWebDocument(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            (sender as WebBrowser).Print();
            (sender as WebBrowser).Dispose();
            File.Delete(_UATmpDir + "\\" + _currentHeftID + ".htm");

        }

        /// <summary>
        /// Builds an HTML page listing the index fields and writes it to
        /// "&lt;tmp&gt;\&lt;UID&gt;.htm", overwriting any earlier file; it does not print. Returns
        /// false only when no current UID is set.
        /// </summary>
        public bool PrintHTMLIndex(UADocument doc)
        {

            if (String.IsNullOrEmpty(_currentHeftID))
            {
                return false;
            }

            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

            strBuilder.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\"");
            strBuilder.AppendLine("\"http://www.w3.org/TR/html4/loose.dtd\">");
            strBuilder.AppendLine("<html>");
            strBuilder.AppendLine("<head>");

            // Every inserted value goes through HtmlEncode, so field text containing "<" or "&"
            // shows as text instead of markup.
            strBuilder.AppendLine(String.Format("<title>Indexdaten {0}</title>", System.Net.WebUtility.HtmlEncode(_currentHeftID)));

            strBuilder.AppendLine("</head>");
            strBuilder.AppendLine("<body>");

            strBuilder.AppendLine("\t<div style=\"position:absolute; top:30px; left:10px; min-width:800px;\">");
            strBuilder.AppendLine("\t<h1 style =\"text-align:center\">HeftungsID: "+System.Net.WebUtility.HtmlEncode(_currentHeftID)+"</h1>");
            strBuilder.AppendLine("\t<table cellspacing=\"0\" cellpadding =\"3\" style=\"table-layout:fixed; \" border = \"1\" width = \"625px\">");
            strBuilder.AppendLine("\t\t<tr style>");
            strBuilder.AppendLine("\t\t\t<td style=\"width:25%\"><span><strong>Feldname</strong></span></td>");
            strBuilder.AppendLine("\t\t\t<td ><span><strong>Feldinhalt</strong></span></td>");
            strBuilder.AppendLine("\t\t</tr>");
            
            // Rows appear in the enumeration order of IndexFields.
            UADocIndex indexData = doc.GetDocIndex();


            foreach (KeyValuePair<string, string> field in indexData.IndexFields)
            {
                // skip user name, date and time of creation of stapling type and empty fields
                
                if (field.Key.Equals("A_Name") || field.Key.Equals("A_Datum") || field.Key.Equals("A_Zeit"))
                    continue;
                // A field whose value is null or "" produces no row.
                if (String.IsNullOrEmpty(field.Value))
                    continue;
                    
       
                strBuilder.AppendLine("\t\t<tr>");
                strBuilder.AppendLine("\t\t\t<td style=\"width:200px\">"+System.Net.WebUtility.HtmlEncode(field.Key)+" </td>");
                strBuilder.AppendLine("\t\t\t<td>"+System.Net.WebUtility.HtmlEncode(field.Value)+"</td>");
                strBuilder.AppendLine("\t\t</tr>");


            }
            strBuilder.AppendLine("\t</table>");
             strBuilder.AppendLine("\t</div>");


            strBuilder.AppendLine("</body>");
            strBuilder.AppendLine("</html>");


            // ProcessExtension and PrintWebDocument rebuild this same path, so all three must stay
            // in step.
            var path = _UATmpDir + "\\" + _currentHeftID + ".htm";

            File.WriteAllText(path,strBuilder.ToString());

            return true;

        }


      

        #region Helper Methods

        /// <summary>
        /// For each remembered bundle, recursively deletes "_StackTmpDirs\&lt;DocUID&gt;". A
        /// missing folder counts as success, while any exception is counted instead of thrown; the
        /// count is returned.
        /// </summary>
        private int DeleteStaplingDirs()
        {
            int nCount = 0;

            foreach (UADocument doc in _stackList)
            {
               try
                {

                    string directory = String.Format("{0}\\{1}", _StackTmpDirs, doc.GetDocIndex().DocUID);

                    DirectoryInfo uaDocDir = new DirectoryInfo(directory);
                    if (uaDocDir.Exists)
                    {
                        uaDocDir.Delete(true);
                    }
                }
                catch (Exception)
                {
                    nCount++;
                }



            }
               
            return nCount;
            
        }

        /// <summary>
        /// Hands the file to the shell "print" verb of its associated application with a hidden
        /// window; Start returns without waiting for printing to finish.
        /// </summary>
        private void PrintFile(string strFilename)
        {
            System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo(strFilename);
            p.Verb = "print";
            p.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo = p;
            proc.Start();
        }

        /// <summary>
        /// Uses the same folder as "_StackTmpDirs\&lt;UID&gt;" and passes it with the UID to
        /// Archive.GetDocument. The page paths of the returned document are what ProcessExtension
        /// prints.
        /// </summary>
        private UADocument ExtractFilesFromStapling(string heftungsID)
        {
            // open document from Dralalio and extract data
            string pathTmpStapling = string.Format("{0}\\ARCVIEW\\{1}\\PRINT\\{2}", _UATmpDir, _UserContext.Data.StrKuerzel,heftungsID);
            Archive UADoc = new Archive(_SystemContext, _UserContext);

       
           UADocument doc =  UADoc.GetDocument(heftungsID, pathTmpStapling);
        
           return doc;

        }

        private void ProcessExtension(UADocument doc)
        {
            
            // Holds the ID of the image loaded for the current image page.
            int imgID = 0;

            // open documents 
            for (int i = 0; i < doc.DocPages.Count;i++)
            {

                // The extension loses its dot and is upper-cased, so "Page1.Tif" gives "TIF"; a
                // file without an extension gives "" and reaches the default case.
                string fileExtension = Path.GetExtension(doc.DocPages[i].fDocFile.strPath).Replace(".", "").ToUpper();

                switch (fileExtension)
                {

                    case "JPG":
                    case "JPEG":
                    case "PNG":
                    case "BMP":
                    case "XPM":
                    case "XBM":
                    case "GIF":
                    // Only these spellings match: "TIFF", for example, falls to the default case.
                    case "TIF":
                        {


                            string annotationsFile = doc.DocPages[i].fAnnoFile.strPath;


                            // open the image from stapling 
                            imgID = _Imaging1.CreateGdPictureImageFromFile(doc.DocPages[i].fDocFile.strPath);

                            
                            // Printer settings are re-applied before each image page is printed.
                            SetPrinterSettingsImaging();

                            // draw annotations
                            if ((this.PrintFilter.IsFlagIncluded(PrintingModus.ANNOTATIONS)))
                            {
                                // check if annotations file does exits
                                if (!String.IsNullOrEmpty(annotationsFile))
                                {
                                    FileInfo fi = new FileInfo(annotationsFile);


                                    if (fi.Exists)
                                    {

                                        Bitmap bmp = null;

                                        // The author label appends the current time in
                                        // day.month.two-digit-year hours:minutes form.
                                        var author = string.Format("{0} ({1})", _UserContext.Data.GetCombinedUserString(), DateTime.Now.ToString("dd.MM.yy HH:mm"));
                                        IStampFileProvider stampFileProvider = StampProviderFactory.CreateStampFileProvider(_SystemContext, null);
                                        UAAnnoManagement UAAnno = new UAAnnoManagement(author, _SystemContext.Data.AnnoFixed, stampFileProvider);


                                        // Reading this.Handle creates the control's window handle
                                        // if it does not exist yet.
                                        UAAnno.Load(annotationsFile,this.Handle);
                                        // bmp starts as null and is passed by ref; the code then
                                        // uses it as the image merged with the annotation layer.
                                        UAAnno.Manager.DrawLayerToImage(_Imaging1.GetBitmapFromGdPictureImage(imgID), ref bmp);

                                        // The merged bitmap reaches GdPicture through a GDI
                                        // HBITMAP, which is freed as soon as GdPicture has made
                                        // its own image.
                                        IntPtr hBmp = bmp.GetHbitmap();
                                        int imgIDAnno = _Imaging1.CreateGdPictureImageFromHBitmap(hBmp);
                                        DeleteObject(hBmp);
                                        bmp.Dispose();
                                        // The annotated copy is printed instead of the original
                                        // and released here; the original imgID is released after
                                        // the branch.
                                        _Imaging1.PrintFit(imgIDAnno);
                                        _Imaging1.ReleaseGdPictureImage(imgIDAnno);

                                    }
                                    else
                                    {
                                        _Imaging1.PrintFit(imgID);
                                    }

                                }
                                else
                                {
                                    _Imaging1.PrintFit(imgID);
                                }
                            }
                            else
                            {
                                // Without the ANNOTATIONS flag, or without an annotation file, the
                                // page image is printed as loaded.
                                _Imaging1.PrintFit(imgID);
                            }

                            _Imaging1.ReleaseGdPictureImage(imgID);
                            break;
                        }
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
                        {
                            // The hidden browser is not disposed here; PrintWebDocument prints and
                            // disposes it after the document finishes loading, so printing happens
                            // after this method returns.
                            WebBrowser wb = new WebBrowser();
                            wb.Visible = false;
                            // The local path becomes a file URI; a relative path makes the Uri
                            // constructor throw.
                            wb.Url = new Uri(doc.DocPages[i].fDocFile.strPath);                             
                            wb.DocumentCompleted +=new WebBrowserDocumentCompletedEventHandler(PrintWebDocument);
                                                       
                            break;
                        }
                    // PDF, RTF and Office files all take the same shell print path.
                    case "PDF":
                        {
                            string filePath = doc.DocPages[i].fDocFile.strPath;

                            PrintFile(filePath);
                            break;
                        }

                    case "RTF":
                        {
                            string filePath = doc.DocPages[i].fDocFile.strPath;
                            PrintFile(filePath);

                            break;
                        }
                    case "PPT":
                    case "PPTX":
                    case "DOC":
                    case "DOCX":
                    case "XLS":
                    case "XLSX":
                        {
                            string filePath = doc.DocPages[i].fDocFile.strPath;
                            PrintFile(filePath);

                            break;

                        }

                    // The message box blocks until closed, and the page is skipped.
                    default:
                        MessageBox.Show("DocViewerRessourceStrings.ExtensionNotSupported");
                        break;




                }

            }


            // The index page is handled after all pages of the bundle and prints asynchronously
            // through the same handler, which deletes the .htm after printing.
            if (this.PrintFilter.IsFlagIncluded(PrintingModus.INDEX))
            {
                bool b = PrintHTMLIndex(doc);
                if (b)
                {
                    WebBrowser wb1 = new WebBrowser();
                    wb1.Visible = false;
                    // Must match the path written by PrintHTMLIndex.
                    var path = _UATmpDir + "\\" + _currentHeftID + ".htm";
                    wb1.Url = new Uri(path);
                    wb1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(PrintWebDocument);           

                }
               
            }


        }

        #endregion
    }
}
