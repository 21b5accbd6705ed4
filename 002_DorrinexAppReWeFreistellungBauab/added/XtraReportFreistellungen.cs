// Added for the build: the report "XtraReportFreistellungen" of this app is not in the snapshot (only its
// callers in FreistellungBO.cs). Written after the sibling report of the USt 1 TG app (001
// XtraReportBescheinigungen): title and client in the top margin, a header row, one table row per exemption.
// The column widths of the grid (collection order; the hidden ID column last) weight the report columns.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Dorrinex.Reporting.Freistellungsdaten;

namespace Dorrinex.App.ReWe.FreistellungBauabzugsteuer
{
    public class XtraReportFreistellungen : XtraReport
    {
        private static readonly string[] Titles = { "Kontonummer", "Name", "Gültig Von", "Gültig Bis", "Sicherheitsnummer", "Projekt", "Dateiverknüpfung" };
        private static readonly string[] Members = { "Kontonummer", "Kurzbezeichnung", "Von", "Bis", "Sicherheitsnummer", "Projekt", "Dateiverknuepfung" };

        public XtraReportFreistellungen(List<Freistellung> freistellungen, string mandantenName, ulong mandantenNr, List<int> widths)
        {
            Landscape = true;
            PageWidth = 1100;
            PageHeight = 850;
            Margins = new DXMargins(50F, 50F, 105F, 48F);
            DataSource = freistellungen;

            var top = new TopMarginBand { HeightF = 105F };
            top.Controls.Add(Label("Freistellungsbescheinigungen nach § 48b EStG", 28.75F, 45.58F, 501F, 40F, DXFontStyle.Bold, 12F));
            top.Controls.Add(Label(String.Format("Mandant {0}:", mandantenNr), 546.8F, 45.58F, 181F, 17.8F, DXFontStyle.Regular, 9.75F));
            top.Controls.Add(Label(mandantenName, 546.8F, 63.4F, 181F, 23F, DXFontStyle.Regular, 9.75F));

            var header = new XRTableRow();
            var detail = new XRTableRow();
            for (int i = 0; i < Titles.Length; i++)
            {
                double weight = widths != null && widths.Count > i && widths[i] > 0 ? widths[i] : 1;
                header.Cells.AddRange(new[] { new XRTableCell { Text = Titles[i], Weight = weight, BackColor = Color.Silver, BorderColor = Color.Black } });
                var cell = new XRTableCell { Weight = weight };
                // Dates print with the current culture's separator (see the sibling report).
                cell.DataBindings.Add("Text", DataSource, Members[i], Members[i] == "Von" || Members[i] == "Bis" ? "{0:dd/MM/yyyy}" : null);
                detail.Cells.AddRange(new[] { cell });
            }

            var pageHeader = new PageHeaderBand { HeightF = 25F };
            pageHeader.Controls.Add(Table(header, Color.Black));
            var detailBand = new DetailBand { HeightF = 25F };
            detailBand.Controls.Add(Table(detail, SystemColors.ControlLight));

            Bands.AddRange(new Band[] { detailBand, top, new BottomMarginBand { HeightF = 48F }, pageHeader });
        }

        private static XRLabel Label(string text, float x, float y, float w, float h, DXFontStyle style, float size) => new XRLabel
        {
            Text = text, Multiline = true, LocationFloat = new PointFloat(x, y), SizeF = new SizeF(w, h),
            Font = new DXFont("Arial", size, style), Padding = new PaddingInfo(2, 2, 0, 0, 100F),
        };

        private static XRTable Table(XRTableRow row, Color borderColor)
        {
            var table = new XRTable
            {
                LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1000F, 25F), Borders = BorderSide.All,
                BorderColor = borderColor, Font = new DXFont("Arial", 9.75F),
            };
            table.Rows.AddRange(new[] { row });
            return table;
        }
    }
}
