#if EXAMPLE
// Example host of the exemption app (002, Freistellungsbescheinigungen § 48b EStG). It does the accounting
// host's part: the accounting data of client 1 (in-memory stand-in of the connector) and MainForm.Start("1"),
// which opens the app for that client. In place of a user it saves a picture of the window once it is shown
// and closes it. Then it builds the app's report for the same exemptions, as the app's "Auswertung
// exportieren" does, and exports it to CSV.
//   xvfb-run -a mono Dorrinex.App.ReWe.FreistellungBauabzugsteuer.Example.exe [output folder]
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorrinex.App.ReWe.FreistellungBauabzugsteuer;
using Dorrinex.Reporting.Freistellungsdaten;
using RConnect.Definitions;
using RConnect.Definitions.Fibu;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string outDir = Path.GetFullPath(args.Length > 0 ? args[0] : "freistellung-example");
        Directory.CreateDirectory(outDir);
        // A message box nobody answers would keep the program waiting: give up after two minutes.
        new Thread(() => { Thread.Sleep(120000); Console.WriteLine("timeout"); Environment.Exit(2); }) { IsBackground = true }.Start();

        var m = new Mandant { MandantNr = 1, Kurzbezeichnung = "Muster Bau GmbH" };
        m.Kreditoren.Add(new Konto { Nummer = 70001, Kurzbezeichnung = "Bau Schmidt GmbH", UStId = "DE123456789", Steuernummer = "12/345/67890" });
        m.Kreditoren.Add(new Konto { Nummer = 70003, Kurzbezeichnung = "Dachdecker Vogel", UStId = "DE246813579", Steuernummer = "24/681/35790" });
        m.Freistellungen.Add(new KreditorSteuerFreistellungInfo { ID = "f1", Kreditorkonto = 70001, GueltigVon = new DateTime(2026, 1, 1), GueltigBis = new DateTime(2026, 12, 31),
            SicherheitsNr = "S-4711", Projekt = "Neubau Halle 3", DateiVerk = Path.Combine(outDir, "freistellung-70001.pdf") });
        m.Freistellungen.Add(new KreditorSteuerFreistellungInfo { ID = "f2", Kreditorkonto = 70003, GueltigVon = new DateTime(2025, 7, 1), GueltigBis = new DateTime(2026, 6, 30),
            SicherheitsNr = "S-0815", Projekt = "Dachsanierung" });
        m.FibuItems[2018] = "1";
        InMemoryFibu.Mandanten.Add(m);

        string png = Path.Combine(outDir, "mainform.png");
        var form = new MainForm();
        form.Shown += (s, e) =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 1000 };
            timer.Tick += (s2, e2) =>
            {
                timer.Stop();
                using (var bmp = new Bitmap(form.Width, form.Height))
                {
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                    bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                }
                form.Close();
            };
            timer.Start();
        };
        form.Start("1");
        Console.WriteLine("window picture: " + png);
        Console.WriteLine("check period saved on close (project item 2018): " + m.GetFibuItem(2018));

        var daten = m.Freistellungen.Select(f => new Freistellung
        {
            Kontonummer = f.Kreditorkonto, Kurzbezeichnung = m.Kreditoren.First(k => k.Nummer == f.Kreditorkonto).Kurzbezeichnung,
            Von = f.GueltigVon, Bis = f.GueltigBis, Sicherheitsnummer = f.SicherheitsNr, Projekt = f.Projekt, Dateiverknuepfung = f.DateiVerk,
        }).ToList();
        string csv = Path.Combine(outDir, "freistellungen.csv");
        using (var report = new XtraReportFreistellungen(daten, m.Kurzbezeichnung, m.MandantNr, new[] { 123, 123, 123, 123, 123, 123, 177, 75 }.ToList()))
            report.ExportToCsv(csv);
        Console.WriteLine("report: " + csv);
        Console.Write(File.ReadAllText(csv));
        return 0;
    }
}
#endif
