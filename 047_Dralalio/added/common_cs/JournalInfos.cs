// Added for the build: the rows of the bookings journal (UAJournalCtrl) and the filter condition
// that reloads it, whose classes are not in the snapshot. A main row is one booking document read
// from the journal query; a split row one of its split bookings. The grid binds to the lists, so
// the property names are the column keys of the grid layout.
using System;
using System.ComponentModel;

namespace common_cs
{
    public class UAJournalMainAddInfo
    {
        public string A_NAME { get; set; }
        public string Belegfeld_1 { get; set; }
        public string Belegfeld_2 { get; set; }
        public string GKONTO_BEZ_ { get; set; }
        public string HEFT_ID { get; set; }
        public string KONTO_BEZ_ { get; set; }
        public string KOST_1_BEZ_ { get; set; }
        public string KOST_2_BEZ_ { get; set; }
        public string Kost1 { get; set; }
        public string Kost2 { get; set; }
        public string Kostmenge { get; set; }
        public string SL { get; set; }
        public string Text { get; set; }
        public string UID_BASE { get; set; }
        public string USt_ID { get; set; }
        public string WKZ { get; set; }
        public string AROEXT { get; set; }
        public string AUFTR_NR_ { get; set; }
        public string BLZ { get; set; }
        public string Bankkonto { get; set; }
        public string KST { get; set; }
        public string KTR { get; set; }
        public string Verwendungszweck { get; set; }
        public string SH { get; set; }
        public string G { get; set; }
        public string SYS_STRING_01 { get; set; }
        public string SYS_STRING_02 { get; set; }
        public string SYS_STRING_03 { get; set; }
        public string SYS_STRING_04 { get; set; }
        public string SYS_STRING_05 { get; set; }
        public string SYS_STRING_06 { get; set; }
        public string SYS_STRING_07 { get; set; }
        public string SYS_STRING_08 { get; set; }
        public string SYS_STRING_09 { get; set; }
        public string SYS_STRING_10 { get; set; }
        public string SYS_DATUM_01 { get; set; }
        public string SYS_DATUM_02 { get; set; }
        public string SYS_DATUM_03 { get; set; }
        public string SYS_DATUM_04 { get; set; }
        public string SYS_DATUM_05 { get; set; }
        public DateTime? Leistungsdatum { get; set; }
        public DateTime? A_DATUM { get; set; }
        public DateTime? A_ZEIT { get; set; }
        public DateTime? Datum { get; set; }
        public DateTime? Faelligkeit { get; set; }
        public DateTime? SK_FRIST { get; set; }
        public DateTime? EING_DATUM { get; set; }
        public long? Konto { get; set; }
        public long? GKonto { get; set; }
        public int? UKNR { get; set; }
        public int? Status { get; set; }
        public int? CHILD_COUNT { get; set; }
        public int? Betrieb { get; set; }
        public int? SA { get; set; }
        public int? BKZ { get; set; }
        public int? Mw1 { get; set; }
        public int? Mw2 { get; set; }
        public int? ZKZ { get; set; }
        public int? N_T { get; set; }
        public int? SK_T { get; set; }
        public int? RA { get; set; }
        public int? HAS_WE { get; set; }
        public int? HAS_SPLIT { get; set; }
        public double? Brutto { get; set; }
        public double? MWST { get; set; }
        public double? MWST_BETRAG_1 { get; set; }
        public double? MWST_BETRAG_2 { get; set; }
        public double? Netto { get; set; }
        public double? SK_PERCENT { get; set; }
        public double? SK_SKONTOABZUG { get; set; }
    }

    public class UAJournalSplitAddInfo
    {
        public int ID { get; set; }
        public string HEFT_ID { get; set; }
        public string GKONTO_BEZ_ { get; set; }
        public string SL { get; set; }
        public string Text { get; set; }
        public string Kost1 { get; set; }
        public string KOST_1_BEZ_ { get; set; }
        public string Kost2 { get; set; }
        public string KOST_2_BEZ_ { get; set; }
        public string Kostmenge { get; set; }
        public string Belegfeld2 { get; set; }
        public string KST { get; set; }
        public string KTR { get; set; }
        public string SYS_STRING_01 { get; set; }
        public string SYS_STRING_02 { get; set; }
        public string SYS_STRING_03 { get; set; }
        public string SYS_STRING_04 { get; set; }
        public string SYS_STRING_05 { get; set; }
        public string SYS_STRING_06 { get; set; }
        public string SYS_STRING_07 { get; set; }
        public string SYS_STRING_08 { get; set; }
        public string SYS_STRING_09 { get; set; }
        public string SYS_STRING_10 { get; set; }
        public string SYS_DATUM_01 { get; set; }
        public string SYS_DATUM_02 { get; set; }
        public string SYS_DATUM_03 { get; set; }
        public string SYS_DATUM_04 { get; set; }
        public string SYS_DATUM_05 { get; set; }
        public long? GKonto { get; set; }
        public int? UKNR { get; set; }
        public double? Brutto { get; set; }
        public double? Netto { get; set; }
        public double? MWSt { get; set; }
    }

    public class UAJournalMainAddInfos : BindingList<UAJournalMainAddInfo>
    {
    }

    public class UAJournalSplitAddInfos : BindingList<UAJournalSplitAddInfo>
    {
    }
}

namespace Dralalio.UACommonUD
{
    using common_cs;

    /// <summary>The journal's data: booking documents and split bookings.</summary>
    public class UABuchungInfos
    {
        public UAJournalMainAddInfos Mains { get; set; } = new UAJournalMainAddInfos();

        public UAJournalSplitAddInfos Splits { get; set; } = new UAJournalSplitAddInfos();
    }

    /// <summary>
    /// The SQL condition that restricts the journal's bookings (e.g. to cost centres); setting a
    /// different condition raises FilterChanged, on which the journal reloads.
    /// </summary>
    public class JournalMainSplitFilterCondition
    {
        private string _sqlFilter = "";

        public event EventHandler<JournalMainSplitFilterChangedArgs> FilterChanged;

        public string SQLFilter
        {
            get { return _sqlFilter; }
            set
            {
                string v = value ?? "";
                if (v == _sqlFilter)
                    return;
                _sqlFilter = v;
                FilterChanged?.Invoke(this, new JournalMainSplitFilterChangedArgs(v));
            }
        }
    }
}
