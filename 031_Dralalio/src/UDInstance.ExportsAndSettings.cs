/*
 * Gathers the instance's accounting-export entry points and its settings dialogs in one part of
 * UDInstance. ExportFibu chooses an export path from _SystemContext.Data.Fibu. The Export,
 * ExportV*, Export_VALLERA, ExportBW and CSV methods each build a fresh exporter from the shared
 * system, Mandanten and user contexts plus _ExternFibu, then pass it a stack, folder or document;
 * the current stack comes from StapelManager. The settings methods open modal WinForms dialogs.
 * Most of them copy the chosen values back into the user, Mandanten or system context only when
 * the user confirms with OK, and some then push those values on to timers, job control, the
 * scanner or an INI entry.
 */
namespace Dralalio
{
    public partial class UDInstance : Dralalio.CapInstance
    {
        /// <summary>
        /// Runs the booking export for the current stack in the format named by
        /// _SystemContext.Data.Fibu. DATEVPRO goes to the Integra export when FibuExtension reads
        /// "INTEGRA" in any letter case, and otherwise to the DATEV Pro booking exporter. AGROSOFT
        /// and ADATAFIBU use their own exporters, and any value not listed asks for a folder and
        /// writes the generic XML export there. A completion message appears only on the Integra
        /// path when no exception is thrown, and on the DATEV Pro and ADATA paths when ExpStapel
        /// returns true.
        /// </summary>
        public void ExportFibu()
        {
            switch (_SystemContext.Data.Fibu)
            {
                case Dralalio.Context.FIBU.DATEVPRO:
                    {
                        // ToUpper makes the match ignore case, so "integra" and "Integra" also
                        // take this path. A null FibuExtension throws a NullReferenceException
                        // here, before any export starts.
                        if (_SystemContext.Data.FibuExtension.ToUpper() == "INTEGRA")
                        {
                            // Any exception from the Integra path, including one thrown while
                            // fetching the current stack, is caught and shown in a message box
                            // rather than rethrown, so callers of ExportFibu never see it.
                            try
                            {
                                // The stack is fetched once and also supplies its own StrBuPeriode
                                // as the booking period. The ExportBW overloads further down
                                // instead take the period from StapelManager.AktBUPeriode.
                                Dralalio.UACommonUD.CStack current = StapelManager.GetCurrentStack();
                                ExternFibu.ExportBW(current, current.StrBuPeriode, _MandantenContext.Data.MandantNr, _UserContext.Data.StrKuerzel, "");
                                System.Windows.Forms.MessageBox.Show("Der Exportvorgang ist abgeschlossen.", "Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            }
                            catch (System.Exception ex)
                            {
                                // Only ex.Message is shown; the exception type, stack trace and
                                // inner exceptions are not displayed.
                                System.Windows.Forms.MessageBox.Show(ex.Message, "Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }

                            // Returning here keeps the DATEV booking export below from also running
                            // after an Integra export, whether it succeeded or failed.
                            return;
                        }
                        // The target directory is the user's DTV_TARGETDIR, so this path never
                        // prompts for a folder, unlike the default case below.
                        Dralalio.UACommonUD.CExport Exporter = new Dralalio.UACommonUD.FileConnectors.Datev.CExportDatevProBW(_SystemContext, _UserContext, _MandantenContext, _UserContext.Data.DTV_TARGETDIR);
                        // The boolean from ExpStapel decides only whether the completion message
                        // appears. A false result ends the method without any message, and
                        // exceptions from this exporter are not caught here.
                        if (Exporter.ExpStapel(StapelManager.GetCurrentStack()))
                        {
                            System.Windows.Forms.MessageBox.Show("Der Exportvorgang ist abgeschlossen.", "Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        }

                        return;
                    }
                case Dralalio.Context.FIBU.AGROSOFT:
                    // ExportBW() takes the current stack and passes it to _ExternFibu.ExportBW
                    // with StapelManager.AktBUPeriode, the MandantNr and the user's StrKuerzel. No
                    // completion message is shown for this format.
                    ExportBW();
                    break;
                case Dralalio.Context.FIBU.ADATAFIBU:
                    // The ADATA exporter is built from the three contexts only, with no target
                    // directory. As on the DATEV Pro path, the completion message depends on
                    // ExpStapel returning true.
                    Dralalio.UACommonUD.FileConnectors.Adata.CExportAdataBW c = new Dralalio.UACommonUD.FileConnectors.Adata.CExportAdataBW(_SystemContext, _MandantenContext, _UserContext);
                    if (c.ExpStapel(StapelManager.GetCurrentStack()))
                    {
                        System.Windows.Forms.MessageBox.Show("Der Exportvorgang ist abgeschlossen.", "Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }

                    break;
                case Dralalio.Context.FIBU.CSV:
                case Dralalio.Context.FIBU.DORRINEX:
                case Dralalio.Context.FIBU.DATEV_CSV:
                case Dralalio.Context.FIBU.DATEVDSV:
                    break;
                default:
                    {
                        // Every Fibu value not named in an earlier case ends up here. The user
                        // picks a folder and ExportFibu(string) writes the generic CExportXMLAll
                        // export of the current stack into it. Cancelling the folder dialog
                        // exports nothing and shows no message.
                        System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            ExportFibu(dlg.SelectedPath);
                        }
                        break;
                    }
            }
        }


        /// <summary>
        /// This method and the other parameterless ExportXML* methods down to ExportXMLV12 each
        /// forward to the overload of the same name with _ExternFibu as its argument, so callers
        /// never pass the external Fibu object themselves.
        /// </summary>
        public void ExportDatevXML()
        {
            ExportDatevXML(_ExternFibu);
        }

        public void ExportXML()
        {
            ExportXML(_ExternFibu);
        }

        public void ExportXMLV2()
        {
            ExportXMLV2(_ExternFibu);
        }

        public void ExportXMLV3()
        {
            ExportXMLV3(_ExternFibu);
        }

        /// <summary>
        /// The VALLERA variant follows the same forwarding pattern as the numbered XML versions.
        /// </summary>
        public void ExportXML_VALLERA()
        {
            ExportXML_VALLERA(_ExternFibu);
        }

        public void ExportXMLV5()
        {
            ExportXMLV5(_ExternFibu);
        }

        public void ExportXMLV6()
        {
            ExportXMLV6(_ExternFibu);
        }

        public void ExportXMLV7()
        {
            ExportXMLV7(_ExternFibu);
        }

        public void ExportXMLV8()
        {
            ExportXMLV8(_ExternFibu);
        }

        public void ExportXMLV9()
        {
            ExportXMLV9(_ExternFibu);
        }

        public void ExportXMLV10()
        {
            ExportXMLV10(_ExternFibu);
        }

        public void ExportXMLV11()
        {
            ExportXMLV11(_ExternFibu);
        }

        public void ExportXMLV12()
        {
            ExportXMLV12(_ExternFibu);
        }


        #region Export Stack

        /// <summary>
        /// Exportieren im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void Export(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            // Every stack, folder and document export in the three regions follows one pattern. A
            // new exporter is built for each call from the three contexts, the target directory
            // sDir, _ExternFibu and the same two flags, false and true. That exporter is then
            // given the single item. Nothing is kept between calls, and only the exporter class
            // and the Exp method differ.
            Dralalio.UACommonUD.CExportXMLAll xmlExp = new Dralalio.UACommonUD.CExportXMLAll(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV2-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV2(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            // Identical to Export(stack) except for the V2 exporter class; the constructor
            // arguments match exactly.
            Dralalio.UACommonUD.CExportXMLAllV2 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV2(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV3-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV3(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV3 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV3(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV5-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV5(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV5 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV5(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            // The numbered variants from V5 to V12 repeat this shape, so changing the shared
            // constructor arguments means editing each of them and the folder and document
            // overloads alike.
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV6-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV6(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV6 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV6(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV7-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV7(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV7 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV7(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV8-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV8(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV8 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV8(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV9-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV9(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV9 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV9(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV10-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV10(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV10 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV10(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV11-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV11(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV11 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV11(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// XMLV12-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void ExportV12(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV12 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV12(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        /// <summary>
        /// VALLERA-Export im Dokumentviewer (Stapel)
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="sDir"></param>
        public void Export_VALLERA(Dralalio.UACommonUD.CStack stack, string sDir)
        {
            // VALLERA takes the same constructor arguments as the numbered XML exporters and is
            // handed the stack through the same ExpStapel call.
            Dralalio.UACommonUD.CExportXMLAll_VALLERA xmlExp = new Dralalio.UACommonUD.CExportXMLAll_VALLERA(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(stack);
        }

        #endregion

        #region Export Folder

        /// <summary>
        /// Exportieren im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void Export(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            // Folder exports hand the whole CFolder to ExpFolder; this method itself does not walk
            // the folder's contents.
            Dralalio.UACommonUD.CExportXMLAll xmlExp = new Dralalio.UACommonUD.CExportXMLAll(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// XMLV2-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV2(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV2 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV2(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// XMLV3-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV3(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV3 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV3(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// XMLV5-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV5(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV5 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV5(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }
        
        /// <summary>
        /// XMLV6-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV6(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV6 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV6(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            // Like every folder overload, this one differs from its stack counterpart only in
            // calling ExpFolder instead of ExpStapel.
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// XMLV7-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV7(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV7 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV7(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// XMLV8-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV8(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV8 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV8(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// XMLV9-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV9(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV9 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV9(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// XMLV10-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV10(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV10 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV10(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// XMLV11-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV11(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV11 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV11(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// XMLV12-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void ExportV12(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV12 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV12(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpFolder(folder);
        }

        /// <summary>
        /// VALLERA-Export im Dokumentviewer (Ordner)
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="sDir"></param>
        public void Export_VALLERA(Dralalio.UACommonUD.CFolder folder, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAll_VALLERA xmlExp = new Dralalio.UACommonUD.CExportXMLAll_VALLERA(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            // The folder variant of VALLERA reuses the exporter class and arguments of the stack
            // variant.
            xmlExp.ExpFolder(folder);
        }

        #endregion

        #region Export Doc

        /// <summary>
        /// Exportieren im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void Export(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAll xmlExp = new Dralalio.UACommonUD.CExportXMLAll(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            // Document exports pass one CCapUDDocument to ExpDocument, with the same sDir and
            // flags as the stack and folder exports.
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// XMLV2-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void ExportV2(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV2 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV2(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// XMLV3-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void ExportV3(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV3 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV3(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// VALLERA-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void Export_VALLERA(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAll_VALLERA xmlExp = new Dralalio.UACommonUD.CExportXMLAll_VALLERA(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            // This method and the other document overloads follow the same pattern, each with its
            // own exporter class.
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// XMLV5-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void ExportV5(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV5 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV5(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// XMLV6-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void ExportV6(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV6 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV6(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// XMLV7-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void ExportV7(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV7 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV7(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// XMLV8-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void ExportV8(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV8 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV8(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// XMLV9-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void ExportV9(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV9 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV9(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// XMLV10-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void ExportV10(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV10 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV10(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpDocument(doc);
        }

        /// <summary>
        /// XMLV11-Export im Dokumentviewer
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sDir"></param>
        public void ExportV11(Dralalio.UACommonUD.CCapUDDocument doc, string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV11 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV11(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpDocument(doc);
        }

        #endregion

        /// <summary>
        /// Exports the current stack to CSV with a BW_EXPORT profile. The profile is obtained
        /// through CSVSettingsMan, an exporter is built from it, and the exporter is handed to the
        /// CSV export dialog, which this method opens and then leaves to run.
        /// </summary>
        public void ExportCSV()
        {
            // SettingsProvider is cast to CSVProfileSettingsViewBuilder, and the profile result is
            // cast to CSVExpBWSettings. Either cast throws InvalidCastException if the object has
            // a different type, while a null result passes the cast unchanged. ProfileBW's Ask
            // flag and StdProfileName are passed to GetProfile.
            var csvExport = (Dralalio.UACommonUD.CSVConnector.Exporter.CSVExpBWSettings)Dralalio.UACommonUD.CSVConnector.CSVSettingsMan
                .GetProfile(_SystemContext, _UserContext, _MandantenContext, ((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_ExternFibu.SettingsProvider).ProfileExp.ProfileBW.Ask,
                            ((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_ExternFibu.SettingsProvider).ProfileExp.ProfileBW.StdProfileName,
                            Dralalio.UACommonUD.CSVConnector.SettingsProfile.ProfileType.BW_EXPORT,
                            typeof(Dralalio.UACommonUD.CSVConnector.Exporter.CSVExpBWSettings));
            // A null profile from GetProfile ends the method before any exporter or dialog is
            // created.
            if (csvExport == null)
                return;

            // Convert.ToInt32 turns the period into a number. A string such as "3" becomes 3, a
            // null becomes 0, and text that is not a whole number throws FormatException before
            // the dialog opens.
            int intAktBuPeriode = System.Convert.ToInt32(StapelManager.AktBUPeriode);

            // The exporter receives the Mandanten context, the period number, the profile and the
            // current stack. It is not run here but passed on to the dialog.
            var exporter = new Dralalio.UACommonUD.CSVConnector.Exporter.CSVExportBW(_MandantenContext, intAktBuPeriode, csvExport, StapelManager.GetCurrentStack());

            // Besides the exporter, the dialog gets the user's StrKuerzel, the MandantNr, the
            // Kanzlei and the UD connection string.
            var ddlg = new Dralalio.UACommonUD.CSVConnector.CDlgCSVExport(_UserContext.Data.StrKuerzel,
                                                                           _MandantenContext.Data.MandantNr,
                                                                           _MandantenContext.Data.Kanzlei,
                                                                           exporter,
                                                                           _SystemContext.Data.DBContext.ConnStrUD);
            // The result of ShowDialog is not checked, so this method ends the same way whether
            // the user runs or cancels the export.
            ddlg.ShowDialog();
        }

        /// <summary>
        /// Same flow as ExportCSV, but for the Personenkonten table with ProfilePK and the
        /// PK_EXPORT type. No booking period or stack is involved.
        /// </summary>
        public void ExportPkAsCSV()
        {
            var csvExport = (Dralalio.UACommonUD.CSVConnector.CSVExportSettings)Dralalio.UACommonUD.CSVConnector.CSVSettingsMan
                .GetProfile(_SystemContext, _UserContext, _MandantenContext, ((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_ExternFibu.SettingsProvider).ProfileExp.ProfilePK.Ask,
                            ((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_ExternFibu.SettingsProvider).ProfileExp.ProfilePK.StdProfileName, 
                            Dralalio.UACommonUD.CSVConnector.SettingsProfile.ProfileType.PK_EXPORT,
                            typeof(Dralalio.UACommonUD.CSVConnector.CSVExportSettings));
            if (csvExport == null)
                return;

            // The Personenkonten table is built from ExternFibu.Konten at this point, before the
            // dialog opens.
            var exporter = new Dralalio.UACommonUD.CSVConnector.CSVExportPK(csvExport, ExternFibu.Konten.BuildPersonenkontenDataTable());
            var ddlg = new Dralalio.UACommonUD.CSVConnector.CDlgCSVExport(_UserContext.Data.StrKuerzel,
                                                                           _MandantenContext.Data.MandantNr,
                                                                           _MandantenContext.Data.Kanzlei,
                                                                           exporter,
                                                                           _SystemContext.Data.DBContext.ConnStrUD);
            ddlg.ShowDialog();
        }

        /// <summary>
        /// Same flow as ExportPkAsCSV, but with ProfileSk, the SK_EXPORT type and the Sachkonten
        /// table in place of the Personenkonten.
        /// </summary>
        public void ExportSkAsCSV()
        {
            Dralalio.UACommonUD.CSVConnector.CSVExportSettings csvExport = (Dralalio.UACommonUD.CSVConnector.CSVExportSettings)Dralalio.UACommonUD.CSVConnector.CSVSettingsMan
                .GetProfile(_SystemContext, _UserContext, _MandantenContext,
                            ((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_ExternFibu.SettingsProvider).ProfileExp.ProfileSk.Ask,
                            ((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_ExternFibu.SettingsProvider).ProfileExp.ProfileSk.StdProfileName, 
                            Dralalio.UACommonUD.CSVConnector.SettingsProfile.ProfileType.SK_EXPORT,
                            typeof(Dralalio.UACommonUD.CSVConnector.CSVExportSettings));
            // A null profile returns before BuildSachkontenDataTable is called, so no account
            // table is built when no profile is chosen.
            if (csvExport == null)
                return;

            var exporter = new Dralalio.UACommonUD.CSVConnector.CSVExportSK(csvExport, ExternFibu.Konten.BuildSachkontenDataTable());
            var ddlg = new Dralalio.UACommonUD.CSVConnector.CDlgCSVExport(_UserContext.Data.StrKuerzel,
                                                                           _MandantenContext.Data.MandantNr,
                                                                           _MandantenContext.Data.Kanzlei,
                                                                           exporter,
                                                                           _SystemContext.Data.DBContext.ConnStrUD);
            ddlg.ShowDialog();
        }

        /// <summary>
        /// Exports the current stack through the ExportBW(stack, sDir) overload with an empty
        /// directory string. That overload takes the period from StapelManager.AktBUPeriode.
        /// </summary>
        public void ExportBW()
        {
            ExportBW(StapelManager.GetCurrentStack(), "");
        }
        /// <summary>
        /// Edits the refresh interval and the show-on-start option for the Vorgang list and applies
        /// a confirmed interval to the running UAVorgang timer at once.
        /// </summary>
        public void DlgDMSSettings()
        {
            // A stored interval of 0 is shown as 300000. For example, a stored 0 opens the dialog
            // with 300000, while a stored 60000 opens it with 60000.
            int nRefInt = _UserContext.Data.UD_Vorgang_RefreshInterval == 0 ? 300000 : _UserContext.Data.UD_Vorgang_RefreshInterval;

            var dlg = new global::UACommonDlg.DlgVorgangOptions(_UserContext.Data.StrKuerzel, common_cs.UniarchModul.UD,
                                                                nRefInt, _UserContext.Data.UD_VORGAENGE_ONSTART);

            // Only OK writes anything: the interval and the ShowOnStart flag are stored in the
            // user context and the timer is reset. Cancel leaves both the context and the timer
            // unchanged.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                System.Console.WriteLine("Selected RefreshInterval : {0}", dlg.RefreshInterval);
                _UserContext.Data.UD_Vorgang_RefreshInterval = dlg.RefreshInterval;
                _UserContext.Data.UD_VORGAENGE_ONSTART = dlg.ShowOnStart;
                UAVorgang.SetTimerInterval(dlg.RefreshInterval);
            }
        }

        /// <summary>
        /// Edits the job refresh interval, the show-on-start option and the filter for the current
        /// Mandant, using the same 0-to-300000 default as the Vorgang dialog.
        /// </summary>
        public void DlgJobSettings()
        {
            int nRefInt = _UserContext.Data.UD_Job_RefreshInterval == 0 ? 300000 : _UserContext.Data.UD_Job_RefreshInterval;

            var dlg = new global::UACommonDlg.DlgJobOptions(_UserContext.Data.StrKuerzel, common_cs.UniarchModul.UD,
                                                            nRefInt, _UserContext.Data.UD_JOBS_ONSTART, _UserContext.Data.EnableJobCtrlMandFilter);

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                System.Console.WriteLine("Selected RefreshInterval : {0}", dlg.RefreshInterval);
                // The three values go into the user context before the running job objects are
                // touched, so they are stored even when UAJob is null.
                _UserContext.Data.UD_Job_RefreshInterval = dlg.RefreshInterval;
                _UserContext.Data.UD_JOBS_ONSTART = dlg.ShowOnStart;
                _UserContext.Data.EnableJobCtrlMandFilter = dlg.FilterCurrentMandant;

                // The live update runs only when job control exists. In that case the server
                // polling interval and the job-control timer both get the new interval, and then
                // the job entries are reloaded.
                if (UAJob != null)
                {
                    this.SetJobServerPoolingInterval(dlg.RefreshInterval);
                    UAJob.SetJobCtrlTimerInterval(dlg.RefreshInterval);
                    UAJob.RefreshJobEntrys();
                }
            }
        }

        /// <summary>
        /// Opens the Fibu settings dialog with only the Kontenimport settings visible. When
        /// MandantNr equals -1, nothing is opened.
        /// </summary>
        public void KontenImportSettings()
        {
            if (!_MandantenContext.Data.MandantNr.Equals(-1))
            {
                // OnlyKontenimportSettingsVisible is true only for the duration of the
                // DlgFibuSettings call and is set back to false when that call returns, so a later
                // direct call to DlgFibuSettings shows the full dialog.
                _ExternFibu.SettingsProvider.OnlyKontenimportSettingsVisible = true;
                DlgFibuSettings();
                _ExternFibu.SettingsProvider.OnlyKontenimportSettingsVisible = false;
            }
        }

        /// <summary>
        /// Stores how Kostenstellen are split, plus the MapUnboundToMain option, and reports the
        /// outcome as a BoolResult instead of throwing.
        /// </summary>
        public UAManagement.BoolResult SetKostenstellenAufteilungsArt(int nKostenStellenAufteilungsArt, bool bMapUnboundToMain = false)
        {
            // Only 0 to 3 inclusive are accepted. For example, 4 or -1 returns false with the
            // message, and nothing is stored.
            if (nKostenStellenAufteilungsArt < 0 || nKostenStellenAufteilungsArt > 3)
                return new UAManagement.BoolResult(false, "Der Wert für die nKostenStellenAufteilungsArt darf nur 0, 1, 2 oder 3 entsprechen!");

            // The split type goes to _SystemContext.Data, while the MapUnboundToMain flag goes to
            // the base system context that GetBaseSystemContext returns. These are two separate
            // stores.
            _SystemContext.Data.KostAufteilungArt = nKostenStellenAufteilungsArt;
            _SystemContext.Data.GetBaseSystemContext().KostenstellenAufteilungMapUnboundToMain = bMapUnboundToMain;

            // Success carries an empty message string.
            return new UAManagement.BoolResult(true, "");
        }

        /// <summary>
        /// Methode zum aufruf des Dialogs für die Fibu Settings
        /// </summary>
        public void DlgFibuSettings()
        {
            // When MandantNr equals -1, the method does nothing. Otherwise the provider is filled,
            // the dialog is shown, and values are written back only on OK.
            if (!_MandantenContext.Data.MandantNr.Equals(-1))
            {
                // The current auto-import flags are copied into the provider first, so the dialog
                // opens with the values this instance already holds.
                _ExternFibu.SettingsProvider.Debitoren = AutoDebitorenImport;
                _ExternFibu.SettingsProvider.Kreditoren = AutoKreditorenImport;
                _ExternFibu.SettingsProvider.Sachkonten = AutoSachkontenImport;
                // The stored number is converted to its string form and parsed into the enum. A
                // numeric string always parses, so a stored 2 becomes the enum value 2 and is put
                // into the CSV import settings. If parsing failed, the provider's setting would
                // stay as it was.
                var tmpImporterKontoNr = Dralalio.UACommonUD.FibuSettingsCtrl.INT_CONVERT_OPTIONS_IMP_NR.ASK_USER;
                if (System.Enum.TryParse<Dralalio.UACommonUD.FibuSettingsCtrl.INT_CONVERT_OPTIONS_IMP_NR>(_MandantenContext.Data.CSVImp_KontoNrConvertMode.ToString(), out tmpImporterKontoNr))
                    ((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_ExternFibu.SettingsProvider).ProfileImp.FieldConvertSettings.KontoNrConvertMode_EN = tmpImporterKontoNr;

                Dralalio.UACommonUD.DlgAppSettings dlg = new
                    Dralalio.UACommonUD.DlgAppSettings(_ExternFibu.SettingsProvider, "Fibu-Einstellungen");

                // Cancel writes nothing back to the auto-import properties, the Mandanten context
                // or the database.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    AutoDebitorenImport = _ExternFibu.SettingsProvider.Debitoren;
                    AutoKreditorenImport = _ExternFibu.SettingsProvider.Kreditoren;
                    AutoSachkontenImport = _ExternFibu.SettingsProvider.Sachkonten;
                    // The chosen conversion mode is stored as its int value, the same form that is
                    // parsed back into the enum above on the next call.
                    _MandantenContext.Data.CSVImp_KontoNrConvertMode = (int)((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_ExternFibu.SettingsProvider).ProfileImp.FieldConvertSettings.KontoNrConvertMode_EN;
                    // SaveToDB runs last, after the instance and the Mandanten context have taken
                    // the new values.
                    _ExternFibu.SettingsProvider.SaveToDB();
                }
            }
        }

        public void DlgZUGFeRDKontierungsVorschlag()
        {
            // Opens the ZUGFeRD settings dialog with ExternFibu and the two contexts. The dialog
            // result is not checked.
            var dlg = new Dralalio.UACommonDlg.DlgZUGFeRDSettings(this.ExternFibu, MandantenContext, SystemContext);

            dlg.ShowDialog();
        }

        /// <summary>
        /// The document, folder and stack overloads differ only in the object passed to
        /// _ExternFibu.ExportBW. All three take the period from StapelManager.AktBUPeriode, the
        /// MandantNr and the user's StrKuerzel, and pass an empty last argument.
        /// </summary>
        public void ExportBW(Dralalio.UACommonUD.CCapUDDocument doc, string sDir) { _ExternFibu.ExportBW(doc, StapelManager.AktBUPeriode, _MandantenContext.Data.MandantNr, _UserContext.Data.StrKuerzel, ""); }

        public void ExportBW(Dralalio.UACommonUD.CFolder folder, string sDir) { _ExternFibu.ExportBW(folder, StapelManager.AktBUPeriode, _MandantenContext.Data.MandantNr, _UserContext.Data.StrKuerzel, ""); }

        public void ExportBW(Dralalio.UACommonUD.CStack stack, string sDir) { _ExternFibu.ExportBW(stack, StapelManager.AktBUPeriode, _MandantenContext.Data.MandantNr, _UserContext.Data.StrKuerzel, ""); }

        /// <summary>
        /// Writes the generic XML export of the current stack into sDir. The default case of
        /// ExportFibu calls this method with the folder the user picked.
        /// </summary>
        public void ExportFibu(string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAll xmlExp = new Dralalio.UACommonUD.CExportXMLAll(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(StapelManager.GetCurrentStack());
        }

        /// <summary>
        /// Same as ExportFibu(string), but with the V2 exporter class.
        /// </summary>
        public void ExportFibuV2(string sDir)
        {
            Dralalio.UACommonUD.CExportXMLAllV2 xmlExp = new Dralalio.UACommonUD.CExportXMLAllV2(_SystemContext, _MandantenContext, _UserContext, sDir, _ExternFibu, false, true);
            xmlExp.ExpStapel(StapelManager.GetCurrentStack());
        }


        /// <summary>
        /// Methode zum aufruf des Dialogs für die Server Settings
        /// </summary>
        public void WCFServerSettings()
        {
            // Opens the server manager for the UD module.
            Dralalio.Common.Dlg.DlgServerManager dlg = new Dralalio.Common.Dlg.DlgServerManager(_SystemContext, _UserContext, common_cs.UniarchModul.UD);

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // After OK, the server of the job object is reinitialized when one exists, so
                // changed server settings reach it. Without job control, only the dialog's own
                // changes apply.
                if(_UAJob != null)
                    _UAJob.ReInitializeServer();
            }
        }

        /// <summary>
        /// Methode zum aufruf des Dialogs für die BookingHotKeys Settings
        /// </summary>
        public void BookingHotKeysSettings()
        {
            // Opens the quick-booking key dialog for the user context. The result is not checked.
            var dlg = new Dralalio.Common.Dlg.DlgSchnellBuch(_UserContext);

            dlg.ShowDialog();
        }

        /// <summary>
        /// Blank-page length, kept both in the user setting LEERDOK and in the static
        /// UAScan.LenBlankPages.
        /// </summary>
        public int LenBlankPages
        {
            get
            {
                // Reading the property also writes LEERDOK into the static field, so any value set
                // on UAScan directly is overwritten by the user setting whenever this getter runs.
                Dralalio.Common.UAScan.LenBlankPages = _UserContext.Data.LEERDOK;
                return Dralalio.Common.UAScan.LenBlankPages;
            }
            set
            {
                // The user setting is written first and then copied to UAScan, so both hold the
                // same value afterwards.
                _UserContext.Data.LEERDOK = value;
                Dralalio.Common.UAScan.LenBlankPages = _UserContext.Data.LEERDOK;
            }
        }

        /// <summary>
        /// Methode zum aufruf des Dialogs für die Pflichtfelder Settings
        /// </summary>
        public void MandatoryFieldSettings()
        {
            // The dialog class depends on Fibu: ADATAFIBU gets DlgPflichtAdata, and every other
            // value gets DlgPflicht.
            System.Windows.Forms.Form dlg;
            if (_SystemContext.Data.Fibu == Dralalio.Context.FIBU.ADATAFIBU)
                dlg = new global::UACommonDlg.DlgPflichtAdata(_SystemContext, _MandantenContext);
            else
                dlg = new Dralalio.Common.Dlg.DlgPflicht(_SystemContext, _MandantenContext);
            // After OK, the required fields of the current stack are checked again, so documents
            // already loaded are judged by the new rules. Cancel triggers no check.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                PruefePflichtfelderCurrentStack();
        }

        /// <summary>
        /// Methode zum aufruf des Dialogs für die Aktive Felder Settings
        /// </summary>
        public void ActiveFieldsSettings()
        {
            // Chooses the ADATA or standard active-fields dialog in the same way as
            // MandatoryFieldSettings. Here, however, the result is not checked and nothing is
            // checked again afterwards.
            System.Windows.Forms.Form dlg;
            if (_SystemContext.Data.Fibu == Dralalio.Context.FIBU.ADATAFIBU)
                dlg = new global::UACommonDlg.DlgActiveAdata(_SystemContext, _MandantenContext);
            else
                dlg = new Dralalio.Common.Dlg.DlgActive(_SystemContext, _MandantenContext);

            dlg.ShowDialog();
        }

        /// <summary>
        /// Stores any int without a range check and always returns true. Per the loader's comment,
        /// the meaningful values are 0, 1 and 2.
        /// </summary>
        public bool SaveDocAutosaveSetting(int nOption)
        {
            _UserContext.Data.DocAutoSave_UD = nOption;
            return true;
        }

        /// <summary>
        /// Lädt das aktuelle Autosave-Setting des angemeldeten Benutzers aus der Datenbank.
        /// </summary>
        /// <returns>Gibt die Zahl der Einstellung zurück: (0=nicht aktiv, 1=je Aktenordner, 2=alles)</returns>
        public int LoadDocAutosaveSetting()
        {
            // A DlgAutoSave object is built but never shown; it is used only to call
            // LoadAutosaveOption with Modul and the user context.
            return new Dralalio.Common.Dlg.DlgAutoSave(Modul, _UserContext).LoadAutosaveOption();
        }

        /// <summary>
        /// Opens the same quick-booking dialog as BookingHotKeysSettings. The Obsolete attribute
        /// makes the compiler warn at each call site.
        /// </summary>
        [System.Obsolete("Bitte benutzen Sie \"BookingHotKeysSettings\" statt dessen.")]
        public void KeyMappingSettings()
        {
            var dlg = new Dralalio.Common.Dlg.DlgSchnellBuch(_UserContext);

            dlg.ShowDialog();
        }

        public void ExternDMS()
        {
            // The external DMS dialog receives Modul and all three contexts. Its result is not
            // checked.
            Dralalio.Common.Dlg.DlgDmsExpIni dlg =
                new Dralalio.Common.Dlg.DlgDmsExpIni(Modul, _SystemContext, _UserContext, _MandantenContext);

            dlg.ShowDialog();
        }

        public void ParallelOCRSettingsDlg()
        {
            // The dialog opens with the current OCR_PARALLEL value from the system context.
            var dlgParallelOcr = new Dralalio.UACommonDlg.DlgParallelOcr(SystemContext.Data.OCR_PARALLEL);
            if (dlgParallelOcr.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // On OK, the new count is stored twice: in the system context, and through
                // WritePrivateProfileString under section "OCR", key "OCR_PARALLEL", in the file
                // that GetStartInfoPath names. This makes the value persist outside the running
                // instance.
                SystemContext.Data.OCR_PARALLEL = dlgParallelOcr.nParOcr;
                UAManagement.Helpers.CHelpFunctions.WritePrivateProfileString("OCR", "OCR_PARALLEL", _SystemContext.Data.OCR_PARALLEL.ToString(), UAManagement.Helpers.CHelpFunctions.GetStartInfoPath());
            }
        }
    }
}
