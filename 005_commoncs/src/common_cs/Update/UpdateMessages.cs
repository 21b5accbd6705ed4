/*
 * WCF message contracts for a streamed download: the request carries a required module-name
 * header, and the reply carries a file-name header plus the content as the body stream, which
 * Dispose closes.
 */
using System;
using System.ServiceModel;
using System.IO;

namespace common_cs.Update
{
    [MessageContract]
    public class DownloadRequest
    {
        [MessageHeaderAttribute(MustUnderstand = true)]
        public string Modul;
    }

    [MessageContract]
    public class SetupFileInfo : IDisposable
    {
        [MessageHeader(MustUnderstand = true)]
        public string FileName;

        [MessageBodyMember(Order = 1)]
        public System.IO.Stream FileByteStream;

        public void Dispose()
        {
            if (FileByteStream != null)
            {
                FileByteStream.Close();
                FileByteStream = null;
            }
        }
    }

    
}
