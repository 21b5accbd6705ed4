/*
 * Builds a CSV export of booking rows from captured documents, folders or a stack, and marks the
 * exported documents afterwards. CSVExportBW is the CSVExporter. Its GetSourceTable has
 * CExportBWTab start a fresh table with BeginExport, fills it from the export items, and records
 * the earliest and latest document date in the settings. GetSourceColDescription lists the output
 * columns and their order. CExportBWTab turns each green, not yet FIBU-exported document into one
 * row per split row, or one row without splits, and writes Belegnummer and deep links unless
 * previewing. Export calls EndExport only after the base export succeeds; EndExport then flags and
 * locks every document collected in that run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;


using common_cs;
using Dralalio.UACommonUD;
using Dralalio.Common;
using Dralalio.DB;
using Dralalio.Context;
using UAManagement.Archiv;
using UAManagement.Archiv.AROFieldFunction;

namespace Dralalio.UACommonUD.CSVConnector.Exporter
{
    #region CSVExpBWSettings
    /// <summary>
    /// Settings profile of type BW_EXPORT. CSVExportBW fills the header values below at run time.
    /// Because they are XmlIgnore they are not persisted with the profile, and ReadOnly keeps them
    /// from being edited in the view.
    /// </summary>
    public class CSVExpBWSettings : CSVExportSettings
    {
        private string _NKZ = "";
        private int _Mandant = 0;
        private int _Periode = 0;
        /// <summary>
        /// The date fields start at construction time and stay there unless GetSourceTable finds at
        /// least one row.
        /// </summary>
        private DateTime _dtVon = DateTime.Now;
        private DateTime _dtBis = DateTime.Now;

        public CSVExpBWSettings() : base()
        { }

        public CSVExpBWSettings(Dralalio.Context.CSystemContextData systemContext, Dralalio.Context.CUserContextData userContext
            , Dralalio.Context.CMandantContextData mandantContext, string sProfileName)
          : base(systemContext, userContext, mandantContext, sProfileName, SettingsProfile.ProfileType.BW_EXPORT)
        { }

        [DisplayName("Kürzel")]
        [Description("Namenskürzel in der Austauschdatei.")]
        [System.Xml.Serialization.XmlIgnore]
        [ReadOnly(true)]
        public string NKZ
        {
            get { return _NKZ; }
            set { _NKZ = value; }
        }

        [DisplayName("Mandant")]
        [Description("Aktuelle Mandantennummer")]
        [TypeConverter(typeof(Int32Converter))]
        [System.Xml.Serialization.XmlIgnore]
        [ReadOnly(true)]
        public int Mandant
        {
            get { return _Mandant; }
            set { _Mandant = value; }
        }

        [DisplayName("Buchungsperiode")]
        [Description("Aktuelle Buchungsperiode")]
        [TypeConverter(typeof(Int32Converter))]
        [System.Xml.Serialization.XmlIgnore]
        [ReadOnly(true)]
        public int Periode
        {
            get { return _Periode; }
            set { _Periode = value; }
        }

        [DisplayName("Buchungen von")]
        [Description("Frühestes Buchungsdatum.")]
        [System.Xml.Serialization.XmlIgnore]
        [ReadOnly(true)]
        public DateTime Dt_Von
        {
            get { return _dtVon; }
            set { _dtVon = value; }
        }

        [DisplayName("Buchungen bis")]
        [Description("Spätestes Buchungsdatum.")]
        [System.Xml.Serialization.XmlIgnore]
        [ReadOnly(true)]
        public DateTime DtBis
        {
            get { return _dtBis; }
            set { _dtBis = value; }
        }


        protected override void CreateMainView(common_cs.AppSettings.CSettingView sv)
        {
            // The base view is built first, then this instance and its runtime type are passed to
            // AddClassProperties with the group name Vorlauf.
            base.CreateMainView(sv);
            
            sv.AddClassProperties(this, "Vorlauf", this.GetType());
        }

    }
    #endregion CSVExpBWSettings
    //--------------------------------------------------------------------
    #region CSVExportBW
 
    public class CSVExportBW : CSVExporter
    {
        /// <summary>
        /// Holds the items to export; GetSourceTable chooses the export path from the type of the
        /// first element.
        /// </summary>
        private CSVExpBWSettings _settings;
        private IStackItem[] _expItem;
        private FIBU _Fibu;
        /// <summary>
        /// Does the row building. It is created once per exporter, and each BeginExport call resets
        /// its per-run state.
        /// </summary>
        private CExportBWTab _BWTabExp = null;
        private CMandantContext _MandantenContext = null;

        /// <summary>
        /// Copies user short name, Mandant number and period into the shared settings object so
        /// they show in the settings view. The single item is wrapped into a one-element array so
        /// both constructors feed the same code paths.
        /// </summary>
        public CSVExportBW(CMandantContext md, int iPeriode, CSVExpBWSettings settings, Dralalio.UACommonUD.IStackItem expItem)
            : base(settings)
        {
            _MandantenContext = md;
            _settings = settings;
            _settings.NKZ = md.Data.UserContext.Data.StrKuerzel;
            _settings.Mandant = md.Data.MandantNr;
            _settings.Periode = iPeriode;
            _expItem = new IStackItem[] { expItem };

            _Fibu = md.Data.SystemContext.Data.Fibu;
            _BWTabExp = new CExportBWTab(md);
        }

        /// <summary>
        /// Takes the array as is. Every element is expected to have the type of the first one,
        /// because GetSourceTable casts all elements to that type.
        /// </summary>
        public CSVExportBW(CMandantContext md, int iPeriode, CSVExpBWSettings settings, Dralalio.UACommonUD.IStackItem[] expItem)
            : base(settings)
        {
            _MandantenContext = md;
            _settings = settings;
            _settings.NKZ = md.Data.UserContext.Data.StrKuerzel;
            _settings.Mandant = md.Data.MandantNr;
            _settings.Periode = iPeriode;
            _expItem = expItem;

            _Fibu = md.Data.SystemContext.Data.Fibu;
            _BWTabExp = new CExportBWTab(md);
        }

        /// <summary>
        /// BeginExport creates an empty table with custom and deep-link columns and resets the
        /// document list. The Exp call then fills that same table instance, and the date range of
        /// its rows is written to the settings. BeginExport also stores bPreview, which stops
        /// ExpDocument from writing Belegnummer or deep links.
        /// </summary>
        public override System.Data.DataTable GetSourceTable(bool bPreview)
        {
            dSBewegungsDaten.SYS_BU_MAINDataTable result = _BWTabExp.BeginExport(_MandantenContext.Data.SystemContext, bPreview);

            // An empty item array yields an empty table. Array.ConvertAll casts every item, so
            // mixing documents and folders throws InvalidCastException. For a stack only the first
            // element is exported, and items of any other type add no rows.
            if (_expItem.Length > 0)
            {
                if (_expItem[0] is CCapUDDocument)
                    _BWTabExp.ExpDocuments(Array.ConvertAll(_expItem, item => (CCapUDDocument)item));
                else if (_expItem[0] is CFolder)
                    _BWTabExp.ExpFolders(Array.ConvertAll(_expItem, item => (CFolder)item));
                else if (_expItem[0] is CStack)
                    _BWTabExp.ExpStapel((CStack)_expItem[0]);
            }

            double dSumm = 0;
            // MaxValue and MinValue act as sentinels that any real date replaces. For example,
            // rows dated the 3rd and the 10th of a month give dtFirst = the 3rd and dtLast = the
            // 10th.
            DateTime dtFirst = DateTime.MaxValue;
            DateTime dtLast = DateTime.MinValue;
            for (int i = 0; i < result.Count; i++)
            {
                dSumm += result[i].BRUTTO;

                DateTime dtCurrent = result[i].BELEGDATUM;
                if (dtCurrent.CompareTo(dtFirst) < 0)
                    dtFirst = dtCurrent;

                if (dtCurrent.CompareTo(dtLast) > 0)
                    dtLast = dtCurrent;
            }

            // When the table has no rows the sentinels survive, and the settings keep their
            // previous Dt_Von and DtBis.
            if (dtFirst != DateTime.MaxValue)
                _settings.Dt_Von = dtFirst;

            if (dtLast != DateTime.MinValue)
                _settings.DtBis = dtLast;

            return result;
        }


        /// <summary>
        /// Describes the CSV columns in output order. Each ColumnDescription pairs a caption with a
        /// SYS_BU_MAIN column name, and ColIndex is its position. Fälligkeit is left out for DATEV,
        /// so there are 17 fixed columns for DATEV and 18 otherwise.
        /// </summary>
        public override List<ColumnDescription> GetSourceColDescription()
        {
            // A fresh empty table, used only to read column names and DataColumn objects; no rows
            // are loaded.
            dSBewegungsDaten.SYS_BU_MAINDataTable dtSource = new dSBewegungsDaten.SYS_BU_MAINDataTable();

            List<ColumnDescription> lstResult = new List<ColumnDescription>();

            lstResult.Add(new ColumnDescription("WKZ", dtSource.WKZColumn.ColumnName));
            lstResult.Add(new ColumnDescription("Betrag", dtSource.BRUTTOColumn.ColumnName));

            lstResult.Add(new ColumnDescription("S/H.", dtSource.SHColumn.ColumnName));
            lstResult.Add(new ColumnDescription("SL", dtSource.SL_BUColumn.ColumnName));
            lstResult.Add(new ColumnDescription("G-Konto", dtSource.GKONTOColumn.ColumnName));
            lstResult.Add(new ColumnDescription("Belegfeld 1", dtSource.BELEGFELD1Column.ColumnName));
            lstResult.Add(new ColumnDescription("Datum", dtSource.BELEGDATUMColumn.ColumnName));
            lstResult.Add(new ColumnDescription("Konto", dtSource.KONTOColumn.ColumnName));
            lstResult.Add(new ColumnDescription("Text", dtSource.BUTEXTColumn.ColumnName));
            lstResult.Add(new ColumnDescription("UStId", dtSource.UST_IDColumn.ColumnName));
            lstResult.Add(new ColumnDescription("Kost 1", dtSource.KOST1Column.ColumnName));
            lstResult.Add(new ColumnDescription("Kost 2", dtSource.KOST2Column.ColumnName));
            lstResult.Add(new ColumnDescription("Kost Menge", dtSource.KOSTMENGEColumn.ColumnName));
            lstResult.Add(new ColumnDescription("Belegfeld 2", dtSource.BELEGFELD2Column.ColumnName));
            lstResult.Add(new ColumnDescription("UKNR", dtSource.UKNRColumn.ColumnName));
            if (_Fibu != FIBU.DATEV) lstResult.Add(new ColumnDescription("Fälligkeit", dtSource.FAELLIGKEITColumn.ColumnName));
            lstResult.Add(new ColumnDescription("Netto", dtSource.NETTOColumn.ColumnName));
            lstResult.Add(new ColumnDescription("MWST", dtSource.MWSTColumn.ColumnName));


            List<string> colCaptions = new List<string>();
            int iSrcIndex = 0;
            // Binds each fixed entry to its DataColumn by name and records its caption, so custom
            // fields with an equal external name can be skipped below.
            for (int i = 0; i < lstResult.Count; i++)
            {
                lstResult[i].ColIndex = i;
                lstResult[i].Column = dtSource.Columns[lstResult[i].ColName];
                iSrcIndex = i;

                colCaptions.Add(lstResult[i].ColCaption);
            }

            // Zusatzfelder (aus Rechnungsordner)
            Feldbeschreibung[] fieldsRO = CAROFieldHelpers.GetRechnungsordnerCustomFields(_MandantenContext.Data.SystemContext.Data.DBContext.ConnStrUD, 
                _MandantenContext.Data.SystemContext.Data.Fibu, false);

            // After the loop iSrcIndex holds the last fixed index. This increment makes custom
            // fields and DeepLink continue without a gap, e.g. from 18.
            iSrcIndex++;
            // A custom field whose external name equals a fixed caption is left out. The check
            // runs against fixed captions only, because added custom fields are not put into
            // colCaptions. Custom entries get new string DataColumns of at most 255 characters
            // that do not belong to dtSource.
            if (fieldsRO != null)
            {
                foreach (Feldbeschreibung fieldRO in fieldsRO)
                {
                    if (!colCaptions.Contains(fieldRO._externName))
                    {
                        ColumnDescription cd = new ColumnDescription(fieldRO._externName, fieldRO.InternName);
                        cd.Column = new DataColumn(fieldRO._externName, typeof(System.String));
                        cd.Column.MaxLength = 255;
                        cd.ColIndex = iSrcIndex++;
                        
                        lstResult.Add(cd);
                    }
                }
            }

            // Uses the same condition under which BeginExport adds the DeepLink table column and
            // SetZusatzfelder fills it, so the list and the table stay in step.
            if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport > 0 
                && !string.IsNullOrEmpty(_MandantenContext.Data.SystemContext.Data.UAWebHostUri))
            {
                ColumnDescription cd = new ColumnDescription("DeepLink", "DeepLink");
                cd.Column = new DataColumn("DeepLink", typeof(System.String));
                cd.Column.MaxLength = 255;
                cd.ColIndex = iSrcIndex++;

                lstResult.Add(cd);
            }

            return lstResult;
        }


        /// <summary>
        /// Documents are marked as exported only after the base export reports success; on failure
        /// they keep their state. EndExport walks the list that BeginExport created, so
        /// GetSourceTable must have run on this exporter first.
        /// </summary>
        public override bool Export(string sOutFileName)
        {
            if (base.Export(sOutFileName))
            {
                _BWTabExp.EndExport();

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Row builder for CSVExportBW. BeginExport prepares the table and document list, ExpDocument
    /// appends the rows of one document, and EndExport marks the collected documents.
    /// </summary>
    internal class CExportBWTab : CExport
    {
        private List<CCapUDDocument> _lstValidDocs;
        private dSBewegungsDaten.SYS_BU_MAINDataTable _BWTable;
        private Feldbeschreibung[] _CustomFields;
        private CMandantContext _MandantenContext = null;
        private bool _bPreview = false;


        public CExportBWTab(CMandantContext md)
        {
            _MandantenContext = md;
        }

        /// <summary>
        /// Open and Close do nothing and report success; rows go into an in-memory table.
        /// </summary>
        protected override bool Close()
        {
            return true;
        }

        protected override bool Open()
        {
            return true;
        }


        /// <summary>
        /// Returns true for documents it skips as well, so skipping is not a failure. It returns
        /// false only when Open fails.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            if (!bIsOpen)
            {
                bIsOpen = Open();
            }
            if (!bIsOpen)
                return false;
            

            // Documents already FIBU-exported, or whose signal light is not green, are skipped
            // without rows and are not collected for EndExport.
            if ((Heftung.ExportStatus != ExportingState.NONE) && Heftung.ExportStatus.HasFlag(ExportingState.FIBU_EXPORTED))
                return true;

            if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                return true;

            // The index is loaded fresh by Guid. Its main row and split table are the source of
            // every exported row.
            UDDocIndex idx = new UDDocIndex(Heftung.SystemContext);
            idx.LoadFromDB(Heftung.SystemContext, Heftung.Guid);

            // Belegnummer setzen - nur wenn keine Vorschau erstellt wird
            using (OdbcConnection connSys = new OdbcConnection(_MandantenContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                // One connection serves both Belegnummer assignment and deep-link storage. It is
                // closed at the end of the using block, before rows are built.
                connSys.Open();

                // In preview nothing is written back. Otherwise the index is saved only when
                // UpdateBelegNr returns true.
                if (!_bPreview && idx.UpdateBelegNr(_MandantenContext, connSys))
                    idx.SaveToDB(_MandantenContext.Data.SystemContext, Heftung.Guid);

                if (!_bPreview && _MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport > 0
                    && !string.IsNullOrEmpty(_MandantenContext.Data.SystemContext.Data.UAWebHostUri))
                {
                    try
                    {
                        // Message boxes are suppressed while ArchivierenIntern runs, and the
                        // previous setting is restored after a normal run.
                        bool bMsgSuppress = Heftung.SuppressMessageBox;
                        Heftung.SuppressMessageBox = true;
                        if (Heftung.ArchivStatus == ArchivingState.ARCHIVED) // Wenn Archivierstatus bereits 'ARCHIVED' ist, muss der Archivier-Anstoß auf 'NOT_ARCHIVED' zurückgesetzt werden.
                            Heftung.ArchivStatus = ArchivingState.NOT_ARCHIVED;

                        CCapUDDocument.ArchivierenInternResult res = Heftung.ArchivierenIntern();
                        if (res == CCapUDDocument.ArchivierenInternResult.OK)
                        {
                            if (!string.IsNullOrEmpty(Heftung.ArchivID))
                            {
                                UAManagement.Viewer.DeepLinkInfo dlInfo = new UAManagement.Viewer.DeepLinkInfo();
                                dlInfo.Hostname = _MandantenContext.Data.SystemContext.Data.UAWebHostUri;
                                dlInfo.IssuedFrom = _MandantenContext.Data.UserContext.Data.StrKuerzel;
                                // DeepLinkModeByExport 1 issues the link to GAST; any larger mode
                                // issues it to HAS_ARC_FOLDER_RIGHT.
                                if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport == 1)
                                    dlInfo.IssuedTo = "GAST";
                                else
                                    dlInfo.IssuedTo = "HAS_ARC_FOLDER_RIGHT";

                                dlInfo.ValidFrom = DateTime.Now;
                                dlInfo.DocUID = Heftung.ArchivID;
                                // A new GUID in N format: 32 hex digits without hyphens,
                                // upper-cased. It becomes the PID parameter of the link.
                                dlInfo.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
                                dlInfo.Source = UAManagement.Viewer.DL_DOC_SOURCE.ARCHIVE;
                                dlInfo.IssueType = UAManagement.Viewer.ISSUE_TYPE.DOCUMENT_VIEW;

                                UAManagement.Viewer.DeepLinkMng.SavePublishDeepLinkToDB(dlInfo, connSys);

                                // The link goes into the DEEP_LINK index field and is saved;
                                // SetZusatzfelder later copies it into the DeepLink column.
                                string sDeepLink = dlInfo.Hostname + "/PDV?PID=" + dlInfo.PublishUID;
                                idx.SetIndexField("DEEP_LINK", sDeepLink);
                                idx.SaveToDB(_MandantenContext.Data.SystemContext, Heftung.Guid);
                            }
                        }
                        Heftung.SuppressMessageBox = bMsgSuppress;
                    }
                    catch
                    {
                        // A failure while archiving or creating the link only sets the error
                        // message; the document's rows are still built below.
                        _sLastErrorMessage = "Der Deep-Link konnte nicht erzeugt werden.";
                    }
                }
            }
            //--- Ab hier Inhalt in Export-Tabelle übernehmen:
            if (idx.Sys_bu_SplitDataTable.Rows.Count > 0)
            {
                for (int i = 0; i < idx.Sys_bu_SplitDataTable.Rows.Count; i++)
                {
                    dSBewegungsDaten.SYS_BU_SPLITRow rowSplit = (dSBewegungsDaten.SYS_BU_SPLITRow)idx.Sys_bu_SplitDataTable.Rows[i];
                    dSBewegungsDaten.SYS_BU_MAINRow newMainRow = _BWTable.NewSYS_BU_MAINRow();
                    newMainRow.ItemArray = (object[])idx.Sys_bu_MainRow.ItemArray.Clone();

                    newMainRow.HEFT_ID = string.Format("{0}_{1}", newMainRow.HEFT_ID, i.ToString());
                    // Amounts are stored unsigned and rounded to two decimals, and the sign moves
                    // to SH. A split BRUTTO of -119.00 gives BRUTTO 119.00 and SH H, +50.00 gives
                    // S, and zero counts as H.
                    newMainRow.BRUTTO = NormDouble(Math.Abs(rowSplit.BRUTTO));
                    newMainRow.NETTO = NormDouble(Math.Abs(rowSplit.NETTO));
                    newMainRow.SH = rowSplit.BRUTTO <= 0 ? "H" : "S";
                    newMainRow.SL_BU = rowSplit.SL_BU;
                    newMainRow.GKONTO = rowSplit.GKONTO;
                    newMainRow.BUTEXT = rowSplit.BUTEXT;
                    newMainRow.KOST1 = rowSplit.KOST1;
                    newMainRow.KOST2 = rowSplit.KOST2;
                    newMainRow.KOSTMENGE = rowSplit.KOSTMENGE;
                    newMainRow.BELEGFELD2 = rowSplit.BELEGFELD2;
                    newMainRow.UKNR = rowSplit.UKNR;
                    newMainRow.MWST = NormDouble(rowSplit.MWST);


                    SetZusatzfelder(idx, newMainRow);

                    _BWTable.AddSYS_BU_MAINRow(newMainRow);
                }
            }
            else
            {
                // Without splits, one row is copied from the main row. Only BRUTTO (made unsigned)
                // and MWST are normalized; SH and NETTO keep the main row's values.
                dSBewegungsDaten.SYS_BU_MAINRow newMainRow = _BWTable.NewSYS_BU_MAINRow();
                newMainRow.ItemArray = (object[])idx.Sys_bu_MainRow.ItemArray.Clone();

                newMainRow.BRUTTO = NormDouble(Math.Abs(newMainRow.BRUTTO));
                newMainRow.MWST = NormDouble(newMainRow.MWST);

                SetZusatzfelder(idx, newMainRow);

                _BWTable.AddSYS_BU_MAINRow(newMainRow);
            }

            // Each document is collected once even if it is exported twice in one run, so
            // EndExport marks it once.
            if (!_lstValidDocs.Contains(Heftung))
                _lstValidDocs.Add(Heftung);

            return true;
        }

        /// <summary>
        /// Copies custom field values from the index, looked up by external name, into the row
        /// under the internal column name. Empty values, unparsable values and default dates are
        /// skipped, and the cell keeps the value copied from the main row.
        /// </summary>
        private void SetZusatzfelder(UDDocIndex idx, dSBewegungsDaten.SYS_BU_MAINRow newMainRow)
        {
            // Zusatzfelder (aus Rechnungsordner)
            if (_CustomFields != null && _CustomFields.Length > 0)
            {
                foreach (Feldbeschreibung field in _CustomFields)
                {
                    if (idx.IndexFields.ContainsKey(field._externName))
                    {
                        string szFieldvalue = idx.IndexFields[field._externName];
                        if (string.IsNullOrEmpty(szFieldvalue))
                        {
                            continue;
                        }

                        // Datumsfeld
                        if (field.art == 14)
                        {
                            // A date field must parse and must not be the default date; it is then
                            // written as dd.MM.yyyy.
                            DateTime dt;
                            if (DateTime.TryParse(szFieldvalue, out dt))
                            {
                                if (!UAManagement.Helpers.CHelpFunctions.IsDefaultDateTime(dt))
                                    szFieldvalue = dt.ToString("dd.MM.yyyy");
                                else
                                    continue;
                            }
                            else
                                continue;
                        }

                        // These tests look at the value already in the cell from the main row. If
                        // it is a double or an int, the text must parse as one or the field is
                        // skipped. A DBNull cell, or a string column added by BeginExport, takes
                        // any text.
                        if (((DataRow)newMainRow)[field._internName] is double)
                        {
                            double dValue;
                            if (!double.TryParse(szFieldvalue, out dValue)) // Double Field darf keine String enthalten.
                                continue;
                        }

                        if (((DataRow)newMainRow)[field._internName] is int)
                        {
                            int iValue;
                            if (!int.TryParse(szFieldvalue, out iValue)) // Integer Field darf keinen String enthalten.
                                continue;
                        }

                        ((DataRow)newMainRow)[field._internName] = szFieldvalue;
                    }
                }
            }

            // The DeepLink cell exists only under the condition BeginExport used to add it. Any
            // exception from the lookup or the assignment is ignored, and the cell keeps its
            // previous value.
            if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport > 0
                && !string.IsNullOrEmpty(_MandantenContext.Data.SystemContext.Data.UAWebHostUri))
            {
                try
                {
                    newMainRow["DeepLink"] = idx.IndexFields["DEEP_LINK"];
                }
                catch { }
            }
        }

        /// <summary>
        /// Rounds to two decimals by formatting with F02 and parsing back in the current culture;
        /// 19.999 gives 20.00 and then 20. If parsing fails, the input is returned unchanged.
        /// </summary>
        private double NormDouble(double dToNorm)
        {
            string sTemp = dToNorm.ToString("F02");
            double dTemp = 0;
            if (double.TryParse(sTemp, out dTemp))
                return dTemp;

            return dToNorm;
        }

        /// <summary>
        /// Resets all per-run state: stores the preview flag and starts an empty document list and
        /// a new table. Must run before ExpDocument, which uses both.
        /// </summary>
        public dSBewegungsDaten.SYS_BU_MAINDataTable BeginExport(CSystemContext systemContext, bool bPreview)
        {
            _bPreview = bPreview;
            _lstValidDocs = new List<CCapUDDocument>();
            _BWTable = new dSBewegungsDaten.SYS_BU_MAINDataTable();

            // Zusatzfelder
            _CustomFields = CAROFieldHelpers.GetRechnungsordnerCustomFields(systemContext.Data.DBContext.ConnStrUD, systemContext.Data.Fibu, false);
            // Each custom field becomes a string column named by InternName, unless SYS_BU_MAIN
            // already has such a column. SetZusatzfelder later writes to columns by
            // field._internName.
            if (_CustomFields != null)
            {
                foreach (Feldbeschreibung field in _CustomFields)
                {
                    if (!_BWTable.Columns.Contains(field.InternName))
                        _BWTable.Columns.Add(new DataColumn(field.InternName, typeof(System.String)));
                }
            }

            if (_MandantenContext.Data.SystemContext.Data.DeepLinkModeByExport > 0
                && !string.IsNullOrEmpty(_MandantenContext.Data.SystemContext.Data.UAWebHostUri))
            {
                _BWTable.Columns.Add(new DataColumn("DeepLink", typeof(System.String)));
            }
            
            return _BWTable;
        }

        /// <summary>
        /// For every collected document, an ExportStatus of NONE first becomes NOT_EXPORTED, so
        /// FIBU_EXPORTED is OR-ed onto a real state. Editing is then locked, and the index gets a
        /// FIBU-Export am field with the current date as yyyy-MM-dd. FIBU_EXPORTED is the flag
        /// ExpDocument tests to skip documents in later runs.
        /// </summary>
        public void EndExport()
        {
            foreach (CCapUDDocument currDoc in _lstValidDocs)
            {
                DocState newState = new DocState();
                if (currDoc.ExportStatus == ExportingState.NONE)
                    currDoc.ExportStatus = ExportingState.NOT_EXPORTED;

                newState.ExportingState = currDoc.ExportStatus | ExportingState.FIBU_EXPORTED;
                newState.EditingState = EditingState.LOCKED;

                UDDocIndex idx = new UDDocIndex(_MandantenContext.Data.SystemContext);
                idx.LoadFromDB(currDoc.Guid);
                idx.SetIndexField("FIBU-Export am", DateTime.Now.ToString("yyyy-MM-dd"));
                idx.SaveToDB(_MandantenContext.Data.SystemContext);

                // The new state is assigned only after the index has been saved.
                currDoc.DocumentState = newState;
            }
        }
    }
    #endregion CSVExportBW
}
