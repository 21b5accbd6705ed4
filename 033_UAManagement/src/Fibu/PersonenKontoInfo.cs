using UAManagement.Interfaces;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Repräsentiert die Struktur einer 
    /// Zeile aus der Tabelle DEBKRED 
    /// (Personenkonto)
    /// </summary>
    public class PersonenKontoInfo : KontoInfoBase, IPersonenKontoBase
    {
        /// <summary>
        /// Every new instance starts with ASK_USER_IF_EMPTY_VORSCHLAG set to 1, so asking the user
        /// when the suggestions are empty is on by default; set it to 0 explicitly to turn it off.
        /// </summary>
        public PersonenKontoInfo()
        {
            ASK_USER_IF_EMPTY_VORSCHLAG = 1;
        }

        #region IPersonenKontoBase

        /// <summary>
        /// Steuerberaterkonto
        /// </summary>
        public int SA { get; set; }

        /// <summary>
        /// Fremdsichtnummer
        /// </summary>
        public int KONTO { get; set; }

        /// <summary>
        /// Formularnummer des Sachkontos  
        /// </summary>
        public string FORMULAR { get; set; }
        /// <summary>
        /// VAT identification number of the person account, kept as free text.
        /// </summary>
        public string U_ST_ID { get; set; }
        /// <summary>
        /// Tax number, kept as a string so that leading zeros and separators survive.
        /// </summary>
        public string STEUERNR { get; set; }

        /// <summary>
        /// eine variable Nummer 
        /// </summary>
        public string KOST_WERT { get; set; }

        /// <summary>
        /// Anteil am Nettoumsatz  
        /// </summary>
        public int NZT { get; set; }

        /// <summary>
        /// Die Zusatzkalkulation. (1..6)  
        /// </summary>
        public int ZKZ { get; set; }

        /// <summary>
        /// Alter Saldo
        /// </summary>
        public string SP { get; set; }

        /// <summary>
        /// Steuerart (1,2,3)  
        /// 1 = Ist
        /// 2 = Soll
        /// 3 Nur OPOS
        /// </summary>
        public int ST { get; set; }
        /// <summary>
        /// MKZ is used as it stands; nothing shown here restricts its value.
        /// </summary>
        public int MKZ { get; set; }
        /// <summary>
        /// The first bank connection is BANKKONTO with BLZ, IBAN and BIC1; the second set is
        /// BANKKONTO2, BLZ2, IBAN2 and BIC2.
        /// </summary>
        public string BANKKONTO { get; set; }
        public string BLZ { get; set; }

        /// <summary>
        /// Bankkonto 2 
        /// </summary>
        public string BANKKONTO2 { get; set; }

        /// <summary>
        /// Blz 2  
        /// </summary>
        public string BLZ2 { get; set; }
        public string IBAN { get; set; }

        /// <summary>
        /// IBAN 2
        /// </summary>
        public string IBAN2 { get; set; }

        /// <summary>
        /// Strasse 
        /// </summary>
        public string STRASSE { get; set; }

        /// <summary>
        /// Postleitzahl  
        /// </summary>
        public int PLZ { get; set; }

        /// <summary>
        ///  Ort
        /// </summary>
        public string ORT { get; set; }
        /// <summary>
        /// Post office box, kept separate from STRASSE.
        /// </summary>
        public string POSTFACH { get; set; }

        /// <summary>
        /// Land  
        /// </summary>
        public string LAND { get; set; }
        /// <summary>
        /// Phone and fax numbers are strings, so formatting and leading zeros are kept.
        /// </summary>
        public string TEL1 { get; set; }
        public string TEL2 { get; set; }
        public string FAX { get; set; }

        /// <summary>
        /// E-Mail anschrift  
        /// </summary>
        public string EMAIL { get; set; }
        /// <summary>
        /// The MND_ fields carry client data alongside the account's own address fields.
        /// </summary>
        public string KUNDENNR { get; set; }
        public string FIRMENBEZ { get; set; }
        public string MND_NAME { get; set; }
        public string MND_STRASSE { get; set; }
        public int MND_PLZ { get; set; }
        public string MND_ORT { get; set; }
        public string MND_POSTFACH { get; set; }
        public int MND_13B { get; set; }
        public string MND_RNR_MUSTER { get; set; }
        public int MND_EU { get; set; }

        /// <summary>
        /// Ungenutztes Flag  
        /// </summary>
        public int PROBLEMFLAG { get; set; }

        /// <summary>
        /// Universal Konto
        /// </summary>
        public int UKNR { get; set; }

        #endregion IPersonenKontoBase

        #region Additional Items
        /// <summary>
        /// Sachkontenvorschlag, Info Object
        /// </summary>
        public Sys_Konten_VorschlagInfo KontenVorschlag { get; set; }

        /// <summary>
        /// Frage Benitzer, wenn "Vorschläge" leer sind
        /// 1 = ja, 0 = nein
        /// </summary>
        public int ASK_USER_IF_EMPTY_VORSCHLAG { get; set; }
        #endregion
        
		/// <summary>
		/// BIC of the first bank connection; BIC2 belongs to the second.
		/// </summary>
		public string BIC1 { get; set; }

		public string BIC2 { get; set; }
	}
}
