/*
 * Exports one capture document as an archive XML record and marks it as DMS-exported, building on
 * the general XML export of CExportXMLAllV12. Every constructor passes false for the base class's
 * last two flags. Some constructors also set the output file format, and some set the module; the
 * rest keep the base defaults. ExpDocument filters out documents that must not be exported, hands
 * the rest to the base export, and on success writes a new combined export state back onto the
 * document.
 */
using System.Data.Odbc;
using UAManagement;
using Dralalio.Common;
using Dralalio.UACommon.ExtendedDocIndex;
using common_cs;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// sorgt für eine frei formatierbare xml-Datei
    /// </summary>
    public class CExternArchiveV12 : CExportXMLAllV12
    {
        /// <summary>
        /// Sets both the output file format and the module; the int overloads below take the same
        /// format as a raw number and cast it to ExtDmsOutFileType without any range check.
        /// </summary>
        public CExternArchiveV12(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir,
            IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = extDmsOutFileFormat;
            _modul = modul;
        }

        public CExternArchiveV12(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir,
            IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;
            _modul = modul;
        }

        /// <summary>
        /// Without a module argument, _modul is not assigned here, so it keeps whatever value the
        /// base class gives it.
        /// </summary>
        public CExternArchiveV12(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir,
      IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = extDmsOutFileFormat;
        }

        public CExternArchiveV12(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir,
            IExternFibu extFibu, int extDmsOutFileFormat)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;
        }

        /// <summary>
        /// Neither the file format nor the module is set, so both depend entirely on the base
        /// class.
        /// </summary>
        public CExternArchiveV12(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir,
                  IExternFibu extFibu)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
           
        }

        /// <summary>
        /// Exportiert die documenttabelle für die XML Datei
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            //Wenn DMS oder DMS+FIBU Export dann kann der Beleg nicht zweifach exportiert werden
            if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED ||  
                Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
                return true;

            // A non-green signal light blocks the export only when
            // IgnoreSignallightStateOnXMLExport is false; like the already-exported case above, a
            // skip returns true, so callers count it as success.
            if (!IgnoreSignallightStateOnXMLExport)
            {
                //Dokumente mit einer Rot-Grünen Ampel werden von diesem Export nicht exportiert
                if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    return true;
            }

            // The state is updated only after the base export reports success, so a failed export
            // leaves the document's ExportStatus and DocumentState as they were.
            bool bResult = base.ExpDocument(Heftung);         
            if (bResult)
            {
                DocState heftungsState = new DocState();
                
                //Wenn ein zirkulierender Beleg gebucht wurde, dann ist im Exportstate noch NONE eingetragen
                //In diesem Fall wird DMS_FIBU_EXPORTED nicht verrechnet
                if (Heftung.ExportStatus == ExportingState.NONE)
                    Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

                // The DMS_EXPORTED flag is ORed into the existing status, keeping any FIBU flag
                // already set; NONE was replaced by NOT_EXPORTED above, so the combined value is
                // built from NOT_EXPORTED.
                heftungsState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                // A fresh DocState replaces the old one, so the SEPA status is copied across to
                // keep it from being lost.
                heftungsState.SepaState = Heftung.SepaStatus;
                Heftung.DocumentState = heftungsState;
            }
                
            return bResult;
        }

        internal override UAManagement.BoolResult DoExportChainDokuments(string sExportHft_UID,
            string sChainDocPREDECESSOR_ID)
        {
            // Forwards to the shared chain export with true as its third argument.
            return ExportChainDokuments(sExportHft_UID, sChainDocPREDECESSOR_ID, true);
        }
    }
}
