/*
 * Four members without explicit values, so Archiv is 0 and EMailForwardedError is 3.
 */
namespace UAManagement.Email
{
    public enum Pop3MessageLogProcessType
    {
        Archiv,
        JobGlobalConfig,
        JobEMailMapping,
        EMailForwardedError
    }
}
