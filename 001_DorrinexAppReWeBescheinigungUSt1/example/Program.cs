#if EXAMPLE
// Example host of the USt 1 TG app (001). It does the accounting host's part: the accounting data of
// client 1 (in-memory stand-in of the connector) and MainForm.Start("1"), which opens the app for that client.
// In place of a user it saves a picture of the window once it is shown and closes it. Then it builds the
// app's report for the same certificates, as the app's "Auswertung exportieren" does, and exports it to CSV.
//   xvfb-run -a mono Dorrinex.App.ReWe.BescheinigungUSt1TG.Example.exe [output folder]
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorrinex.App.ReWe.BescheinigungUSt1TG;
using Dorrinex.Reporting.Bescheinigungsdaten;
using RConnect.Definitions;
using RConnect.Definitions.Fibu;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string outDir = Path.GetFullPath(args.Length > 0 ? args[0] : "ust1tg-example");
        Directory.CreateDirectory(outDir);
        // A message box nobody answers would keep the program waiting: give up after two minutes.
        new Thread(() => { Thread.Sleep(120000); Console.WriteLine("timeout"); Environment.Exit(2); }) { IsBackground = true }.Start();

        var m = new Mandant { MandantNr = 1, Kurzbezeichnung = "Muster Bau GmbH" };
        m.Kreditoren.Add(new Konto { Nummer = 70001, Kurzbezeichnung = "Bau Schmidt GmbH", UStId = "DE123456789", Steuernummer = "12/345/67890" });
        m.Kreditoren.Add(new Konto { Nummer = 70002, Kurzbezeichnung = "Reinigung Meyer KG", UStId = "DE987654321", Steuernummer = "98/765/43210" });
        m.USt1TGBescheinigungen.Add(new KreditorSteuerFreistellungInfo { ID = "b1", Kreditorkonto = 70001, Bauleistungen = true, GueltigBis = new DateTime(2026, 12, 31), DateiVerk = Path.Combine(outDir, "ust1tg-70001.pdf") });
        m.USt1TGBescheinigungen.Add(new KreditorSteuerFreistellungInfo { ID = "b2", Kreditorkonto = 70002, Gebaeudereinigungsleistungen = true, GueltigBis = new DateTime(2027, 3, 31) });
        m.USt1TGBescheinigungen.Add(new KreditorSteuerFreistellungInfo { ID = "b3", Kreditorkonto = 0, Bauleistungen = true, Gebaeudereinigungsleistungen = true, GueltigBis = new DateTime(2026, 6, 30),
            Name_ohneKontoVerknuepfung = "Muster Bau GmbH", Steuernr_ohneKontoVerknuepfung = "55/555/55555", UStID_ohneKontoVerknuepfung = "DE555555555" });
        m.FibuItems[(int)FibuProjektItems.UST1TG_Prueffall_Zeitraum] = "2";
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
        Console.WriteLine("check period saved on close (project item " + (int)FibuProjektItems.UST1TG_Prueffall_Zeitraum + "): " + m.GetFibuItem((int)FibuProjektItems.UST1TG_Prueffall_Zeitraum));

        var daten = m.USt1TGBescheinigungen.Select(b =>
        {
            var k = b.Kreditorkonto == 0 ? null : m.Kreditoren.First(x => x.Nummer == b.Kreditorkonto);
            return new Bescheinigung
            {
                Kontonummer = b.Kreditorkonto, Name = k?.Kurzbezeichnung ?? b.Name_ohneKontoVerknuepfung,
                Bauleistungen = b.Bauleistungen ? "Ja" : "", Gebaeudereinigungsleistungen = b.Gebaeudereinigungsleistungen ? "Ja" : "",
                Steuernummer = k?.Steuernummer ?? b.Steuernr_ohneKontoVerknuepfung, UStID = k?.UStId ?? b.UStID_ohneKontoVerknuepfung,
                Gueltigkeit = b.GueltigBis, Dateiverknuepfung = b.DateiVerk,
            };
        }).ToList();
        string csv = Path.Combine(outDir, "bescheinigungen.csv");
        using (var report = new XtraReportBescheinigungen(daten, m.Kurzbezeichnung, m.MandantNr, new[] { 123, 123, 123, 123, 123, 123, 123, 177, 75 }.ToList()))
            report.ExportToCsv(csv);
        Console.WriteLine("report: " + csv);
        Console.Write(File.ReadAllText(csv));
        return 0;
    }
}
#endif
