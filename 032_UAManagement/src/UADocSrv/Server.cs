/*
 * Declares two data holders. FileItemContainer pairs a FileInfo with a file name and a DOK_ART
 * value. SN_INI_ENTRYS groups three UID/PWD string pairs with two integer type fields.
 */
using System.Data.Odbc;
using System.IO;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Media;
using UAManagement;
using System.Xml.Serialization;

namespace UADocSrv
{
    public class FileItemContainer
    {
        public FileItemContainer()
        {
        }

        public FileInfo File { get; set; }
        public string FileName { get; set; }
        public DOK_ART DokArt { get; set; }
    }

    /// <summary>
    /// As a struct, it is copied on assignment, so setting a property on a copy leaves the original
    /// unchanged.
    /// </summary>
    public struct SN_INI_ENTRYS
    {
        public string UID { get; set; }
        public string PWD { get; set; }
        public string UIDDMS { get; set; }
        public string PWDDMS { get; set; }
        public string UIDWAC { get; set; }
        public string PWDWAC { get; set; }
        public int DBTYP { get; set; }
        public int DBDMSTYP { get; set; }
    }
}
