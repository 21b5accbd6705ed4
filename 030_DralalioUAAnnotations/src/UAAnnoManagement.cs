/*
 * Loads, edits and saves document annotations. Load reads an annotation XML file, converting the
 * native format first through AnnoConverter, wraps each object in an AnnotationDoc tied to a
 * LayerManager and marks it persistent. GetXMLString turns the manager's layers back into an LTANN
 * XML string; Save writes that string to disk and GetHashFromNotes hashes it for IsDirty. Static
 * helpers run the same load, modify and save cycle without a viewer to add, remove or inspect
 * notes in a file, writing results to temporary .ann files. Factory methods build layers for each
 * annotation type, including dated receipt stamps whose ID encodes UTC ticks. Toolbar helpers fill
 * buttons for standard and user stamps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml;
using Dralalio.UAAnnotations;
using common_cs;
using UAManagement;
using UAManagement.Interfaces;
using UAManagement.Context;
using Dralalio.Context;
using static Dralalio.UAAnnotations.LayerManager;
using UAManagement.FENSAREX;
using System.Data.Odbc;
using System.Linq;
namespace Dralalio.UAAnnotations
{
	/// <summary>
	/// Klasse für das Verwalten von Annotationsdokumenten
	/// </summary>
	public class UAAnnoManagement
	{
		#region Private variables
		
		/// <summary>
		/// Hold the current viewer
		/// </summary>		
		private UAGdViewer _viewer = null;
		/// <summary>
		/// Holds the toolbar component
		/// </summary>		
		private UAAnnoToolBar _UAAnnoToolBar;
		/// <summary>
		/// Stuck all loaded Annotations, with some usefull infos to it.
		/// </summary>
		private List<AnnotationDoc> _annoDoc;
		/// <summary>
		/// Converter for the annotation files
		/// </summary>
		private AnnoConverter annoConverter;
		/// <summary>
		/// wenn TRUE darf persistente Eigenschaften nicht geändert werden
		/// </summary>
		private bool _bFixedIfPersistent;
		/// <summary>
		/// Liefert die Stempeldateien
		/// </summary>
		private IStampFileProvider _stampProvider;
		/// <summary>
		/// Verwaltet die Layer der Notizen
		/// </summary>
		private LayerManager _Manager;
		/// <summary>
		/// Markiert das aktuelle Hashes
		/// </summary>
		private string sCurHash = string.Empty;
		/// <summary>
		/// Gibt ab dass die Notizen im Editmode sind oder nicht
		/// </summary>
		private bool _bIsDesignMode = true;
		/// <summary>
		/// Kürzel des aktuellen Autors
		/// </summary>
		private string _Kuerzel = string.Empty;
		#endregion

		public bool IsDirty
		{
			// Compares a hash of the current serialization with the baseline in sCurHash.
			// Serializing runs GetXMLString, which also marks every layer persistent and gives
			// each layer without a LayerGUID a new one, so reading this property changes layer
			// state.
			get
			{
				// With no baseline yet, the current state becomes the baseline, so that first read
				// compares two serializations of the same state and normally reports clean.
				if (string.IsNullOrWhiteSpace(sCurHash))
				{
					sCurHash = GetHashFromNotes();
				}
				string sNewHash = GetHashFromNotes();				
				if (sCurHash != sNewHash)
				{
					return true;
				}
				return false;
			}
		}
		public void RecalcDirtyFlag()
		{
			 // Accepts the current notes as unchanged: later IsDirty reads compare against this
			 // serialization.
			 sCurHash = GetHashFromNotes();
		}

		#region Public Properties
		/// <summary>
		/// Holds the toolbar component
		/// </summary>
		public UAAnnoToolBar UAAnnoToolBar
		{
			get { return _UAAnnoToolBar; }
			set
			{
				_UAAnnoToolBar = value;
			}
		}
		/// <summary>
		/// Gets/Sets the current viewer
		/// </summary>
		public UAGdViewer Viewer
		{
			get { return _viewer; }
			set { _viewer = value; }
		}

		/// <summary>
		/// Gets/Sets all loaded Annotation Documents
		/// </summary>
		public List<AnnotationDoc> AnnoDoc
		{
			get { return _annoDoc; }
			set { _annoDoc = value; }
		}

		/// <summary>
		/// Schaltet die Notizenen in Editmode
		/// </summary>
		public bool Design
		{
			get { return _bIsDesignMode;}
			set
			{
				// Each layer in the manager gets the requested mode. With FixedIfPersistent set,
				// persistent layers stay out of design mode whatever value is given; that covers
				// every loaded layer and every layer that has already been serialized.
				foreach( Layer  anno in Manager.Notes )
				{
					if (_bFixedIfPersistent && anno.IsPersistent)
					{
						anno.DesignMode = false;
					}
					else
						anno.DesignMode = value;
					// Pushpin notes are collapsed on every switch, in either direction.
					if (anno is PushPinLayer)
					{
						(anno as PushPinLayer).CollapsedNote = true;
					}
				}
				// The field is stored after the loop, so the getter reports the requested value
				// even where persistent layers were held back.
				_bIsDesignMode = value;
			}
		}

		/// <summary>
		/// (De-)aktiviert die Ansicht der Notizen
		/// </summary>
		public bool Visible
		{
			get
			{
				// Only the first document is consulted; an empty list, a null first entry or a
				// null layer all read as hidden.
				if (
						AnnoDoc.Count > 0
					&&	AnnoDoc[0] != null 
					&&	AnnoDoc[0].UaAnno != null
				)
					return Convert.ToBoolean(AnnoDoc[0].UaAnno.Visible);
				else
					return false;
			}
			set
			{
				// The loop variable AnnoDoc shadows the list property and refers to the element;
				// visibility is set on every document that has a layer.
				foreach (AnnotationDoc AnnoDoc in this.AnnoDoc)
				{
					if (AnnoDoc.UaAnno != null)
						AnnoDoc.UaAnno.Visible = value;
				}
			}
		}

		/// <summary>
		/// Converter for the annotation files
		/// </summary>
		public AnnoConverter AnnoConverter
		{
			get { return annoConverter; }
			set { annoConverter = value; }
		}

		/// <summary>
		/// Holds the last Author selected (for printing only)
		/// </summary>
		public string StrAuthor
		{
			get { return _Kuerzel; }
			set { _Kuerzel = value; }
		}

		/// <summary>
		/// Holds the last Author Text selected (for printing only)
		/// </summary>
		public string StrAutorText
		{
			get
			{
                // The time is taken on each read, so two reads can differ. The result is the
                // author code followed, in parentheses, by local time as day.month.two-digit-year
                // hours:minutes:seconds; CreateNewStdAnnotation stamps new layers with it.
                DateTime dtNow = DateTime.Now;
				return string.Format("{0} ({1})", _Kuerzel,
                   dtNow.ToString("dd.MM.yy HH:mm:ss"));
			}
		}
		/// <summary>
		/// wenn TRUE darf persistente Eigenschaften nicht geändert werden
		/// </summary>
		public bool FixedIfPersistent
		{
			get
			{
				return _bFixedIfPersistent;
			}
			set
			{
				_bFixedIfPersistent = value;
			}
		}
		/// <summary>
		/// Liefert die Stempeldateien
		/// </summary>
		public IStampFileProvider StampProvider
		{
			get { return _stampProvider; }
		}
		#endregion
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="viewer">Current viewer</param>
		/// <param name="Kuerzel"></param>
		public UAAnnoManagement(UAGdViewer viewer, string Kuerzel, bool bFixedIfPersistent, IStampFileProvider stampProvider)
		{
			// The manager is bound to the viewer, and the toolbar receives this instance. The
			// LayerCreated subscription returns the toolbar to the pointer tool after each new
			// layer. Only this constructor creates a toolbar, so toolbar members need an instance
			// built here.
			Viewer = viewer;
			_stampProvider = stampProvider;
			_Kuerzel = Kuerzel;
			this.AnnoConverter = new AnnoConverter();
			this.AnnoDoc = new List<AnnotationDoc>();
			this._Manager = new LayerManager(this.Viewer);
			this._UAAnnoToolBar = new UAAnnoToolBar(this);
			_Manager.LayerCreated += this._Manager_LayerCreated;
			_bFixedIfPersistent = bFixedIfPersistent;
		}
		
		/// <summary>
		/// Entfernt die Notiz mit der angegebenen ID aus der Anno-Datei
		/// und speichert das Ergebnis in einer temporären Datei.
		/// </summary>
		/// <param name="sKuerzelAutor"></param>
		/// <param name="sCustomStampID"></param>
		/// <param name="fiAnno"></param>
		/// <param name="system"></param>
		/// <param name="fiNewAnno"></param>
		/// <returns></returns>
		public static bool DeleteAnnotation(string sKuerzelAutor, string sCustomStampID, FileInfo fiAnno, CSystemContext system, out FileInfo fiNewAnno)
		{
			// Being an out parameter, fiNewAnno is set first; it stays null on every failure path.
			fiNewAnno = null;
			try
			{
				if (fiAnno == null)
					return false;
				// The author code must resolve to a user in the database before anything is
				// loaded; a missing user or a lookup error yields false.
				using (OdbcConnection conn = new OdbcConnection(system.Data.DBContext.ConnStrUD))
				{
					conn.Open();
					UserInfo userInfo = User.GetById(sKuerzelAutor, conn);
					if (userInfo == null || userInfo.Error != null)
						return false;
					// A viewer-less instance with an empty author code and no fixed-persistent
					// rule is enough, because the notes are only loaded, trimmed and written back.
					UAAnnoManagement annoManMerged = new UAAnnoManagement("", false, 
						StampProviderFactory.CreateStampFileProvider(system, null));
					if (fiAnno != null)
						if (!annoManMerged.Load(fiAnno.FullName, IntPtr.Zero))
							return false;
					// A false result from RemoveLayer ends with false before anything is written.
					if (!annoManMerged.Manager.RemoveLayer(sCustomStampID))
						return false;
					
					// The result goes to a new, uniquely named .ann file in the temp folder, so
					// the input file itself is not overwritten.
					string sTmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ann");
					fiNewAnno = annoManMerged.Save(sTmp);
					// When the removed note was the last one, the temp file is deleted, ignoring
					// delete errors, and fiNewAnno becomes null while the method still returns
					// true. Callers must read that pair as "no annotations left".
					if (annoManMerged.Manager.Notes.Count == 0)
					{
						if (fiNewAnno != null)
						{
							try
							{
								File.Delete(fiNewAnno.FullName);
							}
							catch
							{
							}
						}
						fiNewAnno = null;
					}					
				}
			}
			catch (Exception)
			{
				// Any exception, including database, load or save failures, turns into false.
				return false;
			}
			return true;
		}
		/// <summary>
		/// Liest die Informationen aller Notizen aus der Anno-Datei.
		/// </summary>
		/// <param name="fiAnno"></param>
		/// <param name="system"></param>
		/// <returns></returns>
		public static NoteInfo[] GetNoteInfos(FileInfo fiAnno, CBaseSystemContext system )
		{
			try
			{
				// Null means no file was given or loading failed; an empty array means the file
				// loaded with no notes.
				if (fiAnno == null)
					return null;

				UAAnnoManagement annoManMerged = new UAAnnoManagement("", false, 
					StampProviderFactory.CreateStampFileProvider(system, null));
				if (fiAnno != null)
					if (!annoManMerged.Load(fiAnno.FullName, IntPtr.Zero))
						return null;
				List<NoteInfo> lstNoteInfos = new List<NoteInfo>();
				// One NoteInfo per layer, in manager order. Type and Bounds are filled for every
				// layer.
				foreach (Layer layer in annoManMerged.Manager.Notes)
				{
					NoteInfo nInfo = new NoteInfo();
					nInfo.Type = layer.AnnoType;
					nInfo.Bounds = layer.Bounds;					
					DateTime dtCreationTime;
					string strAutor;
					// Author and creation time come only from AutorLayer text that
					// ParseAnnoAutorText accepts; otherwise they keep their defaults.
					if (layer is AutorLayer && AutorLayer.ParseAnnoAutorText((layer as AutorLayer).AutorText, out dtCreationTime, out strAutor))
					{
						nInfo.CreationTime = dtCreationTime;
						nInfo.Autor = strAutor;
					}
					// Text is filled only for TextLayer notes.
					if (layer is TextLayer)
					{
						nInfo.Text = (layer as TextLayer).TextControl.Text;						
					}
					lstNoteInfos.Add(nInfo);
				}
				return lstNoteInfos.ToArray();
			}
			catch (Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// Prüft, ob die Notiz mit der angegebenen ID in der Anno-Datei existiert.
		/// </summary>
		/// <param name="sCustomStampID"></param>
		/// <param name="fiAnno"></param>
		/// <param name="system"></param>
		/// <returns></returns>
		public static bool IsAnnotationExist(string sCustomStampID, FileInfo fiAnno, CSystemContext system ) 
		{
			try
			{
				if (fiAnno == null)
					return false;

				// Loading into a throwaway instance means the check reads the file as saved, not
				// any in-memory edits of other instances.
				UAAnnoManagement annoManMerged = new UAAnnoManagement("", false,
					StampProviderFactory.CreateStampFileProvider(system, null));
				if (fiAnno != null)
					if (!annoManMerged.Load(fiAnno.FullName, IntPtr.Zero))
						return false;
				Layer lstLayers = annoManMerged.Manager.GetLayer(sCustomStampID);
				// GetLayer gives null when no layer carries the ID.
				return (lstLayers != null);

			}
			catch (Exception)
			{
				// Load or provider failures report false, the same answer as a missing ID.
				return false;
			}
		}
		/// <summary>
		/// Fügt eine neue Notiz in die bestehende Anno-Datei ein
		/// und speichert das Ergebnis in einer temporären Datei.
		/// </summary>
		/// <param name="sCustomStampID"></param>
		/// <param name="sKuerzelAutor"></param>
		/// <param name="annoType"></param>
		/// <param name="bounds"></param>
		/// <param name="existAnno"></param>
		/// <param name="fiDoc"></param>
		/// <param name="system"></param>
		/// <param name="fiNewAnno"></param>
		/// <returns></returns>
		public static bool CreateNewCustomAnnotation(string sCustomStampID, string sKuerzelAutor, ANNENUM annoType, RectangleF bounds, FileInfo existAnno, 
			FileInfo fiDoc, CSystemContext system, out FileInfo fiNewAnno, string text = null, CustomStampStyle style = null, MetricUnit unit = MetricUnit.PercentageOfDocumentSide)
		{
			fiNewAnno = null;
			try
			{
				// fiDoc is required even for absolute bounds, while existAnno may be null to start
				// from an empty set of notes.
				if (fiDoc == null)
					return false;
				using (OdbcConnection conn = new OdbcConnection(system.Data.DBContext.ConnStrUD))
				{
					conn.Open();
					UserInfo userInfo = User.GetById(sKuerzelAutor, conn);
					if (userInfo == null || userInfo.Error != null)
						return false;
					// Unlike the other static helpers, this instance carries the user's
					// CombinedUserString as author, so the new note's author text names that user.
					UAAnnoManagement annoManMerged = new UAAnnoManagement(userInfo.CombinedUserString, false,
						StampProviderFactory.CreateStampFileProvider(system, null));
					
					if (existAnno != null)	
						if (!annoManMerged.Load(existAnno.FullName, IntPtr.Zero))
							return false;


					Rectangle absBounds;
					Image image = null;
					// Fractional bounds are scaled by the document image's pixel size and
					// truncated. For example, X=0.25, Y=0.1, width=0.5 and height=0.2 on a
					// 2000×3000 image give (500, 300, 1000, 600).
					if (unit == MetricUnit.PercentageOfDocumentSide)
					{
						image = Image.FromFile(fiDoc.FullName);
						Size sizeDoc = image.Size;
						absBounds = new Rectangle((int)(bounds.X * sizeDoc.Width), (int)(bounds.Y * sizeDoc.Height),
							(int)(bounds.Width * sizeDoc.Width), (int)(bounds.Height * sizeDoc.Height));
					}
					else
					{
						// Absolute bounds are truncated toward zero, so 10.9 becomes 10.
						absBounds = new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
					}
					
					// The static overload adds the layer to annoManMerged, sets sCustomStampID as
					// its LayerGUID and applies the style before the save below serializes it.
					Layer layer = CreateNewCustomAnnotation(sCustomStampID, annoType, absBounds, text, style, annoManMerged);					
					string sTmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ann");
					fiNewAnno = annoManMerged.Save(sTmp);
					// The document image and the layer's backup image are released only after
					// Save, because serializing a Marke writes its BackUpImage.
					if (image != null)
						image.Dispose();
					if (layer.BackUpImage != null)
						layer.BackUpImage.Dispose();
					// The same rule as in DeleteAnnotation applies: if no notes remain after the
					// save, the temp file is removed and fiNewAnno is null.
					if (annoManMerged.Manager.Notes.Count == 0)
					{
						if (fiNewAnno != null)
						{
							try
							{
								File.Delete(fiNewAnno.FullName);
							}
							catch
							{
							}
						}
						fiNewAnno = null;
					}					
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Nach dem Erstellen eines Layers wird der Zeiger
		/// in der Toolbar ausgewählt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="item"></param>
		private void _Manager_LayerCreated(object sender, Layer item)
		{
			// Runs for each layer the manager reports as created; the handler is wired only in the
			// viewer constructor.
			_UAAnnoToolBar.CheckItem(ANNENUM.Zeiger);
		}
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="Kuerzel"></param>
		public UAAnnoManagement(string Kuerzel, bool bFixedIfPersistent, IStampFileProvider stampProvider) 
		{
			// No viewer, no toolbar and no LayerCreated handler: _UAAnnoToolBar stays null, so
			// this instance serves to load, edit and save files from code.
			_Kuerzel = Kuerzel;
            _stampProvider = stampProvider;
			this.AnnoConverter = new AnnoConverter();
			this.AnnoDoc = new List<AnnotationDoc>();
			this._Manager = new LayerManager();
			_bFixedIfPersistent = bFixedIfPersistent;
        }		
		public LayerManager Manager
		{
			get { return _Manager; }
			// Setting a new manager does not move the LayerCreated subscription, which stays on
			// the manager created in the constructor.
			set { _Manager = value; }
		}
		/// <summary>
		/// Gibt dne Typ der Anndatei zurück
		/// </summary>
		/// <param name="strAnnoFile">Anno Datei</param>
		/// <returns></returns>
		public static ANNO_XMLFORMAT GetAnnoXMLFormat(string strAnnoFile)
		{
			XmlDocument doc = new XmlDocument();
			// A null resolver stops XmlDocument from fetching external resources, such as DTDs,
			// that the file refers to.
			doc.XmlResolver = null;
			try
			{
				// A missing file counts as native, so Load sends it to the native converter.
				if (!File.Exists(strAnnoFile))
					return ANNO_XMLFORMAT.LEADTOOLS_NATIVE;
				// Encoding.Default matches the encoding WriteXML uses, so files written by this
				// class read back the same.
				using (StreamReader reader = new StreamReader(strAnnoFile, System.Text.Encoding.Default))
				{
					doc.Load(reader);
				}
			}
			catch (Exception)
			{
				// Any read or parse error also counts as native, which is where a file that is not
				// well-formed XML lands.
				return ANNO_XMLFORMAT.LEADTOOLS_NATIVE;
			}
			// Only files with a Block under /LTANN/Page count as the converted XML format;
			// GetXMLString writes that Block in every file it produces.
			if (doc.DocumentElement.SelectSingleNode("/LTANN/Page/Block") != null)
				return ANNO_XMLFORMAT.LEADTOOLS;
			else
				return ANNO_XMLFORMAT.LEADTOOLS_NATIVE;
		}
		/// <summary>
		/// Load the annodatei form disk
		/// </summary>
		/// <param name="strAnnoFile"></param>
		public bool Load(string strAnnoFile)
		{
			// The temporary control exists only to supply a window handle for the native
			// conversion and is disposed once Load returns.
			using (System.Windows.Forms.Control c = new System.Windows.Forms.Control())
			{
				return Load(strAnnoFile, c.Handle);
			}
		}
		/// <summary>
		/// Load the annodatei form disk
		/// </summary>
		/// <param name="strAnnoFile"></param>
		/// <param name="handle">Uninteressant</param>
		public bool Load(string strAnnoFile, IntPtr handle)
		{
			// The format decides whether the file needs converting first. Exceptions from
			// conversion or loading are not caught here and reach the caller.
			ANNO_XMLFORMAT frmt = GetAnnoXMLFormat(strAnnoFile);
			switch (frmt)
			{
				case ANNO_XMLFORMAT.LEADTOOLS:
					this.AnnoConverter.Load(strAnnoFile);
					break;
				case ANNO_XMLFORMAT.LEADTOOLS_NATIVE:
					// The .ann sibling of the given path is converted into an .ann2 file beside
					// it, and that file is what gets loaded; for example, doc.ann becomes
					// doc.ann2.
					string strTmpFile = Path.ChangeExtension(strAnnoFile, ".ann2");

					AnnoConverter.KonvAnn2XML(
						handle,
						Path.ChangeExtension(strAnnoFile, ".ann"),
						strTmpFile);
					this.AnnoConverter.Load(strTmpFile);
					break;
			}
			// LeadObjsList is read after either branch. Objects are appended to AnnoDoc without
			// clearing it, so loading twice keeps both sets unless Clear runs first.
			foreach (UAAnnObject objAnno in this.AnnoConverter.LeadObjsList)
			{
				if (objAnno != null)
				{
					AnnotationDoc newDoc = null;
					switch (objAnno.ObjectType)
					{
						// Each AnnotationDoc constructor receives _Manager. Types without a
						// creating case, such as None, SC_Verknuepfung, Stamp_USR and any others,
						// produce no document.
						case ANNENUM.Notiz:
							newDoc = new AnnotationNote(objAnno, this._Manager);
							break;
						case ANNENUM.Text:
							newDoc = new AnnotationText(objAnno, this._Manager);
							break;
						case ANNENUM.Hilite:
							newDoc = new AnnotationHighlight(objAnno, this._Manager);
							break;
						case ANNENUM.Marke:
							newDoc = new AnnotationStamp(objAnno, this._Manager);
							break;
						case ANNENUM.Klicknotiz:
							newDoc = new AnnotationPushPin(objAnno, this._Manager);
							//collapse Notes
							((PushPinLayer)newDoc.UaAnno).CollapsedNote = true;
							break;
						// CustomStamp and FreeDraw take their picture from the loaded object's
						// Image, while the standard St* stamps below get theirs through
						// StampProvider.
						case ANNENUM.CustomStamp:
							newDoc = new AnnotationCustomStamp(objAnno, this._Manager, objAnno.Image);
							break;
						case ANNENUM.FreeDraw:
							newDoc = new AnnotationFreeDraw(objAnno, this._Manager, objAnno.Image);
							break;
						case ANNENUM.StAbgelehnt:
						case ANNENUM.StAmtlich:
						case ANNENUM.StAnwaltsgeheimnis:
						case ANNENUM.StArchiv:
						case ANNENUM.StAusstehend:
						case ANNENUM.StBezahlt:
						case ANNENUM.StDringend:
						case ANNENUM.StEinspruch:
						case ANNENUM.StEntwurf:
						case ANNENUM.StErhalten:
						case ANNENUM.StFax:
						case ANNENUM.StFreigabe:
						case ANNENUM.StGefaxt:
						case ANNENUM.StGeliefert:
						case ANNENUM.StGenehmigt:
						case ANNENUM.StGeprueft:
						case ANNENUM.StGeschickt:
						case ANNENUM.StKopie:
						case ANNENUM.StNotiz:
						case ANNENUM.StRechnung:
						case ANNENUM.StUebermittelt:
						case ANNENUM.StUngueltig:
						case ANNENUM.StVerarbeitet:
						case ANNENUM.StVerlaengert:
						case ANNENUM.StWichtig:
						case ANNENUM.StZugeordnet:
							newDoc = new AnnotationCustomStamp(objAnno, this._Manager, this.StampProvider);                            
							break;
						case ANNENUM.None:
							break;
						case ANNENUM.SC_Verknuepfung:
							break;
						case ANNENUM.Stamp_USR:
							break;
						default:
							break;
					}
					// Every loaded layer is marked persistent. With FixedIfPersistent, the author
					// name is also forced visible and its context menu item is disabled, so loaded
					// notes keep their author.
					if (newDoc != null && newDoc.UaAnno != null)
					{
						newDoc.UaAnno.IsPersistent = true;						
						if (newDoc.UaAnno is AutorLayer)
						{
							AutorLayer autor = (AutorLayer)newDoc.UaAnno;
							if (_bFixedIfPersistent)
							{
								autor.VisibleAutorByMenue = true;
								autor.ContextItemAutor.Enabled = false;
							}
						}
						this.AnnoDoc.Add(newDoc);
					}
				}
			}
			
			// The loaded state becomes the dirty baseline, so a freshly loaded file reads as
			// clean.
			sCurHash = GetHashFromNotes();
			// Returns true whenever it gets this far; failures surface as exceptions.
			return true;
		}
		/// <summary>
		/// Index n gives the uppercase hex digit for the nibble value n, from 0 to 15.
		/// </summary>
		static char[] hexDigits = {
			'0', '1', '2', '3', '4', '5', '6', '7',
			'8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

		/// <summary>
		/// term to write Strings for Byte-Markups
		/// </summary>
		/// <param name="aobjColR">Byte-Markup 1</param>
		/// <param name="aobjColG">Byte-Markup 2</param>
		/// <param name="aobjColB">Byte-Markup 3</param>
		/// <returns>String-Markup</returns>
		static string WriteHexString(byte aobjColR, byte aobjColG, byte aobjColB)
		{
			// Joins two hex digits per byte in argument order; for example, (0x12, 0xAB, 0x05)
			// gives "12AB05". WriteColor passes B, G, R while the TextOptions callers pass R, G,
			// B, so the two outputs differ in byte order for the same color.
			string strTmp = ToHexString(new byte[] { aobjColR });
			string strTmp2 = ToHexString(new byte[] { aobjColG });
			strTmp = strTmp + strTmp2;
			strTmp2 = ToHexString(new byte[] { aobjColB });
			strTmp = strTmp + strTmp2;

			return strTmp;
		}
		///<summary>Convert bytes to a hexadecimal string.</summary>
		static string ToHexString(byte[] bytes)
		{
			// Two characters per byte, high nibble first and then low. For example, 0xAB (171)
			// gives 171>>4 = 10 → 'A' and 171&15 = 11 → 'B'.
			char[] chars = new char[bytes.Length * 2];
			for (int i = 0; i < bytes.Length; i++)
			{
				int b = bytes[i];
				
					chars[i * 2] = hexDigits[b >> 4];
					chars[i * 2 + 1] = hexDigits[b & 0xF];
				
			}
			return new string(chars);
		}
		/// <summary>
		/// Gets the Annotation File as XMLString
		/// </summary>
		/// <returns></returns>
		private string GetXMLString()
		{
			// Builds the whole file in memory. Save, through WriteXML, and the dirty hash both use
			// this text, so anything written here affects both the file and IsDirty.
			XmlWriter xmlWriter = null;
			string strAnnotationxmlString = string.Empty;
			using (MemoryStream ms = new MemoryStream())
			{
				try
				{
					XmlWriterSettings settings = new XmlWriterSettings();
					settings.Indent = true; //Layout
					settings.Encoding = Encoding.Default;
					xmlWriter = XmlWriter.Create(ms, settings);


					// A standalone declaration and a comment precede LTANN > Page. The first
					// Object is a header object with constant values; the notes follow inside a
					// Block, which GetAnnoXMLFormat looks for.
					xmlWriter.WriteStartDocument(true);
					xmlWriter.WriteComment("Converted LEAD XML Annotation File");

					// Start top-level elements
					xmlWriter.WriteStartElement("LTANN"); //top-level element: <LTANN>
					// WriteStartAttribute followed by WriteString gives the attribute its value;
					// the next start element closes the open attribute and start tag.
					xmlWriter.WriteStartAttribute("Version");
					xmlWriter.WriteString("14.5");
					xmlWriter.WriteStartElement("Page");    //child element: <Page>
					xmlWriter.WriteStartElement("Object");  //grand-child element: <Object>
					xmlWriter.WriteElementString("Father", "0");
					xmlWriter.WriteElementString("Visible", "1");
					xmlWriter.WriteElementString("TAG", "0");

					xmlWriter.WriteStartElement("Scalar");
					xmlWriter.WriteStartAttribute("X");
					xmlWriter.WriteString("0.215909");
					xmlWriter.WriteStartAttribute("Y");
					xmlWriter.WriteString("0.216061");
					xmlWriter.WriteEndElement();

					xmlWriter.WriteStartElement("Offset");
					xmlWriter.WriteStartAttribute("X");
					xmlWriter.WriteString("277.000000");
					xmlWriter.WriteStartAttribute("Y");
					xmlWriter.WriteString("-133.000000");
					xmlWriter.WriteEndElement();

					xmlWriter.WriteElementString("ForeColor", "x0");
					xmlWriter.WriteElementString("BackColor", "xFFFFFF");

					xmlWriter.WriteStartElement("Font");
					xmlWriter.WriteAttributeString("Size", "13.333333");
					xmlWriter.WriteAttributeString("Bold", "0");
					xmlWriter.WriteAttributeString("Italic", "0");
					xmlWriter.WriteAttributeString("StrikeThrough", "0");
					xmlWriter.WriteAttributeString("UnderLine", "0");
					xmlWriter.WriteString("Arial");
					xmlWriter.WriteFullEndElement();

					xmlWriter.WriteElementString("LineWidth", "0");
					xmlWriter.WriteElementString("LineStyle", "5");
					xmlWriter.WriteElementString("FillPattern", "0");
					xmlWriter.WriteElementString("FillMode", "0");
					xmlWriter.WriteElementString("Alpha", "0");
					xmlWriter.WriteElementString("ShowRotateHandles", "0");
					xmlWriter.WriteElementString("Grouping", "0");

					// Create the list to hold the points the objects.
					List<Point> dicPoints = new List<Point>();

					dicPoints.Add(
						new Point(
							this.annoConverter.DoubleStringToInt("0.000000"),
							this.annoConverter.DoubleStringToInt("0.000000")));
					dicPoints.Add(
						new Point(
							this.annoConverter.DoubleStringToInt("0.000000"),
							this.annoConverter.DoubleStringToInt("200.000000")));
					dicPoints.Add(
						new Point(
							this.annoConverter.DoubleStringToInt("200.000000"),
							this.annoConverter.DoubleStringToInt("200.000000")));
					WritePoints(xmlWriter, dicPoints);

					dicPoints.Clear();

					// Closes the header Object; the Block then holds one Object per layer, in
					// manager order.
					xmlWriter.WriteEndElement();                //End </Object> child of <Page>
					xmlWriter.WriteStartElement("Block");   //End <Block> child of <Page>
					foreach (Layer _anno in this.Manager.Notes)
					{
						// Serializing marks each layer persistent. After any Save or IsDirty read,
						// existing notes are therefore treated like loaded ones by the Design
						// setter and FixedIfPersistent.
						_anno.IsPersistent = true;
						if (_anno is AutorLayer)
						{
							// With FixedIfPersistent, the author name is forced visible before
							// WriteName writes it as ShowName.
							if (_bFixedIfPersistent)
							{
								(_anno as AutorLayer).VisibleAutorByMenue = true;
							}
						}

						xmlWriter.WriteStartElement("Object");  //grand-child element: <Object>
						dicPoints.Clear();
						// Three corners are stored: top-left, bottom-left and bottom-right. For
						// example, location (100, 50) with size 200×80 gives (100, 50), (100, 130)
						// and (300, 130).
						Point[] aobjPoints = new Point[3];

						aobjPoints[0] = _anno.LocationLayer;
						aobjPoints[1].X = _anno.LocationLayer.X;
						aobjPoints[1].Y = _anno.LocationLayer.Y + _anno.Bounds.Height;
						aobjPoints[2].X = _anno.LocationLayer.X + _anno.Bounds.Width;
						aobjPoints[2].Y = aobjPoints[1].Y;

						foreach (Point objPoints in aobjPoints)
						{
							dicPoints.Add(
								new Point(
								objPoints.X,
								objPoints.Y));
						}

						// Each branch writes its attributes before the element text, because
						// XmlWriter accepts attributes only while the start tag is still open. The
						// Hilite branch writes no attributes at all.
						switch (_anno.AnnoType)
						{
							case ANNENUM.Notiz:
								{
									// The ANNENUM attribute holds the name of the enum member.
									xmlWriter.WriteAttributeString("ANNENUM",
										System.Enum.Parse(typeof(ANNENUM), _anno.AnnoType.ToString()).ToString());
									xmlWriter.WriteAttributeString("NewVersion", "1");
									xmlWriter.WriteString("AnnObjectNote");
									TextLayer anno = (_anno as TextLayer);
                                    // A layer without an ID gets a new GUID that stays on the
                                    // layer, so repeated serializations, and therefore the hash,
                                    // keep the same ID; the branches below do the same.
                                    if (string.IsNullOrEmpty(_anno.LayerGUID))
                                    {
                                        _anno.LayerGUID = Guid.NewGuid().ToString();
                                    }
									xmlWriter.WriteElementString("ItemID", _anno.LayerGUID);
									xmlWriter.WriteElementString("Father", "0");
									xmlWriter.WriteElementString("Visible", Convert.ToInt16(anno.Visible).ToString());
									xmlWriter.WriteElementString("TAG", "0");
									WriteXY(xmlWriter, "Scalar", "1.000000", "1.000000");
									WriteXY(xmlWriter, "Offset", "0.000000", "0.000000");
									WriteColor(xmlWriter, "ForeColor", anno, anno.BrushTextLayer.Color);
									// strBackColor is the background color as RRGGBB, without the
									// x prefix or alpha, and is used for TextColor inside
									// TextOptions.
									string strBackColor = WriteHexString((anno).BackgroundColor.R, (anno).BackgroundColor.G, (anno).BackgroundColor.B);
									WriteColor(xmlWriter, "BackColor", anno, anno.BackgroundColor);
									xmlWriter.WriteStartElement("Pen");
									xmlWriter.WriteElementString("UsePen", "1");
									xmlWriter.WriteElementString("Width", "1");
									xmlWriter.WriteElementString("Unit", "6");
									WriteColor(xmlWriter, "PenColor", anno, anno.BrushTextLayer.Color);
									xmlWriter.WriteElementString("DashStyle", "0");
									xmlWriter.WriteEndElement(); //End Pen

									// Font
									WriteFont(xmlWriter, (anno).TextFont);

									// TextOptions
									WriteTextOptions(xmlWriter, anno, strBackColor);

									//Name
									WriteName(xmlWriter, anno);

									xmlWriter.WriteElementString("RestrictToContainer", "0");
									xmlWriter.WriteElementString("Fixed", "0");
									WritePoints(xmlWriter, dicPoints);
									// Only the Notiz branch writes a Location block.
									WriteLocation(xmlWriter);
									xmlWriter.WriteElementString("DefaultHandles", "0");
									xmlWriter.WriteEndElement();
									break;
								}
							case ANNENUM.Text:
								{
									xmlWriter.WriteAttributeString("ANNENUM",
										System.Enum.Parse(typeof(ANNENUM), _anno.AnnoType.ToString()).ToString());
									xmlWriter.WriteAttributeString("NewVersion", "1");
									xmlWriter.WriteString("AnnObjectText");
									TextLayer anno = (_anno as TextLayer);                                  
                                    if (string.IsNullOrEmpty(_anno.LayerGUID))
                                    {
                                        _anno.LayerGUID = Guid.NewGuid().ToString();
                                    }
                                    xmlWriter.WriteElementString("ItemID", _anno.LayerGUID);
									xmlWriter.WriteElementString("Father", "0");
									xmlWriter.WriteElementString("Visible",
										Convert.ToInt16(anno.Visible).ToString());
									xmlWriter.WriteElementString("TAG", "0");
									WriteXY(xmlWriter, "Scalar", "1.000000", "1.000000");
									WriteXY(xmlWriter, "Offset", "0.000000", "0.000000");
									WriteColor(xmlWriter, "ForeColor", anno, anno.BrushTextLayer.Color);
									WriteColor(xmlWriter, "BackColor", anno, anno.BackgroundColor);
									//Font
									WriteFont(xmlWriter, anno.TextFont);
									//
									xmlWriter.WriteElementString("LineWidth", "1");
									xmlWriter.WriteElementString("LineStyle", "0");
									xmlWriter.WriteElementString("FillMode", "0"); //0

									// TextOptions
									string strBackColor = WriteHexString((anno).BackgroundColor.R, (anno).BackgroundColor.G, (anno).BackgroundColor.B);
									WriteTextOptions(xmlWriter, anno, strBackColor);

									// Text objects carry the constant rotate-handle block; the
									// Notiz and Klicknotiz branches do not.
									WriteRotateHandles(xmlWriter);

									xmlWriter.WriteElementString("ShowRotateHandles", "0");
									WriteName(xmlWriter, anno);
									xmlWriter.WriteElementString("RestrictToContainer", "0");
									xmlWriter.WriteElementString("Fixed", "0");
									WritePoints(xmlWriter, dicPoints);
									xmlWriter.WriteElementString("DefaultHandles", "0");
									xmlWriter.WriteEndElement();
									break;
								}
							case ANNENUM.Marke:
							{
								xmlWriter.WriteAttributeString("ANNENUM",
									System.Enum.Parse(typeof(ANNENUM), _anno.AnnoType.ToString()).ToString());
								xmlWriter.WriteAttributeString("NewVersion", "1");
								xmlWriter.WriteString("AnnObjectStamp");
								TextLayer anno = (_anno as TextLayer);
								// A Marke is written as a stamp object. When it has a BackUpImage,
								// that image is embedded as a PNG section ahead of its ItemID.
								if (anno.BackUpImage != null)
								{
									ImageFormat imgformat = ImageFormat.Png;
									UAXMLPicture myPicture = new UAXMLPicture();
									myPicture.WriteImageSection(xmlWriter, anno.BackUpImage, imgformat, "BackupMetaBitmap");
								}
                                if (string.IsNullOrEmpty(_anno.LayerGUID))
                                {
                                    _anno.LayerGUID = Guid.NewGuid().ToString();
                                }
								xmlWriter.WriteElementString("ItemID", _anno.LayerGUID);
								xmlWriter.WriteElementString("Father", "0");
								xmlWriter.WriteElementString("Visible", Convert.ToInt16(anno.Visible).ToString());
								xmlWriter.WriteElementString("TAG", "0");
								WriteXY(xmlWriter, "Scalar", "1.000000", "1.000000");
								WriteXY(xmlWriter, "Offset", "0.000000", "0.000000");
								WriteColor(xmlWriter, "ForeColor", anno, anno.BrushTextLayer.Color);
								WriteColor(xmlWriter, "BackColor", anno, anno.BackgroundColor);
								// BorderStyle is written as its integer value, followed by the
								// border pen's color and width.
								xmlWriter.WriteElementString("BorderStyle", ((int)anno.BorderStyle).ToString());
								WriteColor(xmlWriter, "BorderPanColor", anno, anno.PenLayer.Color);
								xmlWriter.WriteElementString("BorderSize", anno.PenLayer.Width.ToString());
								//Font
								WriteFont(xmlWriter, anno.TextFont);
								//
								xmlWriter.WriteElementString("LineWidth", "1");
								xmlWriter.WriteElementString("LineStyle", "0");
									xmlWriter.WriteElementString("FillPattern", "0");
									xmlWriter.WriteElementString("Transparent", "0");
									xmlWriter.WriteElementString("TransparentColor", "xFFFFFF");
									xmlWriter.WriteElementString("FillMode", "0");
									xmlWriter.WriteElementString("Alpha", "0");
									xmlWriter.WriteElementString("ROP2", "0");

									// TextOptions
									string strBackColor = WriteHexString((anno).BackgroundColor.R, (anno).BackgroundColor.G, (anno).BackgroundColor.B);
									WriteTextOptions(xmlWriter, anno, strBackColor);

									WriteRotateHandles(xmlWriter);

									xmlWriter.WriteElementString("ShowRotateHandles", "0");
									WriteName(xmlWriter, anno);
									xmlWriter.WriteElementString("RestrictToContainer", "0");
									xmlWriter.WriteElementString("Fixed", "0");
									WritePoints(xmlWriter, dicPoints);
									xmlWriter.WriteElementString("DefaultHandles", "0");
									xmlWriter.WriteEndElement();
									break;
							}
							case ANNENUM.Hilite:
								{
									xmlWriter.WriteString("AnnObjectHilite");
									// Apart from the colors inside Name, the highlight color is
									// the only color written; the font is the author font.
									HighlightLayer anno = (_anno as HighlightLayer);
                                    if (string.IsNullOrEmpty(_anno.LayerGUID))
                                    {
                                        _anno.LayerGUID = Guid.NewGuid().ToString();
                                    }
									xmlWriter.WriteElementString("ItemID", _anno.LayerGUID);
									xmlWriter.WriteElementString("Father", "0");
									xmlWriter.WriteElementString("Visible", Convert.ToInt16(anno.Visible).ToString());
									xmlWriter.WriteElementString("TAG", "0");
									WriteXY(xmlWriter, "Scalar", "1.000000", "1.000000");
									WriteXY(xmlWriter, "Offset", "0.000000", "0.000000");                                                               
									WriteColor(xmlWriter, "BackColor", anno, anno.HighlightColor);

									WriteFont(xmlWriter, anno.AutorTextFont);
									WriteRotateHandles(xmlWriter);

									xmlWriter.WriteElementString("ShowRotateHandles", "0");
									WriteName(xmlWriter, anno);
									
									xmlWriter.WriteElementString("RestrictToContainer", "0");
									xmlWriter.WriteElementString("Fixed", "0");
									WritePoints(xmlWriter, dicPoints);
									xmlWriter.WriteElementString("DefaultHandles", "0");
									xmlWriter.WriteEndElement();
									break;
								}
							case ANNENUM.Klicknotiz:
								{
									xmlWriter.WriteAttributeString("ANNENUM",
										System.Enum.Parse(typeof(ANNENUM), _anno.AnnoType.ToString()).ToString());
									xmlWriter.WriteAttributeString("NewVersion", "1");
									xmlWriter.WriteString("AnnObjectPushpin");
									// The pushpin object gets no rotate handles and no
									// DefaultHandles element.
									PushPinLayer anno = (_anno as PushPinLayer);
                                    if (string.IsNullOrEmpty(_anno.LayerGUID))
                                    {
                                        _anno.LayerGUID = Guid.NewGuid().ToString();
                                    }
									xmlWriter.WriteElementString("ItemID", _anno.LayerGUID);
									xmlWriter.WriteElementString("Father", "0");
									xmlWriter.WriteElementString("Visible", Convert.ToInt16(anno.Visible).ToString());
									xmlWriter.WriteElementString("TAG", "0");
									WriteXY(xmlWriter, "Scalar", "1.000000", "1.000000");
									WriteXY(xmlWriter, "Offset", "0.000000", "0.000000");
									WriteColor(xmlWriter, "BackColor", anno, anno.BackgroundColor);
									xmlWriter.WriteStartElement("Pen");
									xmlWriter.WriteElementString("UsePen", "1");
									xmlWriter.WriteElementString("Width", "1");
									xmlWriter.WriteElementString("Unit", "6");
									WriteColor(xmlWriter, "PenColor", anno, anno.BrushTextLayer.Color);
									xmlWriter.WriteElementString("DashStyle", "0");
									xmlWriter.WriteEndElement(); //End Pen
									//Font
									WriteFont(xmlWriter, anno.TextFont);
									string strBackColor = WriteHexString((anno).BackgroundColor.R, (anno).BackgroundColor.G, (anno).BackgroundColor.B);
									WriteTextOptions(xmlWriter, anno, strBackColor);
									WriteName(xmlWriter, anno);
									xmlWriter.WriteElementString("RestrictToContainer", "0");
									xmlWriter.WriteElementString("Fixed", "0");
									WritePoints(xmlWriter, dicPoints);
									xmlWriter.WriteEndElement();
									break;
								}
							case ANNENUM.FreeDraw:
							case ANNENUM.CustomStamp:
							{
								xmlWriter.WriteAttributeString("ANNENUM",
									System.Enum.Parse(typeof(ANNENUM), _anno.AnnoType.ToString()).ToString());
								xmlWriter.WriteAttributeString("NewVersion", "1");
								// The element text tells CustomStamp and FreeDraw apart; both
								// share the ANNENUM attribute written above.
								if (_anno.AnnoType == ANNENUM.CustomStamp)
								{
									xmlWriter.WriteString("AnnObjectCustomStamp");
								}
								else if (_anno.AnnoType == ANNENUM.FreeDraw)
								{
									xmlWriter.WriteString("AnnObjectFreeDraw");
								}
								ImageLayer anno = (_anno as ImageLayer);
                                if (string.IsNullOrEmpty(_anno.LayerGUID))
                                {
                                    _anno.LayerGUID = Guid.NewGuid().ToString();
                                }
								xmlWriter.WriteElementString("ItemID", _anno.LayerGUID);
									#region Write stamp picture
									UAXMLPicture myPicture = new UAXMLPicture();
								ImageFormat imgformat = ImageFormat.Bmp;
								// A free drawing embeds its own bitmap as PNG when it has one.
								if (_anno.AnnoType == ANNENUM.FreeDraw)
								{
									imgformat = ImageFormat.Png;
									if (anno.Image != null)
									{
										myPicture.WriteImageSection(xmlWriter, anno.Image, imgformat, "MetaBitmap");
									}
								}
								else
								{
									string strDBConnection;
									int nDocId;
									string strSvg;
									// A custom stamp embeds a PNG, requested at the layer's bounds
									// size, unless ImagePath is a database SVG resource whose SVG
									// text starts with <svg. For such stamps no bitmap is written,
									// and only the ImagePath stored in TextOptions below is kept.
									if (String.IsNullOrEmpty(anno.ImagePath) ||
										!ExtCustomStempProvider.ParseDbSvgRessourceString(anno.ImagePath, out strDBConnection, out nDocId, out strSvg) ||
										!(strSvg?.StartsWith("<svg") == true))
									{
										imgformat = ImageFormat.Png;
										Image imgNativStamp = anno.GetImage(new Size(anno.Bounds.Width, anno.Bounds.Height));
										if (imgNativStamp != null)
										{
											myPicture.WriteImageSection(xmlWriter, imgNativStamp, imgformat, "MetaBitmap");
											imgNativStamp.Dispose();
										}
									}
								}
								#endregion Write stamp picture
								// This branch writes no Father element and no top-level colors or
								// font, unlike the other types.
								xmlWriter.WriteElementString("Visible", Convert.ToInt16(anno.Visible).ToString());
								xmlWriter.WriteElementString("TAG", "0");
								WriteXY(xmlWriter, "Scalar", "1.000000", "1.000000");
								WriteXY(xmlWriter, "Offset", "0.000000", "0.000000");

								// The image path is stored as the TextOptions text with a fixed
								// alpha of 255; a stamp without a path gets no TextOptions.
								if (!String.IsNullOrEmpty(anno.ImagePath))
								{
									string strBackColor = WriteHexString(
										(anno).BackgroundColor.R,
										(anno).BackgroundColor.G,
										(anno).BackgroundColor.B);
									WriteTextOptions(xmlWriter, anno.ImagePath, strBackColor, "255");
								}
								WriteName(xmlWriter, anno);
								WritePoints(xmlWriter, dicPoints);
								xmlWriter.WriteEndElement();
								break;
							}
							case ANNENUM.StAbgelehnt:
							case ANNENUM.StAmtlich:
							case ANNENUM.StAnwaltsgeheimnis:
							case ANNENUM.StArchiv:
							case ANNENUM.StAusstehend:
							case ANNENUM.StBezahlt:
							case ANNENUM.StDringend:
							case ANNENUM.StEinspruch:
							case ANNENUM.StEntwurf:
							case ANNENUM.StErhalten:
							case ANNENUM.StFax:
							case ANNENUM.StFreigabe:
							case ANNENUM.StGefaxt:
							case ANNENUM.StGeliefert:
							case ANNENUM.StGenehmigt:
							case ANNENUM.StGeprueft:
							case ANNENUM.StGeschickt:
							case ANNENUM.StKopie:
							case ANNENUM.StNotiz:
							case ANNENUM.StRechnung:
							case ANNENUM.StUebermittelt:
							case ANNENUM.StUngueltig:
							case ANNENUM.StVerarbeitet:
							case ANNENUM.StVerlaengert:
							case ANNENUM.StWichtig:
							case ANNENUM.StZugeordnet:
								{
									xmlWriter.WriteAttributeString("ANNENUM",
										System.Enum.Parse(typeof(ANNENUM), _anno.AnnoType.ToString()).ToString());
									xmlWriter.WriteAttributeString("NewVersion", "1");
									xmlWriter.WriteString("AnnObjectStamp");
									ImageLayer anno = (_anno as ImageLayer);
                                    if (string.IsNullOrEmpty(_anno.LayerGUID))
                                    {
                                        _anno.LayerGUID = Guid.NewGuid().ToString();
                                    }
									xmlWriter.WriteElementString("ItemID", _anno.LayerGUID);
									xmlWriter.WriteElementString("Father", "0");
									xmlWriter.WriteElementString("Visible", Convert.ToInt16(anno.Visible).ToString());
									xmlWriter.WriteElementString("TAG", "0");
									WriteXY(xmlWriter, "Scalar", "1.000000", "1.000000");
									WriteXY(xmlWriter, "Offset", "0.000000", "0.000000");
									// Standard stamps write their background color as both
									// ForeColor and BackColor and use the author font.
									WriteColor(xmlWriter, "ForeColor", anno, anno.BackgroundColor);
									WriteColor(xmlWriter, "BackColor", anno, anno.BackgroundColor);
									//Font
									WriteFont(xmlWriter, anno.AutorTextFont);
									//
									xmlWriter.WriteElementString("LineWidth", "1");
									xmlWriter.WriteElementString("LineStyle", "0");
									xmlWriter.WriteElementString("FillPattern", "0");
									xmlWriter.WriteElementString("Transparent", "0");
									xmlWriter.WriteElementString("FillMode", "0"); //0
									xmlWriter.WriteElementString("Alpha", "0");
									xmlWriter.WriteElementString("ROP2", "0");

									WriteRotateHandles(xmlWriter);

									xmlWriter.WriteElementString("ShowRotateHandles", "0");
									WriteName(xmlWriter, anno);
									xmlWriter.WriteElementString("RestrictToContainer", "0");
									xmlWriter.WriteElementString("Fixed", "0");
									WritePoints(xmlWriter, dicPoints);
									xmlWriter.WriteElementString("DefaultHandles", "0");
									xmlWriter.WriteEndElement();
								}
								break;

							case ANNENUM.SC_Verknuepfung:
								break;



						}



					}

					// These three calls close Block, Page and the LTANN root, in that order.
					xmlWriter.WriteFullEndElement();
					xmlWriter.WriteEndElement();
					xmlWriter.WriteEndElement();                //End </Object>
				}
                catch (Exception e1)
				{
					// The error is logged to the console and rethrown, so Save returns null while
					// IsDirty callers receive the exception.
					Console.WriteLine("__Exception : " + e1.Message);
					throw;
				}
				finally
				{
					// The writer must be flushed and closed before the stream is read, or the end
					// of the document would be missing from the returned text.
					if (xmlWriter != null)
					{
						xmlWriter.Flush();
						xmlWriter.Close();
					}
				}
					// This must use the same Encoding.Default as the writer settings, or non-ASCII
					// text would change between writing and hashing. The reader leaves out the
					// writer's byte order mark (Mono's default UTF-8 writes one; WriteXML adds its own).
					strAnnotationxmlString = new StreamReader(new MemoryStream(ms.ToArray()), System.Text.Encoding.Default).ReadToEnd();
			}

			// The returned text is what WriteXML saves and what GetHashFromNotes hashes.
			return strAnnotationxmlString;
		}
		public string GetHashFromNotes()
		{
			// Hashes the text as Encoding.Default bytes, the same encoding used to build it, so
			// only a change in the serialized notes changes the hash.
			string strANNXmlString = GetXMLString();

			return CHelpers.ComputeHash(System.Text.Encoding.Default.GetBytes(strANNXmlString.ToString()));
		}
		public void Clear()
		{
			// Removes the documents and all layers from the manager but keeps sCurHash. IsDirty
			// then compares the empty set with the previous baseline until a Load, Save or
			// RecalcDirtyFlag.
			this.AnnoDoc.Clear();
			_Manager.RemoveLayer(_Manager.Notes);
		}

		/// <summary>
		/// Write a annotation XML
		/// </summary>
		/// <param name="annoFilename">File name</param>
		private void WriteXML(string annoFilename)
		{
			// The text is built before Design is switched on, so the file reflects the layers as
			// they were. Because serializing marks every layer persistent, FixedIfPersistent then
			// keeps all of them out of design mode; File.WriteAllText replaces any existing file.
			string strANNXmlString = GetXMLString();
			Design = true;
			File.WriteAllText(annoFilename, strANNXmlString.ToString(), Encoding.Default);
		}
		/// <summary>
		/// s.o.
		/// </summary>
		/// <param name="writer"></param>
		private static void WriteRotateHandles(XmlWriter writer)
		{
			// Writes a constant block, the count 2 as text and two identical handles, with nothing
			// taken from the layer.
			writer.WriteStartElement("RotateHandles");
			writer.WriteString("2");
			writer.WriteStartElement("Handle");
			writer.WriteStartAttribute("X");
			writer.WriteString("1879.983740");
			writer.WriteStartAttribute("Y");
			writer.WriteString("1879.983740");
			writer.WriteStartAttribute("Visible");
			writer.WriteString("1");
			writer.WriteStartAttribute("Shape");
			writer.WriteString("6");
			writer.WriteStartAttribute("PenColor");
			writer.WriteString("x0");
			writer.WriteStartAttribute("FillColor");
			writer.WriteString("xFF00");
			writer.WriteEndElement(); //End Handle
			writer.WriteStartElement("Handle");
			writer.WriteStartAttribute("X");
			writer.WriteString("1879.983740");
			writer.WriteStartAttribute("Y");
			writer.WriteString("1879.983740");
			writer.WriteStartAttribute("Visible");
			writer.WriteString("1");
			writer.WriteStartAttribute("Shape");
			writer.WriteString("6");
			writer.WriteStartAttribute("PenColor");
			writer.WriteString("x0");
			writer.WriteStartAttribute("FillColor");
			writer.WriteString("xFF00");
			writer.WriteEndElement(); //End Handle
			writer.WriteEndElement(); //End RotateHandles
		}
		/// <summary>
		///s.o.
		/// </summary>
		/// <param name="writer"></param>
		private static void WriteLocation(XmlWriter writer)
		{
			// Writes constant rectangle and transform values that do not depend on the note; only
			// the Notiz branch calls this.
			writer.WriteStartElement("Location");
			writer.WriteStartElement("Rectangle");
			writer.WriteStartAttribute("Left");
			writer.WriteString("0");
			writer.WriteStartAttribute("Top");
			writer.WriteString("0");
			writer.WriteStartAttribute("Right");
			writer.WriteString("0");
			writer.WriteStartAttribute("Bottom");
			writer.WriteString("0");
			writer.WriteEndElement(); //End Rectangle

			writer.WriteStartElement("Transform");
			writer.WriteStartAttribute("E0");
			writer.WriteString("1.000000");
			writer.WriteStartAttribute("E1");
			writer.WriteString("0.000000");
			writer.WriteStartAttribute("E2");
			writer.WriteString("0.000000");
			writer.WriteStartAttribute("E3");
			writer.WriteString("1.000000");
			writer.WriteStartAttribute("E4");
			writer.WriteString("-253.289032");
			writer.WriteStartAttribute("E5");
			writer.WriteString("-9.558720");
			writer.WriteEndElement(); //End Transform
			writer.WriteEndElement(); //End Location

		}
		/// <summary>
		/// s.o.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="dicPoints"></param>
		private static void WritePoints(XmlWriter writer, List<Point> dicPoints)
		{
			// The point count is written as element text before the Point children, and
			// coordinates are written as integers.
			writer.WriteStartElement("Points");
			writer.WriteString(dicPoints.Count.ToString());
			//create objPoints elements
			foreach (Point dicPoint in dicPoints)
			{
				writer.WriteStartElement("Point");
				writer.WriteStartAttribute("X");
				writer.WriteString(dicPoint.X.ToString());
				writer.WriteStartAttribute("Y");
				writer.WriteString(dicPoint.Y.ToString());
				writer.WriteEndElement();
			}
			writer.WriteEndElement(); //End <Points> child of <Object> child of<Page>
		}
		/// <summary>
		/// s.o.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="_anno"></param>
		private static void WriteName(XmlWriter writer, Layer _anno)
		{
			// The layer is used as an AutorLayer throughout, so callers pass AutorLayer instances;
			// a null AutorText becomes an empty Text element.
			writer.WriteStartElement("Name");
            if ((_anno as AutorLayer).AutorText == null)
            {
                writer.WriteElementString("Text", string.Empty);
            }
            else
			{
				writer.WriteElementString("Text", (_anno as AutorLayer).AutorText.ToString());				
			}
			// ShowName is 1 when the author is shown by menu and 0 otherwise; both name colors
			// come from the layer's background color.
			writer.WriteElementString("ShowName", Convert.ToInt16((_anno as AutorLayer).VisibleAutorByMenue).ToString());			
			WriteXY(writer, "Offset", "0.000000", "0.000000");
			writer.WriteElementString("AutoAdjust", "1");
			WriteColor(writer, "ForeColor", _anno as AutorLayer, (_anno as AutorLayer).BackgroundColor);
			WriteColor(writer, "BackColor", _anno as AutorLayer, (_anno as AutorLayer).BackgroundColor);
			//
			writer.WriteElementString("BackTransparent", "0");
			WriteFont(writer, (_anno as AutorLayer).AutorTextFont);
			writer.WriteEndElement(); //End Name			
		}
		/// <summary>
		/// s.o.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="anno"></param>
		private static void WriteTextOptions(XmlWriter writer, TextLayer anno, string strBackColor)
		{
			// Takes the layer's text and the alpha of its background color.
			WriteTextOptions(writer, anno.TextControl.Text.ToString(), strBackColor, anno.BackgroundColor.A.ToString());
		}

		private static void WriteTextOptions(XmlWriter writer, string text, string strBackColor, string aplha)
		{
			// Alignment, rotation, margin and display flags are fixed; only the text, the color
			// string and its alpha vary.
			writer.WriteStartElement("TextOptions");
			writer.WriteElementString("Text", text);
			writer.WriteElementString("TextAlign", "0");
			writer.WriteElementString("TextAlignVertical", "0");
			writer.WriteElementString("TextAlignHorizontal", "0");
			writer.WriteElementString("TextRotate", "0");
			writer.WriteStartElement("EdgeMargin");
			writer.WriteAttributeString("Unit", "6");
			writer.WriteString("0"); 
			writer.WriteEndElement(); //End EdgeMargin
			writer.WriteElementString("TextExpandTokens", "0");
			writer.WriteElementString("TextShowText", "0");
			writer.WriteElementString("TextShowBorder", "0");
			writer.WriteStartElement("TextColor");
			writer.WriteAttributeString("Alpha", aplha);
			writer.WriteString(strBackColor.ToString());
			
			writer.WriteEndElement(); //End TextColor
										
			writer.WriteEndElement(); //End TextOptions
		}
		/// <summary>
		/// s.o.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="font"></param>
		private static void WriteFont(XmlWriter writer, Font font)
		{
			// Size uses float.ToString under the current culture; the style flags are 1 or 0, and
			// the family name is the element text.
			writer.WriteStartElement("Font");
			writer.WriteAttributeString("Size",font.Size.ToString());
			writer.WriteAttributeString("Bold", Convert.ToInt16(font.Bold).ToString());
			writer.WriteAttributeString("Italic", Convert.ToInt16(font.Italic).ToString());
			writer.WriteAttributeString("StrikeThrough", Convert.ToInt16(font.Strikeout).ToString());
			writer.WriteAttributeString("UnderLine", Convert.ToInt16(font.Underline).ToString());
			writer.WriteString(font.FontFamily.Name.ToString());
			writer.WriteEndElement(); //End Font
		}
		/// <summary>
		/// s.o.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="color"></param>
		/// <param name="strElement"></param>
		private static void WriteColor(XmlWriter writer, string strElement, Layer anno, Color color)
		{
			// Writes "x" followed by BBGGRR, plus an Alpha attribute. For example, R=0x11, G=0x22,
			// B=0x33, A=255 becomes Alpha="255" with text x332211.
			writer.WriteStartElement(strElement);
			string strColor = WriteHexString(color.B, color.G, color.R);
			writer.WriteAttributeString("Alpha", color.A.ToString());
			writer.WriteString("x" + strColor.ToString());
			writer.WriteEndElement();
		}
		/// <summary>
		/// s.o.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="strElement"></param>
		/// <param name="strX"></param>
		/// <param name="strY"></param>
		private static void WriteXY(XmlWriter writer, string strElement, string strX, string strY)
		{
			// Used for Scalar and Offset, with values passed in as preformatted strings.
			writer.WriteStartElement(strElement);
			writer.WriteStartAttribute("X");
			writer.WriteString(strX);
			writer.WriteStartAttribute("Y");
			writer.WriteString(strY);
			writer.WriteEndElement();
		}
		/// <summary>
		/// s.o.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="strX"></param>
		/// <param name="strY"></param>
		private static void WriteOffset(XmlWriter writer, string strX, string strY)
		{
			writer.WriteStartElement("Offset");
			writer.WriteStartAttribute("X");
			writer.WriteString(strX);
			writer.WriteStartAttribute("Y");
			writer.WriteString(strY);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Creates a new annotation with predefined values.
		/// </summary>
		/// <param name="bounds">the bounding box of the annotation</param>
		/// <param name="aditionInfo">When using annoType Eingangsstempel .. this will be the StempelUid</param>
		public Layer CreateNewStdAnnotation(ANNENUM annoType, Rectangle bounds, string aditionInfo="", bool autoSize = false )
		{
			// Builds the layer with this instance's FixedIfPersistent, timed author text and stamp
			// provider, then adds it to the manager. The factory returns null for a custom stamp
			// that is not found or an unsupported type, and that null is what the caller receives.
			Layer newAnno = CreateNewStdAnnotationOnly(annoType, bounds, this.FixedIfPersistent, this.StrAutorText, this.StampProvider, aditionInfo, autoSize);
			this._Manager.AddLayer(newAnno);
			return newAnno;
		}
		/// <summary>
		/// Erstellt einen Eingangsstempel an einer bestimmte Stelle in dem
		/// angegebenen Parent an den aktuellen Datums.
		/// </summary>
		/// <param name="annoManagement"></param>
		/// <param name="location"></param>
		/// <returns></returns>
		public static Layer CreateNewEingangsstempel(UAAnnoManagement annoManagement, System.Drawing.Point location, string sStempUID)
		{
			// The date comes from the ticks in sStempUID. A UID without usable ticks yields null,
			// and the overload below then uses the current UTC time.
			DateTime? utcTime = GetDateFromEingangsstempel(sStempUID);
			return CreateNewEingangsstempel(annoManagement, location, utcTime);
		}
		/// <summary>
		/// Gibt den UTC Zeitpunkt aus dem StampUID zutück.
		/// Funktioniert nicht mit Standardstempeln.
		/// Null wenn fehlender oder fehlerhafter parameter
		/// </summary>
		/// <param name="sStempUID"></param>
		/// <returns></returns>
		public static DateTime? GetDateFromEingangsstempel(string sStempUID)
		{
			// The 21-character prefix is skipped but not compared. The UID needs at least 23
			// characters, that is, two or more after the prefix.
			DateTime? utcTime = null;
			Int64 nTicks;
			int nLeng = "UA_STAMP_EINGEGANGEN_".Length;
			if (sStempUID.Length > nLeng + 1)
			{
				// Output of CreateEingangsstempelUID parses back to the same UTC instant. The
				// toolbar's "UA_STAMP_EINGEGANGEN" has only 20 characters and gives null.
				string sTicks = sStempUID.Substring(nLeng);
				if (Int64.TryParse(sTicks, out nTicks))
				{
					// DateTime's constructor throws for ticks outside its range, such as negative
					// numbers, which TryParse accepts.
					utcTime = new DateTime(nTicks, DateTimeKind.Utc);
				}
			}
			return utcTime;
		}
		/// <summary>
		/// Erstellt einen Eingangsstempel an einer bestimmte Stelle in dem
		/// angegebenen Parent an den angegebenen UTC-Zeitpunkt
		/// </summary>
		/// <param name="annoManagement"></param>
		/// <param name="location"></param>
		/// <param name="utcTime"></param>
		/// <returns></returns>
		public static Layer CreateNewEingangsstempel(UAAnnoManagement annoManagement, System.Drawing.Point location, DateTime? utcTime = null )
		{
			// The size is fixed at 530 by 350, and a missing time means now. The UID and the
			// printed date come from the same instant, so GetDateFromEingangsstempel can recover
			// the date from the layer's ID.
			Size sizeStamp = new Size(530, 350);			
			CustomStampStyle style = CreateStyleEingangsstempel();
			if (!utcTime.HasValue)
				utcTime = DateTime.UtcNow;
			string strText = CreateEingangsstempelText(utcTime.Value);			
			Layer stampLayer = CreateNewCustomAnnotation(CreateEingangsstempelUID(utcTime.Value), ANNENUM.Marke, 
						new Rectangle(location, sizeStamp), strText, style, annoManagement);
			// DateEditMode is set only when the stamp is a TextLayer.
			if (stampLayer as TextLayer != null)
			{
				(stampLayer as TextLayer).DateEditMode = true;
			}
			return stampLayer;
		}
		/// <summary>
		/// Erstellt die StampUID eines Eingangsstempels zum angegebenen UTC-Zeitpunkt
		/// </summary>
		/// <param name="utcTime"></param>
		/// <returns></returns>
		public static string CreateEingangsstempelUID(DateTime utcTime)
		{
			// Appends the tick count in decimal; for example, ticks 42 give
			// "UA_STAMP_EINGEGANGEN_42".
			return "UA_STAMP_EINGEGANGEN_" + utcTime.Ticks.ToString();
		}
		/// <summary>
		/// Erstellt den Stil eines Eingangsstempels
		/// </summary>
		/// <returns></returns>
		public static CustomStampStyle CreateStyleEingangsstempel()
		{
			// Dark blue border of width 10 and dark blue text, a fully transparent white
			// background (alpha 0) and 40-point regular Arial.
			return new CustomStampStyle()
			{
				BorderPanColor = Color.FromArgb(255, Color.DarkBlue),
				BorderPanSize = 10,
				BorderStyle = BorderStyle.DEFALUT,
				BackgroundColor = Color.FromArgb(0, Color.White),
				TextColor = Color.FromArgb(255, Color.DarkBlue),
				TextFont = new Font("Arial", 40f, FontStyle.Regular, GraphicsUnit.Point, 0)
			};
		}
		/// <summary>
		/// Erstellt den Text eines Eingangsstempels.
		/// Leer, wenn der Zeitpunkt kein UTC-Zeitpunkt ist
		/// </summary>
		/// <param name="utcCreateTime"></param>
		/// <returns></returns>
		public static string CreateEingangsstempelText(DateTime utcCreateTime)
		{
			// Non-UTC input gives an empty text. UTC input is shown in local time, after
			// EINGEGANGEN and a blank line, as day, the current culture's abbreviated month name
			// and year.
			if (utcCreateTime.Kind != DateTimeKind.Utc)
				return "";
			return "EINGEGANGEN\n\n" + utcCreateTime.ToLocalTime().ToString("dd. MMM. yyyy");
		}


		/// <summary>
		/// Erstellt eine Annotation neu, die alle community eigenschaften erhält.
		/// Also AutorStempel und PersistentState
		/// </summary>
		/// <param name="sCustomStampID"></param>
		/// <param name="annoType"></param>
		/// <param name="absBound"></param>
		/// <param name="text"></param>
		/// <param name="style"></param>
		/// <param name="annoManagement"></param>
		/// <returns></returns>
		public static Layer CreateNewCustomAnnotation(string sCustomStampID, ANNENUM annoType, Rectangle absBound, string text, CustomStampStyle style, UAAnnoManagement annoManagement)
		{			
			// CreateNewStdAnnotation adds the layer to the manager first. Its ID is then replaced
			// with sCustomStampID, so GetLayer and RemoveLayer can find it by that ID and
			// serialization keeps it.
			Layer newAnno = annoManagement.CreateNewStdAnnotation(annoType, absBound);			
			if (!string.IsNullOrEmpty(text) && newAnno as TextLayer != null)
				(newAnno as TextLayer).TextControl.Text = text;
			newAnno.LayerGUID = sCustomStampID;
			// The style is applied before the backup image is taken, so a Marke's snapshot shows
			// the styled stamp.
			SetLayerStyle(newAnno, style);
			if (annoType == ANNENUM.Marke)
				newAnno.BackUpImage = annoManagement.Manager.GetImageFromLayer(newAnno);
			return newAnno;
		}
		/// <summary>
		/// Überträgt den Stil auf den Layer
		/// </summary>
		/// <param name="newAnno"></param>
		/// <param name="style"></param>
		public static void SetLayerStyle(Layer newAnno, CustomStampStyle style)
		{
			// A null style leaves the layer's defaults. Border style and pen apply to any layer,
			// the background only to a BackgroundLayer, and font and text brush only to a
			// TextLayer.
			if (style != null)
			{
				newAnno.BorderStyle = style.BorderStyle;
				newAnno.PenLayer = new System.Drawing.Pen(style.BorderPanColor, style.BorderPanSize);
				if (newAnno is BackgroundLayer)
				{
					(newAnno as BackgroundLayer).BackgroundColor = style.BackgroundColor;
				}
				if (newAnno is TextLayer)
				{
					(newAnno as TextLayer).TextFont = style.TextFont;
					(newAnno as TextLayer).BrushTextLayer = new System.Drawing.SolidBrush(style.TextColor);					
				}
			}
		}
		/// <summary>
		/// Erstellt eine Standardnotiz neu , die alle community eigenschaften erhält
		/// Also AutorStempel und PersistentState
		/// </summary>
		/// <param name="annoType"></param>
		/// <param name="bounds"></param>
		/// <param name="bFixedIfPersistent"></param>
		/// <param name="sAutor"></param>
		/// <param name="stampFileProvider"></param>
		/// <param name="aditionInfo"></param>
		/// <returns></returns>
		public static Layer CreateNewStdAnnotationOnly(ANNENUM annoType, Rectangle bounds,
			bool bFixedIfPersistent, string sAutor, IStampFileProvider stampFileProvider, 
			string aditionInfo = "",
			bool autoSize = false)
		{
			// The converter is needed only to map standard stamp types to their stamp names.
			UAAnnObject objAnno = null;
			Layer newAnno = null;
			AnnoConverter convert = new AnnoConverter();
			switch (annoType)
			{
				case ANNENUM.Notiz:
					// Each case wraps a fresh UAAnnObject in an AnnotationDoc only to obtain its
					// layer; the document object itself is not returned.
					objAnno = new UAAnnObject(ANNENUM.Notiz, String.Empty, sAutor);
					AnnotationNote annotationNote = new AnnotationNote(objAnno);
					newAnno = annotationNote.UaAnno;
					break;
				case ANNENUM.Klicknotiz:
					objAnno = new UAAnnObject(ANNENUM.Klicknotiz, null, sAutor);
					AnnotationPushPin annotationPushPin = new AnnotationPushPin(objAnno);
					newAnno = annotationPushPin.UaAnno;
					break;
				case ANNENUM.Text:
					objAnno = new UAAnnObject(ANNENUM.Text, String.Empty, sAutor);
					AnnotationText annoText = new AnnotationText(objAnno);
					newAnno = annoText.UaAnno;
					break;
				case ANNENUM.Marke:
					objAnno = UAAnnObject.CreateNewSTEMP_TEXT(sAutor);
					AnnotationStamp annoStamp = new AnnotationStamp(objAnno);
					newAnno = annoStamp.UaAnno;
					break;
				case ANNENUM.Hilite:
					objAnno = new UAAnnObject(ANNENUM.Hilite);
					// Hilite and FreeDraw set Author on the object afterwards and force AnnoType
					// on the resulting layer.
					objAnno.Author = sAutor;
					AnnotationHighlight annoHilield = new AnnotationHighlight(objAnno);
					annoHilield.UaAnno.AnnoType = ANNENUM.Hilite;
					newAnno = annoHilield.UaAnno;
					break;
				case ANNENUM.StAbgelehnt:
				case ANNENUM.StAmtlich:
				case ANNENUM.StAnwaltsgeheimnis:
				case ANNENUM.StArchiv:
				case ANNENUM.StAusstehend:
				case ANNENUM.StBezahlt:
				case ANNENUM.StDringend:
				case ANNENUM.StEinspruch:
				case ANNENUM.StEntwurf:
				case ANNENUM.StErhalten:
				case ANNENUM.StFax:
				case ANNENUM.StFreigabe:
				case ANNENUM.StGefaxt:
				case ANNENUM.StGeliefert:
				case ANNENUM.StGenehmigt:
				case ANNENUM.StGeprueft:
				case ANNENUM.StGeschickt:
				case ANNENUM.StKopie:
				case ANNENUM.StNotiz:
				case ANNENUM.StRechnung:
				case ANNENUM.StUebermittelt:
				case ANNENUM.StUngueltig:
				case ANNENUM.StVerarbeitet:
				case ANNENUM.StVerlaengert:
				case ANNENUM.StWichtig:
                case ANNENUM.StZugeordnet:
                    {
                        // Standard stamps pass the stamp name both to the constructor and as Text,
                        // and get their picture through the stamp provider.
                        string strStampName = convert.getEMFPath2Stemp(annoType);
                        objAnno = new UAAnnObject(annoType, strStampName, sAutor);
                        objAnno.Text = strStampName;
                        AnnotationCustomStamp annoCustomStamp = new AnnotationCustomStamp(objAnno, stampFileProvider);
                        newAnno = annoCustomStamp.UaAnno;
                    }
                    break;
				case ANNENUM.FreeDraw:
					objAnno = new UAAnnObject(ANNENUM.FreeDraw);
					objAnno.BackColor = Color.FromArgb(100, Color.Yellow);
					objAnno.Author = sAutor;
					AnnotationFreeDraw annoFreeDraw = new AnnotationFreeDraw(objAnno);
					annoFreeDraw.UaAnno.AnnoType = ANNENUM.FreeDraw;
					newAnno = annoFreeDraw.UaAnno;
					break;
				case ANNENUM.CustomStamp:										
					objAnno = new UAAnnObject(ANNENUM.CustomStamp);
					// Custom stamps need the provider's user stamp list. A provider error leaves
					// newAnno null, so the method returns null.
					StringArrayResult aUserStamps = stampFileProvider.GetUserStamps();
					if (aUserStamps.Error == null)
					{ 
                        // No extra info, either empty or the literal "null", selects the first
                        // user stamp.
                        if (String.IsNullOrEmpty(aditionInfo) || aditionInfo == "null")
                        {
                            objAnno.Text = aUserStamps.Result[0];
                        }
                        else
                        {
                            string strFitUsrStamp = string.Empty;
							string strDBConnection;
							int nDocId;
							string strSvg;
							// A database SVG reference is accepted only if the same connection and
							// document ID, rebuilt without SVG text, appear in the user list; the
							// full aditionInfo is then kept as the stamp text.
							if (ExtCustomStempProvider.ParseDbSvgRessourceString(aditionInfo, out strDBConnection, out nDocId, out strSvg))							
							{
								string sName = ExtCustomStempProvider.BuildDbSvgRessourceString(strDBConnection, nDocId, null);
								if (Array.Exists(aUserStamps.Result, (s => { return s == sName; })))
									strFitUsrStamp = aditionInfo;
							}								
							else
							{
								//bei userdefinedstempel kann es passieren, dass nur der Dateiname ohne Pfad übergeben wird
								strFitUsrStamp = Array.Find(aUserStamps.Result, (s => { return !s.StartsWith("[UA_DB_SVG]") && Path.GetFileNameWithoutExtension(s) == aditionInfo; }));
							}
							// An unmatched name returns null without creating a layer.
							if (!String.IsNullOrEmpty(strFitUsrStamp))
								objAnno.Text = strFitUsrStamp;
							else
								return null;
                        }
						objAnno.Author = sAutor;
						AnnotationCustomStamp annoStampUsr = new AnnotationCustomStamp(objAnno, stampFileProvider);
						newAnno = annoStampUsr.UaAnno;
                        // With autoSize, the requested size is replaced by the stamp image's own
                        // size while the location is kept.
                        if(autoSize && newAnno is ImageLayer && (newAnno as ImageLayer)?.Image != null)
                        {
                            bounds = new Rectangle(bounds.Location, (newAnno as ImageLayer).Image.Size);
                        }
                    }
					break;
				case ANNENUM.SC_Verknuepfung:
					break;
				default:
					break;
			}
			// Unsupported types, and stamps that could not be resolved, end here with null.
			if (newAnno == null)
				return null;
			// Location and bounds come from the possibly resized rectangle. With
			// FixedIfPersistent, the author menu item is disabled from the start.
			newAnno.LocationLayer = bounds.Location;
			newAnno.Bounds = bounds;
			if (newAnno != null && newAnno as AutorLayer != null && bFixedIfPersistent)
			{
				(newAnno as AutorLayer).ContextItemAutor.Enabled = false;
			}

			return newAnno;
		}
		/// <summary>
		/// Speichert das Doc im Annoformat
		/// </summary>
		/// <param name="annoFilename">neue .ANN Datei</param>
		/// <returns>Tatsächlich geschriebene Datei. Sonst null</returns>
		public FileInfo Save(string annoFilename)
		{
			try
			{
				// Selection is cleared before the notes are serialized.
				this.Manager.Unselect();
				// The baseline is taken before writing, so IsDirty reads clean after a successful
				// Save; if writing then fails, the baseline has still moved.
				sCurHash = GetHashFromNotes();
				WriteXML(annoFilename);
				// Returns the file only if it exists after writing. Any exception, including
				// serialization errors rethrown by GetXMLString, yields null.
				if (File.Exists(annoFilename))
				{
					FileInfo fiAnno = new FileInfo(annoFilename);
					if (fiAnno != null)
						return fiAnno;
					else
						return null;
				}
				else
				{
					return null;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// Creates a default toolbar
		/// </summary>
		/// <param name="viewer">Current viewer</param>
		/// <returns>Instance of the initialize toolbox</returns>
		public UAAnnoToolBar CreateDefaultToolbar(UAGdViewer viewer)
		{

			// Needs an instance from the viewer constructor, the only one that creates
			// _UAAnnoToolBar. The pointer button comes first, then the standard stamp split
			// button, whose first entry (Abgelehnt) is the only one passed true.
			_UAAnnoToolBar.CreateButton(24, 24, Properties.Resources.Zeiger, "Zeiger", ANNENUM.Zeiger);

			UAToolStripSplitButtonChecked splitStamp = _UAAnnoToolBar.CreateSplitButton(45, 32, Properties.Resources.stemp, "Standard Stempel");
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Abgelehnt", true, ANNENUM.StAbgelehnt);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Amtlich", false, ANNENUM.StAmtlich);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Anwaltsgeheimnis", false, ANNENUM.StAnwaltsgeheimnis);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Archiviert", false, ANNENUM.StArchiv);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Ausstehend", false, ANNENUM.StAusstehend);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Bezahlt", false, ANNENUM.StBezahlt);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Dringend", false, ANNENUM.StDringend);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Einspruch", false, ANNENUM.StEinspruch);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Entwurf", false, ANNENUM.StEntwurf);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Erhalten", false, ANNENUM.StErhalten);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Fax", false, ANNENUM.StFax);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Freigabe", false, ANNENUM.StFreigabe);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Gefaxt", false, ANNENUM.StGefaxt);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Geliefert", false, ANNENUM.StGeliefert);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Genehmigt", false, ANNENUM.StGenehmigt);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Geprüft", false, ANNENUM.StGeprueft);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Geschickt", false, ANNENUM.StGeschickt);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Kopie", false, ANNENUM.StKopie);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Notiz", false, ANNENUM.StNotiz);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Rechnung", false, ANNENUM.StRechnung);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Übermittelt", false, ANNENUM.StUebermittelt);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Ungültig", false, ANNENUM.StUngueltig);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Verarbeitet", false, ANNENUM.StVerarbeitet);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Verlängert", false, ANNENUM.StVerlaengert);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Wichtig", false, ANNENUM.StWichtig);
			_UAAnnoToolBar.CreateSplitButtonEntry(splitStamp, "", "Zugeordnet", false, ANNENUM.StZugeordnet);
            

            _UAAnnoToolBar.CreateButton(24, 24, Properties.Resources.Pin256, "Klick-Notiz", ANNENUM.Klicknotiz);
			_UAAnnoToolBar.CreateButton(24, 24, Properties.Resources.Note, "Notiz", ANNENUM.Notiz);
			_UAAnnoToolBar.CreateButton(24, 24, Properties.Resources.Highlite, "Hervorheben", ANNENUM.Hilite);
			_UAAnnoToolBar.CreateButton(24, 24, Properties.Resources.Userstemp, "Marke", ANNENUM.Marke);
			_UAAnnoToolBar.CreateButton(24, 24, Properties.Resources.TextNote, "Text", ANNENUM.Text);

			// The receipt stamp button is a Marke carrying the extra string
			// "UA_STAMP_EINGEGANGEN"; the next line selects the pointer tool.
			_UAAnnoToolBar.CreateButton(24, 24, Properties.Resources.stempEing, "Eingangsstempel", ANNENUM.Marke, "UA_STAMP_EINGEGANGEN");					
			_UAAnnoToolBar.CheckItem(ANNENUM.Zeiger);//Daten komm später per delegate nach.
			return _UAAnnoToolBar;
		}
		/// <summary>
		/// Prüft, ob der im FileProvider angegebene Dir existiert, wenn nicht wird er im Dateisystem erstellt.
		/// Wenn der DIR jetzt neu erstellt wurde allerdings false.
		/// </summary>
		/// <param name="path">DIrectory Path</param>
		private bool UserDefinedStampDirExist(string path)
		{
			// True only if the directory already existed; a missing directory is created and
			// reported as false.
			DirectoryInfo dirInfo = new DirectoryInfo(path);

			if (!dirInfo.Exists)
			{
				dirInfo.Create();
				return false;
			}
			return true;
		}
		/// <summary>
		/// Verbindet das die StempelDetails mit dem SplitButton
		/// </summary>
		/// <param name="toolbar">Toolbar instance</param>
		/// <param name="path">Directory containing the stamps</param>
		public void AttachUserDefinedStamps(UAAnnoToolBar toolbar, string path)
		{
			// A directory that had to be created ends the method without adding stamps, even
			// though the list below comes from StampProvider rather than from the directory.
			if (!UserDefinedStampDirExist(path))
			{
				return;
			}
			// Stamp toolbar not found
			if (toolbar == null)
			{
				// The toolbar is checked only after the directory step.
				throw new Exception("Toolbar ist nicht Initialisiert !!");
			}
			DirectoryInfo directoryInfo = new DirectoryInfo(path);
			List<string> AllowedFileNames = new List<string>();
			// The entries come from StampProvider.GetUserStamps, not from the files in path.
			StringArrayResult aUserStamps =  StampProvider.GetUserStamps();
			CreateSplitButtonFromPathList(toolbar, new List<string>(aUserStamps.Result));
			
			}
		/// <summary>
		/// Adds the FileName that is found 
		/// to a UAToolStrip
		/// </summary>
		/// <param name="toolbar"></param>
		/// <param name="FileList"></param>
		private void AddFilesToSplitButton(UAAnnoToolBar toolbar, List<string> FileList)
		{
			foreach (string strFileName in FileList)
			{
				string strExtension = Path.GetExtension(strFileName).Replace(".", "").ToUpper();
				if (strExtension == "BMP" || strExtension == "JPG" || strExtension == "EMF" || strExtension == "GIF")
				{
					toolbar.CreateSplitButtonEntry(toolbar.SplitButton, strFileName,
						Path.GetFileNameWithoutExtension(strFileName), false, ANNENUM.CustomStamp);
				}
			}
		}
		/// <summary>
		/// Erstellt den SplitButton der benutzerdefinierten Stempel aus der Liste
		/// </summary>
		/// <param name="toolbar"></param>
		/// <param name="FileList"></param>
		/// <returns>false, wenn die Liste leer ist</returns>
		private bool CreateSplitButtonFromPathList(UAAnnoToolBar toolbar, List<string> FileList)
		{
			// An empty list creates no button and returns false.
			if (FileList.Count > 0)
			{
		
				// The button is created on this instance's toolbar; the entries then go to the
				// SplitButton of the toolbar argument.
				_UAAnnoToolBar.CreateSplitButton(45, 32, Properties.Resources.stemp_usr, "Benutzerdefinierte Stempel");

				// Add first stamp and label the stamp button
				bool bFirstStampLabel = false;
				foreach (string strFileName in FileList)
				{
					string strDBConnection;
					int nDocId;
					string strSvg;
					// Database SVG references are labelled with their parsed connection part and
					// are never passed true.
					if (ExtCustomStempProvider.ParseDbSvgRessourceString(strFileName, out strDBConnection, out nDocId, out strSvg))
					{
						toolbar.CreateSplitButtonEntry(toolbar.SplitButton, strFileName,
								strDBConnection, false, ANNENUM.CustomStamp);
					}
					else
					{
						// File entries are kept only for BMP and EMF, ignoring case. The first one
						// is passed true and the rest false; other extensions are skipped.
						string strExtension = Path.GetExtension(strFileName).Replace(".", "").ToUpper();
						if (strExtension == "BMP" || strExtension == "EMF")
						{
							if (!bFirstStampLabel)
							{
								toolbar.CreateSplitButtonEntry(toolbar.SplitButton, strFileName,
									Path.GetFileNameWithoutExtension(strFileName), true, ANNENUM.CustomStamp);
								bFirstStampLabel = true;
							}
							else
							{
								toolbar.CreateSplitButtonEntry(toolbar.SplitButton, strFileName,
									Path.GetFileNameWithoutExtension(strFileName), false, ANNENUM.CustomStamp);
							}
						}
					}
				}
			

				return true;
			}
			return false;
		}
		/// <summary>
		/// Entfernt die Annotationsdokumente der angegebenen Layer aus der Liste.
		/// </summary>
		/// <param name="layerList"></param>
		public void RemoveAnnotations(List<Layer> layerList)
		{
			// Removes every document whose layer is the same object as a listed layer, leaving the
			// layers in the manager. Stepping i back after RemoveAt keeps the next element from
			// being skipped: for [A, B, B] with layer B, removing at 1 gives [A, B], i returns to
			// 1, and the second B goes too.
			foreach (Layer layer in layerList)
			{
				for (int i = 0; i < AnnoDoc.Count; i++)
				{
					if (AnnoDoc[i].UaAnno == layer)
					{
						AnnoDoc.RemoveAt(i);
						i--;
					}
				}

			}

		}
	}
}
