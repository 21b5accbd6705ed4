namespace Dorrinex.App.ReWe.BescheinigungUSt1TG
{
    partial class XtraReportBescheinigungen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static DevExpress.Drawing.DXFont CreateArialFont(float size, DevExpress.Drawing.DXFontStyle style)
        {
            return new DevExpress.Drawing.DXFont("Arial", size, style, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(0))) });
        }

        private void InitializeComponent()
        {
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTableBescheinigung = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellKontonummer = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellName = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellBauleistungen = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellGebaeudereinigungsleistung = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellSteuernummer = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellUStID = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellGueltigkeit = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDatei = new DevExpress.XtraReports.UI.XRTableCell();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.xrLabelMandantName = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelMandant = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellKontoTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellBezTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellBauleistungenTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellGebaeudereinigungsleistungTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellSteuernummerTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellUStIDTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellGueltigkeitTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellDateiTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableBescheinigung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableBescheinigung});
            this.Detail.HeightF = 25F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableBescheinigung
            // 
            this.xrTableBescheinigung.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.xrTableBescheinigung.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableBescheinigung.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrTableBescheinigung.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTableBescheinigung.Name = "xrTableBescheinigung";
            this.xrTableBescheinigung.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrTableBescheinigung.SizeF = new System.Drawing.SizeF(1000F, 25F);
            this.xrTableBescheinigung.StylePriority.UseBorderColor = false;
            this.xrTableBescheinigung.StylePriority.UseBorders = false;
            this.xrTableBescheinigung.StylePriority.UseFont = false;
            this.xrTableBescheinigung.StylePriority.UseTextAlignment = false;
            this.xrTableBescheinigung.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellKontonummer,
            this.xrTableCellName,
            this.xrTableCellBauleistungen,
            this.xrTableCellGebaeudereinigungsleistung,
            this.xrTableCellSteuernummer,
            this.xrTableCellUStID,
            this.xrTableCellGueltigkeit,
            this.xrTableCellDatei});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCellKontonummer
            // 
            this.xrTableCellKontonummer.Name = "xrTableCellKontonummer";
            this.xrTableCellKontonummer.Weight = 0.3869295144888071D;
            // 
            // xrTableCellName
            // 
            this.xrTableCellName.Name = "xrTableCellName";
            this.xrTableCellName.Weight = 0.5783517259543546D;
            // 
            // xrTableCellBauleistungen
            // 
            this.xrTableCellBauleistungen.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTableCellBauleistungen.Name = "xrTableCellBauleistungen";
            this.xrTableCellBauleistungen.StylePriority.UseBorders = false;
            xrSummary1.FormatString = "{0:dd.MM.yyyy}";
            this.xrTableCellBauleistungen.Summary = xrSummary1;
            this.xrTableCellBauleistungen.Weight = 0.4664774527130917D;
            // 
            // xrTableCellGebaeudereinigungsleistung
            // 
            this.xrTableCellGebaeudereinigungsleistung.Name = "xrTableCellGebaeudereinigungsleistung";
            this.xrTableCellGebaeudereinigungsleistung.Scripts.OnTextChanged = "xrTableCellGebaeudereinigungsleistung_TextChanged";
            xrSummary2.FormatString = "{0:dd.MM.yyyy}";
            this.xrTableCellGebaeudereinigungsleistung.Summary = xrSummary2;
            this.xrTableCellGebaeudereinigungsleistung.Weight = 0.4807458253750886D;
            // 
            // xrTableCellSteuernummer
            // 
            this.xrTableCellSteuernummer.Name = "xrTableCellSteuernummer";
            this.xrTableCellSteuernummer.Weight = 0.37946034486522084D;
            // 
            // xrTableCellUStID
            // 
            this.xrTableCellUStID.Name = "xrTableCellUStID";
            this.xrTableCellUStID.Weight = 0.3073560652217392D;
            // 
            // xrTableCellGueltigkeit
            // 
            this.xrTableCellGueltigkeit.Name = "xrTableCellGueltigkeit";
            this.xrTableCellGueltigkeit.Weight = 0.35478266926454183D;
            // 
            // xrTableCellDatei
            // 
            this.xrTableCellDatei.Name = "xrTableCellDatei";
            this.xrTableCellDatei.Weight = 0.8399868666651209D;
            // 
            // TopMargin
            // 
            this.TopMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelMandantName,
            this.xrLabelMandant,
            this.xrLabelTitle});
            this.TopMargin.HeightF = 105.2083F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabelMandantName
            // 
            this.xrLabelMandantName.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrLabelMandantName.LocationFloat = new DevExpress.Utils.PointFloat(546.7964F, 63.37503F);
            this.xrLabelMandantName.Name = "xrLabelMandantName";
            this.xrLabelMandantName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelMandantName.SizeF = new System.Drawing.SizeF(181.25F, 23F);
            this.xrLabelMandantName.StylePriority.UseFont = false;
            this.xrLabelMandantName.Text = "Name";
            // 
            // xrLabelMandant
            // 
            this.xrLabelMandant.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrLabelMandant.LocationFloat = new DevExpress.Utils.PointFloat(546.7964F, 45.58334F);
            this.xrLabelMandant.Name = "xrLabelMandant";
            this.xrLabelMandant.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelMandant.SizeF = new System.Drawing.SizeF(181.2499F, 17.79168F);
            this.xrLabelMandant.StylePriority.UseFont = false;
            this.xrLabelMandant.Text = "Mandant";
            // 
            // xrLabelTitle
            // 
            this.xrLabelTitle.Font = CreateArialFont(12F, DevExpress.Drawing.DXFontStyle.Bold);
            this.xrLabelTitle.LocationFloat = new DevExpress.Utils.PointFloat(28.75001F, 45.58336F);
            this.xrLabelTitle.Multiline = true;
            this.xrLabelTitle.Name = "xrLabelTitle";
            this.xrLabelTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelTitle.SizeF = new System.Drawing.SizeF(501.3661F, 40.79167F);
            this.xrLabelTitle.StylePriority.UseFont = false;
            this.xrLabelTitle.Text = "Nachweis zur Steuerschuldnerschaft des Leistungsemfängers bei Bauleistungen und/oder Gebäudereinigungsleistungen - USt 1 TG";
            // 
            // xrTable1
            // 
            this.xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrTable1.SizeF = new System.Drawing.SizeF(1000F, 25F);
            this.xrTable1.StylePriority.UseBorders = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellKontoTitle,
            this.xrTableCellBezTitle,
            this.xrTableCellBauleistungenTitle,
            this.xrTableCellGebaeudereinigungsleistungTitle,
            this.xrTableCellSteuernummerTitle,
            this.xrTableCellUStIDTitle,
            this.xrTableCellGueltigkeitTitle,
            this.xrTableCellDateiTitle});
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCellKontoTitle
            // 
            this.xrTableCellKontoTitle.BackColor = System.Drawing.Color.Silver;
            this.xrTableCellKontoTitle.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellKontoTitle.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrTableCellKontoTitle.Name = "xrTableCellKontoTitle";
            this.xrTableCellKontoTitle.StylePriority.UseBackColor = false;
            this.xrTableCellKontoTitle.StylePriority.UseBorderColor = false;
            this.xrTableCellKontoTitle.StylePriority.UseFont = false;
            this.xrTableCellKontoTitle.Text = "Kontonummer";
            this.xrTableCellKontoTitle.Weight = 0.9688141632080078D;
            // 
            // xrTableCellBezTitle
            // 
            this.xrTableCellBezTitle.BackColor = System.Drawing.Color.Silver;
            this.xrTableCellBezTitle.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellBezTitle.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrTableCellBezTitle.Name = "xrTableCellBezTitle";
            this.xrTableCellBezTitle.StylePriority.UseBackColor = false;
            this.xrTableCellBezTitle.StylePriority.UseBorderColor = false;
            this.xrTableCellBezTitle.StylePriority.UseFont = false;
            this.xrTableCellBezTitle.Text = "Name";
            this.xrTableCellBezTitle.Weight = 1.5753563690185546D;
            // 
            // xrTableCellBauleistungenTitle
            // 
            this.xrTableCellBauleistungenTitle.BackColor = System.Drawing.Color.Silver;
            this.xrTableCellBauleistungenTitle.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellBauleistungenTitle.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrTableCellBauleistungenTitle.Name = "xrTableCellBauleistungenTitle";
            this.xrTableCellBauleistungenTitle.StylePriority.UseBackColor = false;
            this.xrTableCellBauleistungenTitle.StylePriority.UseBorderColor = false;
            this.xrTableCellBauleistungenTitle.StylePriority.UseFont = false;
            this.xrTableCellBauleistungenTitle.Text = "Bauleistungen";
            this.xrTableCellBauleistungenTitle.Weight = 1.2294842529296872D;
            // 
            // xrTableCellGebaeudereinigungsleistungTitle
            // 
            this.xrTableCellGebaeudereinigungsleistungTitle.BackColor = System.Drawing.Color.Silver;
            this.xrTableCellGebaeudereinigungsleistungTitle.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellGebaeudereinigungsleistungTitle.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrTableCellGebaeudereinigungsleistungTitle.Name = "xrTableCellGebaeudereinigungsleistungTitle";
            this.xrTableCellGebaeudereinigungsleistungTitle.StylePriority.UseBackColor = false;
            this.xrTableCellGebaeudereinigungsleistungTitle.StylePriority.UseBorderColor = false;
            this.xrTableCellGebaeudereinigungsleistungTitle.StylePriority.UseFont = false;
            this.xrTableCellGebaeudereinigungsleistungTitle.Text = "Gebäudereinigungsleistungen";
            this.xrTableCellGebaeudereinigungsleistungTitle.Weight = 1.2670907592773437D;
            // 
            // xrTableCellSteuernummerTitle
            // 
            this.xrTableCellSteuernummerTitle.BackColor = System.Drawing.Color.Silver;
            this.xrTableCellSteuernummerTitle.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellSteuernummerTitle.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrTableCellSteuernummerTitle.Name = "xrTableCellSteuernummerTitle";
            this.xrTableCellSteuernummerTitle.StylePriority.UseBackColor = false;
            this.xrTableCellSteuernummerTitle.StylePriority.UseBorderColor = false;
            this.xrTableCellSteuernummerTitle.StylePriority.UseFont = false;
            this.xrTableCellSteuernummerTitle.Text = "Steuernummer";
            this.xrTableCellSteuernummerTitle.Weight = 1.000135192871094D;
            // 
            // xrTableCellUStIDTitle
            // 
            this.xrTableCellUStIDTitle.BackColor = System.Drawing.Color.Silver;
            this.xrTableCellUStIDTitle.BorderColor = System.Drawing.Color.Black;
            this.xrTableCellUStIDTitle.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrTableCellUStIDTitle.Name = "xrTableCellUStIDTitle";
            this.xrTableCellUStIDTitle.StylePriority.UseBackColor = false;
            this.xrTableCellUStIDTitle.StylePriority.UseBorderColor = false;
            this.xrTableCellUStIDTitle.StylePriority.UseFont = false;
            this.xrTableCellUStIDTitle.Text = "USt ID";
            this.xrTableCellUStIDTitle.Weight = 0.8100923156738281D;
            // 
            // xrTableCellGueltigkeitTitle
            // 
            this.xrTableCellGueltigkeitTitle.BackColor = System.Drawing.Color.Silver;
            this.xrTableCellGueltigkeitTitle.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.xrTableCellGueltigkeitTitle.Name = "xrTableCellGueltigkeitTitle";
            this.xrTableCellGueltigkeitTitle.StylePriority.UseBackColor = false;
            this.xrTableCellGueltigkeitTitle.StylePriority.UseFont = false;
            this.xrTableCellGueltigkeitTitle.Text = "Gültigkeit";
            this.xrTableCellGueltigkeitTitle.Weight = 0.9350921630859375D;
            // 
            // xrTableCellDateiTitle
            // 
            this.xrTableCellDateiTitle.BackColor = System.Drawing.Color.Silver;
            this.xrTableCellDateiTitle.Font = CreateArialFont(9.75F, DevExpress.Drawing.DXFontStyle.Regular);
            this.xrTableCellDateiTitle.Name = "xrTableCellDateiTitle";
            this.xrTableCellDateiTitle.StylePriority.UseBackColor = false;
            this.xrTableCellDateiTitle.StylePriority.UseBorderColor = false;
            this.xrTableCellDateiTitle.StylePriority.UseFont = false;
            this.xrTableCellDateiTitle.Text = "Dateiverknüpfung";
            this.xrTableCellDateiTitle.Weight = 2.2139347839355468D;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 48.00002F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable1});
            this.PageHeader.HeightF = 25F;
            this.PageHeader.Name = "PageHeader";
            // 
            // XtraReportBescheinigungen
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.PageHeader});
            this.Landscape = true;
            this.Margins = new DevExpress.Drawing.DXMargins(50F, 50F, 105F, 48F);
            this.PageHeight = 850;
            this.PageWidth = 1100;
            this.Version = "13.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTableBescheinigung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRLabel xrLabelTitle;
        private DevExpress.XtraReports.UI.XRTable xrTableBescheinigung;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellKontonummer;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellName;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellBauleistungen;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellGebaeudereinigungsleistung;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellSteuernummer;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellUStID;
        private DevExpress.XtraReports.UI.XRLabel xrLabelMandant;
        private DevExpress.XtraReports.UI.XRLabel xrLabelMandantName;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellKontoTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellBezTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellBauleistungenTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellGebaeudereinigungsleistungTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellSteuernummerTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellUStIDTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDatei;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDateiTitle;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellGueltigkeitTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellGueltigkeit;
    }
}
