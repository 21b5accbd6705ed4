/*
 * Holds one parsed grid filter condition: its column key, condition name, argument and AND/OR
 * logic.
 */
namespace common_cs
{
    public class FilterExpression
    {
        public string Condition { get; internal set; }
        public string Expr { get; internal set; }
        public string Key { get; internal set; }
        public string Logic { get; internal set; }
    }


}
