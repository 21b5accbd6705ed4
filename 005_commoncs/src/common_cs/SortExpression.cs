/*
 * Holds one grid sort term: column key, logic and a SortMode direction string.
 */
namespace common_cs
{
    public class SortExpression
    {
        public string Key { get; set; }
        public string Logic { get; set; }
        public string Mode { get; set; }
    }
}
