/*
 * Holds an annotation access mode, an edit start time and an owner value.
 */
using System;

namespace UAWebCommon.DocAccess
{
    public class AnnoAccessRights
    {
        public AccessMode Mode { get; set; }
        public DateTime CanEditFrom { get; set; }
        public string OwnerKuerzel;
      
    }
}
