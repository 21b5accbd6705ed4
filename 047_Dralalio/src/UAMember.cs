namespace Dralalio
{
    using System;

    /// <summary>
    /// Abstract, so every property must be implemented by a derived class.
    /// </summary>
    [System.Runtime.Serialization.KnownType("GetKnownTypes")]
    public abstract class UAMember
    {
        /// <summary>
        /// The members the approval server derives (ArchivUser, ArchivGroup) travel where its
        /// contract declares a UAMember. Mono's service host hands the contract's
        /// ServiceKnownTypes to no serializer, so the type names them itself where the server is
        /// loaded.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Type> GetKnownTypes()
        {
            foreach (string sName in new[] { "ApproveService.ArchivUser, ApproveService", "ApproveService.ArchivGroup, ApproveService" })
            {
                Type type = Type.GetType(sName, false);
                if (type != null)
                    yield return type;
            }
        }

        /// <summary>
        /// With Flags, BENUTZER | GRUPPE combines to 3.
        /// </summary>
        [Flags]
        public enum ICON_TYPE
        {
            BENUTZER = 0x01,

            GRUPPE = 0x02,
        }

        public abstract string Name { get; set; }

        public abstract string Fullname { get; set; }

        public abstract bool Checked { get; set; }

        public abstract ICON_TYPE IconType { get; set; }

        public abstract string Identity { get; set; }

        public abstract int TypeToGenerate { get; set; }

        public abstract bool IsInfo { get; set; }
    }
}
