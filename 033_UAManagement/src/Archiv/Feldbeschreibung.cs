using System;
using System.Collections.Generic;
using System.Drawing;

namespace UAManagement.Archiv
{
	/// <summary>
	/// Die Klasse mit der die normalen Felder einer Erfassungsmaske definiert werden.
	/// Es können Tokens definiert werden die Daten welcher Art im Feld zulässig sind \\A=ALPHA (a-Z, A-Z), \\N=NUMERIC(0-9) etc.
	/// Bei bArt==2 wird es als Ankerfeld benutzt, hierbei wird ein Anker auf eine Position auf das Blatt gelegt, 
	/// die Erfassungmaske wird während des Feldlesens so lange nach unten und rechts gekippt, dass das oberste,linke Ankerfeld auf dem Anker liegt
	/// es können n Ankerfelder pro Maske oben und links zugewiesen werden.
	/// 
	/// Info über Felder eines bestimmte Typs
	///         art:                0 = normales Feld
	///                             1 = Hauptankerfeld oben -> Toleranz wird benutzt zur Drehungserkennung
	///                             10 = zweites Hauptankerfeld oben -> Toleranz wird benutzt zur Drehungserkennung, Drehungserkennung verwendet dieses immer
	///                             2 = Ankerfenster auf dem Anker muss liegen, dieses bestimmt das letztendliche Textfeld 
	///                             64 = Barcode Feld
	///                             3 = Tabelle (mit Daten Fixiert oder Variabler Länge)
	///                             16 = Checkbox, Farbverlauf
	///                             32 = Dropdown
	///                             Appended_Flag:
	///                                             1= Anhängen
	///                                             2= Ersetzen
	///                                             4= Vor dem Inhalt einfügen
	///                                             
	///                             
	///         bIsMuss:            true for a feld mit namen, pflichtfeld
	///         bIsOCR              true, also Feld wird per OCR gelesen
	///         bOhneNullen         true => Numerische Felder ohne führende Nullen
	///         bNumWert            true => numerielles Feld
	///         bPflichtFeld        true => Feld ohne Inhalt wird als fehlerhaft angezeigt
	///      
	/// </summary>
	[Serializable]
	public class Feldbeschreibung : FelderbeschrBase, ICloneable
	{
		private int m_xa;			//Beschreibung des Bereiches (LinkeUntereKante)
		private int m_ya;
		private int m_xe;			//Zeichne Von LinkeUntereKante bis RechteObereKante =RechteckDefinition
		private int m_ye;
		/// <summary>
		/// Appended_Flag accepts any int through its setter; nothing here restricts it to 1, 2 or
		/// 4.
		/// </summary>
		private int _nAppended_Flag;  //dieses Attribut soll entweder 1,2 oder 4 sein
		private string m_szInfo;
		private string m_szBeschreibung;
		private string m_szDBPwd;
		private string m_szDBFieldQryRaw;
		private string m_szDBFieldConnStr;
		private string m_szDBUser;

		/// <summary>
		/// Diese Variable wird im Konstruktor auf false gesetzt
		/// bestimmt ein Feld wie Telefonnummer oder Ort und PLZ. Sie wird für GarriZa nicht verwendet
		/// </summary>
		private bool m_bIsMuss;
		/// <summary>
		/// Im Konstruktor auf false setzen
		/// wird für doc this client genutzt, bestimmt welche Felder per OCR gelesen werden, sonst wird immer mit TextDeutsch gearbeitet
		/// </summary>
		private bool m_bIsOCR;
		
		/// <summary>
		/// wird im Konstruktor mit false initialisiert.
		/// wenn numerischer Wert dann ist keine 007 zulässig es wird nur 7 gelesen. Führende Nullen werden weggelesen
		/// </summary>
		private bool m_bOhneNullen;
		
		/// <summary>
		/// im Konstruktor mit false initialisiert. 
		/// wenn wahr, dann nur Ziffern und ggf. , oder . erlaubt
		/// NUR damit wird die numerische Korrekturfunktion angeschaltet
		/// </summary>
		private bool m_bNumWert;

		/// <summary>
		///  im Konstruktor mit false initialisiert.
		///  wenn wahr dann Fehler beim Import wenn Feld nicht gelesen wurde
		///  fehlerhafter Import wird bei doc this erzeugt.
		/// </summary>
		private bool m_bPflichtFeld;

		private bool m_bIsLocked;
		private string m_sIndexBez;
		/// <summary>
		/// beschreibt die Items im Entsprechenden Dropdown
		/// </summary>
		private List<String> m_strlItems;
		/// <summary>
		/// Falls das Feld Dependants hat, dann ist diese Liste nicht leer
		/// </summary>
		private List<String> m_strlDependants;
		/// <summary>
		/// soll ein Feld nur aktiv werden wenn ein anderes Belegt wurde, so stehen in dieser Liste die relevanten Felder an denen diese Feld abhängt.
		/// </summary>
		private List<String> m_strlDependentOn;
		
		// ermöglicht es dem Feld mehr Information zu übergeben als nur der Name des Feldes
		private string m_Value;

		/// <summary>
		/// The name is kept in the base class field _externName; FindByName searches on this value.
		/// </summary>
		public string @szName
		{
			get
			{
				return _externName;
			}
			set
			{
				_externName = value;
			}
		}

		public string szInfo
		{
			get
			{
				return m_szInfo;
			}
			set
			{
				m_szInfo = value;
			}
		}

		public int xa
		{
			get
			{
				return m_xa;
			}
			set
			{
				m_xa = value;
			}
		}

		public int ya
		{
			get
			{
				return m_ya;
			}
			set
			{
				m_ya = value;
			}
		}

		public int xe
		{
			get
			{
				return m_xe;
			}
			set
			{
				m_xe = value;
			}
		}

		public int ye
		{
			get
			{
				return m_ye;
			}
			set
			{
				m_ye = value;
			}
		}

		/// <summary>
		/// art is stored in the base class field _art, which is also copied in Clone.
		/// </summary>
		public int art
		{
			get
			{
				return _art;
			}
			set
			{
				_art = value;
			}
		}

		public string Value {
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

		/// <summary>
		/// The rectangle is built from corner coordinates; xe and ye must not be smaller than xa
		/// and ya, or width or height go negative. Example: xa=10, ya=20, xe=110, ye=70 gives a 100
		/// by 50 rectangle at (10,20).
		/// </summary>
		public System.Drawing.Rectangle rec
		{
			get
			{
				return new System.Drawing.Rectangle(m_xa, m_ya, m_xe - m_xa, m_ye - m_ya);
			}
		}

		public bool bIsMuss
		{
			get
			{
				return m_bIsMuss;
			}
			set
			{
				m_bIsMuss = value;
			}
		}

		public bool bIsOCR
		{
			get
			{
				return m_bIsOCR;
			}
			set
			{
				m_bIsOCR = value;
			}
		}

		public bool bOhneNullen
		{
			get
			{
				return m_bOhneNullen;
			}
			set
			{
				m_bOhneNullen = value;
			}
		}

		public bool bNumWert
		{
			get
			{
				return m_bNumWert;
			}
			set
			{
				m_bNumWert = value;
			}
		}

		public bool bPflichtFeld
		{
			get
			{
				return m_bPflichtFeld;
			}
			set
			{
				m_bPflichtFeld = value;
			}
		}

		public bool IsLocked
		{
			get
			{
				return m_bIsLocked;
			}
			set
			{
				m_bIsLocked = value;
			}
		}

		public string szDBUser
		{
			get
			{
				return m_szDBUser;
			}
			set
			{				
				m_szDBUser = value;
			}
		}

		public string szDBpwd
		{
			get
			{
				return m_szDBPwd;
			}
			set
			{
				m_szDBPwd = value;
			}
		}

		public string szBeschreibung
		{
			get
			{
				return m_szBeschreibung;
			}
			set
			{
				m_szBeschreibung = value;
			}
		}

		public string szDBFieldQryRaw
		{
			get
			{
				return m_szDBFieldQryRaw;
			}
			set
			{
				m_szDBFieldQryRaw = value;
			}
		}

		public string szDBFieldConnStr
		{
			get
			{
				return m_szDBFieldConnStr;
			}
			set
			{
				m_szDBFieldConnStr = value;
			}
		}

		public string szIndexBez
		{
			get
			{
				return m_sIndexBez;
			}
			set
			{
				m_sIndexBez = value;
			}
		}

		public int Appended_Flag
		{
			get
			{
				return _nAppended_Flag;
			}
			set
			{
				_nAppended_Flag = value;
			}
		}

		/// <summary>
		/// The setter replaces the list reference itself, so the caller's list is then shared with
		/// this field until it is cloned.
		/// </summary>
		public List<String> ItemsStrinListe
		{
			get
			{
				return m_strlItems;
			}
			set
			{
				m_strlItems = value;
			}
		}

		public List<String> Dependants
		{
			get
			{
				return m_strlDependants;
			}
			set
			{
				m_strlDependants = value;
			}
		}

		public List<String> DependentOn
		{
			get
			{
				return m_strlDependentOn;
			}
			set
			{
				m_strlDependentOn = value;
			}
		}
		
		
		public Feldbeschreibung()
		{
			_externName = "";
			m_szInfo = "";
			// Chained assignment sets all four corners, the field type and the append flag to 0,
			// so a new field is a normal field with an empty area.
			m_xa = (m_ya = (m_xe = (m_ye = _art = _nAppended_Flag = 0)));
			m_bIsMuss = false;
			m_bIsOCR = false;
			m_bOhneNullen = false;
			m_bNumWert = false;
			m_bPflichtFeld = false;
			m_szDBUser = "";
			m_szDBPwd = "";
			m_szBeschreibung = "";
			m_szDBFieldQryRaw = "";
			m_szDBFieldConnStr = "";
			m_Value = "";
			m_sIndexBez = "";
			// The lists are always created here, so code using a field from this constructor can
			// read them without a null check; the setters can still store null.
			m_strlItems = new List<string>();
			m_strlDependants = new List<string>();
			m_strlDependentOn = new List<string>();
		}

		public static Feldbeschreibung FindByName(List<Feldbeschreibung> lFieldDescr, string sSearchName)
		{
			// Returns the first field whose name matches exactly and case-sensitively, or null
			// when none matches or the list is empty; duplicate names are not detected.
			Feldbeschreibung oRes = lFieldDescr.Find(delegate(Feldbeschreibung f) { return f.szName == sSearchName; });
			return oRes;
		}
		
		/// <summary>
		/// Macht eine Kopie der selbst und gibt dieses als Referenz zurück
		/// </summary>
		/// <returns> object als kopie des Aufrufers</returns>
		public object Clone()
		{
			// Clone copies the three lists into new lists, so adding or removing entries on the
			// copy leaves the source untouched; the strings inside are shared, which is harmless
			// since strings are immutable.
			Feldbeschreibung retFDesc = new Feldbeschreibung
			{
				_externName = _externName,
				m_szInfo = m_szInfo,
				m_xa = m_xa,
				m_ya = m_ya,
				m_xe = m_xe,
				m_ye = m_ye,
				_art = _art,
				_nAppended_Flag = _nAppended_Flag,
				m_szBeschreibung = m_szBeschreibung,
				m_bIsLocked = m_bIsLocked,
				m_bIsMuss = m_bIsMuss,
				m_bIsOCR = m_bIsOCR,
				m_bOhneNullen = m_bOhneNullen,
				m_bNumWert = m_bNumWert,
				m_bPflichtFeld = m_bPflichtFeld,
				m_szDBUser = m_szDBUser,
				m_szDBPwd = m_szDBPwd,
				m_szDBFieldQryRaw = m_szDBFieldQryRaw,
				m_szDBFieldConnStr = m_szDBFieldConnStr,
				m_Value = m_Value,
				m_sIndexBez = m_sIndexBez,
				m_strlItems = new List<string>(m_strlItems),
				m_strlDependants = new List<string>(m_strlDependants),
				m_strlDependentOn = new List<string>(m_strlDependentOn)
			};

			return retFDesc;
		}
	}

	public class FelderSorter : IComparer<Feldbeschreibung>
	{
		/// <summary>
		/// Orders fields top to bottom by ya, and fields with the same ya left to right by xa.
		/// Example: (ya=5, xa=40) comes before (ya=5, xa=90), which comes before (ya=12, xa=0).
		/// </summary>
		public int Compare(Feldbeschreibung x, Feldbeschreibung y)
		{
			// Null entries are sorted to the end of the list instead of throwing.
			if (x == null && y == null)
				return 0;

			if (x == null)
				return 1;

			if (y == null)
				return -1;

			// Only objects of exactly the same runtime type are compared; a subclass instance
			// against a plain Feldbeschreibung throws ArgumentException, which aborts a List.Sort
			// call.
			if (x.GetType() != y.GetType())
			{
				throw new ArgumentException("Ungültiger Vergleich");
			}

			Feldbeschreibung x1 = x as Feldbeschreibung;
			Feldbeschreibung y1 = y as Feldbeschreibung;

			// Fields with equal ya and xa compare as equal, and List.Sort is not stable, so their
			// relative order after sorting is not fixed.
			if (x1.ya == y1.ya)
			{
				if (x1.xa == y1.xa)
					return 0;
				else if (x1.xa < y1.xa)
					return -1;
				else
					return 1;
			}
			else
			{
				if (x1.ya < y1.ya)
					return -1;
				else
					return 1;
			}
		}
	}
}
