/*
 * ARO joins ArchivName, RegalName and OrdnerName with colons, giving SYSTEM:ORGINALE:RECHNUNGEN.
 */
namespace UAManagement
{
    public class OriginConstants
    {
        public const string GruppenName = "Orginal-Leser";
        public const string ArchivName = "SYSTEM";
        public const string RegalName = "ORGINALE";
        public const string OrdnerName = "RECHNUNGEN";
        public const string ARO = ArchivName + ":" + RegalName + ":" + OrdnerName;
    }
}
