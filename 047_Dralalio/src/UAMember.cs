namespace Dralalio
{
    using System;

    /// <summary>
    /// Abstract member, meaning a user or group, that derived classes implement. ICON_TYPE is a
    /// Flags enum, so BENUTZER | GRUPPE gives 3.
    /// </summary>
    public abstract class UAMember
    {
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
