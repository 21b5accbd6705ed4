using System.ComponentModel;

namespace Types.Escalation
{
    /// <summary>
    /// Enthält alle Arten einer Eskalation.
    /// Man muss vorsichtig damit sein, da damit das Speichern und Laden von Informationen aus der Datenbank 
    /// abhängig der Nummer ist
    /// </summary>
    public enum EscalationTypes
    {
        /// <summary>
        /// The numbers are stored in the database, so existing values must not be renumbered.
        /// </summary>
        [Description("Kein Wert gesetzt")]
        NONE = 0,
        [Description("Benachrichtigung")]
        NOTIFY = 1,
        [Description("Vorgangsabbruch")]
        FETCHBACK = 2,
    }
}
