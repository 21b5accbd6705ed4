// Missing own types: Dralalio.UACommonUD.Bank.BankHelper and BankData, with which the
// dialog BlzIban reads the bank code file of the Deutsche Bundesbank (Bankleitzahlendatei) into its
// BLZ table. The file has one fixed-width record per line (168 characters, ISO-8859-1): bank code 8,
// payment service provider flag 1, name 58, postal code 5, town 35, short name 27, PAN 5, BIC 11,
// check digit method 2, record number 6, change flag 1, deletion flag 1, successor bank code 8,
// IBAN rule 6. Fields are trimmed; shorter lines give empty trailing fields.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dralalio.UACommonUD.Bank
{
    public class BankData
    {
        public string BLZ { get; set; }
        public string BLZ_Zahlungsdienstleister { get; set; }
        public string Bezeichnung { get; set; }
        public string PLZ { get; set; }
        public string Ort { get; set; }
        public string Kurzbezeichnung { get; set; }
        public string InstitutsNr_PAN { get; set; }
        public string BIC { get; set; }
        public string PRUEF_METHODE { get; set; }
        public string Nr_Datensatz { get; set; }
        public string Aenderungskennzeichen { get; set; }
        public string LOESCH_FLAG { get; set; }
        public string Nachfolge_BLZ { get; set; }
        public string IBAN_REGEL { get; set; }
    }

    public static class BankHelper
    {
        private static readonly int[] _Widths = { 8, 1, 58, 5, 35, 27, 5, 11, 2, 6, 1, 1, 8, 6 };

        /// <summary>All records of the file; empty lines are skipped.</summary>
        public static List<BankData> GetBankData(FileInfo fiBlz)
        {
            List<BankData> list = new List<BankData>();
            foreach (string line in File.ReadAllLines(fiBlz.FullName, Encoding.GetEncoding("ISO-8859-1")))
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                string[] f = new string[_Widths.Length];
                int pos = 0;
                for (int i = 0; i < _Widths.Length; i++)
                {
                    f[i] = pos < line.Length ? line.Substring(pos, System.Math.Min(_Widths[i], line.Length - pos)).Trim() : "";
                    pos += _Widths[i];
                }
                list.Add(new BankData
                {
                    BLZ = f[0], BLZ_Zahlungsdienstleister = f[1], Bezeichnung = f[2], PLZ = f[3], Ort = f[4],
                    Kurzbezeichnung = f[5], InstitutsNr_PAN = f[6], BIC = f[7], PRUEF_METHODE = f[8],
                    Nr_Datensatz = f[9], Aenderungskennzeichen = f[10], LOESCH_FLAG = f[11],
                    Nachfolge_BLZ = f[12], IBAN_REGEL = f[13]
                });
            }
            return list;
        }
    }
}
