/*
 * Declares a flags enum of execution types, valued 0 and 1, and an enum of container kinds.
 */
using System;
using System.ComponentModel;

namespace Types
{
    [Flags]
    public enum ExecutionType
    {
        [Description("Sequentieller Ablauf.")]
        Bearbeitungsfeld = 0,
        [Description("Paralelle Abarbeitung.")]
        Informationsfeld= 0x1>>0,
    }

    public enum CONTAINERTYPE
    {
            USER,
            GROUP,
            EXTERNUSER
    }
}
