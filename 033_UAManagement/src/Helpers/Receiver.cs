/*
 * Defines two flag enums; Email is 4 in ReceiverType but 2 in ReceiverTypeSimple, so numeric casts
 * between them change meaning.
 */
using System;

namespace UAManagement.Helpers
{
    [Flags]
    public enum ReceiverType
    {
        Benutzer = 1,
        Gruppe = 2,
        Email = 4
    }

    [Flags]
    public enum ReceiverTypeSimple
    {
        Benutzer = 1,
        Email = 2
    }
}
