using System.Data.SqlClient;

using common_cs;
using UAManagement;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Klasse für den externen Export im V9-Format mit einem Wahlweisen Fileformat.
    /// Diese beinhaltet die finalen Dokumente
    /// </summary>
    public class CExternArchiveV9 : CExportXMLAllV9
    {

        #region Konstruktoren
        /// <summary>
        /// Soll sowohl für abgekoppelte Mandanten, als auch für gekoppelte Mandanten (schon wegen des Dateiformates)
        /// aufgerufen werden
        /// </summary>
        /// <param name="systemContext">UA-Kontext</param>
        /// <param name="mandantenContext">Mandanten-Kontext</param>
        /// <param name="userContext">User-Kontext</param>
        /// <param name="sDir">Export-Pfad</param>
        /// <param name="extFibu">Schnittstelle zum FiBu-Modul</param>
        /// <param name="extDmsOutFileFormat">Das Fileformat für die finalen Dokumente</param>
        /// <param name="modul">UniMain oder NormalModus, da im UniScan eine eigene Fehlerbehandlung von Exceptions gewünscht ist</param>
        public CExternArchiveV9(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            // The file format chosen here decides the format in which the final documents are
            // written.
            _fileOutType = extDmsOutFileFormat;
            _modul = modul;
        }
        /// <summary>
        /// Soll sowohl für abgekoppelte Mandanten, als auch für gekoppelte Mandanten (schon wegen des Dateiformates)
        /// aufgerufen werden
        /// </summary>
        /// <param name="systemContext">UA-Kontext</param>
        /// <param name="mandantenContext">Mandanten-Kontext</param>
        /// <param name="userContext">User-Kontext</param>
        /// <param name="sDir">Export-Pfad</param>
        /// <param name="extFibu">Schnittstelle zum FiBu-Modul</param>
        /// <param name="extDmsOutFileFormat">Das Fileformat für die finalen Dokumente</param>
        /// <param name="modul">UniMain oder NormalModus, da im UniScan eine eigene Fehlerbehandlung von Exceptions gewünscht ist</param>
        public CExternArchiveV9(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            // The integer is cast without a range check, so a number outside the defined file
            // types is kept as it is.
            _fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;
            _modul = modul;
        }
        /// <summary>
        /// Soll sowohl für abgekoppelte Mandanten, als auch für gekoppelte Mandanten (schon wegen des Dateiformates)
        /// aufgerufen werden
        /// </summary>
        /// <param name="systemContext">UA-Kontext</param>
        /// <param name="mandantenContext">Mandanten-Kontext</param>
        /// <param name="userContext">User-Kontext</param>
        /// <param name="sDir">Export-Pfad</param>
        /// <param name="extFibu">Schnittstelle zum FiBu-Modul</param>
        /// <param name="extDmsOutFileFormat">Das Fileformat für die finalen Dokumente</param>
        public CExternArchiveV9(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = extDmsOutFileFormat;
        }
        /// <summary>
        /// Soll sowohl für abgekoppelte Mandanten, als auch für gekoppelte Mandanten (schon wegen des Dateiformates)
        /// aufgerufen werden
        /// </summary>
        /// <param name="systemContext">UA-Kontext</param>
        /// <param name="mandantenContext">Mandanten-Kontext</param>
        /// <param name="userContext">User-Kontext</param>
        /// <param name="sDir">Export-Pfad</param>
        /// <param name="extFibu">Schnittstelle zum FiBu-Modul</param>
        /// <param name="extDmsOutFileFormat">Das Fileformat für die finalen Dokumente</param>
        public CExternArchiveV9(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
            _fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;
        }
        /// <summary>
        /// Soll sowohl für abgekoppelte Mandanten, als auch für gekoppelte Mandanten (schon wegen des Dateiformates)
        /// aufgerufen werden
        /// </summary>
        /// <param name="systemContext">UA-Kontext</param>
        /// <param name="mandantenContext">Mandanten-Kontext</param>
        /// <param name="userContext">User-Kontext</param>
        /// <param name="sDir">Export-Pfad</param>
        /// <param name="extFibu">Schnittstelle zum FiBu-Modul</param>
        public CExternArchiveV9(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu)
            : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
        {
        }
        #endregion


        #region Export der Heftung


        /// <summary>
        /// Exportiert die Heftung.
        /// </summary>
        /// <param name="Heftung">Die zu exportierende Heftung</param>
        /// <returns>True, wenn der Export erfolgreich war, sonst False</returns>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            // Bundles that already carry the DMS export mark, alone or combined with the FiBu
            // mark, count as done and return success without being written again, so a repeated
            // run never duplicates them.
            if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
            {
                return true;
            }
            else
            {
                // The signal light check runs only when the export is not told to ignore it; with
                // the flag set, bundles of any signal light state are exported.
                if (!IgnoreSignallightStateOnXMLExport)
                {
                    // Any state other than green means the bundle is not yet cleared; it is
                    // skipped but reported as success, so the caller does not treat it as a failed
                    // export.
                    if (!(Heftung.SignalLightState == ThumbSLightState.GREEN))
                    {
                        return true;
                    }
                }

                // The base class writes the bundle; the exported mark is set further down only
                // when this returns true, so a failed write leaves the state untouched and the
                // bundle is retried on the next run.
                bool ret = base.ExpDocument(Heftung);
                //wenn der Export erfolgreich war, dann Exportstatus im DocState setzen
                if (ret)
                {
                    // A new DocState is built and assigned as a whole, so the SEPA state must be
                    // copied over as well or it would be lost.
                    DocState f = new DocState();
                    // NONE is raised to NOT_EXPORTED before the flag is combined, so the stored
                    // state always includes the not-exported base value alongside DMS_EXPORTED.
                    if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;
                    // Combining with the existing status keeps flags such as the FiBu export mark;
                    // for example a FiBu-only state becomes FiBu plus DMS.
                    f.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                    f.SepaState = Heftung.SepaStatus;
                    Heftung.DocumentState = f;
                }

                return ret;
            }
        }

        /// <summary>
        /// Exportiert Dokumentenketten für externe Ausgabe (erst nach DMS-Übergabe)
        /// </summary>
        /// <param name="sExportHft_UID">Parameter unnötig, da für externen Export ungültig = null</param>
        /// <param name="sChainDocPREDECESSOR_ID">Parameter unnötig, da für externen Export ungültig = null</param>
        /// <returns></returns>
        internal override BoolResult DoExportChainDokuments(string sExportHft_UID, string sChainDocPREDECESSOR_ID)
        {
            // The two identifiers are passed on unchanged; the final true selects the chain export
            // for external output.
            return ExportChainDokuments(sExportHft_UID, sChainDocPREDECESSOR_ID, true);
        }
        #endregion
    }
}
