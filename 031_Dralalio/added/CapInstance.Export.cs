// Own code that the tree lacks, part of Dralalio.CapInstance (see CapInstance.cs): the exports of
// the current stack that UCInstance (without Fibu connector, null) and UDInstance (with its
// connector) offer as ExportXML, ExportXMLV2 ... ExportXMLV12, ExportXML_VALLERA and
// ExportDatevXML. The XML exports write the exchange format of their version into a folder the user
// picks; the DATEV XML export goes the way the thumbnail tree (037) exports a stack as DATEV XML.
using System;
using System.IO;
using System.Windows.Forms;
using common_cs.GUIControls;
using Dralalio.UACommonDlg;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.UACommonUD.FileConnectors.Datev.XML;
using Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP;

namespace Dralalio
{
    public abstract partial class CapInstance
    {
        protected void ExportXML(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAll(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV2(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV2(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV3(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV3(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXML_VALLERA(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAll_VALLERA(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV5(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV5(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV6(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV6(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV7(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV7(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV8(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV8(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV9(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV9(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV10(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV10(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV11(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV11(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        protected void ExportXMLV12(IExternFibu extFibu)
        {
            ExportStackXML(dir => new CExportXMLAllV12(_SystemContext, _MandantenContext, _UserContext, dir, extFibu, false, true));
        }

        /// <summary>Exports the current stack with the exporter made for the folder the user picks.</summary>
        private void ExportStackXML(Func<string, CExport> createExporter)
        {
            CStack stack = _StapelManager?.GetCurrentStack();
            if (stack == null)
                return;
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() != DialogResult.OK)
                    return;
                bool bOk;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    bOk = createExporter(fbd.SelectedPath).ExpStapel(stack);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
                MessageBox.Show(bOk ? "Export abgeschlossen." : "Der Export ist fehlgeschlagen.", "Export XML", MessageBoxButtons.OK,
                    bOk ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Exports the current stack as DATEV XML (format of DATEV_UO_Version) into the folder of
        /// the export dialog. Documents the export would warn about are shown first; the user may
        /// then export only those the warning dialog returns, or stop.
        /// </summary>
        protected void ExportDatevXML(IExternFibu extFibu)
        {
            CStack stack = _StapelManager?.GetCurrentStack();
            if (stack == null)
                return;

            var dlgDir = new global::UACommonDlg.DlgExportAsDatevXml(_MandantenContext);
            if (dlgDir.ShowDialog() != DialogResult.OK)
                return;

            Tuple<string, string> monthYear = CdatevXMLExportSettings.GetMonthYearFromStrBuPeriod(_StapelManager.AktBUPeriode);
            string sMonth = monthYear.Item1;
            string sYear = monthYear.Item2;
            string sPattern = string.Format("{0}-{1}", sYear, sMonth);
            var settings = new CdatevXMLExportSettings
            {
                DocOutput = CdatevXMLExportSettings.DocFileOutput.STANDARD,
                WithAnnoBranding = _UserContext.Data.DTVXML_EXP_ANNO_BRANDING
            };

            CExport exporter;
            if (_SystemContext.Data.DATEV_UO_Version == 4)
                exporter = new CDatevXML(_MandantenContext.Data, extFibu, dlgDir.ExportDir, sPattern, true, settings);
            else if (_SystemContext.Data.DATEV_UO_Version == 5)
                exporter = new CDatevXML50(_MandantenContext.Data, extFibu, dlgDir.ExportDir, sPattern, true, settings);
            else
                exporter = new CDatevXML60(_MandantenContext.Data, extFibu, dlgDir.ExportDir, sPattern, true, settings);

            var warnings = CdatevXMLExportSettings.GetDatevExportWarnTxt(_SystemContext.Data.GetBaseSystemContext(),
                string.IsNullOrEmpty(sMonth) ? 0 : int.Parse(sMonth), string.IsNullOrEmpty(sYear) ? 0 : int.Parse(sYear), stack, null, null);
            bool bExportAll = true;
            if (!string.IsNullOrEmpty(warnings.Item1))
            {
                var dlgWarn = new DlgExportDatevXmlWarn(_SystemContext.Data.GetBaseSystemContext(), warnings.Item1, warnings.Item2);
                if (dlgWarn.ShowDialog() == DialogResult.Cancel)
                    return;
                bExportAll = dlgWarn.GetExportAll();
            }

            string sMessage = CDatevXMLonline_Helper.GetWarningMsg4Stack(stack.Guid, _SystemContext.Data.DBContext.ConnStrUD, _SystemContext.Data.DATEV_UO_Version);
            if (!string.IsNullOrEmpty(sMessage) && MessageBox.Show(sMessage + Environment.NewLine + Environment.NewLine + "Möchten Sie trotzdem fortfahren?",
                    "Export DATEV-XML", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (bExportAll)
                    exporter.ExpStapel(stack);
                else
                    exporter.ExpDocuments(warnings.Item2.ToArray());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            var log = exporter as IDatevExportLoging;
            string sReport = log?.GetReport() ?? "";
            string sTitle = "Ergebnis Export DATEV-XML";
            string sDetailsLog = log?.GetFilePath_LatsDetailsLog4Usr();
            if ((exporter.ExportedDocCounter != exporter.ToExportedDocCounter || (log != null && log.HasExpWarnings())) && !string.IsNullOrEmpty(sDetailsLog) && File.Exists(sDetailsLog))
                DetailMessageBox.ShowSizableWithDetails(sReport, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, true, File.ReadAllText(sDetailsLog));
            else
                MessageBox.Show(sReport, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
