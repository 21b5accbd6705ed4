using System;
using System.Collections.Generic;

namespace common_cs
{
    /// <summary>
    /// Event-Argumente
    /// </summary>
    public class CDmsFetchEntryEventArgs : EventArgs
    {
        /// <summary>
        /// A handler sets this to true to abort importing the file. It stays false unless the
        /// handler sets it.
        /// </summary>
        private bool _bCancel = false;

        /// <summary>
        /// Abbruch. Wenn der Import einer datei gecancelt werden soll.
        /// </summary>
        public bool Cancel
        {
            get { return _bCancel; }
            set { _bCancel = value; }
        }

        private string _strAbholer = string.Empty;
        /// <summary>
        /// The -1 defaults are always overwritten, because every constructor assigns all of these
        /// fields.
        /// </summary>
        private int _nMandNr = -1;
        private int _nKanzlei = -1;
        private int _nBetriebNr = -1;
        private bool _bSetDocumentTabAktiv = false;
        /// <summary>
        /// The list is created here so both constructors can add to it. The setter can still
        /// replace it, even with null.
        /// </summary>
        private List<UAManagement.Vorgang.VorgangInfo> _vorgaenge = new List<UAManagement.Vorgang.VorgangInfo>();

        /// <summary>
        /// MandantenNr.
        /// </summary>
        public int MandNr
        {
            get
            {
                return _nMandNr;
            }
        }

        /// <summary>
        /// Abholer. Anzuzeigender Name im Fetch.
        /// </summary>
        public string Abholer
        {
            get
            {
                return _strAbholer;
            }
        }

        /// <summary>
        /// Kanzlei. Angezeigte Kanzlei im Fetch.
        /// </summary>
        public int Kanzlei
        {
            get
            {
                return _nKanzlei;
            }
        }

        /// <summary>
        /// There is no setter, so this value comes only from the constructor.
        /// </summary>
        public int BetriebNr
        {
            get
            {
                return _nBetriebNr;
            }
        }

        public bool SetDocumentTabAktiv
        {
            get
            {
                return _bSetDocumentTabAktiv;
            }
        }

        /// <summary>
        /// Überträgt eine Liste von Vorgängen. Setzt einen Vorgang im UaFetch auf, und überträgt die Informationen an den UaFetch
        /// </summary>
        public System.Collections.Generic.List<UAManagement.Vorgang.VorgangInfo> VorgangsInfos
        {
            // The getter returns the live list, so entries a handler adds or removes are visible
            // to the caller.
            get { return _vorgaenge; }
            set { _vorgaenge = value; }
        }

        /// <summary>
        /// Konstruktor für EventArgs. Im DMS-Aufruf-Eventhandler wird nach den gewünschten Informationen gefragt und diese können Sie zurückgeben, bzw. können Sie selbst Informationen zurück schicken.
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="info"></param>
        /// <param name="strAbholer"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="bSetDocumentTabAktiv"></param>
        public CDmsFetchEntryEventArgs(int nMandNr, UAManagement.Vorgang.VorgangInfo info, string strAbholer, int nKanzlei, int nBetriebNr, bool bSetDocumentTabAktiv)
        {
            // The info is added as given, so a null argument still leaves one element in the list.
            _vorgaenge.Add(info);
            _strAbholer = strAbholer;
            _nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
            _bSetDocumentTabAktiv = bSetDocumentTabAktiv;
        }
        /// <summary>
        /// Konstruktor für EventArgs. Im DMS-Aufruf-Eventhandler wird nach den gewünschten Informationen gefragt und diese können Sie zurückgeben, bzw. können Sie selbst Informationen zurück schicken.
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="infos"></param>
        /// <param name="strAbholer"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="bSetDocumentTabAktiv"></param>
        public CDmsFetchEntryEventArgs(int nMandNr, UAManagement.Vorgang.VorgangInfo[] infos, string strAbholer, int nKanzlei, int nBetriebNr, bool bSetDocumentTabAktiv)
        {
            // The elements are copied, so later changes to the array do not show here. A null
            // array throws ArgumentNullException.
            _vorgaenge.AddRange(infos);
            _strAbholer = strAbholer;
            _nMandNr = nMandNr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
            _bSetDocumentTabAktiv = bSetDocumentTabAktiv;
        }
    }

}
