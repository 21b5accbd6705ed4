/*
 * Data shapes for groups: GruppenBasicInfo holds the plain group columns, GruppenInfo adds global
 * rights, per-folder rights and an error, and GruppenInfos wraps an array of groups together with
 * one error.
 */
namespace UAManagement.FENSAREX
{
    using System.Diagnostics;

    [DebuggerDisplay("NAME = {NAME}, INAKTIV = {INAKTIV}, CAN_RECEIVE_REDIRECT = {CAN_RECEIVE_REDIRECT}, CAN_WORK_AS_DEPUTY = {CAN_WORK_AS_DEPUTY}")]
    public class GruppenBasicInfo
    {
        public string NAME { get; set; }

        public string BESCHR { get; set; }

        public int INAKTIV { get; set; }
        
        public GroupTypes GROUPTYPE { get; set; }

        public int CAN_RECEIVE_REDIRECT { get; set; }
        public int CAN_WORK_AS_DEPUTY { get; set; }
    }

    /// <summary>
    /// OrdnerRechte is searched by ARO when Rechte.SetFolderRightToUser checks whether a user's
    /// group already holds a folder right.
    /// </summary>
    public class GruppenInfo : GruppenBasicInfo, IManageInfo
    {
        public GlobaleRechteInfo RECHTE { get; set; }

        public CManageError Error { get; set; }

        public RechteInfo[] OrdnerRechte { get; set; }
    }

    public class GruppenInfos : IManageInfo
    {
        public GruppenInfo[] Result { get; set; }

        public CManageError Error { get; set; }
    }
}
