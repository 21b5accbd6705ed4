/*
 * Holds the settings of one filter (type, name, value, an integer FilterArt and a display text) as
 * settable properties.
 */
namespace UAManagement.CustomFilter
{
    public class CustomFilter
    {
        public CustomFilterTypes CustomFilterType { get; set; }
        public string FilterName { get; set; }
        public string FilterValue { get; set; }
        public int FilterArt { get; set; }
        public string FilterDisplayName { get; set; }

        /// <summary>
        /// Returns FilterDisplayName, so converting a filter to a string yields its display text,
        /// or null if none is set.
        /// </summary>
        public override string ToString()
        {
            return FilterDisplayName;
        }
    }
}
