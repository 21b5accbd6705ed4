/*
 * Declares a single read-write int property, SA, with no other members.
 */
namespace UAManagement.Fibu
{
    public interface IPersonenKontoBase
    {
        int SA
        {
            get;
            set;
        }
    }
}
