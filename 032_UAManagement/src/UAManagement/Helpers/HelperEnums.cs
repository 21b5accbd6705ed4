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
    /// Codes appear to end in the base field type: 2604 ends in 04 like SingleText (4), 3105 in 05
    /// like Float (5), 4014 in 14 like DateTime (14).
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
        Projektzuordnung = 6666


    }
    /// <summary>
    /// Numbering has a gap at 3; UNKNOW is 5, not the last member. Values mirror the FIBU enum in
    /// Dralalio.Context up to INTEGRA.
    /// </summary>
    public enum FIBUState
    {
        DATEV = 0,

        DORRINEX = 1,

        ADATA = 2,

        SIMBA = 4,

        UNKNOW = 5,

        WAC = 6,

        INTEGRA = 7        
    }

    /// <summary>
    /// Bit flags: Benutzer | Email is 5, all three together are 7.
    /// </summary>
    [Flags]
    public enum ReceiverType 
    {
        Benutzer = 1, 
        Gruppe = 2,
        Email = 4
    }

    /// <summary>
    /// Email is 2 here but 4 in ReceiverType, so values do not convert directly between the two
    /// enums.
    /// </summary>
    [Flags]
    public enum ReceiverTypeSimple
    {
        Benutzer = 1,
        Email = 2,
    }
}

namespace UAManagement.Helpers
{
    /// <summary>
    /// Numbered from zero in declaration order; NONE is the default.
    /// </summary>
    public enum DocEditLockedState
    {
        NONE = 0,
        LOCKED_BY_USER,
        LOCKED_ANOTHER_USER,
        LOCKED_SYSTEM_USER,
        LOCKED_ADD_FILE_WF,
    }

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
    /// <summary>
    /// Several names share one value, such as ARC_FELD_STRING and DEF_SINGLE_EDIT (4), so
    /// converting a value back to a name may return either.
    /// </summary>
    public enum enumMaskenElemente
    {
        ARC_FELD_INPLACE_DATUM = 0x1,

        ARC_FELD_INPLACE_TIME = 0x2,

        ARC_FELD_INPLACE_NAME = 0x3,
       
        ARC_FELD_STRING = 0x4,

        ARC_FELD_FLOAT = 0x5,

        ARC_FELD_NUM = 0x6,

        /// <summary>
        /// Value 7 is written in decimal among hex members; it is still 7.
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

        /// <summary>
        /// Value 19 is not used; the numbering skips from 18 to 20.
        /// </summary>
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
        /// Values from 2404 upward match ErfassungsMaskType codes.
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

        DEF_MULTI_EDIT = 11,

        DEF_COMBO_ALLOW_CHANGE = 9,

        DEF_COMBO_DENIE_CHANGE = 10, 

        DEF_ARC_DATUM = 14,

        DEF_STATIC_TEXT = 12,

        DEF_DB_INP = 13,
    }

    public enum enumMaskenElementeUnderSubType
    {
        NO_SUBTYPE
    }
}
