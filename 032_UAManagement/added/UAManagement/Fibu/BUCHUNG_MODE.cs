// UAManagement.Fibu.BUCHUNG_MODE for common_cs (KreditorClassifier): the SA value of a personal
// account, passed where PersonenKonto takes nSA (0 creditor, 1 debtor, 2 order account).
namespace UAManagement.Fibu
{
    public static class BUCHUNG_MODE
    {
        /// <summary>Creditor accounts (SA 0), the accounts incoming invoices are booked to.</summary>
        public const int BUCHUNGS_KONTEN = 0;
    }
}
