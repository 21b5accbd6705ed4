/*
 * Holds a fixed German message telling users that changes need a restart.
 */
namespace UAManagement
{
    public class UAStandardMessages
    {
        public const string RestartWarning = "Die Änderungen werden erst nach dem Neustart der Dralalio Programme und Dienste wirksam.";
    }
}
