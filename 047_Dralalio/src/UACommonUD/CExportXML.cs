/*
 * Two DMS export variants built on XML exporters: CExternArchive on CExportXMLAll and
 * CExternArchiveFBASC on CExportXMLAllV2. Both skip documents whose status is already DMS_EXPORTED
 * or DMS_FIBU_EXPORTED, and documents whose signal light is not green (FBASC always,
 * CExternArchive unless IgnoreSignallightStateOnXMLExport is set). They hand the export to the
 * base class, and on success add DMS_EXPORTED to the document state and store today's date in the
 * index field "DMS-Export am". The FBASC Close converts the collected data set into an FBASC file
 * in the export directory; if that fails, it undoes the status and date for each document in
 * _lExportedDocs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.Odbc;
using System.Windows.Forms;

using Dralalio.DB;
using Dralalio.Context;


namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Export auf Festplatte
    /// </summary>
    public class CExternArchive : CExportXMLAll
    {
        #region Constructor and Destructor

        /// <summary>
        /// default Konstruktor
        /// </summary>


        public CExternArchive(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, common_cs.UniarchModul modul)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            // Output file type and module are set only after the base constructor has run with
            // both flags false.
            _fileOutType = extDmsOutFileFormat;
            _modul = modul;
        }

        public CExternArchive(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, common_cs.UniarchModul modul)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            // The int overloads cast the number straight to ExtDmsOutFileType.
            _fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;
            _modul = modul;
        }


        public CExternArchive(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = extDmsOutFileFormat;
        }

        public CExternArchive(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;
        }

        /// <summary>
        /// Leaves _fileOutType and _modul at whatever the base class set.
        /// </summary>
        public CExternArchive(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
        }

        #endregion


        /// <summary>
        /// Exportiert ein Dokument
        /// </summary>
        /// <param name="Heftung">zu Exportierendes Dokument</param>
        /// <returns>true bei Erfolg, sonst false</returns>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            // Exact comparison: documents already in a DMS state count as success without being
            // exported again.
            if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
            {
                return true;
            }
            // Unless the ignore flag is set, only green documents are exported; the others return
            // true without any output.
            if (!this.IgnoreSignallightStateOnXMLExport)
            {
                if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                {
                    return true;
                }
            }

            bool bRet = base.ExpDocument(Heftung);
            if (bRet)
            {
                DocState expState = new DocState();
                // NONE becomes NOT_EXPORTED before the OR, so DMS_EXPORTED is combined with a
                // defined base state.
                if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

                expState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                // The SEPA status is carried over into the new state object, which replaces the
                // document state as a whole.
                expState.SepaState = (SEPA_State)Heftung.SepaStatus;

                Heftung.DocumentState = expState;


                // The index is loaded, changed and saved, so other index fields are kept; the date
                // is written as yyyy-MM-dd.
                Common.UDDocIndex idx = new Common.UDDocIndex(_SystemContext);
                idx.LoadFromDB(Heftung.Guid);
                idx.SetIndexField("DMS-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                idx.SaveToDB(_SystemContext);
            }
            return bRet;
        }

    }



    public class CExternArchiveFBASC : CExportXMLAllV2
    {

        #region Constructor and Destructor

        /// <summary>
        /// default Konstruktor
        /// </summary>


        public CExternArchiveFBASC(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = extDmsOutFileFormat;
        }


        public CExternArchiveFBASC(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
        }


        public CExternArchiveFBASC(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, common_cs.UniarchModul modul)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = extDmsOutFileFormat;
            _modul = modul;
        }
        #endregion


        /// <summary>
        /// Exportiert ein Dokument
        /// </summary>
        /// <param name="Heftung">zu Exportierendes Dokument</param>
        /// <returns>true bei Erfolg, sonst false</returns>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            // Unlike CExternArchive, this variant has no switch to skip the signal light check.
            if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
            {
                return true;
            }
            else if (Heftung.SignalLightState != ThumbSLightState.GREEN)
            {
                return true;
            }

            bool bRet = base.ExpDocument(Heftung);
            if (bRet)
            {
                DocState expState = new DocState();
                if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

                expState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                expState.SepaState = (SEPA_State)Heftung.SepaStatus;

                Heftung.DocumentState = expState;


                Common.UDDocIndex idx = new Common.UDDocIndex(_SystemContext);
                idx.LoadFromDB(Heftung.Guid);
                idx.SetIndexField("DMS-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                idx.SaveToDB(_SystemContext);
            }
            return bRet;
        }


        /// <summary>
        /// Export abschliessen
        /// </summary>
        /// <returns>true bei Erfolg, sonst false</returns>
        protected override bool Close()
        {
            bool bResult = true;

            // The export data set collected by the V2 base class during ExpDocument.
            DsXMLExport2 ExpData = (DsXMLExport2)_Data;

            try
            {
                // Without document rows nothing is converted, and the result stays true.
                if (ExpData.DOCUMENTS.Rows.Count > 0)
                {
                    XMLConverter.ConvertXML2FBASC FbascConvert = new XMLConverter.ConvertXML2FBASC(_SystemContext.Data.CurrentCultureInfo);
                    FbascConvert.SetDsXMLExport(ExpData);
                    // A false return becomes an exception, so the rollback in the catch handles it
                    // together with real exceptions.
                    if (!FbascConvert.ConvertAndSave(_ExportDir))
                    {
                        throw new Exception(string.Format("Bei der Konvertierung der Export-Daten in das FBASC-Format ist ein Fehler aufgetreten! {0}{0}Fehler: {1}", Environment.NewLine, FbascConvert.ErrMessage));
                    }

                    // The FBASC file name replaces the XML file name for later use.
                    _ExportXmlFileName = FbascConvert.GetConvertedFileName();
                }
            }
            catch (Exception ex)
            {
                //Status zurück setzen
                bResult = false;
                // Rollback: the DMS flag is removed from the status of each exported document, and
                // the date field is removed from the index where present; other statuses stay
                // unchanged.
                foreach (CCapUDDocument ccd in _lExportedDocs)
                {
                    if (ccd.ExportStatus == ExportingState.DMS_EXPORTED)
                    {
                        ccd.ExportStatus = ExportingState.NOT_EXPORTED;
                    }
                    else if (ccd.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                    {
                        ccd.ExportStatus = ExportingState.FIBU_EXPORTED;
                    }

                    Common.UDDocIndex idx = new Common.UDDocIndex(_SystemContext);
                    idx.LoadFromDB(ccd.Guid);
                    if (idx.IndexFields.ContainsKey("DMS-Export am"))
                    {
                        idx.IndexFields.Remove("DMS-Export am");
                        idx.SaveToDB(_SystemContext);
                    }
                }
                // The full exception text, including stack trace, is kept as the last error and
                // written to the log.
                _sLastErrorMessage = ex.ToString();
                LogNewLine(_sLastErrorMessage);

            }
            finally
            {
                // Runs on success and on failure. DirectoryInfo.Delete without arguments removes
                // only an empty folder; any failure turns the result false.
                if (_diTempDir != null && Directory.Exists(_diTempDir.FullName))
                {
                    try
                    {
                        _diTempDir.Delete();
                    }
                    catch (Exception)
                    {
                        bResult = false;
                        // kein logging möglich, hängt file im export log
                    }

                }
            }

            return bResult;
        }
    }
}
