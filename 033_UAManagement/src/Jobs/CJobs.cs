/*
 * Job and recipient kinds start at 1, so default 0 matches neither enum.
 */
namespace UAManagement.Jobs
{
    public enum Job_Type
    {
        General = 1,
        Invoice = 2,
        Undefined = 3
    }

    public enum Recept_Type
    { 
        Owner = 1,
        User = 2,
        Group = 3,
        Undefined = 4
    }
}
