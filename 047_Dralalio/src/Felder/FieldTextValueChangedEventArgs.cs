/*
 * Adds no members to EventArgs, so the event carries no data of its own.
 */
using System;

namespace Dralalio.Felder
{
    public class FieldTextValueChangedEventArgs : EventArgs
    {
    }
}
