using common_cs;
using common_cs.Exceptions;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Security.AccessControl;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.UADocPrinter;
using Dralalio.ElratecDocuArchiv;
using UAManagement.FENSAREX;
using UAManagement.Context;
using UAManagement.Helpers;
using UAWebCommon.Helpers;

namespace UAWebCommon.DocAccess
{
    public class CapPageUnionAccessor : DocPageUnionAccessor
    {
        /// <summary>
        /// _sDocUID and _sKuerzel are set together, and only when AuthorizeDocAccess succeeds. The
        /// other methods use them as the current document and user. GetPageUnions treats an empty
        /// or null _sDocUID as meaning no document has been authorized.
        /// </summary>
        protected string _sDocUID;
        protected string _sKuerzel;
        /// <summary>
        /// Holds the SYS_ID of the selected page, and empty means no page is selected. It is
        /// cleared when a different document or user is authorized and at the start of each
        /// SetDocPageAccess call.
        /// </summary>
        protected string _sPageUID = "";
        protected CBaseSystemContext _BaseSystemContext;

        public CapPageUnionAccessor(CBaseSystemContext baseSystemContext)
        {
            _BaseSystemContext = baseSystemContext;
        }

        /// <summary>
        /// Access is granted only when the count is exactly one, meaning one row links this user's
        /// SYS_STAPEL entry through SYS_MAPPEN to the SYS_DMS_HEFT row with this ID. A count of 0
        /// or 2 returns false and leaves the stored document, user and page unchanged.
        /// </summary>
        public virtual bool AuthorizeDocAccess(string sKuerzel, string docUID)
        {
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                using (OdbcCommand cmd = new OdbcCommand("select count(*) " +
                  "from SYS_STAPEL " +
                  "inner join SYS_MAPPEN " +
                  "on (SYS_STAPEL.ID=SYS_MAPPEN.STAPEL_ID) " +
                  "inner join SYS_DMS_HEFT " +
                  "on (SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID) " +
                  "where " +
                  "SYS_STAPEL.USER_ID = ? and SYS_DMS_HEFT.ID = ?", conn))
                {
                    // ODBC parameters are positional, so these two AddWithValue calls must stay in
                    // the same order as the question marks. The empty names play no part.
                    cmd.Parameters.AddWithValue("", sKuerzel);
                    cmd.Parameters.AddWithValue("", docUID);

                    int nCount = CDbFunctions.ConvertDBValueSafe(cmd.ExecuteScalar(), 0);
                    if (nCount == 1)
                    {
                        // Authorizing the same document and user again keeps the selected page.
                        // Changing either one drops the page, so a page from the previous document
                        // is not served.
                        if (_sDocUID != docUID || _sKuerzel != sKuerzel)
                        {
                            _sPageUID = "";
                        }
                        _sDocUID = docUID;
                        _sKuerzel = sKuerzel;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Looks up the HEFT_ID of the page row with this SYS_ID and returns it as text. It uses
        /// the caller's connection string, not an instance context, so it needs no authorization
        /// first.
        /// </summary>
        public static string GetDocUidByPageUid(string pageUID, string sConn)
        {
            string docUid = null;
            using (var conn = new OdbcConnection(sConn))
            {
                conn.Open();
                using (var cmd = new OdbcCommand("select  HEFT_ID from SYS_DMS_PAGES " +

                                                  "where " +
                                                  "SYS_DMS_PAGES.SYS_ID=?", conn))
                {
                    cmd.Parameters.AddWithValue("", pageUID);
                    var dbVal = cmd.ExecuteScalar();
                    // ExecuteScalar gives null when no row matches, and a database null prints as
                    // an empty string. Both cases return "" rather than null.
                    if (dbVal == null || string.IsNullOrEmpty(dbVal.ToString()))
                    {
                        return "";
                    }
                    docUid = dbVal.ToString();
                }
            }

            return docUid;
        }
        /// <summary>
        /// Returns DOC_NOT_EXIST with pages set to null when no document is authorized. Otherwise
        /// it returns OK with an array holding at most the one selected page, never the whole
        /// document. The directories reach GetAsPage_Union in the order doc, thumbnail, annotation,
        /// VT, which differs from this method's parameter order.
        /// </summary>
        public ReadDocPageResult GetPageUnions(out PAGE_UNION_EXT[] pages, string sTmp, string sDocDir = null, string sVTDir = null, string sThmbDir = null, string sAnnoDir = null, string sIdxDir = null)
        {
            pages = null;
            if (string.IsNullOrEmpty(_sDocUID))
            {
                return ReadDocPageResult.DOC_NOT_EXIST;
            }
            var pageList = new List<PAGE_UNION_EXT>();
            if (!string.IsNullOrEmpty(_sPageUID))
            {
                CPage page = CPage.GetFromId(_BaseSystemContext, _sPageUID);
                var pageUnion = page.GetAsPage_Union(sDocDir, sThmbDir, sAnnoDir, sVTDir);
                PAGE_UNION_EXT page_union_ext = default(PAGE_UNION_EXT);
                page_union_ext.page = pageUnion;
                page_union_ext.POS = page.Data.POS;
                page_union_ext.UID = page.Data.SYS_ID;
                pageList.Add(page_union_ext);

            }
            // An empty array with OK means the document is authorized but no page is selected.
            pages = pageList.ToArray();

            return ReadDocPageResult.OK;
        }
        /// <summary>
        /// A page is selected only if it belongs to the current document, because both HEFT_ID and
        /// SYS_ID must match. The method returns true in every case, so callers learn whether a
        /// page was selected from GetSelectedDocPageUID.
        /// </summary>
        public bool SetDocPageAccess(string pageUID)
        {
            // Clearing first means a failed lookup leaves no page selected, rather than the
            // previous one.
            _sPageUID = "";
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                OdbcCommand cmd = new OdbcCommand("SELECT SYS_ID, POS FROM SYS_DMS_PAGES WHERE HEFT_ID = ? AND SYS_ID = ?", conn);
                cmd.Parameters.AddWithValue("", this._sDocUID);
                cmd.Parameters.AddWithValue("", pageUID);
                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    _sPageUID = reader["SYS_ID"].ToString();
                }
            }
            return true;
        }
        /// <summary>
        /// Selects the page whose POS equals pageNumber within the current document, for example
        /// POS 3 for pageNumber 3. With no match the selection stays empty, and true is still
        /// returned.
        /// </summary>
        public bool SetDocPageAccess(int pageNumber)
        {
            _sPageUID = "";
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                OdbcCommand cmd = new OdbcCommand("SELECT SYS_ID, POS FROM SYS_DMS_PAGES WHERE HEFT_ID = ?" + string.Format(" AND POS = {0}", pageNumber), conn);
                cmd.Parameters.AddWithValue("", this._sDocUID);
                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    _sPageUID = reader["SYS_ID"].ToString();
                }
            }
            return true;
        }
        /// <summary>
        /// Counts every SYS_DMS_PAGES row whose HEFT_ID is the authorized document. The count does
        /// not depend on the selected page.
        /// </summary>
        public int GetAllDocPageCount()
        {
            int nCount = 0;
            using (OdbcConnection conn = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                using (OdbcCommand cmd = new OdbcCommand("select count(*) from SYS_DMS_PAGES where HEFT_ID=?", conn))
                {
                    cmd.Parameters.AddWithValue("", this._sDocUID);
                    nCount = CDbFunctions.ConvertDBValueSafe(cmd.ExecuteScalar(), 0);
                }
            }
            return nCount;
        }
        /// <summary>
        /// Returns null unless a document is authorized and a page is selected. Otherwise it loads
        /// the page from the database again on each call.
        /// </summary>
        public CPage GetPage()
        {
            if (string.IsNullOrEmpty(_sDocUID) || string.IsNullOrEmpty(_sPageUID))
            {
                return null;
            }
            return CPage.GetFromId(_BaseSystemContext, _sPageUID);
        }
        public string GetSelectedDocPageUID()
        {
            return _sPageUID;
        }
        public int GetSelectedDocPageIndex()
        {
            return -1;
        }
        /// <summary>
        /// Builds a PDF printer for the authorized user. The user context comes from a new system
        /// context and _sKuerzel. The settings are read over the global machine settings connection
        /// rather than _BaseSystemContext.
        /// </summary>
        public CPdfPrinter GetPdfPrinter(string sPdfFileName)
        {
            CSystemContext sysContext = new CSystemContext();
            CUserContext usrContext = new CUserContext();
            usrContext.Build(sysContext, "5973916284575656", _sKuerzel, "", common_cs.LicenseModel.WEB_SERVICE);
            // Each user setting equal to "1" adds one flag. For example, ANNO and DMS set to "1"
            // give ANNOTATIONS | DMS; any other value, including a missing one, adds
            // nothing.
            PrintingModus nModus = 0;
            // All three settings are read on one connection, which closes when this block ends,
            // before the printer is built.
            using (var conn = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                string sVal;
                string sValType;
                User.LoadUserSetting(_sKuerzel, "CAP_WEB_PDF_OPTION_ANNO", out sVal, out sValType, conn);
                if (sVal == "1")
                    nModus |= PrintingModus.ANNOTATIONS;
                User.LoadUserSetting(_sKuerzel, "CAP_WEB_PDF_OPTION_INDEX", out sVal, out sValType, conn);
                if (sVal == "1")
                    nModus |= PrintingModus.INDEX;
                User.LoadUserSetting(_sKuerzel, "CAP_WEB_PDF_OPTION_DMS", out sVal, out sValType, conn);
                if (sVal == "1")
                    nModus |= PrintingModus.DMS;
            }
            return new CPdfPrinter(sPdfFileName, usrContext, nModus, common_cs.UniarchModul.CAP_WEB);
        }
        /// <summary>
        /// Fills a new index object from the index data of the authorized document. The page
        /// selection plays no part.
        /// </summary>
        public UADocIndex GetDocIndex()
		{
            var docIndex = new UADocIndex();
            UADocIndex.SetUADocIndexByCapIndexCollection(_BaseSystemContext, _sDocUID, docIndex);

			return docIndex;
		}

		/// <summary>
		/// Gives every caller unrestricted annotation access. Subclasses can override this method,
		/// as they can AuthorizeDocAccess.
		/// </summary>
		public virtual AnnoAccessRights GetAnnoAccessRights()
        {
            return new AnnoAccessRights { Mode = AccessMode.UNRESTRICTED };
        }
    }
}
