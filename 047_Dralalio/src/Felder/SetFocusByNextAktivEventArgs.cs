/*
 * Adds no members to EventArgs, so raising it signals the event without any data.
 */
using System;

namespace Dralalio.Felder
{
    public class SetFocusByNextAktivEventArgs : EventArgs
    {
    }
}
