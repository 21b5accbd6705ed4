/*
 * Marker types for special field kinds, each pairing a default Name, a Description text and a
 * numeric Art code: 100, 101, 102 and 9.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Types
{
    [DataContract]
    [Description("Spliterfassung")]
    public class SplitField
    {
        [DataMember]
        public string Name = "SplitErfassung";
        /// <summary>
        /// Art is static, so it is read from the type itself and is the same for every instance.
        /// </summary>
        [DataMember]
        public static int Art = 100;
    }

    [DataContract]
    [Description("CustomSpliterfassung")]
    public class CustomSplitField
    {
        [DataMember]
        public string Name = "CustomSplitErfassung";
        [DataMember]
        public static int Art = 101;
    }

    [DataContract]
    [Description("MaskSelector")]
    public class MaskSelectorField
    {
        [DataMember]
        public string Name = "MaskSelector";
        [DataMember]
        public static int Art = 102;
    }


    [DataContract]
    [Description("Combobox")]
    public class ComboboxField
    {
        [DataMember]
        public string Name = "ComboBox";
        [DataMember]
        public static int Art = 9;
    }
}
