/*
 * Builds a search form inside panel1 from the field definitions that all selected AROs share, and
 * turns what the user enters into parallel lists of field names and values. Setting SelectedAROs,
 * or changing ShowStandardFields, runs buildFieldDescriptions, which queries FELDER over ODBC to
 * fill m_lFieldDescriptions. It then runs buildSearchMask, which stacks one label and one editor
 * per description down the panel and names each editor after its field. createHitLists,
 * SetSearchFilds, SetSearchedIndexFromExtern and ResetFields find those editors again by that
 * name, or by the VON_/BIS_ prefixes for dates, so the naming ties the methods together. Start has
 * to run first, because it supplies the connection string and the label configuration.
 */
namespace SuchControlUltra
{
	using common_cs;
	using ErfassungControlUltra;
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinEditors;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Odbc;
	using System.Drawing;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using UAManagement.Archiv;
	using UAManagement.Helpers;

	public class SuchControlUltra : UVComponent
	{
		/// <summary>
		/// value is the text the editor held just before it entered edit mode, passed on by
		/// tmpTextBoxStr_BeforeEnterEditMode.
		/// </summary>
		public delegate void IdxFieldClickedEventHandler(object sender, string value);

		/// <summary>
		/// Null means that no ARO is selected; the SelectedAROs setter stores an empty list as null
		/// as well.
		/// </summary>
		private List<string> m_SelectedAros = null;
		private bool m_bShowSystemFields = false;

		/// <summary>
		/// Set in Start and used for every query in buildFieldDescriptions and by the tree editors.
		/// </summary>
		String m_strConnectionString = "";
		/// <summary>
		/// Rebuilt on every buildFieldDescriptions call with one "ARO=?" placeholder per selected
		/// ARO.
		/// </summary>
		String m_strSqlWhere = "";
		/// <summary>
		/// Each entry produces one row in the mask. The order after sorting sets both the layout
		/// and the order of the hit lists.
		/// </summary>
		List<Feldbeschreibung> m_lFieldDescriptions = new List<Feldbeschreibung>();
		/// <summary>
		/// m_indexFieldNames and m_indexFieldValues are parallel: index i of one belongs to index i
		/// of the other.
		/// </summary>
		List<string> m_indexFieldNames = new List<string>();
		List<string> m_indexFieldValues = new List<string>();

		/// <summary>
		/// Raised each time a text, date or combo editor is about to enter edit mode.
		/// </summary>
		public event IdxFieldClickedEventHandler IdxFieldClicked;
		/// <summary>
		/// Raised by CreateSearch with a null sender once the hit lists are filled.
		/// </summary>
		public event EventHandler SearchButtonDown;

		/// <summary>
		/// Created, opened, then closed and disposed within each buildFieldDescriptions call.
		/// </summary>
		private OdbcConnection conn;

		/// <summary>
		/// Compared with Feldbeschreibung.art: the INPLACE values mark the system fields and the
		/// COMBO values select the fields whose choice lists are loaded.
		/// </summary>
		private const int ARC_FELD_INPLACE_DATUM = 1;
		private const int ARC_FELD_INPLACE_TIME = 2;
		private const int ARC_FELD_INPLACE_NAME = 3;
		private const int ARC_FELD_STRING = 4;
		private const int ARC_FELD_FLOAT = 5;
		private const int ARC_FELD_NUM = 6;
		private const int ARC_FELD_DATUM_ALT = 7;
		private const int ARC_FELD_VT_TXT = 8;
		private const int ARC_FELD_COMBO_FIX = 9;
		private const int ARC_FELD_COMBO_AUS = 10;
		private const int ARC_FELD_MULTI_STRING = 11;
		private const int ARC_FELD_STATIC_TEXT = 12;
		private const int ARC_FELD_DB = 13;
		private const int ARC_FELD_DATUM = 14;
		private const int ARC_FELD_TREE = 15;

		private const int DEF_SINGLE_EDIT = 4;
		private const int DEF_MULTI_EDIT = 11;
		private const int DEF_COMBO_ALLOW_CHANGE = 9;
		private const int DEF_COMBO_DENIE_CHANGE = 10;
		private const int DEF_ARC_DATUM = 14;
		private const int DEF_STATIC_TEXT = 12;
		private const int DEF_DB_INP = 13;

		private const string DEF_SINGLE_EDIT_STR = "Einzeiliges Eingabefeld";
		private const string DEF_MULTI_EDIT_STR = "Mehrzeiliges Eingabefeld";
		private const string DEF_COMBO_ALLOW_CHANGE_STR = "Auswahlliste (änderbar)";
		private const string DEF_COMBO_DENIE_CHANGE_STR = "Auswahlliste (fix)";
		private const string DEF_DATUM_STR = "Datum";
		private const string DEF_STATIC_TEXT_STR = "Textfeld";

		#region customStaticLabel

		/// <summary>
		/// Loaded in Start. Its Fields supply display labels that are matched to field names
		/// case-insensitively. When it is null or has no fields, the labels show the raw field
		/// names.
		/// </summary>
		private FieldInputMaskConfig _staticCustomMaskConfigObject = null;

		#endregion

		private IContainer components;
		private UltraLabel ulVoltextSuche;
		private UltraTextEditor uteVolltextSuche;
		private Panel panel1;

		/// <summary>
		/// Both getters return the live lists. SetSearchedIndexFromExtern swaps in new list
		/// objects, so a reference taken before that call stops tracking the control.
		/// </summary>
		public List<string> IndexFieldNames { get { return m_indexFieldNames; } }

		public List<string> IndexFieldValues { get { return m_indexFieldValues; } }

		/// <summary>
		/// A null or empty value stores null and leaves the current descriptions and mask
		/// unchanged. Any other value rebuilds the descriptions first and then the mask, because
		/// buildSearchMask reads m_lFieldDescriptions.
		/// </summary>
		public List<string> SelectedAROs
		{
			get
			{
				return m_SelectedAros;
			}
			set
			{
				if (value == null || value.Count == 0)
				{
					m_SelectedAros = null;
				}
				else
				{
					if (m_SelectedAros == null)
					{
						m_SelectedAros = value;
						buildFieldDescriptions();
						buildSearchMask();
					}
					else
					{
						m_SelectedAros = value;
						buildFieldDescriptions();
						buildSearchMask();
					}
				}
			}
		}

		/// <summary>
		/// A new value is stored and the mask rebuilt only while at least one ARO is selected. With
		/// no selection the assignment is dropped and the getter keeps returning the old value.
		/// </summary>
		public bool ShowStandardFields
		{
			get
			{
				return m_bShowSystemFields;
			}
			set
			{
				if (m_bShowSystemFields != value)
				{
					if (m_SelectedAros != null && m_SelectedAros.Count > 0)
					{
						m_bShowSystemFields = value;
						buildFieldDescriptions();
						buildSearchMask();
					}
				}
			}
		}

		/// <summary>
		/// The base class receives the license list for this control. InitializeComponent creates
		/// only the full-text label and panel1.
		/// </summary>
		public SuchControlUltra() : base(new List<LicenseModel>() { LicenseModel.SuchControlUltra })
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must run before SelectedAROs is set: buildFieldDescriptions opens its connection with
		/// m_strConnectionString, and SuchControlUltra_Load builds a mask only once it is
		/// non-empty.
		/// </summary>
		protected override void Start()
		{
			m_strConnectionString = Context.SystemContext.Data.DBContext.ConnStrUD;
			_staticCustomMaskConfigObject = Context.SystemContext.Data.GetStaticCustomMaskConfig();
		}

		/// <summary>
		/// Empties panel1 and refills it: first the full-text label and editor, then, for each
		/// field description, one label plus one or two editors placed by a build* helper. The
		/// helpers take the row position by ref and move it down before placing their own controls.
		/// </summary>
		public void buildSearchMask()
		{
			enumMaskenElemente myFieldDescription = enumMaskenElemente.Einzeiler;

			// entfernen aller Felder
			this.panel1.SuspendLayout();
			panel1.Controls.Clear();
			
			// InitializeComponent does not create the full-text editor, so the first build creates
			// it. Later builds reuse it, which keeps its text across rebuilds.
			if (this.uteVolltextSuche == null)
			{
				this.uteVolltextSuche = new UltraTextEditor();
				this.uteVolltextSuche.Location = new System.Drawing.Point(4, 21);
				this.uteVolltextSuche.Name = "uteVolltextSuche";
				this.uteVolltextSuche.Size = new System.Drawing.Size(180, 21);
				this.uteVolltextSuche.TabIndex = 1;
				this.uteVolltextSuche.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterPressed_KeyPress);
				this.uteVolltextSuche.BeforeEnterEditMode += new CancelEventHandler(this.tmpTextBoxStr_BeforeEnterEditMode);
			}
			int iLeftRightControlMargin = uteVolltextSuche.Margin.All;
			int iLableHeight = 16;
			int iTextboxHeight = 21;
			int iLableCtrlPadding = 1;
			int iFeldPadding = 4;

			// The position starts at the full-text label (4,4). The first helper call moves it to
			// 4+16+1+21+4 = 46 and puts its editor at 46+16+1 = 63, just below the full-text
			// editor at 21..42.
			Point pLableLocation = new Point(this.ulVoltextSuche.Location.X, this.ulVoltextSuche.Location.Y);
			Size sTextboxSize = new Size(this.uteVolltextSuche.Size.Width, this.uteVolltextSuche.Size.Height);
			// Labels are 2 px narrower than the 180 px editors, so 178 px.
			Size sLableSize = new Size(this.uteVolltextSuche.Size.Width - 2, iLableHeight);
			this.ulVoltextSuche.Size = sLableSize;
			this.panel1.Controls.Add(this.ulVoltextSuche);
			this.panel1.Controls.Add(this.uteVolltextSuche);
			// Labels are gathered here and added to panel1 after all editors, so the editors come
			// first in panel1.Controls.
			List<System.Windows.Forms.Control> labelListe = new List<System.Windows.Forms.Control>();

			foreach (Feldbeschreibung feldInfo in m_lFieldDescriptions)
			{
				// The label text is reset to the field name on every build and then replaced by a
				// configured label when one matches.
				feldInfo.szBeschreibung = feldInfo.szName;
				if (_staticCustomMaskConfigObject != null && _staticCustomMaskConfigObject.Fields.Length > 0)
				{
					var itemField = _staticCustomMaskConfigObject.Fields.FirstOrDefault(f => f.Name.ToUpper() == feldInfo.szName.ToUpper());

					if (itemField != null)
					{
						feldInfo.szBeschreibung = itemField.Label;
					}
				}

				myFieldDescription = getFieldEnum2FieldDescription(feldInfo);
				switch (myFieldDescription)
				{
					case enumMaskenElemente.Mehrzeiler:
					case enumMaskenElemente.DatenBankEingabe:
						buildTextbox(iLableHeight, iTextboxHeight, iLableCtrlPadding, iFeldPadding,
							ref pLableLocation, ref sTextboxSize, ref sLableSize, labelListe, feldInfo);
						break;
					case enumMaskenElemente.DatumEingabe:
					case enumMaskenElemente.Datum:
						buildTimepick(iLableHeight, iTextboxHeight, iLableCtrlPadding, iFeldPadding,
							ref pLableLocation, ref sTextboxSize, ref sLableSize, labelListe, feldInfo);
						break;
					case enumMaskenElemente.Einzeiler:
					case enumMaskenElemente.Auswahlliste:
					case enumMaskenElemente.Nummern:
					case enumMaskenElemente.Gleitkomma:
						buildTextbox(iLableHeight, iTextboxHeight, iLableCtrlPadding, iFeldPadding,
							ref pLableLocation, ref sTextboxSize, ref sLableSize, labelListe, feldInfo);
						break;
					case enumMaskenElemente.Wertauswahlliste:
					case enumMaskenElemente.Wertauswahllistefix:
						buildCombobox(iLableHeight, iTextboxHeight, iLableCtrlPadding, iFeldPadding,
							ref pLableLocation, ref sTextboxSize, ref sLableSize, labelListe, feldInfo);
						break;
					case enumMaskenElemente.Baumseingabe:
						buildTreeBox(iLableHeight, iTextboxHeight, iLableCtrlPadding, iFeldPadding,
							ref pLableLocation, ref sTextboxSize, ref sLableSize, labelListe, feldInfo);
						break;
					// No control is created for static text. createHitLists skips this kind, so it
					// never looks for one.
					case enumMaskenElemente.Statischertext:
						break;
					case enumMaskenElemente.Namenseingabe:
					case enumMaskenElemente.Uhrzeiteingabe:
					case enumMaskenElemente.Volltext:
					case enumMaskenElemente.DropDatumseingabe:
					case enumMaskenElemente.DropUhrzeiteingabe:
					case enumMaskenElemente.Currency:
					// Every remaining kind, including unknown art values mapped to Einzeiler, gets
					// a single-line text editor.
					default:
						buildTextbox(iLableHeight, iTextboxHeight, iLableCtrlPadding, iFeldPadding,
							ref pLableLocation, ref sTextboxSize, ref sLableSize, labelListe, feldInfo);
						break;
				}
			}
			foreach (var item in labelListe)
			{
				this.panel1.Controls.Add(item);
			}
			this.panel1.ResumeLayout(false);
		}

		/// <summary>
		/// Keys are matched to szName exactly, case included, and the key "VOLLTEXT" fills the
		/// full-text editor. Kinds not named in the branches below, such as Mehrzeiler or
		/// Auswahlliste, keep their current text.
		/// </summary>
		public void SetSearchFilds(Dictionary<string, string> dictionaryFieldValue)
		{
			// With no field descriptions the whole call does nothing, and the full-text editor is
			// not cleared either.
			if (m_lFieldDescriptions.Count > 0)
			{
				this.uteVolltextSuche.Text = "";
				foreach (var kvp in dictionaryFieldValue)
				{
					if (kvp.Key == "VOLLTEXT")
						this.uteVolltextSuche.Text = kvp.Value;
					else
					{
						var fieldDesc = m_lFieldDescriptions.FirstOrDefault(f => f.szName == kvp.Key);
						var enumFeldbechreibung = enumMaskenElemente.Einzeiler;

						if (fieldDesc != null)
						{
							enumFeldbechreibung = getFieldEnum2FieldDescription(fieldDesc);
							if (enumFeldbechreibung == enumMaskenElemente.Einzeiler || enumFeldbechreibung == enumMaskenElemente.Gleitkomma || enumFeldbechreibung == enumMaskenElemente.Nummern || enumFeldbechreibung == enumMaskenElemente.DatenBankEingabe || enumFeldbechreibung == enumMaskenElemente.Namenseingabe || enumFeldbechreibung == enumMaskenElemente.Uhrzeiteingabe)
							{
								if (panel1.Controls.ContainsKey(fieldDesc.szName))
								{
									(panel1.Controls[fieldDesc.szName] as UltraTextEditor).Text = kvp.Value;
								}
							}
							else if (enumFeldbechreibung == enumMaskenElemente.Datum || enumFeldbechreibung == enumMaskenElemente.DatumEingabe)
							{
								string valVon = "";
								string valBis = "";

								// "01.01.2020|31.12.2020" fills VON with the first part and BIS
								// with the second. "01.01.2020" fills VON and sets BIS to "". A
								// value with three or more parts sets both to "".
								var vals = kvp.Value.Split('|');
								if (vals.Length == 2)
								{
									valVon = vals[0];
									valBis = vals[1];
								}
								else if (vals.Length == 1)
								{
									valVon = vals[0];
								}
								string widgetName = "VON_" + fieldDesc.szName;
								if (panel1.Controls.ContainsKey(widgetName))
								{
									(panel1.Controls[widgetName] as UltraDateTimeEditor).Text = valVon;
								}

								widgetName = "BIS_" + fieldDesc.szName;
								if (panel1.Controls.ContainsKey(widgetName))
								{
									(panel1.Controls[widgetName] as UltraDateTimeEditor).Text = valBis;
								}
							}
							else if (enumFeldbechreibung == enumMaskenElemente.Baumseingabe)
							{
								if (panel1.Controls.ContainsKey(fieldDesc.szName))
								{
									(panel1.Controls[fieldDesc.szName] as ErfassUltraTreeBox).Text = kvp.Value;
								}
							}
							else if (enumFeldbechreibung == enumMaskenElemente.Wertauswahllistefix || enumFeldbechreibung == enumMaskenElemente.Wertauswahlliste)
							{
								if (panel1.Controls.ContainsKey(fieldDesc.szName))
								{
									(panel1.Controls[fieldDesc.szName] as UltraComboEditor).Text = kvp.Value;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Lays out one labelled row like buildTextbox, but with a multiline, unwrapped editor that
		/// has a vertical scrollbar.
		/// </summary>
		private void buildMultistringTextbox(int iLabelHeight, int iFieldHeight, int iLCPadding, int iFieldPadding,
			ref Point pLableLocation, ref Size fieldSize, ref Size labelSize, List<System.Windows.Forms.Control> labelListe, Feldbeschreibung feldInfo)
		{
			// Position des nächsten Feldes im Suchfenster bestimmen um Abstand zu halten
			pLableLocation.Y = pLableLocation.Y + iLabelHeight + iLCPadding + iFieldHeight + iFieldPadding;

			Point pTextBoxLocation = pLableLocation;
			pTextBoxLocation.Y = pTextBoxLocation.Y + iLabelHeight + iLCPadding;

			// Label anlegen
			Infragistics.Win.Misc.UltraLabel ulbTmp = new Infragistics.Win.Misc.UltraLabel();
			ulbTmp.Name = "ul" + feldInfo.szName;
			ulbTmp.Text = feldInfo.szBeschreibung;
			ulbTmp.Location = pLableLocation;
			ulbTmp.Size = labelSize;

			// Feld anlegen
			UltraTextEditor tmpTextBoxStr = new UltraTextEditor();
			tmpTextBoxStr.Location = pTextBoxLocation;
			tmpTextBoxStr.Name = feldInfo.szName;
			tmpTextBoxStr.Size = fieldSize;

			tmpTextBoxStr.Multiline = true;
			tmpTextBoxStr.WordWrap = false;
			tmpTextBoxStr.Scrollbars = ScrollBars.Vertical;

			string strValue = "";
			// An empty Value shows szInfo in the editor instead.
			if (String.Equals(feldInfo.Value, ""))
			{
				strValue = feldInfo.szInfo;
			}
			else
			{
				strValue = feldInfo.Value;
			}
			// gespeicherte Zeilentrenner wieder in Zeilenumbrüche umwandeln
			strValue = strValue.Replace("°°", "\r\n");
			tmpTextBoxStr.Text = strValue;
			tmpTextBoxStr.KeyPress += new KeyPressEventHandler(this.EnterPressed_KeyPress);
			tmpTextBoxStr.BeforeEnterEditMode += new CancelEventHandler(this.tmpTextBoxStr_BeforeEnterEditMode);

			// Anzeige in die Maske
			panel1.Controls.Add(tmpTextBoxStr);
			labelListe.Add(ulbTmp);
		}

		/// <summary>
		/// Builds a date-range row: a title label between fixed "von" and "bis" labels, and two
		/// date editors named VON_&lt;field&gt; and BIS_&lt;field&gt;. With a 180 px field the
		/// title is 180-56-6 = 118 px wide at X+31, "bis" sits at X+152, and each editor is 180/2-6
		/// = 84 px wide, at X and at X+96.
		/// </summary>
		private void buildTimepick(int iLabelHeight, int iFieldHeight, int iLCPadding, int iFieldPadding,
			ref Point pLableLocation, ref Size fieldSize, ref Size labelSize, List<System.Windows.Forms.Control> labelListe, Feldbeschreibung feldInfo)
		{
			//Datum mit von bis
			int distance = 3;
			Size sizeFixLabelLarge = new Size(28, labelSize.Height);

			// Position des nächsten Feldes im Suchfenster bestimmen um Abstand zu halten
			pLableLocation.Y = pLableLocation.Y + iLabelHeight + iLCPadding + iFieldHeight + iFieldPadding;

			Point posLabelVon = new Point(pLableLocation.X, pLableLocation.Y);
			Size szLabelDatumtitle = new Size(fieldSize.Width - (2 * sizeFixLabelLarge.Width) - (2 * distance), labelSize.Height);
			Point posLabelDatumtitle = pLableLocation;
			posLabelDatumtitle.X += sizeFixLabelLarge.Width + distance;
			Point posLabelBis = new Point(posLabelDatumtitle.X + szLabelDatumtitle.Width + distance, pLableLocation.Y);
			Point pDateTimepickerVonLocation = pLableLocation;
			pDateTimepickerVonLocation.Y = pDateTimepickerVonLocation.Y + iLabelHeight + iLCPadding;
			int distanceDateTimePicker = 6;
			Point posDateTimepickerBis = new Point(pLableLocation.X, pLableLocation.Y);
			posDateTimepickerBis.Y = posDateTimepickerBis.Y + iLabelHeight + iLCPadding;
			posDateTimepickerBis.X += fieldSize.Width / 2 + distanceDateTimePicker;
			Size szDatetimepicker = new Size(fieldSize.Width / 2 - distanceDateTimePicker, fieldSize.Height);

			Infragistics.Win.Appearance appr = new Infragistics.Win.Appearance();
			appr.TextHAlign = Infragistics.Win.HAlign.Center;

			// The title label gets no Name, so the lookups by name never reach it.
			Infragistics.Win.Misc.UltraLabel ulbDatumtitle = new Infragistics.Win.Misc.UltraLabel();
			string sInitiallabel = "ul" + feldInfo.szName;
			ulbDatumtitle.Text = feldInfo.szBeschreibung;
			ulbDatumtitle.Appearance = appr;
			ulbDatumtitle.Location = posLabelDatumtitle;
			ulbDatumtitle.Size = szLabelDatumtitle;

			Infragistics.Win.Misc.UltraLabel ulbVon = new Infragistics.Win.Misc.UltraLabel();
			ulbVon.Name = sInitiallabel + "_von";
			ulbVon.Text = "von";
			ulbVon.Size = sizeFixLabelLarge;
			ulbVon.Location = posLabelVon;

			Infragistics.Win.Appearance appBis = new Infragistics.Win.Appearance();
			appBis.TextHAlign = Infragistics.Win.HAlign.Right;

			Infragistics.Win.Misc.UltraLabel ulbBis = new Infragistics.Win.Misc.UltraLabel();
			ulbBis.Appearance = appBis;
			ulbBis.Name = sInitiallabel + "_bis";
			ulbBis.Text = "bis";
			ulbBis.Size = sizeFixLabelLarge;
			ulbBis.Location = posLabelBis;


			// Both editors start with feldInfo.Value, use the dd.MM.yyyy format and reject dates
			// before 1900-01-01.
			Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtpTmpDateTimeEditor = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			dtpTmpDateTimeEditor.FormatString = "dd.MM.yyyy";
			dtpTmpDateTimeEditor.Location = pDateTimepickerVonLocation;
			dtpTmpDateTimeEditor.Name = "VON_" + feldInfo.szName;
			dtpTmpDateTimeEditor.MinDate = new DateTime(1900, 1, 1);
			dtpTmpDateTimeEditor.Text = feldInfo.Value;
			dtpTmpDateTimeEditor.Size = szDatetimepicker;
			dtpTmpDateTimeEditor.KeyPress += new KeyPressEventHandler(this.EnterPressed_KeyPress);
			dtpTmpDateTimeEditor.BeforeEnterEditMode += new CancelEventHandler(this.tmpTextBoxStr_BeforeEnterEditMode);

			// Anzeige in die Maske
			panel1.Controls.Add(dtpTmpDateTimeEditor);


			Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtpTmpDateTimeEditor2 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			dtpTmpDateTimeEditor2.FormatString = "dd.MM.yyyy";
			dtpTmpDateTimeEditor2.Location = posDateTimepickerBis;
			dtpTmpDateTimeEditor2.Name = "BIS_" + feldInfo.szName;
			dtpTmpDateTimeEditor2.MinDate = new DateTime(1900, 1, 1);
			dtpTmpDateTimeEditor2.Text = feldInfo.Value;
			dtpTmpDateTimeEditor2.Size = szDatetimepicker;

			dtpTmpDateTimeEditor2.KeyPress += new KeyPressEventHandler(this.EnterPressed_KeyPress);
			dtpTmpDateTimeEditor2.BeforeEnterEditMode += new CancelEventHandler(this.tmpTextBoxStr_BeforeEnterEditMode);

			// Anzeige in die Maske
			panel1.Controls.Add(dtpTmpDateTimeEditor2);

			labelListe.Add(ulbVon);
			labelListe.Add(ulbDatumtitle);
			labelListe.Add(ulbBis);
		}

		/// <summary>
		/// Lays out one labelled single-line editor. The editor's Name is the field name, which
		/// every later lookup in panel1 depends on.
		/// </summary>
		private void buildTextbox(int iLabelHeight, int iFieldHeight, int iLCPadding, int iFieldPadding,
			ref Point pLableLocation, ref Size fieldSize, ref Size labelSize, List<System.Windows.Forms.Control> labelListe, Feldbeschreibung feldInfo)
		{
			// Position des nächsten Feldes im Suchfenster bestimmen um Abstand zu halten
			pLableLocation.Y = pLableLocation.Y + iLabelHeight + iLCPadding + iFieldHeight + iFieldPadding;

			Point pTextBoxLocation = pLableLocation;
			pTextBoxLocation.Y = pTextBoxLocation.Y + iLabelHeight + iLCPadding;
			// Label anlegen
			Infragistics.Win.Misc.UltraLabel ulbTmp = new Infragistics.Win.Misc.UltraLabel();
			ulbTmp.Name = "ul" + feldInfo.szName;
			ulbTmp.Text = feldInfo.szBeschreibung;
			ulbTmp.Location = pLableLocation;
			ulbTmp.Size = labelSize;

			// Feld anlegen
			UltraTextEditor tmpTextBoxStr = new UltraTextEditor();
			tmpTextBoxStr.Location = pTextBoxLocation;
			
			tmpTextBoxStr.Multiline = false;
			tmpTextBoxStr.WordWrap = true;
			tmpTextBoxStr.Scrollbars = ScrollBars.None;
			tmpTextBoxStr.Name = feldInfo.szName;
			// An empty Value shows szInfo in the editor instead.
			if (String.Equals(feldInfo.Value, ""))
			{
				tmpTextBoxStr.Text = feldInfo.szInfo;
			}
			else
			{
				tmpTextBoxStr.Text = feldInfo.Value;
			}

			tmpTextBoxStr.Size = fieldSize;
			tmpTextBoxStr.KeyPress += new KeyPressEventHandler(this.EnterPressed_KeyPress);
			tmpTextBoxStr.BeforeEnterEditMode += new CancelEventHandler(this.tmpTextBoxStr_BeforeEnterEditMode);

			// Anzeige in die Maske
			panel1.Controls.Add(tmpTextBoxStr);
			labelListe.Add(ulbTmp);
		}

		/// <summary>
		/// Lays out one labelled tree editor, which receives the connection string. Only KeyPressed
		/// is wired, not BeforeEnterEditMode, so this editor never raises IdxFieldClicked.
		/// </summary>
		private void buildTreeBox(int iLabelHeight, int iFieldHeight, int iLCPadding, int iFieldPadding,
			ref Point pLableLocation, ref Size fieldSize, ref Size labelSize, List<System.Windows.Forms.Control> labelListe, Feldbeschreibung feldInfo)
		{
			Size groeße = new Size(fieldSize.Width, fieldSize.Height);
			groeße.Width = fieldSize.Width;

			// Position des nächsten Feldes im Suchfenster bestimmen um Abstand zu halten
			pLableLocation.Y = pLableLocation.Y + iLabelHeight + iLCPadding + iFieldHeight + iFieldPadding;
			Point pTextBoxLocation = pLableLocation;
			pTextBoxLocation.Y = pTextBoxLocation.Y + iLabelHeight + iLCPadding;

			Infragistics.Win.Misc.UltraLabel ulbTmp = new Infragistics.Win.Misc.UltraLabel();
			ulbTmp.Name = "ul" + feldInfo.szName;
			ulbTmp.Text = feldInfo.szBeschreibung;
			ulbTmp.Location = pLableLocation;
			ulbTmp.Size = labelSize;

			ErfassUltraTreeBox  tmpTextBoxStr = new ErfassUltraTreeBox();
			tmpTextBoxStr.Location = pTextBoxLocation;
			tmpTextBoxStr.ConnectionString = m_strConnectionString;
			tmpTextBoxStr.Multiline = false;
			tmpTextBoxStr.WordWrap = true;
			tmpTextBoxStr.Scrollbars = ScrollBars.None;
			tmpTextBoxStr.Name = feldInfo.szName;
			if (String.Equals(feldInfo.Value, ""))
			{
				tmpTextBoxStr.Text = feldInfo.szInfo;
			}
			else
			{
				tmpTextBoxStr.Text = feldInfo.Value;
			}
			tmpTextBoxStr.Size = groeße;
			tmpTextBoxStr.ReadOnly = false;
			tmpTextBoxStr.KeyPressed += new KeyPressEventHandler(this.EnterPressed_KeyPress);

			panel1.Controls.Add(tmpTextBoxStr);
			labelListe.Add(ulbTmp);
		}

		/// <summary>
		/// Expects a sender named "btntree_&lt;field&gt;". Splitting at the first '_' into at most
		/// two parts keeps underscores in the field name: "btntree_A_Name" gives "btntree" and
		/// "A_Name". After OK, the chosen value goes into the panel control with that field name,
		/// which must exist for Find(...)[0] to succeed, and that control receives focus.
		/// </summary>
		private void btnShowTreeNodePic_Click(object sender, EventArgs e)
		{
			if (sender != null && !string.IsNullOrEmpty((string)((Control)sender).Name))
			{
				string[] parms = ((Control)sender).Name.Split(new char[] { '_' }, 2, StringSplitOptions.RemoveEmptyEntries);

				if (parms.Length == 2 && string.Equals(parms[0], "btntree"))
				{
					DlgTreeNodePic dlgTreeNodePic = new DlgTreeNodePic();
					dlgTreeNodePic.ConnectionString = Context.SystemContext.Data.DBContext.ConnStrUD;
					dlgTreeNodePic.FieldName = parms[1];

					if (dlgTreeNodePic.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						Control control = panel1.Controls.Find(parms[1], false)[0];
						control.Text = dlgTreeNodePic.FieldValue;
						control.Select();
					}
				}
			}
		}

		/// <summary>
		/// Lays out one labelled combo editor that suggests entries as the user types. Its items
		/// come from ItemsStrinListe, which buildFieldDescriptions fills from the field's cmb_
		/// table.
		/// </summary>
		private void buildCombobox(int iLabelHeight, int iFieldHeight, int iLCPadding, int iFieldPadding,
			ref Point pLableLocation, ref Size fieldSize, ref Size labelSize, List<System.Windows.Forms.Control> labelListe, Feldbeschreibung feldInfo)
		{
			// Position des nächsten Feldes im Suchfenster bestimmen um Abstand zu halten
			pLableLocation.Y = pLableLocation.Y + iLabelHeight + iLCPadding + iFieldHeight + iFieldPadding;

			Point pTextBoxLocation = pLableLocation;
			pTextBoxLocation.Y = pTextBoxLocation.Y + iLabelHeight + iLCPadding;

			// Label anlegen
			Infragistics.Win.Misc.UltraLabel ulbTmp = new Infragistics.Win.Misc.UltraLabel();
			ulbTmp.Name = "ul" + feldInfo.szName;
			ulbTmp.Text = feldInfo.szBeschreibung;
			ulbTmp.Location = pLableLocation;
			ulbTmp.Size = labelSize;

			UltraComboEditor tmpTextBoxStr = new UltraComboEditor();
			tmpTextBoxStr.Location = pTextBoxLocation;
			tmpTextBoxStr.Name = feldInfo.szName;
			tmpTextBoxStr.ShowOverflowIndicator = true;
			// A 13x13 copy of the system information icon serves as the overflow indicator image.
			tmpTextBoxStr.OverflowIndicatorImage = new Bitmap(System.Drawing.SystemIcons.Information.ToBitmap(), 13, 13);
			tmpTextBoxStr.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
			if (String.Equals(feldInfo.Value, ""))
			{
				tmpTextBoxStr.Text = feldInfo.szInfo;
			}
			else
			{
				tmpTextBoxStr.Text = feldInfo.Value;
			}

			tmpTextBoxStr.Size = fieldSize;

			foreach (string s in feldInfo.ItemsStrinListe)
			{
				tmpTextBoxStr.Items.Add(s);
			}
			tmpTextBoxStr.KeyPress += new KeyPressEventHandler(this.EnterPressed_KeyPress);
			tmpTextBoxStr.BeforeEnterEditMode += new CancelEventHandler(this.tmpTextBoxStr_BeforeEnterEditMode);

			// Anzeige in die Maske
			panel1.Controls.Add(tmpTextBoxStr);
			labelListe.Add(ulbTmp);
		}

		/// <summary>
		/// Passes the editor's current text on to IdxFieldClicked subscribers, if there are any.
		/// </summary>
		private void tmpTextBoxStr_BeforeEnterEditMode(object sender, CancelEventArgs e)
		{
			if (IdxFieldClicked != null)
			{
				IdxFieldClicked(this, ((Control)sender).Text);
			}
		}

		/// <summary>
		/// Maps the numeric art to enumMaskenElemente. A number that the enum does not define gives
		/// Einzeiler. A conversion error is shown in a message box and also gives Einzeiler.
		/// </summary>
		private enumMaskenElemente getFieldEnum2FieldDescription(Feldbeschreibung feldInfo)
		{
			enumMaskenElemente currentfeldenum = enumMaskenElemente.Einzeiler;// Default: Einzeiler
			try
			{
				int fieldType = System.Convert.ToInt32(feldInfo.art.ToString());
				if (Enum.IsDefined(typeof(UAManagement.Helpers.enumMaskenElemente), fieldType) == true)
				{
					currentfeldenum = (enumMaskenElemente)fieldType;
				}
			}
			catch (Exception ex)
			{
				string ErrStr = "";
				ErrStr += ex.Message.ToString();
				if (ex.InnerException != null)
				{
					ErrStr += "\n\n InnerException:\n" + ex.InnerException.Message.ToString();
				}
				System.Windows.Forms.MessageBox.Show(this, ErrStr, "Fehler getFieldEnum2FieldDescription", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			return currentfeldenum;
		}

		/// <summary>
		/// Builds the mask only after Start has set the connection string. With no descriptions
		/// yet, the mask shows only the full-text field.
		/// </summary>
		private void SuchControlUltra_Load(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(m_strConnectionString))
				buildSearchMask();
		}

		/// <summary>
		/// Rebuilds both hit lists from the editors currently in panel1. Each description needs its
		/// editor under the expected name, because Find(...)[0] fails otherwise, so the mask must
		/// have been built from the current descriptions. The full-text entry, if any, is appended
		/// last under "VOLLTEXT".
		/// </summary>
		public void createHitLists()
		{
			m_indexFieldNames.Clear();
			m_indexFieldValues.Clear();

			foreach (Feldbeschreibung feldInfo in m_lFieldDescriptions)
			{
				if (getFieldEnum2FieldDescription(feldInfo) == enumMaskenElemente.Datum || getFieldEnum2FieldDescription(feldInfo) == enumMaskenElemente.DatumEingabe)
				{
					//for Date VON und BIS
					string strVonDateControl = ((UltraDateTimeEditor)panel1.Controls.Find("VON_" + feldInfo.szName, false)[0]).Text.ToString().Trim();

					string strBisDateControl = ((UltraDateTimeEditor)panel1.Controls.Find("BIS_" + feldInfo.szName, false)[0]).Text.ToString().Trim();

					// An editor that shows only the empty mask pattern counts as empty. A range
					// with only an end date is stored as "|31.12.2020".
					strVonDateControl = strVonDateControl.Replace("__.__.____", "");
					strBisDateControl = strBisDateControl.Replace("__.__.____", "");

					if (!string.IsNullOrEmpty(strVonDateControl) || !string.IsNullOrEmpty(strBisDateControl))
					{
						m_indexFieldNames.Add(feldInfo.szName);
						m_indexFieldValues.Add(strVonDateControl + "|" + strBisDateControl);
					}
				}
				else if (getFieldEnum2FieldDescription(feldInfo) != enumMaskenElemente.Statischertext)
				{
					string s = this.panel1.Controls.Find(feldInfo.szName, false)[0].Text.ToString();
					s = s.Trim();

					if (!string.IsNullOrEmpty(s))
					{
						m_indexFieldNames.Add(feldInfo.szName);
						m_indexFieldValues.Add(s);
					}
				}
			}

			if (uteVolltextSuche != null && !string.IsNullOrEmpty(uteVolltextSuche.Text))
			{
				m_indexFieldNames.Add("VOLLTEXT");
				m_indexFieldValues.Add(uteVolltextSuche.Text.Trim());
			}
		}

		/// <summary>
		/// Character 13 is Enter, so pressing Enter in any editor starts a search.
		/// </summary>
		private void EnterPressed_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == Convert.ToChar(13))
			{
				CreateSearch();
			}
		}

		/// <summary>
		/// Fills the hit lists and raises SearchButtonDown. When the only criterion is a full-text
		/// term of 1 to 3 characters, for example "abc", a message is shown first and the event is
		/// still raised. A handler must be attached, because the event is invoked directly.
		/// </summary>
		public void CreateSearch()
		{
			createHitLists();
			if (m_indexFieldNames.Count == 1 && m_indexFieldNames[0] == "VOLLTEXT" && !string.IsNullOrEmpty(m_indexFieldValues[0]) && m_indexFieldValues[0].Length <= 3)
			{
				MessageBox.Show("In der Volltextsuche können nur Begriffe mit mehr als 3 Buchstaben gesucht werden!");
			}
			
			SearchButtonDown(null, new System.EventArgs());
		}

		/// <summary>
		/// Removes every description and every panel control, including the full-text label and
		/// editor. m_SelectedAros stays as it was, and the next buildSearchMask adds the full-text
		/// controls again.
		/// </summary>
		public void clear()
		{
			m_lFieldDescriptions.Clear();
			this.panel1.SuspendLayout();
			this.panel1.Controls.Clear();		 // entfernen aller Felder
			this.panel1.ResumeLayout();
		}

		/// <summary>
		/// Compares two lists by position with ordinal string equality. Lists of different lengths
		/// are never equal.
		/// </summary>
		private bool listsEquals(List<string> listA, List<string> listB)
		{
			bool isEqual = true;

			if (listA.Count != listB.Count)
			{
				return false;
			}

			for (int i = 0; i < listA.Count; i++)
			{
				if (!string.Equals(listA[i], listB[i]))
				{
					isEqual = false;
					break;
				}
			}
			return isEqual;
		}

		/// <summary>
		/// Reloads the descriptions for the current AROs in three steps. It reads the fields every
		/// ARO has, adds the system fields on request, and loads the choice-list entries. The
		/// result is sorted by FelderSorterABC. m_SelectedAros must not be null here.
		/// </summary>
		private void buildFieldDescriptions()
		{
			if (m_lFieldDescriptions != null)
			{
				m_lFieldDescriptions.Clear();
			}

			// With two AROs the clause becomes " WHERE ARO=? OR ARO=?". The leading space
			// separates it from "FELDER" in the query below.
			m_strSqlWhere = ' ' + "WHERE ";
			for (int i = 0; i < m_SelectedAros.Count; i++)
			{
				if (i < m_SelectedAros.Count - 1)
				{
					m_strSqlWhere = m_strSqlWhere + "ARO=? OR ";
				}
				else
				{
					m_strSqlWhere = m_strSqlWhere + "ARO=?";
				}
			}

			conn = new OdbcConnection(this.m_strConnectionString);

			if (conn != null)
			{
				conn.Open();

				OdbcCommand command1 = new OdbcCommand("SELECT DISTINCT NAME, ART, COUNT(NAME) as COUNTER from FELDER" + m_strSqlWhere + @" GROUP BY FELDER.NAME, FELDER.ART", conn);
				foreach (string aro in m_SelectedAros)
				{
					// ODBC binds "?" placeholders by position, so the parameters are added in the
					// same order as the AROs that produced them.
					command1.Parameters.AddWithValue("@ARO", aro ?? "");
				}
				OdbcDataReader reader3 = command1.ExecuteReader();

				while (reader3.Read() == true)
				{
					var szFeldName = Convert.ToString(reader3[0]);

					// The query counts rows per NAME and ART. A field is kept only when its count
					// equals the number of selected AROs. With AROs X and Y, a field of the same
					// art in both has count 2 and is kept; a field only in X has count 1 and is
					// dropped.
					if (Convert.ToInt32(reader3[2]) == SelectedAROs.Count)
					{
						if (!Feld.IsInvalidOrdnerFieldName(szFeldName))
						{
							addFieldDescription(szFeldName, Convert.ToInt32(reader3[1]));
						}
					}
				}
				reader3.Close();

				// The system fields are appended after the database fields and sorted in together
				// with them at the end.
				if (m_bShowSystemFields)
				{
					addFieldDescription("A_Name", ARC_FELD_INPLACE_NAME);
					addFieldDescription("A_Datum", ARC_FELD_INPLACE_DATUM);
					addFieldDescription("A_Zeit", ARC_FELD_INPLACE_TIME);
				}
			}

			//Auswahllisten
			var sqlText = "Select NAME from SYSPARA_";
			OdbcCommand mycommand = null;
			OdbcDataReader reader4 = null;
			try
			{
				if (conn == null)
				{
					conn = new OdbcConnection(this.m_strConnectionString);
				}
				mycommand = new OdbcCommand(sqlText, conn);
				if (conn.State != ConnectionState.Open)
				{
					conn.Open();
				}
				// One command object is reused, and only its CommandText changes for each choice
				// list.
				foreach (Feldbeschreibung myField in m_lFieldDescriptions)
				{
					switch (myField.art)
					{
						case ARC_FELD_COMBO_FIX:
						case ARC_FELD_COMBO_AUS:
							{
								string tableName = ("cmb_" + myField.szName).ToLower();
								// Every character except A-Z and 0-9 becomes '_', and the name
								// ends up upper-case: "Kunde Nr" becomes "CMB_KUNDE_NR".
								tableName = Regex.Replace(tableName.ToUpper(), @"[^A-Z0-9]", "_");
								sqlText = "select ENTRY from " + tableName;
								reader4 = null;    // nullify
								mycommand.CommandText = sqlText;
								reader4 = mycommand.ExecuteReader();
								if (reader4 != null)
								{
									while (reader4.Read() == true)
									{
										myField.ItemsStrinListe.Add(reader4[0].ToString());
									}
									reader4.Close();
								}
								break;
							}
					}
				}
			}
			catch (Exception)
			{
				MessageBox.Show("Felder können nicht gefüllt werden.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (reader4 != null)
				{
					reader4.Close();
					reader4.Dispose();
				}
				if (mycommand != null)
				{
					mycommand.Cancel();
					mycommand.Dispose();
				}
				if (conn != null)
				{
					conn.Close();
					conn.Dispose();
				}
			}
			if (m_lFieldDescriptions.Count() > 0)
			{
				m_lFieldDescriptions.Sort(new FelderSorterABC());
			}
		}

		// fuer SQL query benutzt
		private void addFieldDescription(string feldName, int feldArt)
		{
			UAManagement.Archiv.Feldbeschreibung feldInfo = new UAManagement.Archiv.Feldbeschreibung();
			feldInfo.szName = feldName;
			feldInfo.art = feldArt;

			enumMaskenElemente enumMyfeldArt = getFieldEnum2FieldDescription(feldInfo);

			m_lFieldDescriptions.Add(feldInfo);
		}

		/// <summary>
		/// Update repaints the editor at once, so the new text shows even before the message loop
		/// runs.
		/// </summary>
		public void setVolltextField(String strVolltextValue)
		{
			if (this.uteVolltextSuche != null)
			{
				this.uteVolltextSuche.Text = strVolltextValue;
				this.uteVolltextSuche.Update();
			}
		}

		/// <summary>
		/// Clears all editors and then fills them from two parallel lists. A name is matched to a
		/// description case-insensitively, and a date value "von|bis" is split at '|'. The lists
		/// are then copied into m_indexFieldNames and m_indexFieldValues.
		/// </summary>
		public void SetSearchedIndexFromExtern(List<string> indexFieldNames, List<string> indexFieldValues)
		{
			ResetFields();
			if (indexFieldNames != null && indexFieldNames.Count > 0)
			{
				m_indexFieldNames = new List<string>(indexFieldNames);
				// When the first name is "VOLLTEXT", only the full-text editor is set, and every
				// later name in the list is ignored.
				if (m_indexFieldNames[0] == "VOLLTEXT")
				{
					this.uteVolltextSuche.Text = indexFieldValues[0];
					this.uteVolltextSuche.Update();
				}
				else
				{
					if (m_lFieldDescriptions != null && m_lFieldDescriptions.Count > 0)
					{
						for (int i = 0; i < indexFieldNames.Count; i++)
						{
							if (indexFieldNames[i] == "VOLLTEXT")
							{
								this.uteVolltextSuche.Text = indexFieldValues[i];
								continue;
							}
							var searchValueWithFieldName = m_lFieldDescriptions.FirstOrDefault(f => f.szName.ToUpper() == indexFieldNames[i].ToUpper());
							if (searchValueWithFieldName != null)
							{
								enumMaskenElemente enumMyfeldArt = getFieldEnum2FieldDescription(searchValueWithFieldName);
								if (enumMyfeldArt == enumMaskenElemente.Datum || enumMyfeldArt == enumMaskenElemente.DatumEingabe)
								{
									var vals = indexFieldValues[i].Split('|');
									string widgetName = "VON_" + searchValueWithFieldName.szName;
									if (panel1.Controls.ContainsKey(widgetName))
									{
										// A "von|bis" value is split at "|". A single value fills
										// only "von", and "bis" stays as ResetFields left it.
										panel1.Controls.Find(widgetName, false)[0].Text = vals[0];
									}
									widgetName = "BIS_" + searchValueWithFieldName.szName;
									if (vals.Length == 2 && panel1.Controls.ContainsKey(widgetName))
									{
										panel1.Controls.Find(widgetName, false)[0].Text = vals[1];
									}
								}
								else
								{
									if (panel1.Controls.ContainsKey(searchValueWithFieldName.szName))
									{
										panel1.Controls.Find(searchValueWithFieldName.szName, false)[0].Text = indexFieldValues[i];
									}
								}
							}
						}
					}
				}
			}

			// The values list is copied whenever it is not null, even when the names list was null
			// or empty and kept its previous contents.
			if (indexFieldValues != null)
			{
				m_indexFieldValues = new List<string>(indexFieldValues);
			}
		}

		/// <summary>
		/// Sets the full-text editor and every field editor found by name to "". A date field
		/// clears both its VON_ and BIS_ editors.
		/// </summary>
		private void ResetFields()
		{
			if (this.uteVolltextSuche != null)
			{
				this.uteVolltextSuche.Text = "";
			}
			if (m_lFieldDescriptions != null && m_lFieldDescriptions.Count > 0)
			{
				for (int i = 0; i < m_lFieldDescriptions.Count; i++)
				{
					Feldbeschreibung searchValueWithFieldName = m_lFieldDescriptions[i];
					if (searchValueWithFieldName != null)
					{
						enumMaskenElemente enumMyfeldArt = getFieldEnum2FieldDescription(searchValueWithFieldName);
						if (enumMyfeldArt == enumMaskenElemente.Datum || enumMyfeldArt == enumMaskenElemente.DatumEingabe)
						{
							string widgetName = "VON_" + searchValueWithFieldName.szName;
							if (panel1.Controls.ContainsKey(widgetName))
							{
								panel1.Controls.Find(widgetName, false)[0].Text = "";
							}
							widgetName = "BIS_" + searchValueWithFieldName.szName;
							if (panel1.Controls.ContainsKey(widgetName))
							{
								panel1.Controls.Find(widgetName, false)[0].Text = "";
							}
						}
						else
						{
							if (panel1.Controls.ContainsKey(searchValueWithFieldName.szName))
							{
								panel1.Controls.Find(searchValueWithFieldName.szName, false)[0].Text = "";
							}
						}
					}
				}
			}
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
        {
			this.ulVoltextSuche = new Infragistics.Win.Misc.UltraLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// ulVoltextSuche
			// 
			this.ulVoltextSuche.Location = new System.Drawing.Point(4, 4);
			this.ulVoltextSuche.Margin = new System.Windows.Forms.Padding(0);
			this.ulVoltextSuche.Name = "ulVoltextSuche";
			this.ulVoltextSuche.Size = new System.Drawing.Size(100, 12);
			this.ulVoltextSuche.TabIndex = 0;
			this.ulVoltextSuche.Text = "Volltext";
			this.ulVoltextSuche.AutoSize = false;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(276, 463);
			this.panel1.TabIndex = 3;
			// 
			// SuchControlUltra
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.Controls.Add(this.panel1);
			this.Name = "SuchControlUltra";
			this.Size = new System.Drawing.Size(276, 463);
			this.Load += new System.EventHandler(this.SuchControlUltra_Load);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
