/*
 * Holds the details of one payment transfer and formats them as multi-line text for display.
 */
namespace UAManagement.Fibu
{
    public class ZahlungsInfo
    {
        public string BIC { get; set; }
        public string Empfaengername { get; set; }
        public string IBAN { get; set; }
        public string ZahlungsBetrag { get; set; }
        public string Verwendungszweck { get; set; }
        public string HinweisAnBenutzer { get; set; }

        /// <summary>
        /// Builds one CRLF-separated label line per field; any null property appears as empty text
        /// after its label.
        /// </summary>
        public override string ToString()
        {
            return "Empfänger: " + this.Empfaengername + "\r\nIBAN: " + this.IBAN + "\r\nBIC: " + this.BIC + "\r\nBetrag: " + this.ZahlungsBetrag + "\r\nVerwendungszweck: " + this.Verwendungszweck + "\r\nHinweis: " + this.HinweisAnBenutzer;
        }
    }
}
