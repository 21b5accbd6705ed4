/*
 * Result-or-error container filled by Ordner.GetByRegal; Result stays null when no folder is
 * found.
 */
using System;

namespace UAManagement.Archiv
{
    [Serializable]
    public class OrdnerInfos : IManageInfo
    {
        public OrdnerInfo[] Result { get; set; }
        public CManageError Error { get; set; }
    }
}
