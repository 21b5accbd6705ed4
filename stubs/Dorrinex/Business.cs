// Stand-in for the host's accounting business layer Dorrinex.Business.ReWe.Base used by the plug-ins
// 001/002/004: the desktop accounting object (IFibu) with its fiscal year ranges, account search and
// account master dialogs (plain WinForms), and the automatic import (IAutoImport) of link files into the
// in-memory accounting store of the RConnect stand-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RConnect.Definitions;
using RConnect.Definitions.Fibu;

namespace Dorrinex.Business.ReWe.Base
{
    public enum ImportArt { Stammdaten, Bewegungsdaten }

    public enum KontenBereich { PersonenkontenDebKred, BEDEUTUNG_DEB_KRED_UND_OP = PersonenkontenDebKred }

    public enum KontoSucheKontentyp
    {
        Debitor, Kreditor,
        DEBITORKONTO_IN_MANDWAEHRUNG = Debitor, KREDITORKONTO_IN_MANDWAEHRUNG = Kreditor,
    }

    /// <summary>Personal account ranges of a client's current fiscal year.</summary>
    public interface IWirtschaftsjahr : IDisposable
    {
        double QueryDebitorenBereichVon();
        double QueryDebitorenBereichBis();
        double QueryKreditorenBereichVon();
        double QueryKreditorenBereichBis();
    }

    public interface IAutoImport : IDisposable
    {
        /// <summary>Folder where link files for the client and kind of data are put.</summary>
        string GetLinkFileDir(int mandantNr, ImportArt importArt);
        /// <summary>True if an earlier import of this client and kind left an error file (*.err).</summary>
        bool ExistAnyErrFile(int mandantNr, ImportArt importArt);
        /// <summary>Imports the data file the link file names; 0 on success.</summary>
        int StarteAutoImport(int mandantNr, string linkFile, ImportArt importArt);
    }

    public interface IFibu : IDisposable
    {
        IWirtschaftsjahr GetAktuellesWirtschaftsjahr(int mandantNr);
        IAutoImport GetAutoImport();
        /// <summary>Account search dialog; 0 when an account was chosen.</summary>
        int StarteKontensuchdialog(IntPtr parent, DateTime wjBeginn, KontenBereich bereich, KontoSucheKontentyp typ1, KontoSucheKontentyp typ2,
            out double kontoNr, out string bezeichnung, out double dritterWert);
        /// <summary>Account master dialog for the account number; 0 when saved.</summary>
        int StarteSachkontenstammGUI(IntPtr parent, double kontoNr);
    }

    public static class FibuFactory
    {
        public static IFibu GetFibu() => new DesktopFibu();
    }

    /// <summary>The accounting object of the desktop: works on the client last asked for with
    /// GetAktuellesWirtschaftsjahr (or the only client of the store).</summary>
    internal sealed class DesktopFibu : IFibu
    {
        private Mandant _mandant;

        private Mandant Current => _mandant ?? (InMemoryFibu.Mandanten.Count == 1 ? InMemoryFibu.Mandanten[0] : null);

        public IWirtschaftsjahr GetAktuellesWirtschaftsjahr(int mandantNr)
        {
            _mandant = InMemoryFibu.Find((ulong)mandantNr);
            return _mandant == null ? null : new Wirtschaftsjahr(_mandant);
        }

        public IAutoImport GetAutoImport() => new AutoImport();

        public int StarteKontensuchdialog(IntPtr parent, DateTime wjBeginn, KontenBereich bereich, KontoSucheKontentyp typ1, KontoSucheKontentyp typ2,
            out double kontoNr, out string bezeichnung, out double dritterWert)
        {
            kontoNr = 0; bezeichnung = ""; dritterWert = 0;
            var m = Current;
            if (m == null) return 1;
            var konten = new List<Konto>();
            foreach (var typ in new[] { typ1, typ2 }.Distinct())
                konten.AddRange(typ == KontoSucheKontentyp.Debitor ? m.Debitoren : m.Kreditoren);
            using (var form = new Form { Text = "Kontensuche", Size = new Size(460, 360), StartPosition = FormStartPosition.CenterParent })
            {
                var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
                list.Columns.Add("Konto", 90);
                list.Columns.Add("Kurzbezeichnung", 220);
                list.Columns.Add("USt ID", 120);
                foreach (var k in konten.OrderBy(k => k.Nummer))
                    list.Items.Add(new ListViewItem(new[] { k.Nummer.ToString(), k.Kurzbezeichnung, k.UStId }) { Tag = k });
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                list.DoubleClick += (s, e) => form.DialogResult = DialogResult.OK;
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog(Control.FromHandle(parent)) != DialogResult.OK || list.SelectedItems.Count == 0) return 1;
                var chosen = (Konto)list.SelectedItems[0].Tag;
                kontoNr = chosen.Nummer;
                bezeichnung = chosen.Kurzbezeichnung;
                return 0;
            }
        }

        public int StarteSachkontenstammGUI(IntPtr parent, double kontoNr)
        {
            var m = Current;
            if (m == null) return 1;
            ulong nr = (ulong)kontoNr;
            bool kreditor = kontoNr >= m.KreditorenVon && kontoNr <= m.KreditorenBis;
            var konten = kreditor ? m.Kreditoren : m.Debitoren;
            var konto = (Konto)konten.GetKonto(nr) ?? new Konto { Nummer = nr };
            using (var form = new Form { Text = (kreditor ? "Kreditor " : "Debitor ") + nr, Size = new Size(360, 200), StartPosition = FormStartPosition.CenterParent })
            {
                var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
                TextBox Field(string label, string value)
                {
                    table.Controls.Add(new Label { Text = label, AutoSize = true });
                    var t = new TextBox { Text = value, Width = 200 };
                    table.Controls.Add(t);
                    return t;
                }
                var name = Field("Kurzbezeichnung", konto.Kurzbezeichnung);
                var ustid = Field("USt ID", konto.UStId);
                var stnr = Field("Steuernummer", konto.Steuernummer);
                var ok = new Button { Text = "Speichern", DialogResult = DialogResult.OK };
                table.Controls.Add(ok);
                form.Controls.Add(table);
                form.AcceptButton = ok;
                if (form.ShowDialog(Control.FromHandle(parent)) != DialogResult.OK) return 1;
                konto.Kurzbezeichnung = name.Text;
                konto.UStId = ustid.Text;
                konto.Steuernummer = stnr.Text;
                lock (konten) if (!konten.Contains(konto)) konten.Add(konto);
                return 0;
            }
        }

        public void Dispose() { }
    }

    internal sealed class Wirtschaftsjahr : IWirtschaftsjahr
    {
        private readonly Mandant _m;
        public Wirtschaftsjahr(Mandant m) { _m = m; }
        public double QueryDebitorenBereichVon() => _m.DebitorenVon;
        public double QueryDebitorenBereichBis() => _m.DebitorenBis;
        public double QueryKreditorenBereichVon() => _m.KreditorenVon;
        public double QueryKreditorenBereichBis() => _m.KreditorenBis;
        public void Dispose() { }
    }

    /// <summary>Automatic import. A link file (*.link) in &lt;Root&gt;/&lt;client&gt;/&lt;kind&gt; holds in its first
    /// line the path of a data file (relative paths are taken from the link file's folder), semicolon-separated:
    /// master data "Konto;Kurzbezeichnung;USt-ID;Steuernummer" (debtor or creditor by the client's ranges),
    /// booking data "Datum;Konto;Gegenkonto;Betrag;Text". A successful import deletes the link file; a failed
    /// one writes the message to &lt;link file&gt;.err and returns 1.</summary>
    public sealed class AutoImport : IAutoImport
    {
        /// <summary>Root folder of the link file folders; the host sets it.</summary>
        public static string Root { get; set; } = Path.Combine(Path.GetTempPath(), "Dorrinex", "AutoImport");

        public string GetLinkFileDir(int mandantNr, ImportArt importArt)
        {
            string dir = Path.Combine(Root, mandantNr.ToString(CultureInfo.InvariantCulture), importArt.ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public bool ExistAnyErrFile(int mandantNr, ImportArt importArt)
            => Directory.GetFiles(GetLinkFileDir(mandantNr, importArt), "*.err").Length > 0;

        public int StarteAutoImport(int mandantNr, string linkFile, ImportArt importArt)
        {
            try
            {
                var m = InMemoryFibu.Find((ulong)mandantNr) ?? throw new InvalidDataException("Mandant " + mandantNr + " nicht vorhanden");
                string dataFile = File.ReadLines(linkFile).FirstOrDefault()?.Trim();
                if (string.IsNullOrEmpty(dataFile)) throw new InvalidDataException("Die Link-Datei nennt keine Datei.");
                if (!Path.IsPathRooted(dataFile)) dataFile = Path.Combine(Path.GetDirectoryName(linkFile), dataFile);
                var rows = File.ReadAllLines(dataFile).Where(l => l.Trim().Length > 0).Select(l => l.Split(';')).ToList();
                int line = 0;
                foreach (var f in rows)
                {
                    line++;
                    try { ImportLine(m, f, importArt); }
                    catch (FormatException ex) { throw new InvalidDataException("Zeile " + line + ": " + ex.Message); }
                }
                File.Delete(linkFile);
                return 0;
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is OverflowException || ex is UnauthorizedAccessException)
            {
                File.WriteAllText(linkFile + ".err", ex.Message);
                return 1;
            }
        }

        private static void ImportLine(Mandant m, string[] f, ImportArt importArt)
        {
            if (importArt == ImportArt.Stammdaten)
            {
                if (f.Length < 4) throw new FormatException("4 Felder erwartet");
                ulong nr = ulong.Parse(f[0], CultureInfo.InvariantCulture);
                bool kreditor = nr >= m.KreditorenVon && nr <= m.KreditorenBis;
                if (!kreditor && (nr < m.DebitorenVon || nr > m.DebitorenBis))
                    throw new FormatException("Konto " + nr + " liegt in keinem Personenkontenbereich");
                var konten = kreditor ? m.Kreditoren : m.Debitoren;
                lock (konten)
                {
                    var k = (Konto)konten.GetKonto(nr);
                    if (k == null) konten.Add(k = new Konto { Nummer = nr });
                    k.Kurzbezeichnung = f[1]; k.UStId = f[2]; k.Steuernummer = f[3];
                }
            }
            else
            {
                if (f.Length < 5) throw new FormatException("5 Felder erwartet");
                var b = new Buchung
                {
                    Datum = DateTime.Parse(f[0], CultureInfo.GetCultureInfo("de-DE")),
                    Konto = ulong.Parse(f[1], CultureInfo.InvariantCulture),
                    Gegenkonto = ulong.Parse(f[2], CultureInfo.InvariantCulture),
                    Betrag = decimal.Parse(f[3], CultureInfo.GetCultureInfo("de-DE")),
                    Text = f[4],
                };
                lock (m.Buchungen) m.Buchungen.Add(b);
            }
        }

        public void Dispose() { }
    }
}
