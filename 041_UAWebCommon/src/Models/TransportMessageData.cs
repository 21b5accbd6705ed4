/*
 * Message envelopes: a session UID, a MessageInfo header with sender and message UIDs and integer
 * types, and a free-form payload. The desktop and mobile file-transfer argument types have the
 * same four fields: ticket, mobile session, step number and info string.
 */
namespace UAWebCommon.Models;

public class TransportMessageData
{
    public string sessionUID { get; set; }

    public MessageInfo messageInfo { get; set; }

    /// <summary>
    /// customData is dynamic, so its members are resolved at run time, and a missing member fails
    /// only when it is accessed.
    /// </summary>
    public dynamic customData { get; set; }
}

public class MessageInfo
{
    public int instanceType { get; set; }

    public string senderUID { get; set; }

    public int messageType { get; set; }

    public string messageUID { get; set; }
}

public class FileTransferDesktopArgs
{
    public string transferTicket { get; set; }

    public string mobileClientSession { get; set; }

    public int transferTaskStep { get; set; }

    public string transferInfo { get; set; }
}

public class FileTransferMobileArgs
{
    public string transferTicket { get; set; }

    public string mobileClientSession { get; set; }

    public int transferTaskStep { get; set; }

    public string transferInfo { get; set; }
}

public class MobileFileTransferMessage
{
    public string message { get; set; }

    public string messageGUID { get; set; }
}
