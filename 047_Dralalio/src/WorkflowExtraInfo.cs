namespace Dralalio
{
    /// <summary>
    /// One key/value pair of extra display info.
    /// </summary>
    public class WorkflowExtraInfo
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
