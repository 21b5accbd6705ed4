// Added for the build: the typed DataSet DsXMLMandant (client XML exchange of CMandantenAbgleich:
// MANDANTEN is read by Merge, MANDANTEN_VALLERA and MANDANTEN_V3 are written by Export/ExportV2),
// whose designer code is not in the snapshot. Columns and types follow the MandantInfo fields the
// rows are copied to and from; PLZ is numeric (CHelpFunctions.CovertStrPLZ), PLZ_AN keeps the text.
using System;
using System.Data;
using UAManagement.DataSets;

namespace UAManagement.Fibu
{
    public class DsXMLMandant : DataSet
    {
        public DsXMLMandant()
        {
            DataSetName = "DsXMLMandant";
            MANDANTEN = new MANDANTENDataTable();
            Tables.Add(MANDANTEN);
            MANDANTEN_VALLERA = new MANDANTEN_VALLERADataTable();
            Tables.Add(MANDANTEN_VALLERA);
            MANDANTEN_V3 = new MANDANTEN_V3DataTable();
            Tables.Add(MANDANTEN_V3);
        }

        public MANDANTENDataTable MANDANTEN { get; private set; }
        public MANDANTEN_VALLERADataTable MANDANTEN_VALLERA { get; private set; }
        public MANDANTEN_V3DataTable MANDANTEN_V3 { get; private set; }

        public class MANDANTENDataTable : TypedTable<MANDANTENRow>
        {
            public MANDANTENDataTable() : base("MANDANTEN") { }

            protected override void InitColumns()
            {
                Col("MANDANTENNR", typeof(int));
                Col("KANZLEI", typeof(int));
                Col("BESCHR", typeof(string));
                Col("SKTOLEN", typeof(int));
                Col("WIRT_JAHR", typeof(int));
                Col("BUCHUNGSMONAT", typeof(int));
                Col("DEBIVON", typeof(long));
                Col("DEBIBIS", typeof(long));
                Col("KREDIVON", typeof(long));
                Col("KREDIBIS", typeof(long));
                Col("USTID", typeof(string));
                Col("BANKKONTO", typeof(string));
                Col("BANKKONTO2", typeof(string));
                Col("BLZ", typeof(string));
                Col("BLZ2", typeof(string));
                Col("IBAN", typeof(string));
                Col("IBAN2", typeof(string));
                Col("FIRMENBEZ", typeof(string));
                Col("STRASSE", typeof(string));
                Col("PLZ", typeof(int));
                Col("ORT", typeof(string));
                Col("LAND", typeof(string));
                Col("TEL1", typeof(string));
                Col("TEL2", typeof(string));
                Col("FAX", typeof(string));
                Col("EMAIL", typeof(string));
                Col("WEB", typeof(string));
                Col("POSTFACH", typeof(string));
                Col("OPERATION", typeof(string));
            }

            public MANDANTENRow NewMANDANTENRow() { return (MANDANTENRow)NewRow(); }
        }

        public class MANDANTENRow : TypedRow
        {
            internal MANDANTENRow(DataRowBuilder rb) : base(rb) { }

            public int MANDANTENNR { get { return Get<int>("MANDANTENNR"); } set { Set("MANDANTENNR", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public string BESCHR { get { return Get<string>("BESCHR"); } set { Set("BESCHR", value); } }
            public int SKTOLEN { get { return Get<int>("SKTOLEN"); } set { Set("SKTOLEN", value); } }
            public int WIRT_JAHR { get { return Get<int>("WIRT_JAHR"); } set { Set("WIRT_JAHR", value); } }
            public int BUCHUNGSMONAT { get { return Get<int>("BUCHUNGSMONAT"); } set { Set("BUCHUNGSMONAT", value); } }
            public long DEBIVON { get { return Get<long>("DEBIVON"); } set { Set("DEBIVON", value); } }
            public long DEBIBIS { get { return Get<long>("DEBIBIS"); } set { Set("DEBIBIS", value); } }
            public long KREDIVON { get { return Get<long>("KREDIVON"); } set { Set("KREDIVON", value); } }
            public long KREDIBIS { get { return Get<long>("KREDIBIS"); } set { Set("KREDIBIS", value); } }
            public string USTID { get { return Get<string>("USTID"); } set { Set("USTID", value); } }
            public string BANKKONTO { get { return Get<string>("BANKKONTO"); } set { Set("BANKKONTO", value); } }
            public string BANKKONTO2 { get { return Get<string>("BANKKONTO2"); } set { Set("BANKKONTO2", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string BLZ2 { get { return Get<string>("BLZ2"); } set { Set("BLZ2", value); } }
            public string IBAN { get { return Get<string>("IBAN"); } set { Set("IBAN", value); } }
            public string IBAN2 { get { return Get<string>("IBAN2"); } set { Set("IBAN2", value); } }
            public string FIRMENBEZ { get { return Get<string>("FIRMENBEZ"); } set { Set("FIRMENBEZ", value); } }
            public string STRASSE { get { return Get<string>("STRASSE"); } set { Set("STRASSE", value); } }
            public int PLZ { get { return Get<int>("PLZ"); } set { Set("PLZ", value); } }
            public string ORT { get { return Get<string>("ORT"); } set { Set("ORT", value); } }
            public string LAND { get { return Get<string>("LAND"); } set { Set("LAND", value); } }
            public string TEL1 { get { return Get<string>("TEL1"); } set { Set("TEL1", value); } }
            public string TEL2 { get { return Get<string>("TEL2"); } set { Set("TEL2", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string EMAIL { get { return Get<string>("EMAIL"); } set { Set("EMAIL", value); } }
            public string WEB { get { return Get<string>("WEB"); } set { Set("WEB", value); } }
            public string POSTFACH { get { return Get<string>("POSTFACH"); } set { Set("POSTFACH", value); } }
            public string OPERATION { get { return Get<string>("OPERATION"); } set { Set("OPERATION", value); } }

            public bool IsMANDANTENNRNull() { return IsNull("MANDANTENNR"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public bool IsBESCHRNull() { return IsNull("BESCHR"); }
            public bool IsSKTOLENNull() { return IsNull("SKTOLEN"); }
            public bool IsWIRT_JAHRNull() { return IsNull("WIRT_JAHR"); }
            public bool IsBUCHUNGSMONATNull() { return IsNull("BUCHUNGSMONAT"); }
            public bool IsDEBIVONNull() { return IsNull("DEBIVON"); }
            public bool IsDEBIBISNull() { return IsNull("DEBIBIS"); }
            public bool IsKREDIVONNull() { return IsNull("KREDIVON"); }
            public bool IsKREDIBISNull() { return IsNull("KREDIBIS"); }
            public bool IsUSTIDNull() { return IsNull("USTID"); }
            public bool IsBANKKONTONull() { return IsNull("BANKKONTO"); }
            public bool IsBANKKONTO2Null() { return IsNull("BANKKONTO2"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public bool IsBLZ2Null() { return IsNull("BLZ2"); }
            public bool IsIBANNull() { return IsNull("IBAN"); }
            public bool IsIBAN2Null() { return IsNull("IBAN2"); }
            public bool IsFIRMENBEZNull() { return IsNull("FIRMENBEZ"); }
            public bool IsSTRASSENull() { return IsNull("STRASSE"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public bool IsORTNull() { return IsNull("ORT"); }
            public bool IsLANDNull() { return IsNull("LAND"); }
            public bool IsTEL1Null() { return IsNull("TEL1"); }
            public bool IsTEL2Null() { return IsNull("TEL2"); }
            public bool IsFAXNull() { return IsNull("FAX"); }
            public bool IsEMAILNull() { return IsNull("EMAIL"); }
            public bool IsWEBNull() { return IsNull("WEB"); }
            public bool IsPOSTFACHNull() { return IsNull("POSTFACH"); }
            public bool IsOPERATIONNull() { return IsNull("OPERATION"); }
        }

        public class MANDANTEN_VALLERADataTable : TypedTable<MANDANTEN_VALLERARow>
        {
            public MANDANTEN_VALLERADataTable() : base("MANDANTEN_VALLERA") { }

            protected override void InitColumns()
            {
                Col("MANDANTENNR", typeof(int));
                Col("KANZLEI", typeof(int));
                Col("BESCHR", typeof(string));
                Col("SKTOLEN", typeof(int));
                Col("WIRT_JAHR", typeof(int));
                Col("BUCHUNGSMONAT", typeof(int));
                Col("DEBIVON", typeof(long));
                Col("DEBIBIS", typeof(long));
                Col("KREDIVON", typeof(long));
                Col("KREDIBIS", typeof(long));
                Col("USTID", typeof(string));
                Col("BANKKONTO", typeof(string));
                Col("BANKKONTO2", typeof(string));
                Col("BLZ", typeof(string));
                Col("BLZ2", typeof(string));
                Col("IBAN", typeof(string));
                Col("IBAN2", typeof(string));
                Col("FIRMENBEZ", typeof(string));
                Col("STRASSE", typeof(string));
                Col("PLZ", typeof(int));
                Col("ORT", typeof(string));
                Col("LAND", typeof(string));
                Col("TEL1", typeof(string));
                Col("TEL2", typeof(string));
                Col("FAX", typeof(string));
                Col("EMAIL", typeof(string));
                Col("WEB", typeof(string));
                Col("POSTFACH", typeof(string));
                Col("OPERATION", typeof(string));
            }

            public MANDANTEN_VALLERARow NewMANDANTEN_VALLERARow() { return (MANDANTEN_VALLERARow)NewRow(); }
        }

        public class MANDANTEN_VALLERARow : TypedRow
        {
            internal MANDANTEN_VALLERARow(DataRowBuilder rb) : base(rb) { }

            public int MANDANTENNR { get { return Get<int>("MANDANTENNR"); } set { Set("MANDANTENNR", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public string BESCHR { get { return Get<string>("BESCHR"); } set { Set("BESCHR", value); } }
            public int SKTOLEN { get { return Get<int>("SKTOLEN"); } set { Set("SKTOLEN", value); } }
            public int WIRT_JAHR { get { return Get<int>("WIRT_JAHR"); } set { Set("WIRT_JAHR", value); } }
            public int BUCHUNGSMONAT { get { return Get<int>("BUCHUNGSMONAT"); } set { Set("BUCHUNGSMONAT", value); } }
            public long DEBIVON { get { return Get<long>("DEBIVON"); } set { Set("DEBIVON", value); } }
            public long DEBIBIS { get { return Get<long>("DEBIBIS"); } set { Set("DEBIBIS", value); } }
            public long KREDIVON { get { return Get<long>("KREDIVON"); } set { Set("KREDIVON", value); } }
            public long KREDIBIS { get { return Get<long>("KREDIBIS"); } set { Set("KREDIBIS", value); } }
            public string USTID { get { return Get<string>("USTID"); } set { Set("USTID", value); } }
            public string BANKKONTO { get { return Get<string>("BANKKONTO"); } set { Set("BANKKONTO", value); } }
            public string BANKKONTO2 { get { return Get<string>("BANKKONTO2"); } set { Set("BANKKONTO2", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string BLZ2 { get { return Get<string>("BLZ2"); } set { Set("BLZ2", value); } }
            public string IBAN { get { return Get<string>("IBAN"); } set { Set("IBAN", value); } }
            public string IBAN2 { get { return Get<string>("IBAN2"); } set { Set("IBAN2", value); } }
            public string FIRMENBEZ { get { return Get<string>("FIRMENBEZ"); } set { Set("FIRMENBEZ", value); } }
            public string STRASSE { get { return Get<string>("STRASSE"); } set { Set("STRASSE", value); } }
            public int PLZ { get { return Get<int>("PLZ"); } set { Set("PLZ", value); } }
            public string ORT { get { return Get<string>("ORT"); } set { Set("ORT", value); } }
            public string LAND { get { return Get<string>("LAND"); } set { Set("LAND", value); } }
            public string TEL1 { get { return Get<string>("TEL1"); } set { Set("TEL1", value); } }
            public string TEL2 { get { return Get<string>("TEL2"); } set { Set("TEL2", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string EMAIL { get { return Get<string>("EMAIL"); } set { Set("EMAIL", value); } }
            public string WEB { get { return Get<string>("WEB"); } set { Set("WEB", value); } }
            public string POSTFACH { get { return Get<string>("POSTFACH"); } set { Set("POSTFACH", value); } }
            public string OPERATION { get { return Get<string>("OPERATION"); } set { Set("OPERATION", value); } }

            public bool IsMANDANTENNRNull() { return IsNull("MANDANTENNR"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public bool IsBESCHRNull() { return IsNull("BESCHR"); }
            public bool IsSKTOLENNull() { return IsNull("SKTOLEN"); }
            public bool IsWIRT_JAHRNull() { return IsNull("WIRT_JAHR"); }
            public bool IsBUCHUNGSMONATNull() { return IsNull("BUCHUNGSMONAT"); }
            public bool IsDEBIVONNull() { return IsNull("DEBIVON"); }
            public bool IsDEBIBISNull() { return IsNull("DEBIBIS"); }
            public bool IsKREDIVONNull() { return IsNull("KREDIVON"); }
            public bool IsKREDIBISNull() { return IsNull("KREDIBIS"); }
            public bool IsUSTIDNull() { return IsNull("USTID"); }
            public bool IsBANKKONTONull() { return IsNull("BANKKONTO"); }
            public bool IsBANKKONTO2Null() { return IsNull("BANKKONTO2"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public bool IsBLZ2Null() { return IsNull("BLZ2"); }
            public bool IsIBANNull() { return IsNull("IBAN"); }
            public bool IsIBAN2Null() { return IsNull("IBAN2"); }
            public bool IsFIRMENBEZNull() { return IsNull("FIRMENBEZ"); }
            public bool IsSTRASSENull() { return IsNull("STRASSE"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public bool IsORTNull() { return IsNull("ORT"); }
            public bool IsLANDNull() { return IsNull("LAND"); }
            public bool IsTEL1Null() { return IsNull("TEL1"); }
            public bool IsTEL2Null() { return IsNull("TEL2"); }
            public bool IsFAXNull() { return IsNull("FAX"); }
            public bool IsEMAILNull() { return IsNull("EMAIL"); }
            public bool IsWEBNull() { return IsNull("WEB"); }
            public bool IsPOSTFACHNull() { return IsNull("POSTFACH"); }
            public bool IsOPERATIONNull() { return IsNull("OPERATION"); }
        }

        public class MANDANTEN_V3DataTable : TypedTable<MANDANTEN_V3Row>
        {
            public MANDANTEN_V3DataTable() : base("MANDANTEN_V3") { }

            protected override void InitColumns()
            {
                Col("MANDANTENNR", typeof(int));
                Col("KANZLEI", typeof(int));
                Col("BESCHR", typeof(string));
                Col("SKTOLEN", typeof(int));
                Col("WIRT_JAHR", typeof(int));
                Col("BUCHUNGSMONAT", typeof(int));
                Col("DEBIVON", typeof(long));
                Col("DEBIBIS", typeof(long));
                Col("KREDIVON", typeof(long));
                Col("KREDIBIS", typeof(long));
                Col("USTID", typeof(string));
                Col("BANKKONTO", typeof(string));
                Col("BANKKONTO2", typeof(string));
                Col("BLZ", typeof(string));
                Col("BLZ2", typeof(string));
                Col("IBAN", typeof(string));
                Col("IBAN2", typeof(string));
                Col("FIRMENBEZ", typeof(string));
                Col("STRASSE", typeof(string));
                Col("PLZ", typeof(int));
                Col("ORT", typeof(string));
                Col("LAND", typeof(string));
                Col("TEL1", typeof(string));
                Col("TEL2", typeof(string));
                Col("FAX", typeof(string));
                Col("EMAIL", typeof(string));
                Col("WEB", typeof(string));
                Col("POSTFACH", typeof(string));
                Col("PLZ_AN", typeof(string));
                Col("LKZ", typeof(string));
                Col("OPERATION", typeof(string));
            }

            public MANDANTEN_V3Row NewMANDANTEN_V3Row() { return (MANDANTEN_V3Row)NewRow(); }
        }

        public class MANDANTEN_V3Row : TypedRow
        {
            internal MANDANTEN_V3Row(DataRowBuilder rb) : base(rb) { }

            public int MANDANTENNR { get { return Get<int>("MANDANTENNR"); } set { Set("MANDANTENNR", value); } }
            public int KANZLEI { get { return Get<int>("KANZLEI"); } set { Set("KANZLEI", value); } }
            public string BESCHR { get { return Get<string>("BESCHR"); } set { Set("BESCHR", value); } }
            public int SKTOLEN { get { return Get<int>("SKTOLEN"); } set { Set("SKTOLEN", value); } }
            public int WIRT_JAHR { get { return Get<int>("WIRT_JAHR"); } set { Set("WIRT_JAHR", value); } }
            public int BUCHUNGSMONAT { get { return Get<int>("BUCHUNGSMONAT"); } set { Set("BUCHUNGSMONAT", value); } }
            public long DEBIVON { get { return Get<long>("DEBIVON"); } set { Set("DEBIVON", value); } }
            public long DEBIBIS { get { return Get<long>("DEBIBIS"); } set { Set("DEBIBIS", value); } }
            public long KREDIVON { get { return Get<long>("KREDIVON"); } set { Set("KREDIVON", value); } }
            public long KREDIBIS { get { return Get<long>("KREDIBIS"); } set { Set("KREDIBIS", value); } }
            public string USTID { get { return Get<string>("USTID"); } set { Set("USTID", value); } }
            public string BANKKONTO { get { return Get<string>("BANKKONTO"); } set { Set("BANKKONTO", value); } }
            public string BANKKONTO2 { get { return Get<string>("BANKKONTO2"); } set { Set("BANKKONTO2", value); } }
            public string BLZ { get { return Get<string>("BLZ"); } set { Set("BLZ", value); } }
            public string BLZ2 { get { return Get<string>("BLZ2"); } set { Set("BLZ2", value); } }
            public string IBAN { get { return Get<string>("IBAN"); } set { Set("IBAN", value); } }
            public string IBAN2 { get { return Get<string>("IBAN2"); } set { Set("IBAN2", value); } }
            public string FIRMENBEZ { get { return Get<string>("FIRMENBEZ"); } set { Set("FIRMENBEZ", value); } }
            public string STRASSE { get { return Get<string>("STRASSE"); } set { Set("STRASSE", value); } }
            public int PLZ { get { return Get<int>("PLZ"); } set { Set("PLZ", value); } }
            public string ORT { get { return Get<string>("ORT"); } set { Set("ORT", value); } }
            public string LAND { get { return Get<string>("LAND"); } set { Set("LAND", value); } }
            public string TEL1 { get { return Get<string>("TEL1"); } set { Set("TEL1", value); } }
            public string TEL2 { get { return Get<string>("TEL2"); } set { Set("TEL2", value); } }
            public string FAX { get { return Get<string>("FAX"); } set { Set("FAX", value); } }
            public string EMAIL { get { return Get<string>("EMAIL"); } set { Set("EMAIL", value); } }
            public string WEB { get { return Get<string>("WEB"); } set { Set("WEB", value); } }
            public string POSTFACH { get { return Get<string>("POSTFACH"); } set { Set("POSTFACH", value); } }
            public string PLZ_AN { get { return Get<string>("PLZ_AN"); } set { Set("PLZ_AN", value); } }
            public string LKZ { get { return Get<string>("LKZ"); } set { Set("LKZ", value); } }
            public string OPERATION { get { return Get<string>("OPERATION"); } set { Set("OPERATION", value); } }

            public bool IsMANDANTENNRNull() { return IsNull("MANDANTENNR"); }
            public bool IsKANZLEINull() { return IsNull("KANZLEI"); }
            public bool IsBESCHRNull() { return IsNull("BESCHR"); }
            public bool IsSKTOLENNull() { return IsNull("SKTOLEN"); }
            public bool IsWIRT_JAHRNull() { return IsNull("WIRT_JAHR"); }
            public bool IsBUCHUNGSMONATNull() { return IsNull("BUCHUNGSMONAT"); }
            public bool IsDEBIVONNull() { return IsNull("DEBIVON"); }
            public bool IsDEBIBISNull() { return IsNull("DEBIBIS"); }
            public bool IsKREDIVONNull() { return IsNull("KREDIVON"); }
            public bool IsKREDIBISNull() { return IsNull("KREDIBIS"); }
            public bool IsUSTIDNull() { return IsNull("USTID"); }
            public bool IsBANKKONTONull() { return IsNull("BANKKONTO"); }
            public bool IsBANKKONTO2Null() { return IsNull("BANKKONTO2"); }
            public bool IsBLZNull() { return IsNull("BLZ"); }
            public bool IsBLZ2Null() { return IsNull("BLZ2"); }
            public bool IsIBANNull() { return IsNull("IBAN"); }
            public bool IsIBAN2Null() { return IsNull("IBAN2"); }
            public bool IsFIRMENBEZNull() { return IsNull("FIRMENBEZ"); }
            public bool IsSTRASSENull() { return IsNull("STRASSE"); }
            public bool IsPLZNull() { return IsNull("PLZ"); }
            public bool IsORTNull() { return IsNull("ORT"); }
            public bool IsLANDNull() { return IsNull("LAND"); }
            public bool IsTEL1Null() { return IsNull("TEL1"); }
            public bool IsTEL2Null() { return IsNull("TEL2"); }
            public bool IsFAXNull() { return IsNull("FAX"); }
            public bool IsEMAILNull() { return IsNull("EMAIL"); }
            public bool IsWEBNull() { return IsNull("WEB"); }
            public bool IsPOSTFACHNull() { return IsNull("POSTFACH"); }
            public bool IsPLZ_ANNull() { return IsNull("PLZ_AN"); }
            public bool IsLKZNull() { return IsNull("LKZ"); }
            public bool IsOPERATIONNull() { return IsNull("OPERATION"); }
        }
    }
}
