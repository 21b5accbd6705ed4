/*
 * Defines the description of one archive index field and the helpers that work with it.
 * FelderbeschrBase holds the external name, the field kind and an internal name derived from the
 * external one when it is missing. Feldbeschreibung builds on it and adds screen coordinates,
 * input rules, settings for DB-window fields, list items and lists of dependent field names. Its
 * Clone copies those lists so a copy can be edited without touching the original. FelderSorter and
 * FelderSorterABC order field lists by screen position or by name. DataRowItem carries one row
 * entry together with a DataRowState.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using UAManagement.Helpers;

namespace UAManagement.Archiv
{
	public class FelderbeschrBase
	{
		#region Variablen

		/// <summary>
		/// Public field that Feldbeschreibung also exposes as szName; InternName falls back to it
		/// when no internal name is set.
		/// </summary>
		public String _externName;          // 1.) Name               
		public int _art;                     // 2.) Feldart:
		/// <summary>
		/// Null or empty means "not set yet"; the InternName getter then fills it from _externName
		/// on first read.
		/// </summary>
		public String _internName;            // 7.) interner Name für Index bzw. andere
												// Bezeichnung

		#endregion

		#region Properties

		private int _extArt;
		/// <summary>
		/// Stored on its own: setting ExtArt does not change _art or the derived art property, and
		/// the reverse is also true.
		/// </summary>
		public int ExtArt
		{
			get
			{
				return _extArt;
			}
			set
			{
				_extArt = value;
			}
		}
		#endregion

		public FelderbeschrBase(string extName, string intName, int art)
		{
			Initialize(extName, intName, art);
		}

		/// <summary>
		/// Uses one name as both external and internal name, so InternName returns it unchanged and
		/// never normalises it.
		/// </summary>
		public FelderbeschrBase(string sName, int art)
		{
			Initialize(sName, sName, art);
		}

		private void Initialize(string extName, string intName, int art)
		{
			this._externName = extName;
			this._art = art;
			this._internName = intName;
		}

		public FelderbeschrBase() { }

		public string InternName
		{
			get
			{
				// Derives the name lazily and caches it in _internName. After the first read,
				// later changes to _externName or szName no longer change InternName, because the
				// cached value is no longer empty.
				if (String.IsNullOrEmpty(this._internName))
				{
					this._internName = GetFieldname2Description(this._externName);
				}

				return this._internName;
			}
		}

		/// <summary>
		/// Only passes the text to CDbFunctions.NormElementNameVorSql and returns the result;
		/// InternName uses it to turn an external name into an internal one.
		/// </summary>
		public static string GetFieldname2Description(string fieldDescription)
		{
			string tmpInternName = CDbFunctions.NormElementNameVorSql(fieldDescription);


			return tmpInternName;
		}
	}

	[Serializable]
	[System.Diagnostics.DebuggerDisplay("szName = {szName} ArcIdxKey = {ArcIdxKey}")]
	public partial class Feldbeschreibung : FelderbeschrBase, ICloneable
	{
		#region Variablen
		/// <summary>
		/// (xa, ya) and (xe, ye) are opposite corners of the field on the form. rec turns them into
		/// a rectangle, and FelderSorter orders fields by ya and then xa.
		/// </summary>
		private int m_xa;					// 3.) Koordinaten des Feldes 
		private int m_ya;					// 	 in der Oberfläche
		private int m_xe;
		private int m_ye;
		/// <summary>
		/// Plain int flag that the constructor sets to 0; this class reads it nowhere else.
		/// </summary>
		private int _nAppended_Flag;         // 6.) soll Archivindex erweitert werden
		private String m_szInfo;				// 8.) Infotext des Feldes (angezeigt
												// als Label)
		private String m_szBeschreibung;	// 9.) Detaillierter Info-Text für DB-Fenster Felder
		private String m_szDBPwd;			// 10.) Passwort für DB-Fenster
		private String m_szDBFieldQryRaw;		// 11.) Statusquery für DB-Fenster
		private String m_szDBFieldConnStr;	// 12.) DB-Connect-String FÜR DB-Fenster
		private String m_szDBUser;			// 13.) User für DB-Fenster
		private bool m_bIsMuss;			// 14.) Muss-Feld
		private bool m_bIsOCR;			// 15.) OCR-Feld
		private bool m_bOhneNullen;		// 16.) keine Nullen in der Datei
		private bool m_bNumWert;		// 17.) wenn true, sind nur Nummern erlaubt
		private bool m_bPflichtFeld;	// 18.) Pflichtfeld ja/nein
		private bool m_bListeEditierbar;// Bei einem ListenItem --> ist es Editierbar?
		private bool m_bIsLocked;		// Flag, ob das Feld von der Obererfläche aus gesperrt/in einer gesperrten
										// Gruppe etc. entsperrt werden kann
		private bool _bDezimalWert;     // wenn true ist nur ein Kommawert zwischen 0-9 erlaubt
		private bool _bWaerungsWert;    // wenn true ist ein Fw.d Wert erlaubt (.-,)
		private bool _bMaskierteWert;   // wenn true wird das Feld mittels _sMaskenMuster maskiert
		private String _sMaskenMuster;   // wird das Feld maskieret enthält es das Muster
		private String m_sIndexBez;
		private List<string> m_strlItems;
        private List<String> m_strlDependants;//Liste von Feldnamen
        private List<String> m_strlDependentOn;
		private DescriptionListItem[] m_arrDescriptionListItems;
		private List<DataRowItem> m_dataRowItems;

		/// <summary>
		/// Current content of the field; the constructor sets it to an empty string, not null.
		/// </summary>
		private String m_Value;
		private String _sID;
		#endregion

		#region Properties

		public String szName
		{
			get
			{
				return this._externName;
			}

			set
			{
				this._externName = value;
			}
		}

		public String szInfo
		{
			get
			{
				return this.m_szInfo;
			}
			set
			{
				this.m_szInfo = value;
			}
		}

		public int xa
		{
			get
			{
				return this.m_xa;
			}

			set
			{
				this.m_xa = value;
			}
		}

		public int ya
		{
			get
			{
				return this.m_ya;
			}

			set
			{
				this.m_ya = value;
			}
		}

		public int xe
		{
			get
			{
				return this.m_xe;
			}

			set
			{
				this.m_xe = value;
			}
		}

		public int ye
		{
			get
			{
				return this.m_ye;
			}

			set
			{
				this.m_ye = value;
			}
		}

		public int art
		{
			get
			{
				return this._art;
			}

			set
			{
				this._art = value;
			}
		}

		public String Value
		{
			get
			{
				return this.m_Value;
			}

			set
			{
				this.m_Value = value;
			}
		}

		public Rectangle rec
		{
			get
			{
				// Width and height are end minus start, for example xa=10, xe=110, ya=20, ye=45
				// gives Rectangle(10, 20, 100, 25). If an end value is less than its start value,
				// the size comes out negative.
				return new Rectangle(this.m_xa,
									  this.m_ya,
									  m_xe - m_xa,
									  m_ye - m_ya);
			}
		}

		public bool bIsMuss
		{
			get
			{
				return this.m_bIsMuss;
			}

			set
			{
				this.m_bIsMuss = value;
			}
		}

		public bool bIsOCR
		{
			get
			{
				return this.m_bIsOCR;
			}

			set
			{
				this.m_bIsOCR = value;
			}
		}

		public bool bOhneNullen
		{
			get
			{
				return this.m_bOhneNullen;
			}

			set
			{
				this.m_bOhneNullen = value;
			}
		}

		public bool bNumWert
		{
			get
			{
				return this.m_bNumWert;
			}

			set
			{
				this.m_bNumWert = value;
			}
		}

		public bool bDezimalWert
		{
			get
			{
				return this._bDezimalWert;
			}

			set
			{
				this._bDezimalWert = value;
			}
		}

		public bool bWaerungsWert
		{
			get
			{
				return this._bWaerungsWert;
			}

			set
			{
				this._bWaerungsWert = value;
			}
		}
		public bool bMaskierteWert
		{
			get
			{
				return this._bMaskierteWert;
			}

			set
			{
				this._bMaskierteWert = value;
			}
		}

		public string sMaskenMuster
		{
			get
			{
				return this._sMaskenMuster;
			}

			set
			{
				this._sMaskenMuster = value;
			}
		}
		public bool bPflichtFeld
		{
			get
			{
				return this.m_bPflichtFeld;
			}

			set
			{
				this.m_bPflichtFeld = value;
			}
		}

		public bool ListEdit
		{
			get
			{
				return this.m_bListeEditierbar;
			}

			set
			{
				this.m_bListeEditierbar = value;
			}
		}

		public bool IsLocked
		{
			get
			{
				return this.m_bIsLocked;
			}
			set
			{
				this.m_bIsLocked = value;
			}
		}

		public String szDBUser
		{
			get
			{
				return this.m_szDBUser;
			}

			set
			{
				this.m_szDBUser = value;
			}
		}

		public String szDBpwd
		{
			get
			{
				return this.m_szDBPwd;
			}

			set
			{
				this.m_szDBPwd = value;
			}
		}

		public String szBeschreibung
		{
			get
			{
				return this.m_szBeschreibung;
			}

			set
			{
				this.m_szBeschreibung = value;
			}
		}

		public String szDBFieldQryRaw
		{
			get
			{
				return this.m_szDBFieldQryRaw;
			}

			set
			{
				this.m_szDBFieldQryRaw = value;
			}
		}

		public String szDBFieldConnStr
		{
			get
			{
				return this.m_szDBFieldConnStr;
			}
			set
			{
				this.m_szDBFieldConnStr = value;
			}
		}

		public string szIndexBez
		{
			get
			{
				return this.m_sIndexBez;
			}
			set
			{
				this.m_sIndexBez = value;
			}
		}


		public int Appended_Flag
		{
			get
			{
				return this._nAppended_Flag;
			}
			set
			{
				this._nAppended_Flag = value;
			}
		}

		/// <summary>
		/// Auto-properties with no default in the constructor, so ArcIdxKey starts as null and
		/// ArcIdxKeyIsEditable as false. The DebuggerDisplay attribute shows ArcIdxKey next to
		/// szName.
		/// </summary>
		public string ArcIdxKey { get; set; }
		public bool ArcIdxKeyIsEditable { get; set; }

		public string ID
		{
			get
			{
				return this._sID;
			}
			set
			{
				this._sID = value;
			}
		}

		public List<string> ItemsStrinListe
		{
			get
			{
				return this.m_strlItems;
			}

			set
			{
				this.m_strlItems = value;
			}
		}

		public DescriptionListItem[] DescriptionListItems
		{
			get
			{
				return this.m_arrDescriptionListItems;
			}
			set
			{
				this.m_arrDescriptionListItems = value;
			}
		}

		public List<DataRowItem> DataRowItems
		{
			get
			{
				return this.m_dataRowItems;
			}
			set
			{
				this.m_dataRowItems = value;
			}
		}


        public List<String> Dependants
        {
            get
            {
                return this.m_strlDependants;
            }
            set
            {
                this.m_strlDependants = value;
            }
        }

        public List<String> DependentOn
        {
            get
            {
                return this.m_strlDependentOn;
            }
            set
            {
                this.m_strlDependentOn = value;
            }
        }
        
        /// <summary>
        /// Prüft anhand von szIndexBez, ob das
        /// Feld in der Datenbank gespeichert wurde (szIndexBez nicht leer)
        /// </summary>
        public bool IsSaved
        {
            get
            {
                // The constructor sets m_sIndexBez to "", so a new instance counts as unsaved
                // until szIndexBez is given a non-empty value.
                return !String.IsNullOrEmpty(this.szIndexBez);
            }
        }

        public Feldbeschreibung()
		{
			this._externName = "";
            this.m_szInfo = "";
            // Chained assignment that resets all four coordinates, the kind and the appended flag
            // to 0.
            this.m_xa = this.m_ya = this.m_xe = this.m_ye = this._art = this._nAppended_Flag = 0;
			this.m_bIsMuss = this.m_bIsOCR = this.m_bOhneNullen = this.m_bNumWert = this.m_bPflichtFeld = false;
            // The only flag that starts as true: list items can be edited by default, while the
            // other bool flags start as false.
            this.m_bListeEditierbar = true;
			this._bDezimalWert = this._bWaerungsWert = this._bMaskierteWert = false;
			this._sMaskenMuster = "";
			this.m_szDBUser = this.m_szDBPwd = this.m_szBeschreibung = this.m_szDBFieldQryRaw = this.m_szDBFieldConnStr = "";
			this.m_Value = "";
			this.m_sIndexBez = "";
			this.m_strlItems = new List<string>();
			this.m_strlDependants = new List<string>();
			this.m_strlDependentOn = new List<string>();
			// An empty array rather than null, so Clone can read Length on a new instance.
			this.m_arrDescriptionListItems = new DescriptionListItem[0];
			this.m_dataRowItems = new List<DataRowItem>();
        }

        /// <summary>
        /// List.Find returns the first field whose szName matches exactly, using ordinal,
        /// case-sensitive string equality, or null when none matches. With duplicate names only the
        /// first one is found.
        /// </summary>
        public static Feldbeschreibung FindByName(List<Feldbeschreibung> lFieldDescr, string sSearchName)
        {
            return lFieldDescr.Find(f => f.szName == sSearchName);
        }


        public object Clone()
        {
            // MemberwiseClone copies every field by reference. The lines below give the copy its
            // own lists, so adding or removing items in the clone leaves the original unchanged.
            Feldbeschreibung RetVal = (Feldbeschreibung)this.MemberwiseClone();

            RetVal.m_strlItems = new List<string>(this.m_strlItems);
            RetVal.m_strlDependants = new List<string>(this.m_strlDependants);
            RetVal.m_strlDependentOn = new List<string>(this.m_strlDependentOn);
            // Because DataRowItem is a struct, the new list holds independent copies of the items,
            // and a null list stays null.
            RetVal.m_dataRowItems = this.m_dataRowItems == null ? null : new List<DataRowItem>(this.m_dataRowItems);
            // An empty array is still shared, which is harmless because it holds nothing. A
            // non-empty one gets an Array.Clone copy, which is only one level deep.
            if (this.m_arrDescriptionListItems.Length > 0)
            {
                RetVal.m_arrDescriptionListItems = this.m_arrDescriptionListItems.Clone() as DescriptionListItem[];
            }
            return RetVal;
        }

		/// <summary>
		/// Liefert den Anzeigetext (ContentString) eines Indexfeldes.
		/// Bei CheckBoxen eine entsprechende Standardeinstellung
		/// Ansonsten der Inhalt von Feldbeschreibung.szInfo
		/// </summary>
		/// <param name="feldbeschreibung">Der Indexfeldinhalt.</param>
		/// <returns></returns>
		public string GetStandardText(Feldbeschreibung feldbeschreibung)
		{
			// Works on the passed field, not on this instance. For a checkbox the text is parsed
			// from szInfo; if parsing gives null, a default CheckBoxInfo is used. The result is
			// VisibleText4True or VisibleText4False, depending on that info's Standard flag. Every
			// other kind returns szInfo unchanged.
			string sreturnValue = "";
			//Wenn der Controltyp Checkbox ist...
			if (feldbeschreibung.art == (int)eFieldType.TYP_CHECKBOX)
			{
				//Checkboxinfo abrufen
				CheckBoxInfo cbi = CheckBoxInfo.GetFromInfoString(feldbeschreibung.szInfo);
				if (cbi == null)
				{
					cbi = new CheckBoxInfo();
				}

				//...Standardwert ändern
				if (cbi.Standard)
				{
					sreturnValue = cbi.VisibleText4True;
				}
				else
				{
					sreturnValue = cbi.VisibleText4False;
				}

			}
			else
			{
				//...in alle anderen Fällen keine Änderung vornehmen (sonst würde Bemerkung "Checkbox" verlorengehen)
				sreturnValue = feldbeschreibung.szInfo;
			}
			return sreturnValue;
		}
		#endregion
	}

	/// <summary>
	/// Sortierklasse für die Feldbeschreibung
	/// Sortiert nach Position in y-Richtung
	/// Bei gleicher Koordinate in y-Richtung wird in x-Richtung sortiert
	/// </summary>
	public class FelderSorter : IComparer<Feldbeschreibung>
	{
		public int Compare(Feldbeschreibung x, Feldbeschreibung y)
		{
			// Zunächst eine Verzweigung für Vergleiche mit Null-Referenzen
			if (x == null && y == null)
			{
				return 0;
			}
			if (x == null)
			{
				// Null entries sort after all non-null ones; two nulls count as equal.
				return 1;
			}
			if (y == null)
			{
				return -1;
			}

			// Compares runtime types, so comparing a Feldbeschreibung with an instance of a
			// derived type throws, even though both are Feldbeschreibung.
			if (x.GetType() != y.GetType())
			{
				throw new ArgumentException("Ungültiger Vergleich");
			}

			Feldbeschreibung a = x;
			Feldbeschreibung b = y;

			// Sorts top to bottom and then left to right. For example, (xa=50, ya=10) comes before
			// (xa=5, ya=20), and (xa=5, ya=10) comes before (xa=50, ya=10). Equal ya and xa return
			// 0.
			if (a.ya == b.ya)
			{
				if (a.xa == b.xa)
				{
					return 0;
				}
				else
				{
					if (a.xa < b.xa)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
			}
			else
			{
				if (a.ya < b.ya)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}
		}
	}


	public class FelderSorterABC : IComparer<Feldbeschreibung>
	{
		public int Compare(Feldbeschreibung x, Feldbeschreibung y)
		{
			// Zunächst eine Verzweigung für Vergleiche mit Null-Referenzen
			if (x == null && y == null)
			{
				return 0;
			}
			if (x == null)
			{
				return 1;
			}
			if (y == null)
			{
				return -1;
			}

			if (x.GetType() != y.GetType())
			{
				throw new ArgumentException("Ungültiger Vergleich");
			}

			Feldbeschreibung b = x;
			Feldbeschreibung a = y;
			// Despite the swapped local names, this is x.szName.CompareTo(y.szName), a
			// culture-sensitive ascending order by name. x's szName must not be null, or the call
			// throws.
			return b.szName.CompareTo(a.szName);
		}
	}

	/// <summary>
	/// A value type, so assigning it or adding it to a list copies all five fields. Clone relies on
	/// this when it copies DataRowItems.
	/// </summary>
	[Serializable]
	public struct DataRowItem
	{
		string _colIndex;
		string _colIndexOriginal;
		string _colEntry;
		string _colPath;

		/// <summary>
		/// A default-constructed item has null strings and State 0, which matches none of the named
		/// DataRowState values.
		/// </summary>
		DataRowState _state;

		public String ColIndex
		{
			get { return _colIndex; }
			set
			{
				_colIndex = value;
			}
		}

		public String ColIndexOrig
		{
			get { return _colIndexOriginal; }
			set
			{
				_colIndexOriginal = value;
			}
		}

		public String ColEntry
		{
			get { return _colEntry; }
			set
			{
				_colEntry = value;
			}
		}

		public String ColPath
		{
			get { return _colPath; }
			set
			{
				_colPath = value;
			}
		}

		public DataRowState State
		{
			get { return this._state; }
			set
			{
				this._state = value;
			}
		}
	}
}
