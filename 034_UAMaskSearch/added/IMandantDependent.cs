// Added for the build: the mark of the search-mask controls whose values depend on the chosen
// Mandant (account, cost centre and ledger account selection). The code calls nothing through it.
namespace UAMaskSearch
{
    public interface IMandantDependent
    {
    }
}
