/*
 * Holds one KoSIT report for data-contract serialization: the snippet and both counts are written
 * under short names, while HtmlReport is excluded.
 */
using System.Runtime.Serialization;

namespace Dralalio.UACommon
{
  [DataContract]
  public class KoSITValidationSnippet
  {

    [DataMember(Name = "snippet")]
    public string HtmlSnippet { get; set; }

    [DataMember(Name = "errorsCount")]
    public int ErrorCount { get; set; }
    [DataMember(Name = "warningsCount")]
    public int WarningCount { get; set; }

    [IgnoreDataMember]
    public string HtmlReport { get; set; }
  }
}
