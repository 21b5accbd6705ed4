/*
 * String constants for sort directions; BuildSortExpressions stores one of them in
 * SortExpression.Mode.
 */
namespace common_cs
{
    public class SortMode
    {
        public static string Ascending = "Ascending";
        public static string Descending = "Descending";
    }
}
