/*
 * Defines the numeric codes for capture-mask field kinds, accounting-system choices, message
 * receiver kinds, document edit-lock states and actions, and archive mask elements.
 * ErfassungsMaskType and enumMaskenElemente share several codes: 2404, 2504, 2604, 2904, 3004 and
 * 5204, and the low codes 4, 9, 10, 11 and 14. A value cast by number from one of these enums to
 * the other therefore lands on the member with the same code. Many members are aliases that reuse
 * another member's value. For such a value, Enum.ToString returns one of the names with no
 * guaranteed choice, and a switch may carry only one case label per value.
 */
using System;
using UAManagement.Capture;
using UAManagement.Email;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.Interfaces;
using UAManagement.Jobs;
using UAManagement.Logging;
using UAManagement.Server;
using UAManagement.Viewer;
using UAManagement.WorkflowManagment;

namespace UAManagement.Helpers
{
    /// <summary>
    /// Members are not declared in numeric order, so Enum.GetValues returns them sorted by value
    /// (4, 5, 9, 10, 11, 14, 2404, ...), not in declaration order.
    /// </summary>
    public enum ErfassungsMaskType
    {
        SingleText = 4,
        /// <summary>
        /// Memo
        /// </summary>
        MultiText = 11,

        ComboBoxAllowChange = 9,

        ComboBoxDenieChange = 10,
        /// <summary>
        /// Datum
        /// </summary>
        DateTime = 14,
        //CAP Split-Feldtypen -------
        Konto = 2604,

        GegenKonto = 2504,

        Float = 5,

        Belegnummer = 2404,

        Umsatz = 3105,

        Kost1 = 2904,


        Kost2 = 3004,


        BU = 3204,

        SL_Dorrinex = 3304,

        SL_WAC = 3404,


        U_St_Id = 3504,


        WKZ = 3604,
        /// <summary>
        /// Belegfeld_1
        /// </summary>
        Belegfeld_1 = 3704,
        /// <summary>
        /// Belegfeld_2
        /// </summary>
        Belegfeld_2 = 3804,
        /// <summary>
        /// Kost-Wert
        /// </summary>
        Kost_Wert = 3904,
        /// <summary>
        /// Datum
        /// </summary>
        Datum = 4014,
        /// <summary>
        /// Fälligkeitsdatum
        /// </summary>
        Faelligkeit = 4114,
        /// <summary>
        /// Text
        /// </summary>
        Text = 4204,
        //SEPA Felder-------------------
        /// <summary>
        /// Zahlungsempfänger
        /// </summary>
        SEPAZahlungsempfaenger = 4304,

        /// <summary>
        /// Zahler
        /// </summary>
        SEPAKontoinhaber = 4404,
        
        /// <summary>
        /// Zahlbar am...
        /// </summary>
        SEPAZahlbarAm = 4514,

        /// <summary>
        /// Zahlungsbetrag
        /// </summary>
        SEPAZahlungsbetrag = 4605,

        /// <summary>
        /// Verwendungszweck 1
        /// </summary>
        SEPAVerwendungszweck = 4704,

        /// <summary>
        /// Verwendungszweck 2
        /// </summary>
        SEPAVerwendungszweck2 = 4804,

        /// <summary>
        /// Restbetrag
        /// </summary>
        SEPARestbetrag = 4905,

        /// <summary>
        /// Skonto % Zahlung
        /// </summary>
        SkontoProzent = 5004,

        /// <summary>
        /// BU (Datev 5-stellig)
        /// </summary>
        BU_Datev_5stl = 5104,

        /// <summary>
        /// Contentcontrol
        /// </summary>
        DescriptionCombo = 5204,

        /// <summary>
        /// 5305 is also the code of enumMaskenElemente.EINWAHLBUCHUNGSDATUM, so a Brutto value
        /// converted by number to that enum arrives as that member.
        /// </summary>
        Brutto = 5305,

        Belegdatum = 5414,

        Buchungstext = 5504,

        Beleg_2 = 5604,

        Belegfeld1 = 5704,

        G_Konto = 5804,

        SA = 5904,

        BKZ = 6004,

        Eing_Datum = 6114,

        Mw1 = 6204,

        Mw2 = 6304,

        MwSt_Betrag_2 = 6405,

        KST = 6504,

        KTR = 6604,

        ZKZ = 6704,

        RA = 6804,

        BLZ = 6904,

        Bankkonto = 7004,

        Verwendungszweck = 7104,

        Auftr_Nr_ = 7204,
        /// <summary>
        /// Mehrwert
        /// </summary>
        Mw = 7304,
        /// <summary>
        /// Projektzuordnung
        /// </summary>
        Projektzuordnung = 6666,


        // Added for callers that use these names.
        DOKUMENTART = 7305,
        /// <summary>
        /// The added codes count up one by one from 7305, directly after Mw at 7304, and none of
        /// them collides with another code in this enum.
        /// </summary>
        HEIB = 7306,
        STANDARBEIT = 7307,
        ORIGINAL = 7308,
        LOCKED = 7309,
        REJECTED = 7310,
        NUMBER = 7311,
        DATEVGKONTO = 7312,
        SUM = 7313,
        DATEVKOST1 = 7314,
        DATEVKOST2 = 7315,
        DATEVBU = 7316,
        DATESVBU = 7317,
        DATESVBUM7 = 7318,
        DATEVBUTEXT = 7319,
        DATEVBELEGFELD2 = 7320,
        DATEVKOSTMENGE = 7321,
        /// <summary>
        /// LISTEVARIABLE and LISTEFIX reuse the combo codes 9 and 10 instead of taking 7322 and
        /// 7323, so those two numbers have no member and TREEFIELD resumes at 7324. A switch that
        /// already has a ComboBoxAllowChange case cannot also list LISTEVARIABLE.
        /// </summary>
        LISTEVARIABLE = ComboBoxAllowChange,
        LISTEFIX = ComboBoxDenieChange,
        TREEFIELD = 7324,
        DESCRIPTION_COMBO = DescriptionCombo
    }
    /// <summary>
    /// Numbering has a gap at 3; UNKNOW is 5, not the last member. Values mirror the FIBU enum in
    /// Dralalio.Context up to INTEGRA.
    /// </summary>
    public enum FIBUState
    {
        /// <summary>
        /// Zero is DATEV, so a FIBUState field that is never assigned reads as DATEV, not UNKNOW. A
        /// cast of the skipped number 3 gives an unnamed value for which Enum.IsDefined returns
        /// false.
        /// </summary>
        DATEV = 0,

        DORRINEX = 1,

        ADATA = 2,

        SIMBA = 4,

        UNKNOW = 5,

        WAC = 6,

        INTEGRA = 7        
    }

    /// <summary>
    /// Each base kind is its own bit from 1 to 128, so kinds combine with |. For example, Benutzer
    /// | Email is 5, and (value &amp; ReceiverType.Email) != 0 tests the e-mail bit. NONE is 64
    /// rather than 0, so HasFlag(NONE) checks bit 64, while a value of 0 has no name and ToString
    /// prints "0".
    /// </summary>
    [Flags]
    public enum ReceiverType 
    {
        Benutzer = 1, 
        Gruppe = 2,
        Email = 4,
        // Added for callers that use these names.
        ExternalUser = 8,
        UserList = 16,
        GroupList = 32,
        NONE = 64,
        Fix = 128,
        /// <summary>
        /// The names from User onward add no new bits, since each equals Benutzer, Gruppe or Email.
        /// Address | Group is therefore 6, the same as Email | Gruppe.
        /// </summary>
        User = Benutzer,
        Receiver_User = Benutzer,
        ARCHIVUSER = Benutzer,
        Receiver_Group = Gruppe,
        Group = Gruppe,
        ARCHIVGROUP = Gruppe,
        Receiver_Email = Email,
        FREE_EMAIL = Email,
        FreeEMail = Email,
        Address = Email,
        Adresse = Email
    }

    /// <summary>
    /// The bits differ from ReceiverType: Email is 2 and ExternalUser 4 here, against 4 and 8
    /// there. A cast by number therefore changes the meaning: ReceiverType.Email (4) becomes
    /// ReceiverTypeSimple.ExternalUser.
    /// </summary>
    [Flags]
    public enum ReceiverTypeSimple
    {
        Benutzer = 1,
        Email = 2,
        // Added for callers that use these names.
        ExternalUser = 4,
        UserList = 8,
        Receiver_User = Benutzer,
        USER = Benutzer,
        User = Benutzer,
        FreeEMail = Email,
        Receiver_Email = Email,
        FREE_EMAIL = Email
    }
}

namespace UAManagement.Helpers
{
    /// <summary>
    /// Only NONE has an explicit value, and the rest count on from it, LOCKED_BY_USER 1 to
    /// LOCKED_ADD_FILE_WF 4. Inserting a member in the middle shifts every later number and changes
    /// the meaning of any code already stored.
    /// </summary>
    public enum DocEditLockedState
    {
        NONE = 0,
        LOCKED_BY_USER,
        LOCKED_ANOTHER_USER,
        LOCKED_SYSTEM_USER,
        LOCKED_ADD_FILE_WF,
    }

    /// <summary>
    /// Set and reset actions come in pairs for the user lock and the upload-workflow lock, numbered
    /// 1 to 4 after NONE.
    /// </summary>
    public enum DocEditLockedType
    {
        NONE = 0,
        SET_USER,
        RESET_USER,
        SET_UPLOAD_WF,
        RESET_UPLOAD_WF
    }
}

namespace UAManagement.Helpers
{
    public enum enumMaskenElemente
    {
        ARC_FELD_INPLACE_DATUM = 0x1,

        ARC_FELD_INPLACE_TIME = 0x2,

        ARC_FELD_INPLACE_NAME = 0x3,
       
        ARC_FELD_STRING = 0x4,

        ARC_FELD_FLOAT = 0x5,

        ARC_FELD_NUM = 0x6,

        /// <summary>
        /// The two date codes 7 and 14 are distinct. The aliases DATUM, Datum, DATE, EME_DATE,
        /// KF_Datum and ZF_DATUM all resolve to 14, not 7.
        /// </summary>
        ARC_FELD_DATUM_ALT = 7,

        ARC_FELD_VT_TXT = 0x8,

        ARC_FELD_COMBO_FIX = 9,

        ARC_FELD_COMBO_AUS = 10,

        ARC_FELD_MULTI_STRING = 11,

        ARC_FELD_STATIC_TEXT = 12,

        ARC_FELD_DB = 13,

        ARC_FELD_DATUM = 14,

        ARC_FELD_TREE = 15,

        ARC_FELD_BOOL = 16,

        ERF_FELD_DEZIMAL = 17,

        ERF_FELD_NUM = 18,

        CAP_FELD_PROJKTZUORDNUNG = 20,
        
        /// <summary>
        /// Datum und Zeit
        /// </summary>
        UV_FIELD_DATE_TIME=21,
        
        //------ Splitformat------
        ARC_FELD_SPLIT = 100,
        //------ CUSTOM Splitformat------
        ARC_FELD_CUSTOMSPLIT = 101,
        //------ SubType Id of Maske Record ------
        ARC_FELD_NEWMASKFIELD = 102,
        //------ Custom-Splitformat, configurable------
        ARC_FELD_CUSTOMSPLIT_CONFIGURABLE = 103,

        ARC_FELD_CUSTOM_INVOICE_ENTRY_CONFIGURABLE = 104,
        

        /// <summary>
        /// These equal the ErfassungsMaskType codes of Belegnummer, GegenKonto, Konto, Kost1 and
        /// Kost2. The kreditor and debitor codes 2704 and 2804 have no counterpart there.
        /// </summary>
        ARC_FELD_BELEGNUMMER = 2404,
        //Fibu
        ARC_FELD_GKONTO = 2504,

        ARC_FELD_KONTO_ALL = 2604,

        ARC_FELD_KONTO_KREDITOR = 2704,

        ARC_FELD_KONTO_DEBITOR=2804,

        ARC_FELD_KOSTSTELLE_1=2904,

        ARC_FELD_KOSTSTELLE_2=3004,
        //---------------Content-Control Combobox :Inhaltssteuerung
        ARC_FELD_COMBO_DESCRIPTION = 5204,
        //-----Alte definitionen
        DEF_SINGLE_EDIT = 4,

        /// <summary>
        /// The DEF_ names add no new values, since each repeats an ARC_FELD_ code: DEF_SINGLE_EDIT
        /// is 4 like ARC_FELD_STRING, and DEF_MULTI_EDIT is 11 like ARC_FELD_MULTI_STRING.
        /// </summary>
        DEF_MULTI_EDIT = 11,

        DEF_COMBO_ALLOW_CHANGE = 9,

        DEF_COMBO_DENIE_CHANGE = 10, 

        DEF_ARC_DATUM = 14,

        DEF_STATIC_TEXT = 12,

        DEF_DB_INP = 13,
        // Added for callers that use these names.
        Text = ARC_FELD_STRING,
        /// <summary>
        /// An alias written as another member's name takes that member's number. The other added
        /// names get new codes from 5206 up, and these are neither in declaration order nor
        /// gap-free; TEXTBOX_SSTRING, for example, is 5315.
        /// </summary>
        RTF = 5206,
        Liste = DEF_COMBO_ALLOW_CHANGE,
        ListeOhneAendern = DEF_COMBO_DENIE_CHANGE,
        Zahl = ARC_FELD_NUM,
        TEXTBOX = ARC_FELD_STRING,
        NUM = ARC_FELD_NUM,
        PROJECT_ZUORDNUNG = CAP_FELD_PROJKTZUORDNUNG,
        RD_BUTTON = 5213,
        TEXTBOX_MULTI = ARC_FELD_MULTI_STRING,
        TREEBOX = ARC_FELD_TREE,
        TEXTBOX_SSTRING = 5315,
        DATUM = ARC_FELD_DATUM,
        COMBOBOX = DEF_COMBO_ALLOW_CHANGE,
        DHH_COMBOBOX = 5219,
        GKONTOFELD = ARC_FELD_GKONTO,
        SACHKONTOFELD = 5221,
        PERSKONTOFELD = ARC_FELD_KONTO_ALL,
        GLOBPERSKONTOFELD = 5223,
        KOSTENSTELLENFELD = ARC_FELD_KOSTSTELLE_1,
        KOSTENTRAGERFELD = ARC_FELD_KOSTSTELLE_2,
        DESCRIPTION_COMBO_FELD = ARC_FELD_COMBO_DESCRIPTION,
        UNBEKANNT = 5227,
        KontrolleFeld = 5228,
        /// <summary>
        /// Code 4 now carries many names, among them ARC_FELD_STRING, DEF_SINGLE_EDIT, Text,
        /// TEXTBOX, STRING, kText, Einzeiler, MASKEN_TEXT and ZF_TEXT. Enum.Parse accepts any of
        /// them, but ToString on 4 returns only one, so comparing its output with a chosen name can
        /// fail.
        /// </summary>
        STRING = ARC_FELD_STRING,
        KOMBINATION = 5230,
        INT = ARC_FELD_NUM,
        BOOLEAN = ARC_FELD_BOOL,
        FLOAT = ARC_FELD_FLOAT,
        GP = 5234,
        DATE = ARC_FELD_DATUM,
        DATETIME = UV_FIELD_DATE_TIME,
        SPLIT = ARC_FELD_SPLIT,
        CUSTOM_SPLIT = ARC_FELD_CUSTOMSPLIT,
        MASK_SELECTOR = 5239,
        SELECT = 5240,
        AUTOSELECT = 5241,
        PERSONENFELD_KUERZEL = 5242,
        PIC = 5243,
        AUTO_GP = 5244,
        GeschlosseneSeriensignatur = 5245,
        GeschlosseneSerien = 5246,
        Memo = ARC_FELD_MULTI_STRING,
        Datum = ARC_FELD_DATUM,
        Datum_Manuell = 5249,
        DatumUhrzeit = UV_FIELD_DATE_TIME,
        DOUBLE = ARC_FELD_FLOAT,
        Integerfeld = ARC_FELD_NUM,
        Volltext = ARC_FELD_VT_TXT,
        Numerisch_US = 5254,
        Numerisch_DE = ARC_FELD_FLOAT,
        Ganzzahl = ARC_FELD_NUM,
        Datum_LEN4 = 5257,
        Datum_Zeit = UV_FIELD_DATE_TIME,
        Integer = ARC_FELD_NUM,
        Logisch = ARC_FELD_BOOL,
        Zeitstempel = 5261,
        kText = ARC_FELD_STRING,
        Einzeiler = ARC_FELD_STRING,
        Mehrzeiler = ARC_FELD_MULTI_STRING,
        DatenBankEingabe = ARC_FELD_DB,
        DatumEingabe = 5316,
        Auswahlliste = 5317,
        Nummern = ARC_FELD_NUM,
        Gleitkomma = ARC_FELD_FLOAT,
        Wertauswahlliste = DEF_COMBO_ALLOW_CHANGE,
        Wertauswahllistefix = DEF_COMBO_DENIE_CHANGE,
        Baumseingabe = ARC_FELD_TREE,
        Statischertext = ARC_FELD_STATIC_TEXT,
        Namenseingabe = ARC_FELD_INPLACE_NAME,
        Uhrzeiteingabe = ARC_FELD_INPLACE_TIME,
        DropDatumseingabe = 5276,
        DropUhrzeiteingabe = 5277,
        Currency = 5278,
        EME_DATE = ARC_FELD_DATUM,
        EME_TIME = ARC_FELD_INPLACE_TIME,
        EME_DECF_DATE = 5281,
        EME_SPV_DATE = 5282,
        EME_INT = ARC_FELD_NUM,
        EME_DECF_INT = 5284,
        EME_FLOAT = ARC_FELD_FLOAT,
        Index = 5286,
        eFeldUnbekannt = 5287,
        Num_Eur = 5288,
        Num_Währung = 5289,
        AlphaNum = 5290,
        KF_Datum = ARC_FELD_DATUM,
        EMEntextArchivordnertyp = 5292,
        MASKEN_NICHT_GLOBAL_DATUM = 5293,
        MASKEN_DEBITOR = 5294,
        MASKEN_TEXT = ARC_FELD_STRING,
        ZF_STANDARD = 5296,
        ZF_TEXT = ARC_FELD_STRING,
        ZF_LTEXT = ARC_FELD_MULTI_STRING,
        ZF_DATUM = ARC_FELD_DATUM,
        DBMeldungWFMaske = 5300,
        DBFieldWithDate = 5301,
        Splitfeld_Schluesselws = 5302,
        F = 5303,
        VOLLTEXT = ARC_FELD_VT_TXT,
        EINWAHLBUCHUNGSDATUM = 5305,
        checkbox = ARC_FELD_BOOL,
        database_Datetime = UV_FIELD_DATE_TIME,
        database_Date = 5308,
        database_Time = 5309,
        zahl_double = ARC_FELD_FLOAT,
        zahl_numerisch = 5318,
        zahl_integer = ARC_FELD_NUM,
        SplitGroup = 5313,
        Contact = 5314
    }

    /// <summary>
    /// With its only member at 0, NO_SUBTYPE is also the value of any unassigned field of this
    /// type.
    /// </summary>
    public enum enumMaskenElementeUnderSubType
    {
        NO_SUBTYPE
    }
}
