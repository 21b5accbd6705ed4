/*
 * Declares four read-write int properties, MANDNR, KANZLEI, FIBU and BETRIEBNR; FIBU here is a
 * plain int, not an enum.
 */
namespace UAManagement.Fibu
{
    public interface IMandantIdentification
    {
        int MANDNR
        {
            get;
            set;
        }
                
        int KANZLEI
        {
            get;
            set;
        }

        int FIBU
        {
            get;
            set;
        }

        int BETRIEBNR
        {
            get;
            set;
        }
        
    }
}
