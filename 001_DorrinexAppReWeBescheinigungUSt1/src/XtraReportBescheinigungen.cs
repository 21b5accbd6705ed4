/*
 * Lists certificate records in a landscape report, one detail row per list entry, with the client
 * number and name in the top margin. The constructor builds the layout, sets the list as data
 * source, then binds each detail cell to a record property by name.
 */
using DevExpress.XtraReports.UI;

using System;
using System.Collections.Generic;

namespace Dorrinex.App.ReWe.BescheinigungUSt1TG
{
    public partial class XtraReportBescheinigungen : DevExpress.XtraReports.UI.XtraReport
    {
        public XtraReportBescheinigungen(List<Reporting.Bescheinigungsdaten.Bescheinigung> Bescheinigungen, string mandantenName, ulong mandantenNr, List<int> widhts)
        {
            // Creates the cells and labels; the bindings below would fail on null controls without
            // it.
            InitializeComponent();

            // Must precede the bindings, which read this.DataSource.
            base.DataSource = Bescheinigungen;
            this.xrTableCellKontonummer.DataBindings.Add("Text", this.DataSource, "Kontonummer");
            this.xrTableCellName.DataBindings.Add("Text", this.DataSource, "Name");
            this.xrTableCellBauleistungen.DataBindings.Add("Text", this.DataSource, "Bauleistungen");
            this.xrTableCellGebaeudereinigungsleistung.DataBindings.Add("Text", this.DataSource, "Gebaeudereinigungsleistungen");
            this.xrTableCellSteuernummer.DataBindings.Add("Text", this.DataSource, "Steuernummer");
            this.xrTableCellUStID.DataBindings.Add("Text", this.DataSource, "UStID");
            // The "/" in the format prints as the current culture's date separator.
            this.xrTableCellGueltigkeit.DataBindings.Add("Text", this.DataSource, "Gueltigkeit", "{0:dd/MM/yyyy}");
            this.xrTableCellDatei.DataBindings.Add("Text", this.DataSource, "Dateiverknuepfung");
            // For example, mandantenNr 42 shows "Mandant 42:".
            this.xrLabelMandant.Text = String.Format("Mandant {0}:", mandantenNr);
            this.xrLabelMandantName.Text = mandantenName;
        }
    }
}
