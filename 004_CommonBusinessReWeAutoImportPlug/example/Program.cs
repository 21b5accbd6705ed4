#if EXAMPLE
// Example host of the auto-import plug-in (004). It does the queue watcher host's part: the host's command
// line (DataPath, Id1), the client folder it watches, the accounting data of client 1 (in-memory stand-in),
// and link files that point at the data files in data/. Then it offers the two targets to the plug-in, takes
// its workers and lets each run once, and prints what the accounting store holds afterwards.
//   mono Common.Business.ReWe.AutoImport.Plugin.Example.exe [work folder]
using System;
using System.IO;
using System.Linq;
using Common.Business.Global.QueueWatcher;
using Common.Business.ReWe.AutoImport.Plugin;
using Dorrinex.Business.ReWe.Base;
using RConnect.Definitions;

static class Program
{
    static int Main(string[] args)
    {
        string work = Path.GetFullPath(args.Length > 0 ? args[0] : "autoimport-example");
        if (Directory.Exists(work)) Directory.Delete(work, true);
        string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        // Host's command line and the watched folder with one client folder (client 1).
        CommandLineArguments.Instance.Parse(new[] { "DataPath=" + Path.Combine(work, "data"), "Id1=7" });
        string watched = Path.Combine(CommandLineArguments.Instance.DataPath, @"OfficeProfile\6\0\" + CommandLineArguments.Instance.Id1 + @"\AutoImport");
        Directory.CreateDirectory(Path.Combine(watched, "1"));

        // Accounting data of client 1 and the link files the accounting program would find.
        InMemoryFibu.Mandanten.Add(new Mandant { MandantNr = 1, Kurzbezeichnung = "Muster Bau GmbH" });
        AutoImport.Root = Path.Combine(work, "fibu-autoimport");
        using (var ai = new AutoImport())
        {
            File.WriteAllText(Path.Combine(ai.GetLinkFileDir(1, ImportArt.Stammdaten), "konten.link"), Path.Combine(data, "stammdaten.csv"));
            File.WriteAllText(Path.Combine(ai.GetLinkFileDir(1, ImportArt.Bewegungsdaten), "a-januar.link"), Path.Combine(data, "buchungen.csv"));
            File.WriteAllText(Path.Combine(ai.GetLinkFileDir(1, ImportArt.Bewegungsdaten), "b-fehler.link"), Path.Combine(data, "fehlerhaft.csv"));
        }

        var plugin = new AutoImportPlugin();
        Console.WriteLine("Plug-in: " + plugin.Description);
        foreach (var target in new[]
        {
            new Target { Name = "Stammdaten", Plugin = "AutoImport", System = "Stamm" },
            new Target { Name = "Buchungen", Plugin = "AutoImport", System = "ErfassBuch" },
            new Target { Name = "Archiv", Plugin = "archive", System = "DMS" },
        })
            Console.WriteLine($"AreYou({target}) = {plugin.AreYou(target)}");

        foreach (var worker in plugin.GetWorkers())
            worker.Work();

        var m = InMemoryFibu.Find(1);
        Console.WriteLine("Kreditoren: " + string.Join(" | ", m.Kreditoren.Select(k => $"{k.Nummer} {k.Kurzbezeichnung} {k.UStId}")));
        Console.WriteLine("Debitoren:  " + string.Join(" | ", m.Debitoren.Select(k => $"{k.Nummer} {k.Kurzbezeichnung} {k.UStId}")));
        Console.WriteLine("Buchungen:  " + string.Join(" | ", m.Buchungen.Select(b => $"{b.Datum:dd.MM.yyyy} {b.Konto}/{b.Gegenkonto} {b.Betrag} {b.Text}")));
        Console.WriteLine("Left in the link folders:");
        foreach (var f in Directory.GetFiles(AutoImport.Root, "*", SearchOption.AllDirectories).OrderBy(f => f))
            Console.WriteLine("  " + f.Substring(AutoImport.Root.Length + 1) + (f.EndsWith(".err") ? ": " + File.ReadAllText(f) : ""));
        return 0;
    }
}
#endif
