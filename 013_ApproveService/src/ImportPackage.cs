using System.ServiceModel;
using System;
using System.Xml.Serialization;




using UAManagement;
using System.IO;
using Dralalio;
using UAServiceDS.DS;
using Dralalio.Context;

namespace ApproveService
{
    /// <summary>
    /// Import request for a zip package: WorkflowsToImport selects entries from the package, and
    /// ImportTemplateOption is nullable so it can be left out.
    /// </summary>
    [MessageContract]
    public class ImportWorkflowPackageInfo : IDisposable
    {
        /// <summary>
        /// Gibt den Dateinamen zurück.
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public string FileName;

        /// <summary>
        /// Ein Array von Miles das die Eigenschaften des Workflows enthält. 
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public CWorkflowInfo[] WorkflowInfo;

        /// <summary>
        /// SOAP Header Parameter für die zu importierenden Workflows.
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public string[] WorkflowsToImport;

        /// <summary>
        /// SOAP Header Parameter für die Import-Option der Templates.
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public ImportWorkflowTemplateOption? ImportTemplateOption;

        /// <summary>
        /// SOAP Header Parameter für allgemeine Fehler Informationen.
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public PacketInfo Error;

        /// <summary>
        /// Body Bytestream des Zip-Archives.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public Stream FileByteStream;

        /// <summary>
        /// Releases the body stream once; repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.FileByteStream != null)
            {
                this.FileByteStream.Close();
                this.FileByteStream = null;
            }
        }
    }

    /// <summary>
    /// Carries a package's file name, its workflow descriptions and errors in the headers, with the
    /// zip as the streamed body.
    /// </summary>
    [MessageContract]
    public class WorkflowPackageInfo : IDisposable
    {
        /// <summary>
        /// Gibt den Dateinamen zurück.
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public string FileName;

        /// <summary>
        /// Ein Array von Miles das die Eigenschaften des Workflows enthält. 
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public CWorkflowInfo[] WorkflowInfo;

        /// <summary>
        /// SOAP Header Parameter für allgemeine Fehler Informationen.
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public PacketInfo Error;

        /// <summary>
        /// Body Bytestream des Zip-Archives.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public Stream FileByteStream;

        /// <summary>
        /// Releases the body stream once; repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.FileByteStream != null)
            {
                this.FileByteStream.Close();
                this.FileByteStream = null;
            }
        }
    }
}
