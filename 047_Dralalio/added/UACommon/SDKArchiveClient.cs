// Missing own type: Dralalio.Common.Archive is declared as "Archive : CapContext,
// SDKArchiveClient"; a class can have one base class only, so SDKArchiveClient is the interface
// that marks Archive as the archive client of the SDK. No caller uses a member through it.
namespace Dralalio.UACommon
{
    public interface SDKArchiveClient
    {
    }
}
