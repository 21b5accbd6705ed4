/*
 * Flags enum of drop-line positions; All (0x7) combines the three single-bit values.
 */
using System;

namespace Dralalio.Thmb {
    [Flags]
    public enum DropLinePositionEnum { None = 0, OnNode = 0x1, AboveNode = 0x2, BelowNode = 0x4, All = 0x7 }
}
