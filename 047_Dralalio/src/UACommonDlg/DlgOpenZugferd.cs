using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dralalio.UACommonUD;

namespace Dralalio.UACommonDlg;

/// <summary>
///  Dialog, um im Dateisystem nach ZUGFeRD Dateien zu suchen
/// </summary>
public partial class DlgOpenZugferd : Form
{
    #region sonstige Deklarationen

    private List<string> _files = new();

    private string _sZUGFeRd_Extractor = string.Empty;
    private int _nTimeOutValue = 0;

    #endregion

    /// <summary>
    /// Eigenschaft Filnames (Liste von Dateien)
    /// </summary>
    public string[] FileNames => _files.ToArray();

    #region Konstruktoren

    /// <summary>
    ///  simpler Konstruktor ohne Parameter
    /// </summary>
    public DlgOpenZugferd()
    {
        InitializeComponent();
        // Set after InitializeComponent so it overrides the designer font.
        Font = new("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        btnOK.Enabled = false; // der Button ist erstmal deaktiviert
    }

    /// <summary>
    /// Konstruktor mit zwei Argumenten : diese geben den Pfad und den Ausführungstimeout der
    /// externen ZUGFeRD Extractor Applikation an
    /// </summary>
    /// <param name="sZUGFeRd_Extractor"> [string], Pfad der ZUGFeRD Extractor Applikation </param>
    /// <param name="nTimeOutValue"> [int], ZUGFeRD ExtractorTimeOut </param>
    public DlgOpenZugferd(string sZUGFeRd_Extractor, int nTimeOutValue)
    {
        _sZUGFeRd_Extractor = sZUGFeRd_Extractor;
        _nTimeOutValue = nTimeOutValue;
        InitializeComponent();
        Font = new("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        btnOK.Enabled = false; // der Button ist erstmal deaktiviert
    }

    #endregion

    #region Methodendefinitionen

    /// <summary>
    /// Ereignis Browse Button Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnBrowse_Click(object sender, EventArgs e)
    {
        btnOK.Enabled = false;
        fbDialog = new();
        fbDialog.RootFolder = Environment.SpecialFolder.Desktop;

        if(fbDialog.ShowDialog(this) == DialogResult.OK)
        {
            // The text box keeps the folder that btnOK_Click combines with the selected names.
            Invoke(new MethodInvoker(() => txtSelectedFolder.Text = fbDialog.SelectedPath));

            try
            {
                GetInsertFilesToListView();
            }
            catch(Exception ex)
            {
                MessageBox.Show(
                    "Es ist ein Fehler aufgetreten : " + ex.Message,
                    "ZUGFerd",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            // Refresh is enabled even after a failed scan, so the same folder can be retried.
            btnRefresh.Enabled = true;
        }
    }

    private void GetInsertFilesToListView()
    {
        // zuerst alles löschen
        if(lvZUGFerd.Items.Count > 0) lvZUGFerd.Items.Clear();

        // Only the top level is scanned. Refresh reads this same SelectedPath, so it rescans the
        // last folder chosen.
        string[] filePaths = Directory.GetFiles(fbDialog.SelectedPath, "*.pdf");

        // The external extractor is used only when its path is set and the file exists; otherwise
        // the built-in check runs for every file.
        bool bExternalRequest =
            !string.IsNullOrEmpty(_sZUGFeRd_Extractor) && File.Exists(_sZUGFeRd_Extractor);

        // jetzt die Dateien durchwandern und zugferd konforme gegenübrstellen
        foreach(string sFile in filePaths)
        {
            FileInfo fInfo = new(sFile);
            if(bExternalRequest)
            {
                if(CZUGFerd.IsZUGFerd(
                       sFile,
                       _sZUGFeRd_Extractor,
                       _nTimeOutValue,
                       out string? sOutputXML))
                {
                    ListViewItem oItem = new(fInfo.Name);
                    lvZUGFerd.Items.Add(oItem);

                    // OK becomes usable only once at least one matching file is listed.
                    if(!btnOK.Enabled) btnOK.Enabled = true;
                }
            }
            else
            {
                if(CZUGFerd.IsZUGFerd(sFile, out string? sOutputXML))
                {
                    ListViewItem oItem = new(fInfo.Name);
                    lvZUGFerd.Items.Add(oItem);

                    if(!btnOK.Enabled) btnOK.Enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Ereignis OK Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnOK_Click(object sender, EventArgs e)
    {
        // btnOK carries DialogResult.OK, so the dialog closes even with no selection, and
        // FileNames then stays empty.
        if(lvZUGFerd.SelectedItems.Count > 0)
        {
            foreach(ListViewItem sItem in lvZUGFerd.SelectedItems)
            {
                // The list holds bare file names, so the full path is rebuilt from the folder in
                // the text box; both must match the last scan.
                _files.Add(Path.Combine(txtSelectedFolder.Text, sItem.Text));
            }
        }
    }

    /// <summary>
    /// Ereignis KeyDown
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"> KeyEventArgs : e.Modifier zu prüfen</param>
    private void lvZUGFerd_KeyDown(object sender, KeyEventArgs e)
    {
        SelectAllZUGFerd(e);
    }

    private void SelectAllZUGFerd(KeyEventArgs e)
    {
        // Modifiers must be exactly Control, so Ctrl+Shift+A selects nothing. With KeyPreview on,
        // the form and the list both run this for one key press, which is harmless.
        if(e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
        {
            foreach(ListViewItem item in lvZUGFerd.Items)
            {
                item.Selected = true;
            }

            lvZUGFerd.Focus();
        }
    }

    /// <summary>
    /// Ereignis Keydown auf der Form (Dlg)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DlgOpenZugferd_KeyDown(object sender, KeyEventArgs e)
    {
        SelectAllZUGFerd(e);
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
        try
        {
            GetInsertFilesToListView();
        }
        catch(Exception ex)
        {
            MessageBox.Show(
                "Es ist ein Fehler aufgetreten : " + ex.Message,
                "ZUGFerd",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Ereignis Resize der ListView
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void lvZUGFerd_Resize(object sender, EventArgs e)
    {
        // die Spalte an die Breite der ListView anpassen (25 Pixel schmaler)
        lvZUGFerd.Columns[0].Width = lvZUGFerd.Width - 25;
    }

    #endregion
}
