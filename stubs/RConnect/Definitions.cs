// Stand-in for the accounting connector RConnect (namespace RConnect.Definitions): a plain in-memory store,
// no server and no database. The host (or an example program) fills InMemoryFibu.Mandanten with clients,
// accounts and certificates; the plug-ins then connect, read and change them through the interfaces below.
using System;
using System.Collections.Generic;
using System.Linq;
using RConnect.Definitions.Fibu;

namespace RConnect.Definitions
{
    public enum ProjektSachgebiet { Buchen, Fibu }

    public interface IContext : IDisposable { }

    public interface IProject
    {
        bool IsAbstract { get; }
    }

    public interface IMandant
    {
        ulong MandantNr { get; }
        string GetKurzbezeichnung();
        /// <summary>Project of the given area; the in-memory store has one accounting project per client.</summary>
        IProject GetProject(ProjektSachgebiet sachgebiet, int nummer = 0);
    }

    public interface IBOLibrary : IDisposable
    {
        IContext Lock();
        IMandant GetMandant(uint mandantNr);
        void Close();
    }

    public static class ResourceConnection
    {
        public enum ConnectionType { Client }

        public static IBOLibrary ConnectToLibrary(ConnectionType connectionType = ConnectionType.Client) => new BOLibrary();

        private sealed class BOLibrary : IBOLibrary
        {
            public IContext Lock() => new Context();
            public IMandant GetMandant(uint mandantNr) => InMemoryFibu.Find(mandantNr);
            public void Close() { }
            public void Dispose() { }
        }

        /// <summary>Lock of the library; while one is held, InMemoryFibu.Locks counts it.</summary>
        private sealed class Context : IContext
        {
            private bool _disposed;
            public Context() { lock (InMemoryFibu.Mandanten) InMemoryFibu.Locks++; }
            public void Dispose()
            {
                if (_disposed) return;
                _disposed = true;
                lock (InMemoryFibu.Mandanten) InMemoryFibu.Locks--;
            }
        }
    }

    /// <summary>The in-memory accounting data: one entry per client.</summary>
    public static class InMemoryFibu
    {
        public static List<Mandant> Mandanten { get; } = new List<Mandant>();
        public static int Locks { get; internal set; }
        public static Mandant Find(ulong mandantNr) { lock (Mandanten) return Mandanten.FirstOrDefault(m => m.MandantNr == mandantNr); }
    }

    /// <summary>A client with its accounting project: fiscal year, personal accounts, project items and the
    /// creditor certificates (exemptions § 48b EStG and USt 1 TG certificates).</summary>
    public class Mandant : IMandant, IProject, IFibuProject, IWirtschaftsjahr
    {
        public ulong MandantNr { get; set; }
        public string Kurzbezeichnung { get; set; } = "";
        public DateTime Beginn { get; set; } = new DateTime(DateTime.Today.Year, 1, 1);
        public double DebitorenVon { get; set; } = 10000;
        public double DebitorenBis { get; set; } = 69999;
        public double KreditorenVon { get; set; } = 70000;
        public double KreditorenBis { get; set; } = 99999;
        public Konten Debitoren { get; } = new Konten();
        public Konten Kreditoren { get; } = new Konten();
        public Dictionary<int, string> FibuItems { get; } = new Dictionary<int, string>();
        public List<KreditorSteuerFreistellungInfo> Freistellungen { get; } = new List<KreditorSteuerFreistellungInfo>();
        public List<KreditorSteuerFreistellungInfo> USt1TGBescheinigungen { get; } = new List<KreditorSteuerFreistellungInfo>();
        public List<Buchung> Buchungen { get; } = new List<Buchung>();

        public string GetKurzbezeichnung() => Kurzbezeichnung;
        public IProject GetProject(ProjektSachgebiet sachgebiet, int nummer = 0) => this;
        bool IProject.IsAbstract => false;

        IWirtschaftsjahr IFibuProject.AktuellesWJ => this;
        public string GetFibuItem(int item) { lock (FibuItems) return FibuItems.TryGetValue(item, out var v) ? v : ""; }
        public int SetFibuItem(int item, string value) { lock (FibuItems) FibuItems[item] = value; return 0; }

        public IKonten GetDebitorkonten() => Debitoren;
        public IKonten GetKreditorkonten() => Kreditoren;
        void IDisposable.Dispose() { }
    }

    /// <summary>A posting imported from booking data.</summary>
    public class Buchung
    {
        public DateTime Datum { get; set; }
        public ulong Konto { get; set; }
        public ulong Gegenkonto { get; set; }
        public decimal Betrag { get; set; }
        public string Text { get; set; }
    }
}

namespace RConnect.Definitions.Fibu
{
    public enum FibuProjektItems
    {
        /// <summary>Check period of the USt 1 TG certificates. The number is the stand-in's own choice; the
        /// exemption app (002) keeps its check period under item 2018.</summary>
        UST1TG_Prueffall_Zeitraum = 2019,
    }

    public interface IPersKonto
    {
        string Steuernummer { get; }
    }

    public interface IKonto
    {
        ulong Nummer { get; }
        string Kurzbezeichnung { get; }
        string UStId { get; }
        IPersKonto GetPersKonto();
    }

    public interface IKonten
    {
        /// <summary>The account with this number, or null.</summary>
        IKonto GetKonto(ulong nummer);
    }

    public interface IWirtschaftsjahr : IDisposable
    {
        DateTime Beginn { get; }
        IKonten GetDebitorkonten();
        IKonten GetKreditorkonten();
    }

    public interface IFibuProject : IProject
    {
        IWirtschaftsjahr AktuellesWJ { get; }
        string GetFibuItem(int item);
        int SetFibuItem(int item, string value);
    }

    /// <summary>A personal account (debtor or creditor).</summary>
    public class Konto : IKonto, IPersKonto
    {
        public ulong Nummer { get; set; }
        public string Kurzbezeichnung { get; set; } = "";
        public string UStId { get; set; } = "";
        public string Steuernummer { get; set; } = "";
        public IPersKonto GetPersKonto() => this;
    }

    public class Konten : List<Konto>, IKonten
    {
        public IKonto GetKonto(ulong nummer) { lock (this) return this.FirstOrDefault(k => k.Nummer == nummer); }
    }

    /// <summary>A creditor's certificate: exemption (§ 48b EStG) or USt 1 TG certificate. Account 0 means
    /// the certificate is not linked to an account and carries name, tax number and VAT ID itself.</summary>
    public class KreditorSteuerFreistellungInfo
    {
        public string ID { get; set; } = "";
        public ulong Kreditorkonto { get; set; }
        public DateTime GueltigVon { get; set; }
        public DateTime GueltigBis { get; set; }
        public string SicherheitsNr { get; set; } = "";
        public string Projekt { get; set; } = "";
        public string DateiVerk { get; set; } = "";
        public bool Bauleistungen { get; set; }
        public bool Gebaeudereinigungsleistungen { get; set; }
        public string Name_ohneKontoVerknuepfung { get; set; } = "";
        public string Steuernr_ohneKontoVerknuepfung { get; set; } = "";
        public string UStID_ohneKontoVerknuepfung { get; set; } = "";

        public KreditorSteuerFreistellungInfo Clone() => (KreditorSteuerFreistellungInfo)MemberwiseClone();
    }
}

namespace rconnectfibu
{
    using RConnect.Definitions;
    using RConnect.Definitions.Fibu;

    /// <summary>The certificates of one client: exemptions, or USt 1 TG certificates once
    /// SetUSt1TGBescheinigungFlag(true) is called. Callers get copies; changes go through Create/Update/Delete.</summary>
    public class KreditorFreistellungen
    {
        private readonly uint _mandantNr;
        private bool _ust1tg;

        public KreditorFreistellungen(uint mandantNr) { _mandantNr = mandantNr; }

        public void SetUSt1TGBescheinigungFlag(bool ust1tg) { _ust1tg = ust1tg; }

        private List<KreditorSteuerFreistellungInfo> Store()
        {
            var m = InMemoryFibu.Find(_mandantNr) ?? throw new InvalidOperationException("Mandant " + _mandantNr + " nicht vorhanden");
            return _ust1tg ? m.USt1TGBescheinigungen : m.Freistellungen;
        }

        public List<KreditorSteuerFreistellungInfo> GetKreditorFreistellungen()
        {
            var store = Store();
            lock (store) return store.Select(x => x.Clone()).ToList();
        }

        /// <summary>Adds a copy with a new ID. Returns 0.</summary>
        public int CreateFreistellung(KreditorSteuerFreistellungInfo info)
        {
            var store = Store();
            var copy = info.Clone();
            copy.ID = Guid.NewGuid().ToString("N");
            lock (store) store.Add(copy);
            return 0;
        }

        /// <summary>Replaces the entry with the info's ID stored under the original account. Returns 0, or 1 if
        /// there is no such entry.</summary>
        public int UpdateFreistellung(int originalKreditorkonto, KreditorSteuerFreistellungInfo info)
        {
            var store = Store();
            lock (store)
            {
                int i = store.FindIndex(x => x.ID == info.ID && x.Kreditorkonto == (ulong)originalKreditorkonto);
                if (i < 0) return 1;
                store[i] = info.Clone();
                return 0;
            }
        }

        public bool DeleteFreistellung(int kreditorkonto, string id)
        {
            var store = Store();
            lock (store) return store.RemoveAll(x => x.ID == id && x.Kreditorkonto == (ulong)kreditorkonto) > 0;
        }
    }
}
