/*
 * Shows the booking rows of a CDatevPro object in a preview grid and lets the user edit the header
 * data (VorlaufData) and the target directory (Zielpfad) before an export. The three-argument
 * constructor copies each TblBW row into a DsDatev.DatevBDDataTable and derives the date range
 * from those rows. It also fills default values from the mandant and user contexts and registers
 * both property objects with the settings control. On Exportieren, the edits are applied and
 * checked. A failed check keeps the dialog open; a passing one writes the target directory, AbrNr
 * and Berater back into the contexts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Dralalio.DB;
using Dralalio;
using Dralalio.UACommonUD.FileConnectors;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.Context;

namespace Dralalio.CalmeRix.FileConnectors.Datev
{
  public partial class CDlgDatevProExport : Form
  {
    private CUserContext UserContext = null;
    private CMandantContext MandantContext = null;
    /// <summary>
    /// Public and filled by the three-argument constructor; the settings control edits these same
    /// instances, and butExport_Click reads them after ApplyChanges.
    /// </summary>
    public CPropDatevProVorlauf VorlaufData = null;
    public CPropDatevZielpfad Zielpfad = null;

    private CDatevPro dtv = null;


    /// <summary>
    /// Leaves the contexts, dtv, VorlaufData and Zielpfad null; only the other constructor prepares
    /// the dialog for an export.
    /// </summary>
    public CDlgDatevProExport()
    {
      this.InitializeComponent();
      this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
    }

    /// <summary>
    /// Yields 0 for null or non-numeric text, because TryParse sets the out value to 0 when it
    /// fails.
    /// </summary>
    int StrDb2Int(string s)
    {
      int a = 0;
      int.TryParse(s, out a);
      return a;
    }

    public CDlgDatevProExport(CDatevPro dv, CUserContext userContext, CMandantContext mandantContext)
    {
      if (dv == null) throw new Exception("CDlgDatevExport:Kostruktor CDatev-Object nicht initialisiert");
      this.dtv = dv;
      UserContext = userContext;
      MandantContext = mandantContext;
      this.VorlaufData = new CPropDatevProVorlauf();
      this.Zielpfad = new CPropDatevZielpfad();


      InitializeComponent();
      this.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

      DsDatev.DatevBDDataTable tbl = new DsDatev.DatevBDDataTable();

      // The first row seeds both ends of the range so the min/max loop starts from a real date. A
      // SYS_DATUM_01 at or before 1900-01-01 counts as unset, and BELEGDATUM is used for that row
      // instead.
      if (dv.TblBW.Count > 0)
      {
         if (dv.TblBW[0].SYS_DATUM_01 > new DateTime(1900,1,1))
         {
            this.VorlaufData.DtBis = dv.TblBW[0].SYS_DATUM_01;
            this.VorlaufData.Dt_Von = dv.TblBW[0].SYS_DATUM_01;
         }
         else
         {
            this.VorlaufData.DtBis = dv.TblBW[0].BELEGDATUM;
            this.VorlaufData.Dt_Von = dv.TblBW[0].BELEGDATUM;
         }
         foreach (dSBewegungsDaten.SYS_BU_MAINRow bd in dv.TblBW)
         {
            // The argument order must match the column order of DatevBDDataTable; GKONTO and KONTO
            // are narrowed to int here.
            tbl.AddDatevBDRow(
              bd.BRUTTO, bd.SL_BU, bd.BELEGDATUM, (int)bd.GKONTO,
              (int)bd.KONTO, bd.BELEGFELD1, bd.BUTEXT, bd.BELEGFELD2,
              bd.UST_ID, bd.WKZ, bd.KOST1, bd.KOST2, bd.KOSTMENGE);
            if (bd.SYS_DATUM_01 > new DateTime(1900, 1, 1))
            {
               if (VorlaufData.Dt_Von > bd.SYS_DATUM_01) VorlaufData.Dt_Von = bd.SYS_DATUM_01;
               if (VorlaufData.DtBis < bd.SYS_DATUM_01) VorlaufData.DtBis = bd.SYS_DATUM_01;
            }
            else
            {
              if (VorlaufData.Dt_Von > bd.BELEGDATUM) VorlaufData.Dt_Von = bd.BELEGDATUM;
              if (VorlaufData.DtBis < bd.BELEGDATUM) VorlaufData.DtBis = bd.BELEGDATUM;
            }
         }
      }

      // The mandant directory wins over the user directory, and each is used only if it exists.
      // Otherwise the path falls back to DATEV\Export under the personal folder, which may not
      // exist yet.
      string targetDir = "";
      string mandantTargetDir = MandantContext.Data.DTV_TARGETDIR;
      string userTargetDir = UserContext.Data.DTV_TARGETDIR;
      if (!string.IsNullOrEmpty(mandantTargetDir) && Directory.Exists(mandantTargetDir))
      {
        targetDir = mandantTargetDir;
      }
      else if (!string.IsNullOrEmpty(userTargetDir) && Directory.Exists(userTargetDir))
      {
        targetDir = userTargetDir;
      }
      else
        targetDir = string.Format(@"{0}\DATEV\Export", Environment.GetFolderPath(Environment.SpecialFolder.Personal));

      this.Zielpfad.TargetDir = targetDir;

      {
        // A stored 0 counts as unset, so AbrNr defaults to 1 and Berater to 1001, the lowest
        // values the export check accepts.
        int value = 0;
        value = this.MandantContext.Data.DTV_ABR;
        this.VorlaufData.AbrNr = (value == 0) ? 1 : value;
      }
      {
        int value = 0;
        value = this.UserContext.Data.DTV_Berater;
        this.VorlaufData.Berater = (value == 0) ? 1001 : value;
      }
      if (this.VorlaufData.DtBis.Year > 100)
        this.VorlaufData.Jahr = this.VorlaufData.DtBis.Year;
      else
        this.VorlaufData.Jahr = this.VorlaufData.DtBis.Year;

      this.VorlaufData.NKZ = UserContext.Data.StrKuerzel;
      this.VorlaufData.Mandant = MandantContext.Data.MandantNr;

      // Binds the prepared table directly, replacing the designer's typed binding source.
      gridPrev.DataSource = tbl;      

      this.propDatev.MainSettingView.AddClassProperties(this.Zielpfad, "Austauschverzeichnis", typeof(CPropDatevZielpfad));
      this.propDatev.MainSettingView.AddClassProperties(this.VorlaufData, "Vorlauf", typeof(CPropDatevProVorlauf));

    }

    private void butExport_Click(object sender, EventArgs e)
    {
      // Must run first, so the checks below see the values typed into the settings control.
      this.propDatev.MainSettingView.ApplyChanges();

      if (!Directory.Exists(Zielpfad.TargetDir))
      {
        MessageBox.Show("Das Zielverzeichnis existiert nicht!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        // Overrides the OK result set on butExport in the designer, so the dialog stays open for
        // correction.
        this.DialogResult = DialogResult.None;
        return;
      }
      else if (this.VorlaufData.Jahr > 9999 || this.VorlaufData.Jahr < 1000)
      {
        MessageBox.Show("Das Jahr darf nur 4 stellig sein!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        this.DialogResult = DialogResult.None;
        return;
      }
      else if (this.VorlaufData.Berater < 1001 || this.VorlaufData.Berater > 9999999)
      {
        MessageBox.Show("Die Beraternummer darf nur zwischen 1001 und 9999999 sein!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        this.DialogResult = DialogResult.None;
        return;
      }
      else if (this.VorlaufData.AbrNr < 1 || this.VorlaufData.AbrNr > 69)
      {
        MessageBox.Show("Die Abrechnungsnummer darf nur zwischen 1 und 69 sein!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        this.DialogResult = DialogResult.None;
        return;
      }
      else
      {
        // Only on success are these three values stored back. The constructor reads them from the
        // same context fields when the dialog is next opened.
        this.MandantContext.Data.DTV_TARGETDIR = Zielpfad.TargetDir;
        this.MandantContext.Data.DTV_ABR = this.VorlaufData.AbrNr;
        this.UserContext.Data.DTV_Berater = this.VorlaufData.Berater;
      }      
    }
  }

}
