// Stand-in for the client library of the outside invoice portal service "GetMyInvoices" (namespaces
// UA.GMI2 and UA.GMI2.Model), which no package registry serves. Only the types and members that the
// project's code calls are here (CStack.DmsWorkflowAndGmi.cs, CExportGetMyInvoice, ctrlGMI_WFCompany, the ADATA entry mask
// of 046, DlgGMIOverView and CFolder.GetCCapUDDocumentFromGetMyInvoice). The portal is an outside web
// service that this stand-in does not reach: every call answers "not available" (ConnectTest fails with
// that error, lists are empty, uploads and downloads fail), so the calling code takes its error paths.
using System.Collections.Generic;
using UA.GMI2.Model;

namespace UA.GMI2.Model
{
    public class RespError
    {
        public int code { get; set; }
        public string detail { get; set; }
    }

    public class RespStatus
    {
        public bool Success { get; set; }
        public List<RespError> errors { get; set; } = new List<RespError>();
    }

    public class RespUpload
    {
        public bool success { get; set; }
        public int document_prim_uid { get; set; }
    }

    public class RespListCompanies
    {
        public int prim_uid { get; set; }
        public string name { get; set; }
        public string company_type { get; set; }
        public string note { get; set; }
        public string[] tags { get; set; }
    }

    public class RespCompany
    {
        public int prim_uid { get; set; }
        public string name { get; set; }
        public string company_type { get; set; }
        public string note { get; set; }
        /// <summary>The tags, separated by ';'.</summary>
        public string tags { get; set; }
    }

    /// <summary>One document of the portal as the overview lists it.</summary>
    public class RespListDocuments
    {
        public int document_prim_uid { get; set; }
        public string company_name { get; set; }
        public string document_type { get; set; }
        public string document_number { get; set; }
        public string document_date { get; set; }
        public string gross_amount { get; set; }
        public string file_name { get; set; }
    }

    /// <summary>A downloaded document file.</summary>
    public class RespDocumentFile
    {
        public bool success { get; set; }
        public string file_name { get; set; }
        public byte[] file_content { get; set; }
        public List<RespError> errors { get; set; } = new List<RespError>();
    }
}

namespace UA.GMI2
{
    public interface IGMI_API_BASE
    {
        RespStatus ConnectTest();
        RespListCompanies[] GetAllCompanies();
        RespCompany GetCompany(int nCompanyPrimUid);
        RespUpload UploadNewIncomingInvoice(string sFile);
        RespStatus UpdateDocument(int nDocumentPrimUid, int? nCompanyPrimUid, string sDocumentType, string sDocumentNumber,
            string sDocumentDate, string sPaymentDueDate, string sCurrency, string sDiscountAmount, string sNetAmount, string sGrossAmount,
            string sVatCode, string sVatPercentage, string sDocumentComment, string sCreditAmount, string sReceivablesPercentage,
            string sGeneralNote, string sBookkeepingDate, string sJsonUserDefined);
    }

    public interface IGMI_API : IGMI_API_BASE
    {
        /// <summary>The documents of the portal account.</summary>
        RespListDocuments[] ListDocuments();

        /// <summary>The file of one document.</summary>
        RespDocumentFile GetDocumentFile(int nDocumentPrimUid);
    }

    /// <summary>The client for the API version the system settings name.</summary>
    public static class GMI_Instance_Creator
    {
        public static IGMI_API Get_Instance(string sApiVersion, string sApiKey)
        {
            return new GMI2(sApiKey);
        }
    }

    /// <summary>The portal client (stand-in: the portal is not reachable from here).</summary>
    public class GMI2 : IGMI_API
    {
        public const string NOT_AVAILABLE = "Die Verbindung zum GetMyInvoices-Portal steht in dieser Installation nicht zur Verfügung.";

        private readonly string _sApiKey;

        public GMI2(string sApiKey)
        {
            _sApiKey = sApiKey;
        }

        private static List<RespError> Errors()
        {
            return new List<RespError> { new RespError { code = 503, detail = NOT_AVAILABLE } };
        }

        public RespStatus ConnectTest()
        {
            return new RespStatus { Success = false, errors = Errors() };
        }

        public RespListCompanies[] GetAllCompanies()
        {
            return new RespListCompanies[0];
        }

        public RespCompany GetCompany(int nCompanyPrimUid)
        {
            return null;
        }

        public RespUpload UploadNewIncomingInvoice(string sFile)
        {
            return new RespUpload { success = false, document_prim_uid = -1 };
        }

        public RespStatus UpdateDocument(int nDocumentPrimUid, int? nCompanyPrimUid, string sDocumentType, string sDocumentNumber,
            string sDocumentDate, string sPaymentDueDate, string sCurrency, string sDiscountAmount, string sNetAmount, string sGrossAmount,
            string sVatCode, string sVatPercentage, string sDocumentComment, string sCreditAmount, string sReceivablesPercentage,
            string sGeneralNote, string sBookkeepingDate, string sJsonUserDefined)
        {
            return new RespStatus { Success = false, errors = Errors() };
        }

        public RespListDocuments[] ListDocuments()
        {
            return new RespListDocuments[0];
        }

        public RespDocumentFile GetDocumentFile(int nDocumentPrimUid)
        {
            return new RespDocumentFile { success = false, errors = Errors() };
        }
    }
}
