/*
 * Keeps per-client true/false flags for booking fields in the SYS_MAND_PREF table and caches them
 * in a dictionary buffer. Each flag is keyed by a prefix (mandatory or active) plus a field
 * suffix. The constructor fixes the accounting system, adjusts the suffix list for it, loads the
 * buffer and writes that system's defaults when nothing is stored. Flag properties read the
 * buffer, querying the key on a miss, and setters write at once unless a BeginUpdate/EndUpdate
 * batch is open; in that case EndUpdate rewrites every row for the prefix. The Get...Fields
 * methods build ActiveField lists for settings screens, optionally relabelled from a mask
 * configuration file, and the Set...Fields methods write such lists back and reload the buffer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Context;

namespace Dralalio.Context
{
    /// <summary>
    /// An instance serves one prefix for one client and office. A mandant number of -1 makes it
    /// inert: nothing is loaded, every flag reads false and every write is dropped.
    /// </summary>
    public class CUDFeldContext
    {
        #region Datenmembers
        /// <summary>
        /// Prefix for mandatory flags. A stored key is prefix plus suffix, so the UMSATZ flag of a
        /// mandatory context is stored as UDPFLICHT_UMSATZ. The default methods compare the
        /// upper-cased prefix with this constant.
        /// </summary>
        public const string PFLICHT_PREFIX = "UDPFLICHT_";
        /// <summary>
        /// Prefix for active flags. GetPflichtFields and GetAdataPflichtFields open a second
        /// context on this prefix to decide which mandatory entries may be edited.
        /// </summary>
        public const string ACTIV_PREFIX = "UDAKTIV_";
        /// <summary>
        /// Raised after a setter outside a batch has written its value, and once at the end of
        /// EndUpdate. Setters called inside a batch do not raise it.
        /// </summary>
        public event EventHandler<EventArgs> ContextChanged;
        /// <summary>
        /// Prepended to every suffix to form buffer and database keys. It is also the start of the
        /// LIKE pattern that SavePufferAll deletes by.
        /// </summary>
        private string _sPrefix = "";
        /// <summary>
        /// Maps each full key to its flag. Loading and setters add or overwrite entries, but
        /// nothing removes them, so a buffered key keeps its value until it is reloaded or set
        /// again. SavePufferAll writes exactly these entries.
        /// </summary>
        private Dictionary<string, bool> _dicPuffer;
        /// <summary>
        /// Sent with _nKanzleiNr in every query; -1 switches the instance off in InitDicPuffer,
        /// GetPufferValue and SetPooferValue.
        /// </summary>
        private int _nMandantNr;
        private int _nKanzleiNr;
        /// <summary>
        /// Supplies the accounting system, the ConnStrUD connection string for every new
        /// connection, and the DEF_SYNC/DEF_DATA directories used to find the mask file.
        /// </summary>
        private UAManagement.Context.CBaseSystemContext _baseContext;
        /// <summary>
        /// Captured once in the constructor. The property guard and the load filter use this copy,
        /// while the Get...Fields methods read the live value from the connection context.
        /// </summary>
        private FIBU _eFibu;
        /// <summary>
        /// True from BeginUpdate until the end of EndUpdate; during that time setters only update
        /// the buffer.
        /// </summary>
        private bool _bIsInUpdate;
        /// <summary>
        /// Set by LoadDBEntry when a query throws. It stops InitDicPuffer from mistaking an empty
        /// buffer after failed reads for "nothing stored" and writing defaults over the stored
        /// rows.
        /// </summary>
        private bool _bLoadError;
        /// <summary>
        /// Field suffixes in load order. This is an instance field, so the constructor's DATEV
        /// removal of FAELLIGKEIT and the ADATA addition of WKZ change only this object. Positions
        /// matter: InitDicPuffer cuts the list by index, and the public dictionaries take their
        /// labels from INDEX_FIELD_KEYS at the same index.
        /// </summary>
        private List<string> PFLICHT_AKTIV_SUFFIX = new List<string>() { "UMSATZ", "BU", "GKONTO", "RNR1", "DATUM", "KONTO", "TEXT", "USTID",
                                                                        "KOST1", "KOST2", "KOSTWERT", "RNR2",
                                                                        "WE_CHECKED", "FAELLIGKEIT",
                                                                        "LEISTUNGSDATUM",
                                                                        "SA",
                                                                        "BKZ",
                                                                        "BELEGDATUM",
                                                                        "EING_DATUM",
                                                                        "MW1",
                                                                        "MWST_BETRAG_1",
                                                                        "MW2",
                                                                        "MWST_BETRAG_2",
                                                                        "KST",
                                                                        "KTR",
                                                                        "ZKZ",
                                                                        "N_T",
                                                                        "SK_PERCENT",
                                                                        "SK_SKONTOABZUG",
                                                                        "SK_T",
                                                                        "RA",
                                                                        "BLZ",
                                                                        "BANKKONTO",
                                                                        "VERWENDUNGSZWECK", "SK_FRIST", "BRUTTO", "BELEGFELD2", "AUFTR_NR_" };
        /// <summary>
        /// Display labels for the public dictionaries, read by the same index as
        /// PFLICHT_AKTIV_SUFFIX. Both lists start with 38 entries, and ADATA appends WKZ to both.
        /// </summary>
        private List<string> INDEX_FIELD_KEYS = new List<string>() { "Umsatz", "BU", "Gegenkonto", "Belegfeld 1", "Datum", "Konto", "Text", "U.St.Id", "Kost 1", "Kost 2", "Kost Wert", "Belegfeld 2", "WE_CHECKED", "Fälligkeit", "Leistungsdatum", "SA", "BKZ", "Belegdatum", "Eing.Datum", "Mw1", "MwSt-Betrag 1", "Mw2", "MwSt-Betrag 2", "KST", "KTR", "ZKZ", "N-T", "SK-%", "Skontoabzug", "SK-T", "RA", "BLZ", "Bankkonto", "Verwendungszweck", "Sk-Frist", "Brutto", "Beleg/2", "Auftr.Nr." };
        #endregion


        #region get/set
        /// <summary>
        /// Every flag property follows this pattern: the getter goes through GetPufferValue and the
        /// setter through SetPooferValue with the suffix string shown. That string, not the
        /// property name, forms the stored key.
        /// </summary>
        public bool UMSATZ
        {
            get { return GetPufferValue("UMSATZ"); }
            set { SetPooferValue("UMSATZ", value); }
        }
        public bool BU
        {
            get { return GetPufferValue("BU"); }
            set { SetPooferValue("BU", value); }
        }
        public bool GKONTO
        {
            get { return GetPufferValue("GKONTO"); }
            set { SetPooferValue("GKONTO", value); }
        }
        public bool RNR1
        {
            get { return GetPufferValue("RNR1"); }
            set { SetPooferValue("RNR1", value); }
        }
        public bool DATUM
        {
            get { return GetPufferValue("DATUM"); }
            set { SetPooferValue("DATUM", value); }
        }
        public bool KONTO
        {
            get { return GetPufferValue("KONTO"); }
            set { SetPooferValue("KONTO", value); }
        }
        public bool TEXT
        {
            get { return GetPufferValue("TEXT"); }
            set { SetPooferValue("TEXT", value); }
        }
        public bool USTID
        {
            get { return GetPufferValue("USTID"); }
            set { SetPooferValue("USTID", value); }
        }
        public bool KOST1
        {
            get { return GetPufferValue("KOST1"); }
            set { SetPooferValue("KOST1", value); }
        }
        public bool KOST2
        {
            get { return GetPufferValue("KOST2"); }
            set { SetPooferValue("KOST2", value); }
        }
        public bool KOSTWERT
        {
            get { return GetPufferValue("KOSTWERT"); }
            set { SetPooferValue("KOSTWERT", value); }
        }
        public bool RNR2
        {
            get { return GetPufferValue("RNR2"); }
            set { SetPooferValue("RNR2", value); }
        }
        /// <summary>
        /// Unlike the other flags, both accessors throw under DATEV, and the constructor also drops
        /// this suffix for DATEV. GetPflichtFields and GetActiveFields touch it only when the
        /// system is not DATEV, and SetDefaultDatev leaves it out.
        /// </summary>
        public bool FAELLIGKEIT
        {
            get { if (_eFibu == FIBU.DATEV) throw new Exception("Zugrif auf FAELLIGKEIT-Eigenschaft mit Datev-FiBu nicht erlaubt."); return GetPufferValue("FAELLIGKEIT"); }
            set { if (_eFibu == FIBU.DATEV) throw new Exception("Zugrif auf FAELLIGKEIT-Eigenschaft mit Datev-FiBu nicht erlaubt."); SetPooferValue("FAELLIGKEIT", value); }
        }
        public bool WE_CHECKED
        {
            get { return GetPufferValue("WE_CHECKED"); }
            set { SetPooferValue("WE_CHECKED", value); }
        }
        public bool IsInUpdate
        {
            get { return _bIsInUpdate; }
        }
        #endregion get/set
        /// <summary>
        /// Starts a batch in which setters update only the buffer until EndUpdate. The flag is a
        /// plain bool, so nested calls are not counted and the first EndUpdate ends the batch.
        /// </summary>
        public void BeginUpdate()
        {
            _bIsInUpdate = true;
        }
        /// <summary>
        /// SavePufferAll first deletes every row for this prefix and then writes the whole buffer.
        /// ContextChanged is raised before the flag is cleared, so handlers still see IsInUpdate as
        /// true.
        /// </summary>
        public void EndUpdate()
        {
            SavePufferAll();
            if (ContextChanged != null) ContextChanged(this, new EventArgs());
            _bIsInUpdate = false;
        }

        /// <summary>
        /// Constructor for CUDFeldContext
        /// </summary>
        public CUDFeldContext(string sPrefix, int nMandNr, int nKanzleiNr,
            UAManagement.Context.CBaseSystemContext systemContext, OdbcConnection con)
        {
            // The connection passed in is used only by InitDicPuffer and is not disposed here.
            // LoadDBEntry opens it if it is closed and leaves it open for the caller.
            _dicPuffer = new Dictionary<string, bool>();
            _sPrefix = sPrefix;
            _nMandantNr = nMandNr;
            _nKanzleiNr = nKanzleiNr;
            _baseContext = systemContext;
            // The system is fixed for the life of the instance. Changing ConContext.Fibu later
            // alters neither the suffix list nor the FAELLIGKEIT guard.
            _eFibu = systemContext.ConContext.Fibu;


            // Under DATEV, FAELLIGKEIT is dropped so it is never loaded, since its accessors throw
            // for this system. Removing it moves every later suffix down one position.
            if (_eFibu == FIBU.DATEV)
            {
                // The entry is upper-cased before comparing, and only the first match is removed.
                // When nothing matches, FindIndex gives -1 and the list stays as it is.
                int index = PFLICHT_AKTIV_SUFFIX.FindIndex(s => string.Equals(s.ToUpper(), "FAELLIGKEIT"));
                if (index != -1) PFLICHT_AKTIV_SUFFIX.RemoveAt(index);
            }


            // Loading may also write defaults, so constructing an instance can write to the
            // database.
            InitDicPuffer(con);
        }

        /// <summary>
        /// Fills the buffer for this prefix from the database and writes defaults when nothing was
        /// found. SetPflichtFields and SetActiveFields call it again after writing; because entries
        /// are only added or overwritten, keys without a stored row keep their earlier buffered
        /// value.
        /// </summary>
        private void InitDicPuffer(OdbcConnection conn)
        {
            // With no client selected the buffer stays empty and no defaults are written, so every
            // read returns false.
            if (_nMandantNr == -1) return;

            // ADATA uses WKZ, which is not in the base lists. The Contains check stops repeated
            // calls from adding it twice, and appending it to both lists puts it at the same last
            // index in each.
            if (_eFibu == FIBU.ADATA)
            {
                if (!PFLICHT_AKTIV_SUFFIX.Contains("WKZ"))
                {
                    PFLICHT_AKTIV_SUFFIX.Add("WKZ");
                    INDEX_FIELD_KEYS.Add("WKZ");
                }
            }

            // Reset before the loop so that a failure from an earlier call does not block defaults
            // now; any failing LoadDBEntry below sets it again.
            _bLoadError = false;
            for (int iIndex = 0; iIndex < PFLICHT_AKTIV_SUFFIX.Count; iIndex++)
            {
                var suffix = PFLICHT_AKTIV_SUFFIX[iIndex];
                // Each system only loads a leading slice of the suffix list. DATEV,
                // BEREICHSBUHALTUNG and NICOS load indices 0..12, which is 13 entries up to
                // WE_CHECKED. DORRINEX and WACOM load 0..14, which adds FAELLIGKEIT and
                // LEISTUNGSDATUM. Under DATEV, FAELLIGKEIT was removed in the constructor, so
                // index 13 already falls on LEISTUNGSDATUM and is skipped. Reordering
                // PFLICHT_AKTIV_SUFFIX shifts these cut-offs.
                switch (_eFibu)
                {
                    case FIBU.DATEV:
                    case FIBU.BEREICHSBUHALTUNG:
                    case FIBU.NICOS:
                        if (iIndex > 12) continue;
                        break;
                    case FIBU.DORRINEX:
                    case FIBU.WACOM:
                        if (iIndex > 14) continue;
                        break;
                    // ADATA skips the eight suffixes that GetPufferValue always answers false for
                    // this system, so they are never loaded from the database.
                    case FIBU.ADATA:
                        if (suffix == "BU" || suffix == "UMSATZ" || suffix == "USTID" || suffix == "KOST1" || suffix == "KOST2" ||
                            suffix == "KOSTWERT" || suffix == "RNR2" || suffix == "DATUM")
                            continue;
                        break;
                    default:
                        break;
                }


                // Example: prefix UDAKTIV_ and suffix KONTO give the key UDAKTIV_KONTO. When no
                // row exists for the key, nothing is added to the buffer.
                string sKey = string.Format("{0}{1}", _sPrefix, suffix);
                LoadDBEntry(sKey, conn);
            }


            // Under ADATA, once anything was loaded, BELEGDATUM is buffered as true if it had no
            // stored row. This changes only the buffer; the database gets it when a later batch
            // writes. An empty buffer is left to the defaults below, which set BELEGDATUM true for
            // both known prefixes.
            string sKeyBelegdatum = string.Format("{0}{1}", _sPrefix, "BELEGDATUM");
            if (_eFibu == FIBU.ADATA && _dicPuffer.Count != 0 && !_dicPuffer.ContainsKey(sKeyBelegdatum))
                _dicPuffer.Add(sKeyBelegdatum, true);

            // An empty buffer after loading without read errors means nothing is stored for this
            // prefix, so the defaults are applied and saved. Any stored key makes this step skip,
            // even if other keys are still missing.
            if (_dicPuffer.Count == 0 && !_bLoadError) SetDefault();
        }
        #region SetPflichtFields
        /// <summary>
        /// Saves mandatory flags from a settings list. The list entries go straight to the database
        /// under PFLICHT_PREFIX, bypassing the buffer, and InitDicPuffer then reloads the buffer
        /// for this instance's prefix. Returns true with no message on success.
        /// </summary>
        public BoolResult SetPflichtFields(bool bWE_CHECKED, bool bWITH_PAGES, CUDFeldContext.ActiveField[] activeFields)
        {
            try
            {
                // These two go through the setters under this instance's prefix. Unless a batch is
                // open, each one writes on its own connection and raises its own ContextChanged.
                this.WE_CHECKED = bWE_CHECKED;
                this.WITH_PAGES = bWITH_PAGES;

                // One connection serves all list writes and the reload, and it is disposed at the
                // end of the block.
                using (var conn = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    conn.Open();
                    foreach (ActiveField af in activeFields)
                    {
                        // The key is PFLICHT_PREFIX plus the field Name, whatever this instance's
                        // prefix is. The buffer therefore reflects these writes after the reload
                        // only if this instance uses PFLICHT_PREFIX.
                        SaveDBEntry(PFLICHT_PREFIX + af.Name, af.Checked, conn);
                    }
                    // Reloads on the still-open connection. Suffixes beyond this system's index
                    // cut-off are not reloaded and keep whatever the buffer held.
                    InitDicPuffer(conn);
                }
            }
            catch (Exception ex)
            {

                // Write errors inside SaveDBEntry are shown in a message box there and never reach
                // this catch. Failures opening the connection, in InitDicPuffer's default writes
                // or in event handlers return false here with the exception text.
                return new BoolResult(false, string.Format("Fehler beim Aktualisieren der AktivenFlder: {0}", ex));
            }
            return new BoolResult(true, null);
        }
        #endregion
        #region SetActiveFields
        /// <summary>
        /// Works like SetPflichtFields for the active flags, without setting WE_CHECKED and
        /// WITH_PAGES. Each entry is written under ACTIV_PREFIX and the buffer is then reloaded for
        /// this instance's prefix.
        /// </summary>
        public BoolResult SetActiveFields(CUDFeldContext.ActiveField[] activeFields)
        {
            try
            {
                using (var conn = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    conn.Open();
                    foreach (ActiveField af in activeFields)
                    {
                        SaveDBEntry(ACTIV_PREFIX + af.Name, af.Checked, conn);
                    }
                    InitDicPuffer(conn);
                }
            }
            catch (Exception ex)
            {

                // Reached by the same failures as in SetPflichtFields; SaveDBEntry errors are
                // handled inside SaveDBEntry.
                return new BoolResult(false, string.Format("Fehler beim Aktualisieren der AktivenFelder: {0}", ex));
            }
            return new BoolResult(true, null);
        }
        #endregion
        #region GetAdataActiveFields
        /// <summary>
        /// Fixed 29-entry layout for the ADATA active settings. Entries with Enabled false are
        /// locked on, except Belegfeld 1, which is locked off. Editable entries show this
        /// instance's stored flag, and each such read may query the database if its key is not
        /// buffered.
        /// </summary>
        internal ActiveField[] GetAdataActiveFields()
        {
            List<ActiveField> lActiveFields = new List<ActiveField>();
            ActiveField a01 = new ActiveField()
            {
                Label = "SA",
                Checked = true,
                Enabled = false,
                Name = "SA"
            };
            lActiveFields.Add(a01);
            ActiveField a02 = new ActiveField()
            {
                Label = "Buchungstext",
                Checked = this.TEXT,
                Enabled = true,
                Name = "TEXT"
            };
            lActiveFields.Add(a02);
            ActiveField a03 = new ActiveField()
            {
                Label = "BKZ",
                Checked = true,
                Enabled = false,
                Name = "BKZ"
            };
            lActiveFields.Add(a03);
            // The WKZ flag is in the buffer after construction because InitDicPuffer appends WKZ
            // to the suffix list for ADATA.
            ActiveField a04 = new ActiveField()
            {
                Label = "WKZ",
                Enabled = true,
                Checked = WKZ,
                Name = "WKZ"
            };
            lActiveFields.Add(a04);
            ActiveField a05 = new ActiveField()
            {
                Label = "Konto",
                Checked = true,
                Enabled = false,
                Name = "KONTO"
            };
            lActiveFields.Add(a05);
            ActiveField a06 = new ActiveField()
            {
                Label = "ZKZ",
                Checked = ZKZ,
                Enabled = true,
                Name = "ZKZ"
            };
            lActiveFields.Add(a06);
            ActiveField a07 = new ActiveField()
            {
                Label = "Brutto",
                Name = "BRUTTO",
                Checked = true,
                Enabled = false,
            };
            lActiveFields.Add(a07);
            ActiveField a08 = new ActiveField()
            {
                Label = "N-T",
                Checked = N_T,
                Enabled = true,
                Name = "N_T"
            };
            lActiveFields.Add(a08);
            ActiveField a09 = new ActiveField()
            {
                Label = "Belegdatum",
                Checked = true,
                Name = "BELEGDATUM",
                Enabled = false
            };
            lActiveFields.Add(a09);
            // FAELLIGKEIT is read directly because its accessor throws only under DATEV.
            ActiveField a10 = new ActiveField()
            {
                Label = "Fälligkeit",
                Checked = this.FAELLIGKEIT,
                Enabled = true,
                Name = "FAELLIGKEIT"
            };
            lActiveFields.Add(a10);
            ActiveField a11 = new ActiveField()
            {
                Label = "Eing.Datum",
                Checked = true,
                Enabled = false,
                Name = "EING_DATUM"
            };
            lActiveFields.Add(a11);
            ActiveField a12 = new ActiveField()
            {
                Label = "SK-%",
                Checked = SK_PERCENT,
                Enabled = true,
                Name = "SK_PERCENT"
            };
            lActiveFields.Add(a12);
            ActiveField a13 = new ActiveField()
            {
                Label = "Beleg/2",
                Checked = BELEGFELD2,
                Enabled = true,
                Name = "BELEGFELD2"
            };
            lActiveFields.Add(a13);
            ActiveField a14 = new ActiveField()
            {
                Label = "SK-Abzug",
                Checked = SK_SKONTOABZUG,
                Enabled = true,
                Name = "SK_SKONTOABZUG"
            };
            lActiveFields.Add(a14);
            ActiveField a15 = new ActiveField()
            {
                Label = "Mw1",
                Checked = true,
                Enabled = false,
                Name = "MW1"
            };
            lActiveFields.Add(a15);
            ActiveField a16 = new ActiveField()
            {
                Label = "SK-T",
                Checked = this.SK_T,
                Enabled = true,
                Name = "SK_T"
            };
            lActiveFields.Add(a16);
            ActiveField a17 = new ActiveField()
            {
                Label = "MwSt-Betrag 1",
                Checked = this.MWST_BETRAG_1,
                Enabled = true,
                Name = "MWST_BETRAG_1"
            };
            lActiveFields.Add(a17);
            ActiveField a18 = new ActiveField()
            {
                Label = "SK-Frist",
                Checked = this.SK_FRIST,
                Enabled = true,
                Name = "SK_FRIST"
            };
            lActiveFields.Add(a18);
            ActiveField a19 = new ActiveField()
            {
                Label = "Mw2",
                Checked = this.MW2,
                Enabled = true,
                Name = "MW2"
            };
            lActiveFields.Add(a19);
            ActiveField a20 = new ActiveField()
            {
                Label = "RA",
                Checked = this.RA,
                Enabled = true,
                Name = "RA"
            };
            lActiveFields.Add(a20);
            ActiveField a21 = new ActiveField()
            {
                Label = "MwSt-Betrag 2",
                Checked = this.MWST_BETRAG_2,
                Enabled = true,
                Name = "MWST_BETRAG_2"
            };
            lActiveFields.Add(a21);
            ActiveField a22 = new ActiveField()
            {
                Label = "Auftragsnummer",
                Checked = this.AUFTR_NR_,
                Enabled = true,
                Name = "AUFTR_NR_"
            };
            lActiveFields.Add(a22);
            // Gegenkonto is the only entry built without a Name, so its Name stays null.
            ActiveField a23 = new ActiveField()
            {
                Label = "Gegenkonto",
                Checked = true,
                Enabled = false
            };
            lActiveFields.Add(a23);
            ActiveField a24 = new ActiveField()
            {
                Label = "BLZ",
                Checked = this.BLZ,
                Enabled = true,
                Name = "BLZ"
            };
            lActiveFields.Add(a24);
            // Belegfeld 1 is shown locked and unchecked, whatever RNR1 holds in storage.
            ActiveField a25 = new ActiveField()
            {
                Label = "Belegfeld 1",
                Checked = false,
                Enabled = false,
                Name = "RNR1"
            };
            lActiveFields.Add(a25);
            ActiveField a26 = new ActiveField()
            {
                Label = "Bankkonto",
                Checked = this.BANKKONTO,
                Enabled = true,
                Name = "BANKKONTO"
            };
            lActiveFields.Add(a26);
            ActiveField a27 = new ActiveField()
            {
                Label = "KST",
                Checked = this.KST,
                Enabled = true,
                Name = "KST"
            };
            lActiveFields.Add(a27);
            ActiveField a28 = new ActiveField()
            {
                Label = "Verwendungszweck",
                Checked = this.VERWENDUNGSZWECK,
                Enabled = true,
                Name = "VERWENDUNGSZWECK"
            };
            lActiveFields.Add(a28);
            ActiveField a29 = new ActiveField()
            {
                Label = "KTR",
                Checked = this.KTR,
                Enabled = true,
                Name = "KTR"
            };
            lActiveFields.Add(a29);
            return lActiveFields.ToArray();
        }
        #endregion
        #region GetAdataPflichtFields
        /// <summary>
        /// Uses the same 29 fields in the same order as GetAdataActiveFields. Checked is this
        /// instance's flag, and for most editable entries Enabled is the matching flag of a fresh
        /// ACTIV_PREFIX context, so a field can be made mandatory only where it is active. WKZ is
        /// locked off here, and Belegfeld 1 is always editable.
        /// </summary>
        internal ActiveField[] GetAdataPflichtFields()
        {
            List<ActiveField> lActiveFields = new List<ActiveField>();

            CUDFeldContext udfeld_context;
            // The helper context loads its buffer while this connection is open, and it writes the
            // active defaults if no active rows exist. Later reads that miss its buffer open their
            // own connections.
            using (var conn = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
            {
                conn.Open();
                udfeld_context = new CUDFeldContext(ACTIV_PREFIX, _nMandantNr, _nKanzleiNr, _baseContext, conn);
            }

            ActiveField a01 = new ActiveField()
            {
                Label = "SA",
                Checked = true,
                Enabled = false,
                Name = "SA"
            };
            lActiveFields.Add(a01);
            ActiveField a02 = new ActiveField()
            {
                Label = "Buchungstext",
                Checked = this.TEXT,
                Enabled = udfeld_context.TEXT,
                Name = "TEXT"
            };
            lActiveFields.Add(a02);
            ActiveField a03 = new ActiveField()
            {
                Label = "BKZ",
                Checked = true,
                Enabled = false,
                Name = "BKZ"
            };
            lActiveFields.Add(a03);
            // WKZ is locked off in the mandatory list, while the active list lets it be edited.
            ActiveField a04 = new ActiveField()
            {
                Label = "WKZ",
                Enabled = false,
                Checked = false,
                Name = "WKZ"
            };
            lActiveFields.Add(a04);
            ActiveField a05 = new ActiveField()
            {
                Label = "Konto",
                Checked = true,
                Enabled = false,
                Name = "KONTO"
            };
            lActiveFields.Add(a05);
            ActiveField a06 = new ActiveField()
            {
                Label = "ZKZ",
                Checked = ZKZ,
                Enabled = udfeld_context.ZKZ,
                Name = "ZKZ"
            };
            lActiveFields.Add(a06);
            ActiveField a07 = new ActiveField()
            {
                Label = "Brutto",
                Name = "BRUTTO",
                Checked = true,
                Enabled = false,
            };
            lActiveFields.Add(a07);
            ActiveField a08 = new ActiveField()
            {
                Label = "N-T",
                Checked = N_T,
                Enabled = udfeld_context.N_T,
                Name = "N_T"
            };
            lActiveFields.Add(a08);
            ActiveField a09 = new ActiveField()
            {
                Label = "Belegdatum",
                Checked = true,
                Name = "BELEGDATUM",
                Enabled = false,
            };
            lActiveFields.Add(a09);
            ActiveField a10 = new ActiveField()
            {
                Label = "Fälligkeit",
                Checked = this.FAELLIGKEIT,
                Enabled = udfeld_context.FAELLIGKEIT,
                Name = "FAELLIGKEIT"
            };
            lActiveFields.Add(a10);
            ActiveField a11 = new ActiveField()
            {
                Label = "Eing.Datum",
                Checked = true,
                Enabled = false,
                Name = "EING_DATUM"
            };
            lActiveFields.Add(a11);
            ActiveField a12 = new ActiveField()
            {
                Label = "SK-%",
                Checked = SK_PERCENT,
                Enabled = udfeld_context.SK_PERCENT,
                Name = "SK_PERCENT"
            };
            lActiveFields.Add(a12);
            ActiveField a13 = new ActiveField()
            {
                Label = "Beleg/2",
                Checked = BELEGFELD2,
                Enabled = udfeld_context.BELEGFELD2,
                Name = "BELEGFELD2"
            };
            lActiveFields.Add(a13);
            ActiveField a14 = new ActiveField()
            {
                Label = "SK-Abzug",
                Checked = SK_SKONTOABZUG,
                Enabled = udfeld_context.SK_SKONTOABZUG,
                Name = "SK_SKONTOABZUG"
            };
            lActiveFields.Add(a14);
            ActiveField a15 = new ActiveField()
            {
                Label = "Mw1",
                Checked = true,
                Enabled = false,
                Name = "MW1"
            };
            lActiveFields.Add(a15);
            ActiveField a16 = new ActiveField()
            {
                Label = "SK-T",
                Checked = this.SK_T,
                Enabled = udfeld_context.SK_T,
                Name = "SK_T"
            };
            lActiveFields.Add(a16);
            ActiveField a17 = new ActiveField()
            {
                Label = "MwSt-Betrag 1",
                Checked = this.MWST_BETRAG_1,
                Enabled = udfeld_context.MWST_BETRAG_1,
                Name = "MWST_BETRAG_1"
            };
            lActiveFields.Add(a17);
            ActiveField a18 = new ActiveField()
            {
                Label = "SK-Frist",
                Checked = this.SK_FRIST,
                Enabled = udfeld_context.SK_FRIST,
                Name = "SK_FRIST"
            };
            lActiveFields.Add(a18);
            ActiveField a19 = new ActiveField()
            {
                Label = "Mw2",
                Checked = this.MW2,
                Enabled = udfeld_context.MW2,
                Name = "MW2"
            };
            lActiveFields.Add(a19);
            ActiveField a20 = new ActiveField()
            {
                Label = "RA",
                Checked = this.RA,
                Enabled = udfeld_context.RA,
                Name = "RA"
            };
            lActiveFields.Add(a20);
            ActiveField a21 = new ActiveField()
            {
                Label = "MwSt-Betrag 2",
                Checked = this.MWST_BETRAG_2,
                Enabled = udfeld_context.MWST_BETRAG_2,
                Name = "MWST_BETRAG_2"
            };
            lActiveFields.Add(a21);
            ActiveField a22 = new ActiveField()
            {
                Label = "Auftragsnummer",
                Checked = this.AUFTR_NR_,
                Enabled = udfeld_context.AUFTR_NR_,
                Name = "AUFTR_NR_"
            };
            lActiveFields.Add(a22);
            ActiveField a23 = new ActiveField()
            {
                Label = "Gegenkonto",
                Checked = true,
                Enabled = false
            };
            lActiveFields.Add(a23);
            ActiveField a24 = new ActiveField()
            {
                Label = "BLZ",
                Checked = this.BLZ,
                Enabled = udfeld_context.BLZ,
                Name = "BLZ"
            };
            lActiveFields.Add(a24);
            // Belegfeld 1 is editable here regardless of the active flags, while the active list
            // locks it off.
            ActiveField a25 = new ActiveField()
            {
                Label = "Belegfeld 1",
                Checked = this.RNR1,
                Enabled = true,
                Name = "RNR1"
            };
            lActiveFields.Add(a25);
            ActiveField a26 = new ActiveField()
            {
                Label = "Bankkonto",
                Checked = this.BANKKONTO,
                Enabled = udfeld_context.BANKKONTO,
                Name = "BANKKONTO"
            };
            lActiveFields.Add(a26);
            ActiveField a27 = new ActiveField()
            {
                Label = "KST",
                Checked = this.KST,
                Enabled = udfeld_context.KST,
                Name = "KST"
            };
            lActiveFields.Add(a27);
            ActiveField a28 = new ActiveField()
            {
                Label = "Verwendungszweck",
                Checked = this.VERWENDUNGSZWECK,
                Enabled = udfeld_context.VERWENDUNGSZWECK,
                Name = "VERWENDUNGSZWECK"
            };
            lActiveFields.Add(a28);
            ActiveField a29 = new ActiveField()
            {
                Label = "KTR",
                Checked = this.KTR,
                Enabled = udfeld_context.KTR,
                Name = "KTR"
            };
            lActiveFields.Add(a29);
            return lActiveFields.ToArray();
        }
        #endregion
        #region GetPflichtFields
        /// <summary>
        /// Builds the mandatory-field list. Checked is this instance's flag and Enabled the
        /// matching flag from a fresh ACTIV_PREFIX context, so only active fields can be marked
        /// mandatory. ADATA hands off to its own fixed layout. Other systems get twelve base
        /// fields, plus Fälligkeit and Leistungsdatum outside DATEV, and their labels may then be
        /// replaced from a mask configuration file.
        /// </summary>
        public ActiveField[] GetPflichtFields()
        {
            List<ActiveField> lActiveFields = new List<ActiveField>();
            CUDFeldContext udfeld_context = null;
            // Building the active context loads its buffer and, if no active rows exist yet,
            // writes that prefix's defaults. This happens before the ADATA check.
            using (var conn = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
            {
                conn.Open();
                udfeld_context = new CUDFeldContext(ACTIV_PREFIX, _nMandantNr, _nKanzleiNr, _baseContext, conn);
            }



            if (_baseContext.ConContext.Fibu == FIBU.ADATA) return GetAdataPflichtFields();
            ActiveField a01 = new ActiveField()
            {
                Label = "Umsatz",
                Name = "UMSATZ",
                Checked = this.UMSATZ,
                Enabled = udfeld_context.UMSATZ
            };
            lActiveFields.Add(a01);
            ActiveField a02 = new ActiveField();
            // DORRINEX and WACOM show the BU field with the label "SL". The stored key stays "BU".
            if (_baseContext.ConContext.Fibu == FIBU.DORRINEX || _baseContext.ConContext.Fibu == FIBU.WACOM)
            {
                a02.Label = "SL";
            }
            else
            {
                a02.Label = "BU";
            }
            a02.Checked = this.BU;
            a02.Enabled = udfeld_context.BU;
            a02.Name = "BU";
            lActiveFields.Add(a02);
            ActiveField a03 = new ActiveField()
            {
                Label = "Gegenkonto",
                Checked = this.GKONTO,
                Enabled = udfeld_context.GKONTO,
                Name = "GKONTO"
            };
            lActiveFields.Add(a03);
            ActiveField a04 = new ActiveField()
            {
                Label = "Belegfeld 1",
                Checked = this.RNR1,
                Enabled = udfeld_context.RNR1,
                Name = "RNR1"
            };
            lActiveFields.Add(a04);
            ActiveField a05 = new ActiveField()
            {
                Label = "Datum",
                Checked = this.DATUM,
                Name = "DATUM",
                Enabled = udfeld_context.DATUM
            };
            lActiveFields.Add(a05);
            ActiveField a06 = new ActiveField()
            {
                Label = "Konto",
                Checked = this.KONTO,
                Enabled = udfeld_context.KONTO,
                Name = "KONTO"
            };
            lActiveFields.Add(a06);
            ActiveField a07 = new ActiveField()
            {
                Label = "Text",
                Checked = this.TEXT,
                Enabled = udfeld_context.TEXT,
                Name = "TEXT"
            };
            lActiveFields.Add(a07);
            ActiveField a08 = new ActiveField()
            {
                Label = "USt-ID",
                Checked = this.USTID,
                Enabled = udfeld_context.USTID,
                Name = "USTID"
            };
            lActiveFields.Add(a08);
            ActiveField a09 = new ActiveField()
            {
                Label = "Kost 1",
                Checked = this.KOST1,
                Enabled = udfeld_context.KOST1,
                Name = "KOST1"
            };
            lActiveFields.Add(a09);
            ActiveField a10 = new ActiveField()
            {
                Label = "Kost 2",
                Checked = this.KOST2,
                Enabled = udfeld_context.KOST2,
                Name = "KOST2"
            };
            lActiveFields.Add(a10);
            ActiveField a11 = new ActiveField()
            {
                Label = "Kost-Menge",
                Checked = this.KOSTWERT,
                Enabled = udfeld_context.KOSTWERT,
                Name = "KOSTWERT"
            };
            lActiveFields.Add(a11);
            ActiveField a12 = new ActiveField()
            {
                Label = "Belegfeld 2",
                Checked = this.RNR2,
                Enabled = udfeld_context.RNR2,
                Name = "RNR2"
            };
            lActiveFields.Add(a12);
            // Outside DATEV, Fälligkeit and Leistungsdatum are added. Leistungsdatum is always
            // editable here and is not gated by the active flag.
            if (_baseContext.ConContext.Fibu != FIBU.DATEV)
            {
                ActiveField a15 = new ActiveField()
                {
                    Label = "Fälligkeit",
                    Checked = this.FAELLIGKEIT,
                    Enabled = udfeld_context.FAELLIGKEIT,
                    Name = "FAELLIGKEIT"
                };
                lActiveFields.Add(a15);
                ActiveField a16 = new ActiveField()
                {
                    Label = "Leistungsdatum",
                    Checked = this.LEISTUNGSDATUM,
                    Enabled = true,
                    Name = "LEISTUNGSDATUM"
                };
                lActiveFields.Add(a16);
            }



            if (_baseContext.ConContext.Fibu != FIBU.ADATA)
            {
                // The mask file name comes from the CHAR_WERT of the SYSPARA_ row
                // StaticCustomMask, and the SBA switch from the INT_WERT of row SBA. Only the
                // first row of each query is read.
                string sMaskConfigFileName = String.Empty;
                bool isSBA = false;
                using (OdbcConnection conn = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    conn.Open();
                    OdbcCommand cmdMaskConfig = new OdbcCommand("SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = 'StaticCustomMask';", conn);
                    using (OdbcDataReader dr = cmdMaskConfig.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            sMaskConfigFileName = dr["CHAR_WERT"].ToString();
                        }
                    }
                    OdbcCommand cmdSBA = new OdbcCommand("SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = 'SBA';", conn);
                    using (OdbcDataReader dr = cmdSBA.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            // Only the exact text "1" turns the switch on; a missing row or any
                            // other value leaves it off.
                            if (dr["INT_WERT"].ToString() == "1")
                                isSBA = true;
                        }
                    }
                }
                // Labels are replaced only when a file name is set and the SBA switch is off.
                if (!string.IsNullOrEmpty(sMaskConfigFileName) && !isSBA)
                {
                    string sConfigPath = string.Empty;

                    // The file is looked up in DEF_SYNC when that directory is set and exists,
                    // otherwise in DEF_DATA. Example: DEF_SYNC empty and a stored name mask.xml
                    // give DEF_DATA combined with mask.xml. A missing file leaves the built-in
                    // labels.
                    if (!string.IsNullOrEmpty(_baseContext.Dirs.DEF_SYNC) && System.IO.Directory.Exists(_baseContext.Dirs.DEF_SYNC))
                    {
                        sConfigPath = System.IO.Path.Combine(_baseContext.Dirs.DEF_SYNC, sMaskConfigFileName);
                    }
                    else
                    {
                        sConfigPath = System.IO.Path.Combine(_baseContext.Dirs.DEF_DATA, sMaskConfigFileName);
                    }

                    if (System.IO.File.Exists(sConfigPath))
                    {
                        // The Fields array of the loaded configuration drives the relabelling
                        // below.
                        var vz = Feld.GetFieldInputMaskConfigData(sConfigPath);



                        FieldElement[] FeldConfigs = vz.Fields;

                        foreach (var item in FeldConfigs)
                        {
                            // Matching is by exact, case-sensitive Name. Configuration entries
                            // without a matching field are ignored, and fields without an entry
                            // keep their built-in label. For a matched field with a non-blank
                            // Name, only Label is replaced.
                            ActiveField af = lActiveFields.Find(f => f.Name == item.Name);
                            if (af != null && !string.IsNullOrWhiteSpace(af.Name))
                            {
                                af.Label = item.Label;
                            }
                            else if (af != null)
                            {
                                af.Checked = false;
                                af.Enabled = false;
                            }
                        }


                    }
                }
            }
            return lActiveFields.ToArray();


        }
        #endregion
        #region GetActiveFields
        /// <summary>
        /// Builds the active-field list for the settings screen. Every field can be edited here,
        /// and Checked is the stored active flag. ADATA takes its own fixed layout. Leistungsdatum
        /// appears only for DORRINEX in this list, while the mandatory list shows it for every
        /// system except DATEV.
        /// </summary>
        public ActiveField[] GetActiveFields()
        {
            List<ActiveField> lActiveFields = new List<ActiveField>();
            if (_baseContext.ConContext.Fibu == FIBU.ADATA) return GetAdataActiveFields();
            // Every entry here is editable and shows this instance's stored flag, so no second
            // context is built.
            ActiveField a01 = new ActiveField()
            {
                Label = "Umsatz",
                Name = "UMSATZ",
                Checked = this.UMSATZ,
                Enabled = true
            };
            lActiveFields.Add(a01);
            ActiveField a02 = new ActiveField();
            if (_baseContext.ConContext.Fibu == FIBU.DORRINEX || _baseContext.ConContext.Fibu == FIBU.WACOM)
            {
                a02.Label = "SL";
            }
            else
            {
                a02.Label = "BU";
            }
            a02.Checked = this.BU;
            a02.Enabled = true;
            a02.Name = "BU";
            lActiveFields.Add(a02);
            ActiveField a03 = new ActiveField()
            {
                Label = "Gegenkonto",
                Checked = this.GKONTO,
                Enabled = true,
                Name = "GKONTO"
            };
            lActiveFields.Add(a03);
            ActiveField a04 = new ActiveField()
            {
                Label = "Belegfeld 1",
                Checked = this.RNR1,
                Enabled = true,
                Name = "RNR1"
            };
            lActiveFields.Add(a04);
            ActiveField a05 = new ActiveField()
            {
                Label = "Datum",
                Checked = this.DATUM,
                Name = "DATUM",
                Enabled = true
            };
            lActiveFields.Add(a05);
            ActiveField a06 = new ActiveField()
            {
                Label = "Konto",
                Checked = this.KONTO,
                Enabled = true,
                Name = "KONTO"
            };
            lActiveFields.Add(a06);
            ActiveField a07 = new ActiveField()
            {
                Label = "Text",
                Checked = this.TEXT,
                Enabled = true,
                Name = "TEXT"
            };
            lActiveFields.Add(a07);
            ActiveField a08 = new ActiveField()
            {
                Label = "USt-ID",
                Checked = this.USTID,
                Enabled = true,
                Name = "USTID"
            };
            lActiveFields.Add(a08);
            ActiveField a09 = new ActiveField()
            {
                Label = "Kost 1",
                Checked = this.KOST1,
                Enabled = true,
                Name = "KOST1"
            };
            lActiveFields.Add(a09);
            ActiveField a10 = new ActiveField()
            {
                Label = "Kost 2",
                Checked = this.KOST2,
                Enabled = true,
                Name = "KOST2"
            };
            lActiveFields.Add(a10);
            ActiveField a11 = new ActiveField()
            {
                Label = "Kost-Menge",
                Checked = this.KOSTWERT,
                Enabled = true,
                Name = "KOSTWERT"
            };
            lActiveFields.Add(a11);
            ActiveField a12 = new ActiveField()
            {
                Label = "Belegfeld 2",
                Checked = this.RNR2,
                Enabled = true,
                Name = "RNR2"
            };
            lActiveFields.Add(a12);
            if (_baseContext.ConContext.Fibu != FIBU.DATEV)
            {
                ActiveField a15 = new ActiveField()
                {
                    Label = "Fälligkeit",
                    Checked = this.FAELLIGKEIT,
                    Enabled = true,
                    Name = "FAELLIGKEIT"
                };
                lActiveFields.Add(a15);
            }
            if (_baseContext.ConContext.Fibu == FIBU.DORRINEX)
            {
                ActiveField a16 = new ActiveField()
                {
                    Label = "Leistungsdatum",
                    Checked = this.LEISTUNGSDATUM,
                    Enabled = true,
                    Name = "LEISTUNGSDATUM"
                };
                lActiveFields.Add(a16);
            }
            // Same mask lookup and relabelling as in GetPflichtFields, so a configured label
            // appears on both screens.
            if (_baseContext.ConContext.Fibu != FIBU.ADATA)
            {
                string sMaskConfigFileName = String.Empty;
                bool isSBA = false;
                using (OdbcConnection conn = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
                {
                    conn.Open();
                    OdbcCommand cmdMaskConfig = new OdbcCommand("SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = 'StaticCustomMask';", conn);
                    using (OdbcDataReader dr = cmdMaskConfig.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            sMaskConfigFileName = dr["CHAR_WERT"].ToString();
                        }
                    }
                    OdbcCommand cmdSBA = new OdbcCommand("SELECT INT_WERT, CHAR_WERT, XML_SETTINGS FROM SYSPARA_ WHERE NAME = 'SBA';", conn);
                    using (OdbcDataReader dr = cmdSBA.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            if (dr["INT_WERT"].ToString() == "1")
                                isSBA = true;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(sMaskConfigFileName) && !isSBA)
                {

                    string sConfigPath = string.Empty;

                    if (!string.IsNullOrEmpty(_baseContext.Dirs.DEF_SYNC) && System.IO.Directory.Exists(_baseContext.Dirs.DEF_SYNC))
                    {
                        sConfigPath = System.IO.Path.Combine(_baseContext.Dirs.DEF_SYNC, sMaskConfigFileName);
                    }
                    else
                    {
                        sConfigPath = System.IO.Path.Combine(_baseContext.Dirs.DEF_DATA, sMaskConfigFileName);
                    }

                    if (System.IO.File.Exists(sConfigPath))
                    {
                        var vz = Feld.GetFieldInputMaskConfigData(sConfigPath);


                        FieldElement[] FeldConfigs = vz.Fields;

                        foreach (var item in FeldConfigs)
                        {
                            ActiveField af = lActiveFields.Find(f => f.Name == item.Name);
                            if (af != null && !string.IsNullOrWhiteSpace(af.Name))
                            {
                                af.Label = item.Label;
                            }
                            else if (af != null)
                            {
                                af.Checked = false;
                                af.Enabled = false;
                            }
                        }


                    }
                }
            }
            return lActiveFields.ToArray();
        }
        #endregion
        /// <summary>
        /// Writes the system's default flags as one batch: setters only fill the buffer, and
        /// EndUpdate deletes this prefix's rows and writes the buffer. NICOS and any other system
        /// set nothing, but EndUpdate still runs its delete and raises ContextChanged.
        /// </summary>
        private void SetDefault()
        {
            // BeginUpdate keeps each default setter from writing a row and raising its own event.
            BeginUpdate();
            switch (_eFibu)
            {
                case FIBU.DATEV:
                    SetDefaultDatev();
                    break;
                case FIBU.ADATA:
                    this.SetDefaultAdata();
                    break;
                case FIBU.DORRINEX:
                case FIBU.WACOM:
                    SetDefaultAddWac();
                    break;
                case FIBU.NICOS:
                    break;
                default:
                    break;
            }
            EndUpdate();
        }
        /// <summary>
        /// Defaults for DORRINEX and WACOM. Under the mandatory prefix, the six core fields plus
        /// WITH_PAGES are true. Under the active prefix, every field is true. Any other prefix sets
        /// nothing.
        /// </summary>
        private void SetDefaultAddWac()
        {
            // The prefix is upper-cased before comparing, so a lower-case prefix still matches the
            // constants.
            if (string.Equals(_sPrefix.ToUpper(), PFLICHT_PREFIX))
            {
                UMSATZ = true;
                BU = true;
                GKONTO = true;
                RNR1 = true;
                DATUM = true;
                KONTO = true;
                TEXT = false;
                USTID = false;
                KOST1 = false;
                KOST2 = false;
                KOSTWERT = false;
                RNR2 = false;
                // FAELLIGKEIT can be set here because these systems are not DATEV.
                FAELLIGKEIT = false;
                this.WITH_PAGES = true;
                WE_CHECKED = false;
                this.LEISTUNGSDATUM = false;
                return;
            }
            if (string.Equals(_sPrefix.ToUpper(), ACTIV_PREFIX))
            {
                UMSATZ = true;
                BU = true;
                GKONTO = true;
                RNR1 = true;
                DATUM = true;
                KONTO = true;
                TEXT = true;
                USTID = true;
                KOST1 = true;
                KOST2 = true;
                KOSTWERT = true;
                RNR2 = true;
                FAELLIGKEIT = true;
                this.LEISTUNGSDATUM = true;
                return;
            }
            return;
        }
        /// <summary>
        /// DATEV defaults. Under the mandatory prefix the six core fields and WITH_PAGES are true
        /// and the rest false; under the active prefix all twelve base fields are true. FAELLIGKEIT
        /// is left out because its setter throws under DATEV, and LEISTUNGSDATUM is not set.
        /// </summary>
        private void SetDefaultDatev()
        {
            if (string.Equals(_sPrefix.ToUpper(), PFLICHT_PREFIX))
            {
                UMSATZ = true;
                BU = true;
                GKONTO = true;
                RNR1 = true;
                DATUM = true;
                KONTO = true;
                TEXT = false;
                USTID = false;
                KOST1 = false;
                KOST2 = false;
                KOSTWERT = false;
                RNR2 = false;
                WE_CHECKED = false;
                this.WITH_PAGES = true;
                return;
            }
            if (string.Equals(_sPrefix.ToUpper(), ACTIV_PREFIX))
            {
                UMSATZ = true;
                BU = true;
                GKONTO = true;
                RNR1 = true;
                DATUM = true;
                KONTO = true;
                TEXT = true;
                USTID = true;
                KOST1 = true;
                KOST2 = true;
                KOSTWERT = true;
                RNR2 = true;
                return;
            }
            return;
        }
        /// <summary>
        /// ADATA defaults. The first nine fields are false under both prefixes; eight of them are
        /// forced false by GetPufferValue anyway, while RNR1 is read from the buffer. Under the
        /// mandatory prefix eleven flags are on, WITH_PAGES included. Under the active prefix every
        /// other field set here is on.
        /// </summary>
        private void SetDefaultAdata()
        {
            if (string.Equals(_sPrefix.ToUpper(), PFLICHT_PREFIX))
            {
                this.RNR1 = false;
                this.BU = false;
                this.UMSATZ = false;
                this.USTID = false;
                this.KOST1 = false;
                this.KOST2 = false;
                this.KOSTWERT = false;
                this.RNR2 = false;
                this.DATUM = false;
                this.WE_CHECKED = false;
                this.WITH_PAGES = true;
                this.SA = true;
                this.BKZ = true;
                this.KONTO = true;
                this.BRUTTO = true;
                this.BELEGDATUM = true;
                this.EING_DATUM = true;
                this.BELEGFELD2 = true;
                this.MW1 = true;
                this.MWST_BETRAG_1 = false;
                this.MW2 = false;
                this.MWST_BETRAG_2 = false;
                this.GKONTO = true;
                this.KST = false;
                this.KTR = false;
                this.TEXT = false;
                this.WKZ = false;
                this.ZKZ = false;
                this.N_T = false;
                this.FAELLIGKEIT = true;
                this.SK_PERCENT = false;
                this.SK_SKONTOABZUG = false;
                this.SK_T = false;
                this.SK_FRIST = false;
                this.RA = false;
                this.BLZ = false;
                this.BANKKONTO = false;
                this.VERWENDUNGSZWECK = false;
                this.AUFTR_NR_ = false;
                return;
            }
            if (string.Equals(_sPrefix.ToUpper(), ACTIV_PREFIX))
            {
                this.RNR1 = false;
                this.BU = false;
                this.UMSATZ = false;
                this.USTID = false;
                this.KOST1 = false;
                this.KOST2 = false;
                this.KOSTWERT = false;
                this.RNR2 = false;
                this.DATUM = false;
                this.SA = true;
                this.BKZ = true;
                this.KONTO = true;
                this.BRUTTO = true;
                this.BELEGDATUM = true;
                this.EING_DATUM = true;
                this.BELEGFELD2 = true;
                this.MW1 = true;
                this.MWST_BETRAG_1 = true;
                this.MW2 = true;
                this.MWST_BETRAG_2 = true;
                this.GKONTO = true;
                this.KST = true;
                this.KTR = true;
                this.TEXT = true;
                this.WKZ = true;
                this.ZKZ = true;
                this.N_T = true;
                this.FAELLIGKEIT = true;
                this.SK_PERCENT = true;
                this.SK_SKONTOABZUG = true;
                this.SK_T = true;
                this.SK_FRIST = true;
                this.RA = true;
                this.BLZ = true;
                this.BANKKONTO = true;
                this.VERWENDUNGSZWECK = true;
                this.AUFTR_NR_ = true;
                return;
            }
            return;
        }

        /// <summary>
        /// Reads the row for one full key into the buffer and returns true if at least one row came
        /// back. The caller owns the connection: it is opened here if closed and not closed
        /// afterwards. On any exception the buffer entry for this key is left as it was,
        /// _bLoadError is set and false is returned.
        /// </summary>
        private bool LoadDBEntry(string sKey, OdbcConnection conn)
        {
            bool result = false;

            OdbcCommand objCmd = null;
            OdbcDataReader objDr = null;
            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                // ODBC parameters are positional, so the AddWithValue calls must follow the order
                // of the ? markers: mandant, office, key.
                objCmd = new OdbcCommand("SELECT SCHLUESSEL, WERT, XML_SETTINGS FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=? AND SCHLUESSEL = ?;", conn);
                objCmd.Parameters.AddWithValue("", _nMandantNr.ToString());
                objCmd.Parameters.AddWithValue("", _nKanzleiNr);
                objCmd.Parameters.AddWithValue("", sKey);

                objDr = objCmd.ExecuteReader();
                while (objDr.Read()) // Sollte nur einen DS zurückbringen
                {
                    result = true;
                    // Only "J" counts as true; "N", any other text or a null WERT give false. If
                    // several rows match, the last one read wins.
                    bool bWert = objDr["WERT"].ToString() == "J";
                    // In _dicPuffer eintragen:
                    if (_dicPuffer.ContainsKey(sKey))
                    {
                        _dicPuffer[sKey] = bWert;
                    }
                    else
                    {
                        _dicPuffer.Add(sKey, bWert);
                    }
                }
                objDr.Close();
                objDr = null;
            }
            catch (Exception)
            {
                _bLoadError = true;
                return false;
            }
            finally
            {
                // Runs on both paths. On success the reader was already closed and set to null, so
                // only the command is cancelled and disposed here.
                if (objDr != null)
                {
                    objDr.Close();
                    objDr.Dispose();
                }
                if (objCmd != null)
                {
                    objCmd.Cancel();
                    objCmd.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false when no client is set and for the eight fields ADATA does not use.
        /// Otherwise it returns the buffered value, or on a miss the value loaded into the buffer
        /// over a new connection. A key with no stored row is not buffered, so each later read of
        /// it queries again and returns false.
        /// </summary>
        private bool GetPufferValue(string sSuffix)
        {
            if (_nMandantNr == -1) return false;
            if (_eFibu == FIBU.ADATA)
            {
                if (sSuffix == "BU" || sSuffix == "UMSATZ" || sSuffix == "USTID" || sSuffix == "KOST1" || sSuffix == "KOST2" ||
                sSuffix == "KOSTWERT" || sSuffix == "RNR2" || sSuffix == "DATUM")
                    return false;
            }

            string sKey = string.Format("{0}{1}", _sPrefix, sSuffix);
            if (_dicPuffer.ContainsKey(sKey))
            {
                return _dicPuffer[sKey];
            }
            else
            {
                bool result = false;
                // A new connection is opened for each buffer miss and closed afterwards. An
                // exception from Open goes to the caller of the property.
                OdbcConnection conn = new OdbcConnection(_baseContext.ConContext.ConnStrUD);
                conn.Open();
                if (!LoadDBEntry(sKey, conn))
                {
                    result = false;
                }
                else
                {
                    result = _dicPuffer[sKey];
                }
                if (conn.State != ConnectionState.Closed) conn.Close();
                return result;
            }
        }
        /// <summary>
        /// Stores a flag in the buffer and, outside a batch, writes it at once over a new
        /// connection and raises ContextChanged. A mandant of -1 drops the value. The event is
        /// raised even after SaveDBEntry has reported an error, because that method handles its own
        /// failures.
        /// </summary>
        private void SetPooferValue(string sKey, bool bValue)
        {
            if (_nMandantNr == -1) return;
            // Den Key in den _dicPuffer fortschreiben:
            string sFullKey = string.Format("{0}{1}", _sPrefix, sKey);
            if (_dicPuffer.ContainsKey(sFullKey))
            {
                _dicPuffer[sFullKey] = bValue;
            }
            else
            {
                _dicPuffer.Add(sFullKey, bValue);
            }
            // Inside a batch the buffer holds the only copy until EndUpdate writes everything.
            if (_bIsInUpdate) return;
            OdbcConnection conn = new OdbcConnection(_baseContext.ConContext.ConnStrUD);
            SaveDBEntry(sFullKey, bValue, conn);


            if (conn.State != ConnectionState.Closed) conn.Close();
            if (ContextChanged != null) ContextChanged(this, new EventArgs());
        }
        /// <summary>
        /// Replaces the row for one key by deleting any existing row and inserting the new value as
        /// "J" or "N"; for example, false for UDPFLICHT_TEXT stores WERT "N". Errors are not
        /// rethrown: a Windows Forms message box shows them and the method returns normally. The
        /// connection is opened if closed and left open.
        /// </summary>
        private void SaveDBEntry(string sSchluessel, bool bValue, OdbcConnection conn)
        {
            string sWert = bValue ? "J" : "N";
            try
            {
                string sql = "DELETE FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=? AND SCHLUESSEL = ?;";
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                OdbcCommand objCmd = new OdbcCommand(sql, conn);
                objCmd.Parameters.AddWithValue("", _nMandantNr.ToString());
                objCmd.Parameters.AddWithValue("", _nKanzleiNr);
                objCmd.Parameters.AddWithValue("", sSchluessel);

                objCmd.ExecuteNonQuery();
                // Values are bound in the column order of the insert: MANDANT, SCHLUESSEL, WERT,
                // KANZLEI.
                objCmd = new OdbcCommand("INSERT INTO SYS_MAND_PREF (MANDANT,SCHLUESSEL,WERT, KANZLEI) VALUES (?,?,?,?);", conn);
                objCmd.Parameters.AddWithValue("", _nMandantNr);
                objCmd.Parameters.AddWithValue("", sSchluessel);
                objCmd.Parameters.AddWithValue("", sWert);
                objCmd.Parameters.AddWithValue("", _nKanzleiNr);
                objCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("CMandantContextData.SaveMandSetting({0},\"{1}\",\"{2}\")", _nMandantNr, sSchluessel, sWert) + "\r\n\r\n" + ex.Message, "Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Makes the database match the buffer for this prefix. This includes the ADATA-ignored
        /// fields and WITH_PAGES if they were set, and rows for keys not in the buffer are gone
        /// afterwards.
        /// </summary>
        private void SavePufferAll()
        {
            using (OdbcConnection conn = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
            {
                conn.Open();
                // Deletion comes first so that rows for keys that are not in the buffer do not
                // survive.
                DeleteAllEntryesFromDB(conn);
                foreach (var entry in _dicPuffer)
                {
                    SaveDBEntry(entry.Key, entry.Value, conn);
                }
            }
        }

        /// <summary>
        /// Prefix plus % matches every key that starts with the prefix. The connection must already
        /// be open, and exceptions here are not caught.
        /// </summary>
        private void DeleteAllEntryesFromDB(OdbcConnection conn)
        {

            using (OdbcCommand deleteCommand = new OdbcCommand("delete from  SYS_MAND_PREF where MANDANT = ? and KANZLEI=? and SCHLUESSEL like ?", conn))
            {
                deleteCommand.Parameters.AddWithValue("", _nMandantNr);
                deleteCommand.Parameters.AddWithValue("", _nKanzleiNr);
                deleteCommand.Parameters.AddWithValue("", _sPrefix + "%");
                deleteCommand.ExecuteNonQuery();
            }

        }
        /// <summary>
        /// Gibt ein ausgefülltes dictionary mit key==Feldbezug und value==sKeyPrefix+sSchluessel 
        /// zurück, wenn Wert==true ist
        /// </summary>
        public Dictionary<string, string> GetPublicDicEnabledItems()
        {

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Walks the suffix list and reads only the buffer, so a flag that was neither loaded
            // nor set never appears. Example: prefix UDAKTIV_ with UDAKTIV_KONTO buffered true
            // gives the entry "Konto" -> "UDAKTIV_KONTO".
            for (int iIndex = 0; iIndex < PFLICHT_AKTIV_SUFFIX.Count; iIndex++)
            {
                string sKeyTemp = string.Format("{0}{1}", _sPrefix, PFLICHT_AKTIV_SUFFIX[iIndex]);
                if (_dicPuffer.ContainsKey(sKeyTemp) && _dicPuffer[sKeyTemp] == true)
                {
                    // The label comes from INDEX_FIELD_KEYS at the suffix's index. Under ADATA,
                    // indices 2, 3 and 6 are renamed; for example, GKONTO at index 2 becomes
                    // "G-Konto".
                    string key = INDEX_FIELD_KEYS[iIndex];
                    //Annäherung an ADATA-Sprache 
                    if (_eFibu == FIBU.ADATA)
                    {
                        if (iIndex == 2) key = "G-Konto";
                        if (iIndex == 3) key = "Belegfeld1";
                        if (iIndex == 6) key = "Buchungstext";
                    }
                    dic.Add(key, sKeyTemp);
                }
            }
            return dic;
        }

        /// <summary>
        /// Gibt ein dictionary mit key==Feldbezug und value==Wert 
        /// zurück
        /// </summary>
        public Dictionary<string, bool> GetPublicDicAllItems()
        {

            Dictionary<string, bool> dic = new Dictionary<string, bool>();
            // Same walk as GetPublicDicEnabledItems, but every buffered flag is included with its
            // value, false ones too.
            for (int iIndex = 0; iIndex < PFLICHT_AKTIV_SUFFIX.Count; iIndex++)
            {
                string sKeyTemp = string.Format("{0}{1}", _sPrefix, PFLICHT_AKTIV_SUFFIX[iIndex]);
                if (_dicPuffer.ContainsKey(sKeyTemp))
                {
                    string key = INDEX_FIELD_KEYS[iIndex];
                    //Annäherung an ADATA-Sprache 
                    if (_eFibu == FIBU.ADATA)
                    {
                        if (iIndex == 2) key = "G-Konto";
                        if (iIndex == 3) key = "Belegfeld1";
                        if (iIndex == 6) key = "Buchungstext";
                    }
                    dic.Add(key, _dicPuffer[sKeyTemp]);
                }
            }
            return dic;
        }
        /// <summary>
        /// The ADATA layouts and defaults use these flags. For DATEV, BEREICHSBUHALTUNG, NICOS,
        /// DORRINEX and WACOM they lie beyond the load cut-off, so reads fetch them from the
        /// database on demand.
        /// </summary>
        public bool SA
        {
            get { return GetPufferValue("SA"); }
            set { SetPooferValue("SA", value); }
        }
        public bool BKZ
        {
            get { return GetPufferValue("BKZ"); }
            set { SetPooferValue("BKZ", value); }
        }
        public bool BELEGDATUM
        {
            get { return GetPufferValue("BELEGDATUM"); }
            set { SetPooferValue("BELEGDATUM", value); }
        }
        public bool EING_DATUM
        {
            get { return GetPufferValue("EING_DATUM"); }
            set { SetPooferValue("EING_DATUM", value); }
        }
        public bool MW1
        {
            get { return GetPufferValue("MW1"); }
            set { SetPooferValue("MW1", value); }
        }
        public bool MWST_BETRAG_1
        {
            get { return GetPufferValue("MWST_BETRAG_1"); }
            set { SetPooferValue("MWST_BETRAG_1", value); }
        }
        public bool MW2
        {
            get { return GetPufferValue("MW2"); }
            set { SetPooferValue("MW2", value); }
        }
        public bool MWST_BETRAG_2
        {
            get { return GetPufferValue("MWST_BETRAG_2"); }
            set { SetPooferValue("MWST_BETRAG_2", value); }
        }
        public bool KST
        {
            get { return GetPufferValue("KST"); }
            set { SetPooferValue("KST", value); }
        }
        public bool KTR
        {
            get { return GetPufferValue("KTR"); }
            set { SetPooferValue("KTR", value); }
        }
        public bool WKZ
        {
            get { return GetPufferValue("WKZ"); }
            set { SetPooferValue("WKZ", value); }
        }
        public bool ZKZ
        {
            get { return GetPufferValue("ZKZ"); }
            set { SetPooferValue("ZKZ", value); }
        }
        public bool N_T
        {
            get { return GetPufferValue("N_T"); }
            set { SetPooferValue("N_T", value); }
        }
        public bool SK_PERCENT
        {
            get { return GetPufferValue("SK_PERCENT"); }
            set { SetPooferValue("SK_PERCENT", value); }
        }
        public bool SK_SKONTOABZUG
        {
            get { return GetPufferValue("SK_SKONTOABZUG"); }
            set { SetPooferValue("SK_SKONTOABZUG", value); }
        }
        public bool SK_T
        {
            get { return GetPufferValue("SK_T"); }
            set { SetPooferValue("SK_T", value); }
        }
        public bool SK_FRIST
        {
            get { return GetPufferValue("SK_FRIST"); }
            set { SetPooferValue("SK_FRIST", value); }
        }
        public bool RA
        {
            get { return GetPufferValue("RA"); }
            set { SetPooferValue("RA", value); }
        }
        public bool BLZ
        {
            get { return GetPufferValue("BLZ"); }
            set { SetPooferValue("BLZ", value); }
        }
        public bool BANKKONTO
        {
            get { return GetPufferValue("BANKKONTO"); }
            set { SetPooferValue("BANKKONTO", value); }
        }
        public bool VERWENDUNGSZWECK
        {
            get { return GetPufferValue("VERWENDUNGSZWECK"); }
            set { SetPooferValue("VERWENDUNGSZWECK", value); }
        }
        public bool BRUTTO
        {
            get { return GetPufferValue("BRUTTO"); }
            set { SetPooferValue("BRUTTO", value); }
        }
        public bool BELEGFELD2
        {
            get { return GetPufferValue("BELEGFELD2"); }
            set { SetPooferValue("BELEGFELD2", value); }
        }
        public bool AUFTR_NR_
        {
            get { return GetPufferValue("AUFTR_NR_"); }
            set { SetPooferValue("AUFTR_NR_", value); }
        }
        #region WITH_Pages
        /// <summary>
        /// WITH_PAGES is not in the suffix list, so it is never loaded at construction and never
        /// appears in the public dictionaries. Reads fetch it on demand, and once set it is saved
        /// with the batch.
        /// </summary>
        public bool WITH_PAGES
        {
            get { return GetPufferValue("WITH_PAGES"); }
            set { SetPooferValue("WITH_PAGES", value); }
        }
        #endregion
        #region LEISTUNGSDATUM
        /// <summary>
        /// Loaded at construction for every system except DATEV, BEREICHSBUHALTUNG and NICOS, which
        /// fetch it on demand.
        /// </summary>
        public bool LEISTUNGSDATUM
        {
            get { return GetPufferValue("LEISTUNGSDATUM"); }
            set { SetPooferValue("LEISTUNGSDATUM", value); }
        }
        #endregion

        /// <summary>
        /// One row of a settings list. Label is the display text, Name the key suffix that
        /// SetPflichtFields and SetActiveFields append to their prefix, Enabled whether the user
        /// may change the row, and Checked the flag value. DebuggerDisplay affects only how the
        /// debugger shows an instance.
        /// </summary>
        [DebuggerDisplay("Label = {Label}, Name = {Name}, Enabled = {Enabled}, Checked = {Checked}")]
        public class ActiveField
        {
            public string Label;
            public string Name;
            public bool Enabled;
            public bool Checked;
        }
    }
}
