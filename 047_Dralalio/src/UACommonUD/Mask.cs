/*
 * Holds a document-recognition mask (a named set of field rules) and persists it over ODBC in
 * SYS_MASKEN, with rules in SYS_REGELN and booking suggestions in SYS_KONTEN_VORSCHLAG or through
 * CSysVorschlag. A mask row is found by MASK_NAME, KANZLEI and FIBU, and the static name builders
 * turn mandant, kreditor, variant or ARO values into that name. LoadMaskFromDB can claim the
 * USER_LOCKED column for an editor, and SaveMaskToDB, SaveRulesToDB and UnlockMask depend on that
 * claim, kept in memory as Locked. The usual order is to load or create the mask, then
 * LoadRulesFromDB, edit the grouped Rules, SaveMaskToDB, SaveRulesToDB, and finally UnlockMask or
 * a save with bKeepLockState false.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Drawing;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Fibu;
using Dralalio.DB;
using DsMaskenRegelnTableAdapters = Dralalio.DB.DsMaskenRegelnTableAdapters;
namespace Dralalio.UACommonUD
{
    public class Mask : IXMLMask
    {
        /// <summary>
        /// Stays -1 until a load or save reads MASK_ID from the database; LoadRulesFromDB and both
        /// SaveRulesToDB overloads return false while it is negative.
        /// </summary>
        private int _id = -1;
        private string _name;
        private string _aro;
        private string _ersteller;
        private DateTime _lastUpdate;
        private string _lastEditor;
        private int _fixPages;
        private long _kreditor;
        private long _debitor;
        private int _mandant;
        private int _kanzlei;
        private int _betriebNr;
        private Mask_Art _Art;
        private Context.FIBU _fibu;
        private string _caption;
        /// <summary>
        /// In-memory copy of the edit lock. SaveMaskToDB returns Mask_ShouldBeLocked and
        /// SaveRulesToDB returns false unless it is true, and the instance UnlockMask only touches
        /// the database while it is set.
        /// </summary>
        private bool _Locked = false;
        /// <summary>
        /// Outer list has one group per FeldArt, and each inner list holds that type's variants in
        /// order, so a rule's index in its group is its VARIANTE when saved. Lookups read only the
        /// first element of a group, so empty groups are never matched.
        /// </summary>
        private List<List<RuleData>> rules = new List<List<RuleData>>();
        /// <summary>
        /// Coordinates are stored as integers scaled by this factor and divided by it on load, e.g.
        /// an anchor X of 0.123456 is saved as 123456 and read back as 123456 / 1000000 = 0.123456.
        /// </summary>
        private const float _DBRatio = 1000000.0f; // DB hat Genauigkeitsprobleme bei gleitkomma Werten. (98.76543f) ward 98.7654 bei z.b. System.Data.Odbc.OdbcParameter.Value

        public Mask()
        {
        }

        /// <summary>
        /// Ok is the only positive value. LoadMaskFromDB returns Ok, Mask_Not_Found or Mask_Locked.
        /// SaveMaskToDB can also return Mask_ShouldBeLocked and ERROR, and LoadUCMask returns ERROR
        /// when no name can be built.
        /// </summary>
        public enum OperationResult : int
        {
            Ok = 1,
            Mask_Not_Found = -1,
            Mask_Locked = -2,
            Mask_ShouldBeLocked = -3,
            ERROR = -4
        }

        #region ########## Masken-Eigenschaften ##########

        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Together with Kanzlei and Fibu, the name is the key that every load, save, lock and
        /// unlock query uses to find the SYS_MASKEN row.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public string Aro
        {
            get
            {
                return _aro;
            }

            set
            {
                _aro = value;
            }
        }

        public string Ersteller
        {
            get
            {
                return _ersteller;
            }

            set
            {
                _ersteller = value;
            }
        }

        public DateTime LastUpdate
        {
            get
            {
                return _lastUpdate;
            }

            set
            {
                _lastUpdate = value;
            }
        }

        public string LastEditor
        {
            get
            {
                return _lastEditor;
            }

            set
            {
                _lastEditor = value;
            }
        }

        public int FixPages
        {
            get
            {
                return _fixPages;
            }

            set
            {
                _fixPages = value;
            }
        }

        public long Kreditor
        {
            get
            {
                return _kreditor;
            }

            set
            {
                _kreditor = value;
            }
        }

        public long Debitor
        {
            get
            {
                return _debitor;
            }

            set
            {
                _debitor = value;
            }
        }

        public int Mandant
        {
            get
            {
                return _mandant;
            }

            set
            {
                _mandant = value;
            }
        }

        public int Kanzlei
        {
            get
            {
                return _kanzlei;
            }

            set
            {
                _kanzlei = value;
            }
        }

        /// <summary>
        /// LoadMaskFromDB always sets this to 0, and SaveMaskToDB writes BETRIEB as 0 whatever it
        /// holds, so a value set here is not persisted.
        /// </summary>
        public int BetriebNr
        {
            get
            {
                return _betriebNr;
            }

            set
            {
                _betriebNr = value;
            }
        }

        public Mask_Art Art
        {
            get
            {
                return _Art;
            }

            set
            {
                _Art = value;
            }
        }



        public Context.FIBU Fibu
        {
            get
            {
                return _fibu;
            }

            set
            {
                _fibu = value;
            }
        }

        /// <summary>
        /// Loaded from and saved to the BESCHREIBUNG column; the outgoing-invoice caption methods
        /// further down use the separate MASK_CAPTION column instead.
        /// </summary>
        public string Caption
        {
            get
            {
                return _caption;
            }

            set
            {
                _caption = value;
            }
        }

        /// <summary>
        /// Setting this by hand only changes the in-memory gate. The database lock is claimed in
        /// LoadMaskFromDB and released by UnlockMask or by a save with bKeepLockState false.
        /// </summary>
        public bool Locked
        {
            get
            {
                return _Locked;
            }

            set
            {
                _Locked = value;
            }
        }
        #endregion

        /// <summary>
        /// The setter replaces the whole structure; the list is not copied, so the caller's list
        /// and this mask share it afterwards.
        /// </summary>
        public List<List<RuleData>> Rules
        {
            get
            {
                return rules;
            }

            set
            {
                rules = value;
            }
        }

        /// <summary>
        /// A rule already found in any group by the group's Contains check is ignored. Otherwise it
        /// is appended as the next variant of its FeldArt group, and a new group is created when
        /// that type has none yet.
        /// </summary>
        public void AddRule(RuleData rule)
        {
            if (RuleExist(rule))
                return;
            List<RuleData> rl = GetRules(rule.FeldArt);
            if (rl == null)
            {
                rl = new List<RuleData>();
                rules.Add(rl);
            }
            rl.Add(rule);
        }

        /// <summary>
        /// Replaces an existing variant in place. Nothing happens if the rule is already present,
        /// if no group exists for its FeldArt, or if variante lies outside 0..Count-1, so this
        /// never creates a group or appends.
        /// </summary>
        public void SetRule(RuleData rule, int variante)
        {
            if (RuleExist(rule))
                return;
            List<RuleData> rl = GetRules(rule.FeldArt);
            if (rl != null && variante >= 0 && variante < rl.Count)
                rl[variante] = rule;
        }

        /// <summary>
        /// The FeldArt of the first element picks the group to replace, so every element is
        /// expected to share that type. The passed list itself is stored, not a copy, and an empty
        /// list is ignored.
        /// </summary>
        public void SetRules(List<RuleData> ftRules)
        {
            if (ftRules.Count == 0)
                return;
            List<RuleData> rl = GetRules(ftRules[0].FeldArt);
            if (rl == null)
            {
                rules.Add(ftRules);
            }
            else
            {
                // List<RuleData> does not override Equals, so LastIndexOf finds the group by
                // reference, which is the exact instance GetRules returned.
                int ind = rules.LastIndexOf(rl);
                rules[ind] = ftRules;
            }
        }

        /// <summary>
        /// Removes one variant, shifting later variants down by one, so their VARIANTE values
        /// change at the next save. A variante at or beyond the group's size is ignored.
        /// </summary>
        public void DeleteRule(int type, int variante)
        {
            List<RuleData> rl = GetRules(type);
            if (rl == null)
                return;
            if (rl.Count <= variante)
                return;
            rl.RemoveAt(variante);
        }

        /// <summary>
        /// Removes the whole group for that FeldArt, if any.
        /// </summary>
        public void DeleteRule(int type)
        {
            List<RuleData> rl = GetRules(type);
            if (rl == null)
                return;
            int ind = rules.LastIndexOf(rl);
            rules.RemoveAt(ind);
        }

        /// <summary>
        /// Compares field names case-insensitively through ToUpper, unlike GetRules(string), and
        /// removes every group whose first rule has that name.
        /// </summary>
        public void DeleteRule(string sFeldName)
        {
            rules.RemoveAll(r => r.Count > 0 && r[0].FeldName.ToUpper() == sFeldName.ToUpper());
        }

        /// <summary>
        /// Builds new outer and inner lists and clones each rule, so editing the copy leaves this
        /// mask's rules untouched. With bCloneVorschlagUID false the suggestion UIDs of split rules
        /// are cleared, and SaveRulesToDB then generates fresh UIDs for them instead of overwriting
        /// the rows the originals point to.
        /// </summary>
        public List<List<RuleData>> CloneAllRules(bool bCloneVorschlagUID)
        {
            List<List<RuleData>> clonedRules = new List<List<RuleData>>();
            foreach (var rl in rules)
            {
                List<RuleData> r = new List<RuleData>();
                foreach (var ru in rl)
                {
                    var cloned = ru.Clone();
                    if (!bCloneVorschlagUID)
                    {
                        if (cloned is RuleDataSplit)
                            (cloned as RuleDataSplit).VorschlagUID = string.Empty;
                        else if (cloned is Rules.RuleDataKostSplit)
                            (cloned as Rules.RuleDataKostSplit).VorschlagUID = string.Empty;
                    }

                    r.Add(cloned);
                }
                clonedRules.Add(r);
            }
            return clonedRules;
        }

        /// <summary>
        /// Returns the group instance itself, not a copy, so callers that modify it change this
        /// mask's rules. Returns null when no group exists for that FeldArt.
        /// </summary>
        public List<RuleData> GetRules(int art)
        {
            return rules.Find(item => item.Count > 0 && item[0].FeldArt == art); // gibt arraylist zurück mit allen FT mit ensprechender art
        }

        /// <summary>
        /// Returns null rather than throwing when the type has no group or the variant index is out
        /// of range.
        /// </summary>
        public RuleData GetRule(int art, int variante)
        {
            List<RuleData> rl = GetRules(art);
            if (rl != null && variante >= 0 && variante < rl.Count)
                return rl[variante];
            return null;
        }
        /// <summary>
        /// Searches all groups and returns the first rule whose Id matches. Rules not yet saved
        /// keep the Id they were created with, so unsaved rules may not be found by id.
        /// </summary>
        public RuleData GetRule(int ruleID)
        {
            foreach (var i in rules)
            {
                var ret = i.Find(r => r.Id == ruleID);
                if (ret != null)
                    return ret;
            }
            return null;
        }

        /// <summary>
        /// Compares FeldName exactly, case-sensitively, against the first rule of each group.
        /// </summary>
        public List<RuleData> GetRules(string sFieldName)
        {
            return rules.Find(item => item.Count > 0 && item[0].FeldName == sFieldName);
        }

        public bool RuleExist(int art) // prüft gibt es FT mit dem Typ
        {
            return rules.Exists(item => item.Count > 0 && item[0].FeldArt == art);
        }

        /// <summary>
        /// True when any group contains the rule according to List.Contains, i.e. RuleData's
        /// equality.
        /// </summary>
        public bool RuleExist(RuleData rule)
        {
            return rules.Exists(item => item.Contains(rule));
        }

        /// <summary>
        /// Builds an unsaved mask with Id -1. Locked is preset to true because SaveMaskToDB refuses
        /// to write a mask that is not locked in memory.
        /// </summary>
        public static Mask CreateNewMask(string maskName, string sCaption, string sARO, string editorKuerzel, int mandNr, int nKanzlei, long nKreditorNr, int betriebNr, Mask_Art art, Context.FIBU fibu)
        {
            Mask mask = new Mask();
            mask.Name = maskName;
            mask.Ersteller = editorKuerzel;
            mask.Mandant = mandNr;
            mask.Kanzlei = nKanzlei;
            mask.Kreditor = nKreditorNr;
            mask.BetriebNr = betriebNr;
            mask.Art = art;
            mask.Fibu = fibu;
            mask.Caption = sCaption;
            mask.Aro = sARO;
            mask.Locked = true;
            return mask;
        }

        /// <summary>
        /// Convenience overload that discards the BoolResult, so a lock conflict or creation
        /// failure shows up only as a null mask.
        /// </summary>
        public static Mask LoadOrCreateMask(string connectString, string maskName, string editorKuerzel, int mandNr, int nKanzleiNr, long nKreditorNr, int betriebNr, Mask_Art art, Context.FIBU fibu, bool lockMask)
        {
            Mask m;
            LoadOrCreateMask(connectString, maskName, editorKuerzel, mandNr, nKanzleiNr, nKreditorNr, betriebNr, art, fibu, lockMask, out m);
            return m;
        }

        public static BoolResult LoadOrCreateMask(string connectString, string maskName, string editorKuerzel, int mandNr, int nKanzleiNr, long nKreditorNr, int betriebNr, Mask_Art art, Context.FIBU fibu, bool lockMask, out Mask mask)
        {
            using (OdbcConnection conn = new OdbcConnection(connectString))
            {
                conn.Open();
                // Caption and ARO are passed as empty strings, so a mask created through this
                // overload gets empty BESCHREIBUNG and ARO values.
                return LoadOrCreateMask(conn, maskName, "","", editorKuerzel, mandNr, nKanzleiNr, nKreditorNr, betriebNr, art, fibu, lockMask, out mask);
            }
        }

        public static Mask LoadOrCreateMask(OdbcConnection conn, string maskName, string editorKuerzel, int mandNr, int nKanzleiNr, long nKreditorNr, int betriebNr, Mask_Art art, Context.FIBU fibu, bool lockMask)
        {
            return LoadOrCreateMask(conn, maskName, "", "", editorKuerzel, mandNr, nKanzleiNr, nKreditorNr, betriebNr, art, fibu, lockMask);
        }

        public static Mask LoadOrCreateMask(string connectString, string maskName, string sCaption, string sARO, string editorKuerzel, int mandNr, int nKanzleiNr, long nKreditorNr, int betriebNr, Mask_Art art, Context.FIBU fibu, bool lockMask)
        {
            using (OdbcConnection conn = new OdbcConnection(connectString))
            {
                conn.Open();
                return LoadOrCreateMask(conn, maskName, sCaption, sARO, editorKuerzel, mandNr, nKanzleiNr, nKreditorNr, betriebNr, art, fibu, lockMask);
            }
        }

        /// <summary>
        /// Interactive variant: shows the error text in a message box when there is one, and
        /// returns the mask, which is null on lock conflict or failed creation.
        /// </summary>
        public static Mask LoadOrCreateMask(OdbcConnection conn, string maskName, string sCaption, string sARO, string editorKuerzel, int mandNr, int nKanzleiNr, long nKreditorNr, int betriebNr, Mask_Art art, Context.FIBU fibu, bool lockMask)
        {
            Mask mask;
            BoolResult res = LoadOrCreateMask(conn, maskName, sCaption, sARO, editorKuerzel, mandNr, nKanzleiNr, nKreditorNr, betriebNr, art, fibu, lockMask, out mask);
            if (!res.Result && !string.IsNullOrEmpty(res.Error?.ErrorMsg))
            {
                System.Windows.Forms.MessageBox.Show(res.Error.ErrorMsg);
            }
            return mask;
        }


        /// <summary>
        /// Result is true unless creation fails or the mask is locked. On Mask_Not_Found a new mask
        /// is created, saved without keeping a lock, and loaded again. On Mask_Locked the mask is
        /// null and the result is false.
        /// </summary>
        public static BoolResult LoadOrCreateMask(OdbcConnection conn, string maskName, string sCaption, string sARO, string editorKuerzel, int mandNr, int nKanzleiNr, long nKreditorNr, int betriebNr, Mask_Art art, Context.FIBU fibu, bool lockMask, out Mask mask)
        {
            BoolResult res = new BoolResult(true, (string)null);

            OperationResult opRes;
            // The loader always assigns mask, so this initial null matters only for reading; on
            // Mask_Not_Found the loader hands back an empty Mask, which is replaced below.
            mask = null;
            opRes = LoadMaskFromDB(conn, maskName, nKanzleiNr, betriebNr, art, fibu, editorKuerzel, lockMask, out mask);
            if (opRes == OperationResult.Mask_Not_Found) // Maske wurde nicht gefunden
            {
                mask = CreateNewMask(maskName, sCaption, sARO, editorKuerzel, mandNr, nKanzleiNr, nKreditorNr, betriebNr, art, fibu);
                // bKeepLockState false writes USER_LOCKED as empty and clears the in-memory lock,
                // so the reload below can claim the lock cleanly when lockMask is set. The save
                // result is not checked; the reload decides success.
                mask.SaveMaskToDB(conn, editorKuerzel, false);
                // danach muss auf jeden Fall in der DB eine Regel mit dem neuen Namen vorhanden sein, deshalb wird LoadMaske wiederhohlt
                opRes = LoadMaskFromDB(conn, maskName, nKanzleiNr, betriebNr, art, fibu, editorKuerzel, lockMask, out mask);
                if (opRes != OperationResult.Ok)
                {
                    string sError;
                    sError = "Fehler beim Anlegen einer neuen Maske.";
                    res = new BoolResult(false, sError);
                    mask = null;
                }
            }
            else if (opRes == OperationResult.Mask_Locked)  // Maske wird bereits von einem anderem Benutzer bearbeitet
            {
                string sdUser;
                // This lookup returns an empty string when no row matches or the query throws,
                // which leads to the branch below.
                sdUser = Mask.GetLockedMaskUserFullName(conn, maskName, nKanzleiNr, betriebNr, fibu);
                if (!string.IsNullOrEmpty(sdUser))
                {
                    string sMaskDesc = string.Empty;
                    // Only the global mask gets the extra word "globalen" in the message, e.g.
                    // "Die globalen Regeln werden derzeit vom Benutzer [AB] - Name bearbeitet."
                    if (maskName == Mask.GetGlobalMaskName())
                        sMaskDesc = "globalen ";

                    string sError = string.Format("Die " + sMaskDesc + "Regeln werden derzeit vom Benutzer " + sdUser + " bearbeitet.");
                    res = new BoolResult(false, sError);
                }
                else
                {
                    // No lock holder could be resolved, so the result is false with no message and
                    // an unlock is tried. That unlock clears USER_LOCKED only where it equals this
                    // editor's Kuerzel.
                    res = new BoolResult(false, (string)null);
                    UnlockMask(conn, maskName, nKanzleiNr, betriebNr, fibu, editorKuerzel);
                }
                mask = null;
            }
            return res;
        }


        /// <summary>
        /// Gibt im Fehlerfall einen leeren String zurück
        /// </summary>
        /// <param name="maskName"></param>
        /// <param name="kanzlei"></param>
        /// <param name="betrieb"></param>
        /// <param name="fibu"></param>
        /// <returns></returns>
        public static string GetLockedMaskUserFullName(string connectString, string maskName, int kanzlei, int betrieb, Context.FIBU fibu)
        {
            // Opens its own connection for the lookup and disposes it afterwards.
            using (OdbcConnection conn = new OdbcConnection(connectString))
            {
                conn.Open();
                return GetLockedMaskUserFullName(conn, maskName, kanzlei, betrieb, fibu);
            }
        }

        /// <summary>
        /// Gibt im Fehlerfall einen leeren String zurück
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="maskName"></param>
        /// <param name="kanzlei"></param>
        /// <param name="betrieb"></param>
        /// <param name="fibu"></param>
        /// <returns></returns>
        public static string GetLockedMaskUserFullName(OdbcConnection conn, string maskName, int kanzlei, int betrieb, Context.FIBU fibu)
        {
            string ret = "";
            // Joins the lock holder's Kuerzel to the BENUTZER table, filtering by mask name, FIBU
            // and KANZLEI. The placeholders are positional, so the parameters below must be added
            // in exactly this order.
            string cmdText = string.Format("SELECT DISTINCT KUERZEL, NAME FROM SYS_MASKEN INNER JOIN BENUTZER ON (BENUTZER.KUERZEL=SYS_MASKEN.USER_LOCKED) WHERE SYS_MASKEN.MASK_NAME=? and SYS_MASKEN.FIBU=? and KANZLEI=?");
            try
            {
                OdbcCommand cmd = new OdbcCommand(cmdText, conn);
                cmd.Parameters.AddWithValue("", maskName);
                cmd.Parameters.AddWithValue("", (int)fibu);
                cmd.Parameters.AddWithValue("", kanzlei);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    // Only the first row is used; the result has the form "[Kuerzel] - Name".
                    if (reader.Read())
                    {
                        string sLockedUserKuerzel = reader[0].ToString();
                        string sLockedUserName = reader[1].ToString();
                        ret = string.Format("[{0}] - {1}", sLockedUserKuerzel, sLockedUserName);
                    }
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Opens and disposes its own connection around the connection-based overload.
        /// </summary>
        public static OperationResult LoadMaskFromDB(string connectString, string maskName, int nKanzleiNr, int betriebNr, Mask_Art art, Context.FIBU fibu, string editorKuerzel, bool lockMask, out Mask mask)
        {
            using (OdbcConnection conn = new OdbcConnection(connectString))
            {
                conn.Open();
                return LoadMaskFromDB(conn, maskName, nKanzleiNr, betriebNr, art, fibu, editorKuerzel, lockMask, out mask);
            }
        }

        public static OperationResult LoadMaskFromDB(OdbcConnection conn, string maskName, int nKanzleiNr, int betriebNr, Mask_Art art, Context.FIBU fibu, string editorKuerzel, bool lockMask, out Mask mask)
        {
            // The global mask is shared, so its kanzlei and betrieb are forced to 0, and its
            // lookup and lock use KANZLEI 0 whatever the caller passed.
            if (maskName == Mask.GetGlobalMaskName())
            {
                nKanzleiNr = 0;
                betriebNr = 0;
            }

            DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter mta;
            DsMaskenRegeln.SYS_MASKENDataTable mdt;
            DsMaskenRegeln.SYS_MASKENRow mr;

            if (lockMask)
            {
                // The claim only succeeds when USER_LOCKED is empty or null, so two editors cannot
                // both take a free mask. If another user already holds it, nothing changes here,
                // and the row check further down reports Mask_Locked.
                OdbcCommand cmd = new OdbcCommand("update SYS_MASKEN set USER_LOCKED=? where MASK_NAME=? and KANZLEI=? and FIBU=? and (USER_LOCKED = '' or USER_LOCKED is null)", conn);
                cmd.Parameters.AddWithValue("", editorKuerzel);
                cmd.Parameters.AddWithValue("", maskName);
                cmd.Parameters.AddWithValue("", nKanzleiNr);
                cmd.Parameters.AddWithValue("", (int)fibu);
                cmd.ExecuteNonQuery();
            }

            mta = new DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter();
            mta.Connection = conn;
            mdt = new DsMaskenRegeln.SYS_MASKENDataTable();
            // The out parameter is set before the lookup, so even Mask_Not_Found hands back a
            // non-null, empty Mask with Id -1.
            mask = new Mask();
            if (mta.FillByName(mdt, maskName, nKanzleiNr, (int)fibu) == 0)
                return OperationResult.Mask_Not_Found;
            // Only the first matching row is read.
            mr = (DsMaskenRegeln.SYS_MASKENRow)mdt.Rows[0];

            mask.Locked = lockMask;
            // A lock held by another user blocks the load only when a lock was requested; with
            // lockMask false the mask is read regardless. A lock already held by this same editor
            // is accepted.
            if (!string.IsNullOrEmpty(mr.USER_LOCKED) && mr.USER_LOCKED != editorKuerzel && mask.Locked)
                return OperationResult.Mask_Locked;

            mask.Id = mr.MASK_ID;
            mask.Name = mr.MASK_NAME;
            mask.Aro = mr.ARO;
            mask.Ersteller = mr.ERSTELLER;
            mask.LastUpdate = mr.LAST_UPDATE;
            mask.LastEditor = mr.LAST_EDITOR;
            mask.FixPages = mr.FIX_PAGES;
            mask.Kreditor = mr.KREDITOR;
            mask.Debitor = mr.DEBITOR;
            mask.Mandant = mr.MANDANT;
            mask.Kanzlei = mr.KANZLEI;
            // The betrieb number is not read from the row; loaded masks always carry 0.
            mask.BetriebNr = 0;
            mask.Fibu = (Context.FIBU)mr.FIBU;
            mask.Art = (Mask_Art)mr.ART;
            mask.Caption = mr.BESCHREIBUNG;
            // Locked reflects the request, i.e. lockMask, and is what later lets SaveMaskToDB and
            // SaveRulesToDB write.
            mask.Locked = lockMask;
            return OperationResult.Ok;
        }

        /// <summary>
        /// Maske aus Datenbank löschen
        /// </summary>
        /// <param name="sDSN"></param>
        /// <param name="sMaskName"></param>
        /// <param name="iKanzlei"></param>
        /// <param name="betrieb"></param>
        /// <param name="fibu"></param>
        public static void DeleteMaskFromDB(string sDSN, string sMaskName, int iKanzlei, int betrieb, Context.FIBU fibu)
        {
            // The adapters build their own connections from the DSN string. Rules and their
            // suggestion rows are removed before the mask row, and only the first matching mask
            // row is deleted.
            DsMaskenRegeln.SYS_MASKENDataTable mdt = new DsMaskenRegeln.SYS_MASKENDataTable();
            DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter mta = new DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter();
            mta.OdbcConnectString = sDSN;
            if (mta.FillByName(mdt, sMaskName, iKanzlei, (int)fibu) > 0)
            {
                DeleteRulesFromDB((int)mdt.Rows[0]["MASK_ID"], sDSN);
                mdt[0].Delete();
                mta.Update(mdt);
            }
        }

        /// <summary>
        /// Art -1 means all rule types.
        /// </summary>
        public bool LoadRulesFromDB(string connectString)
        {
            return LoadRulesFromDB(connectString, -1);
        }

        public bool LoadRulesFromDB(OdbcConnection conn)
        {
            return LoadRulesFromDB(conn, -1);
        }

        public bool LoadRulesFromDB(string connectString, int art)
        {
            using (OdbcConnection conn = new OdbcConnection(connectString))
            {
                conn.Open();
                return LoadRulesFromDB(conn, art);
            }
        }

        /// <summary>
        /// Returns false when the mask has no Id or name, or when no rule rows are found, so an
        /// empty rule set also yields false. Loaded rules are added to what Rules already holds;
        /// the list is not cleared first.
        /// </summary>
        public bool LoadRulesFromDB(OdbcConnection conn, int art)
        {
            if (Id < 0 || string.IsNullOrEmpty(Name))
                return false;

            DsMaskenRegelnTableAdapters.SYS_REGELNTableAdapter rta = new DsMaskenRegelnTableAdapters.SYS_REGELNTableAdapter();
            rta.Connection = conn;
            DsMaskenRegeln.SYS_REGELNDataTable rdt = new DsMaskenRegeln.SYS_REGELNDataTable();
            if (art == -1)
            {
                if (rta.FillByMask(rdt, Id) == 0)
                    return false;
            }
            else
            {
                if (rta.FillByType(rdt, Id, art) == 0)
                    return false;
            }

            foreach (DsMaskenRegeln.SYS_REGELNRow rr in rdt.Rows)
            {
                RuleData rc;
                // Type 24 rules carry a booking suggestion stored in SYS_KONTEN_VORSCHLAG, keyed
                // by the rule row's VORSCHLAG_UID.
                if (rr.FELD_ART == 24) //Buchungsvorschlag
                {
                    RuleDataSplit rcBV = new RuleDataSplit();
                    rcBV.VorschlagUID = rr.VORSCHLAG_UID;

                    // The connection is reopened if it was closed, because the reader below needs
                    // it open.
                    if (conn.State != ConnectionState.Open)
                        conn.Open();

                    OdbcCommand getSplitcmd = new OdbcCommand("SELECT KONTO,BU,KOST1,KOST2,BETRAG_TYP,STEUER_SATZ, TEXT, UKNR, BUCHUNGS_ART FROM SYS_KONTEN_VORSCHLAG where UID=?", conn);
                    getSplitcmd.Parameters.AddWithValue("", rr.VORSCHLAG_UID);
                    using (OdbcDataReader dr = getSplitcmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            object val;
                            val = dr["KONTO"];
                            // Each numeric column is copied only when its boxed value has exactly
                            // the expected CLR type. A DBNull or a different integer width leaves
                            // the property at its default.
                            if (val != null && val is Int64)
                                rcBV.GKonto = (Int64)val;
                            val = dr["BU"];
                            if (val != null && val is Int32)
                                rcBV.BU = (int)val;
                            // DBNull converts to an empty string through ToString, so missing
                            // texts arrive as "".
                            rcBV.Kost1 = dr["KOST1"].ToString();
                            rcBV.Kost2 = dr["KOST2"].ToString();
                            rcBV.Text = dr["TEXT"].ToString();

                            val = dr["BETRAG_TYP"];
                            if (val != null && val is Int32)
                                rcBV.BetragTyp = (BetragTyp)val;


                            val = dr["STEUER_SATZ"];
                            // The rate is stored in tenths, e.g. 190 becomes 19.0 and 75 becomes
                            // 7.5; SaveRulesToDB multiplies by 10 and rounds to write it back.
                            if (val != null && val is Int32)
                                rcBV.MW = (int)val / 10f;

                            val = dr["UKNR"];
                            if (val != null && val is Int32)
                                rcBV.UKNR = (int)val;

                            val = dr["BUCHUNGS_ART"];
                            if (val != null && val is Int32)
                                rcBV.BuchungsArt = (BuchungsArt)val;
                        }
                    }
                    rc = rcBV;
                }
                else if (rr.FELD_ART == 33) //Buchungsvorschlag
                {
                    Rules.RuleDataKostSplit rcBV = new Rules.RuleDataKostSplit();
                    if (!string.IsNullOrEmpty(rr.MUSTER_TEXT))
                    {
                        if (conn.State != ConnectionState.Open)
                            conn.Open();
                        SysVorschlagInfo vsInfo;
                        CManageError error;
                        vsInfo = CSysVorschlag.GetByID(rr.MUSTER_TEXT, conn, out error);
                        if (vsInfo != null && vsInfo.Error == null)
                            rcBV.VorschlagInfo = vsInfo;
                    }
                    rc = rcBV;
                }
                else
                {
                    rc = new RuleData();
                }

                rc.Id = rr.REGEL_ID;
                rc.FeldArt = rr.FELD_ART;
                rc.Kennung1 = rr.KENNUNG_1;
                rc.Kennung2 = rr.KENNUNG_2;
                rc.FeldName = rr.FELD_NAME;
                RulePartData rpd = new RulePartData();
                // Anchor area, link vector and pattern area are all divided back from their scaled
                // integer form; see _DBRatio.
                rpd.Bereich = new RectangleF(rr.ANKER_X / _DBRatio, rr.ANKER_Y / _DBRatio, rr.ANKER_W / _DBRatio, rr.ANKER_H / _DBRatio);
                rpd.TextMuster = rr.ANKER_TEXT;
                rc.Anker = rpd;
                PointF v = new PointF(rr.LINK_X / _DBRatio, rr.LINK_Y / _DBRatio);
                rc.Vector = v;
                RulePartData rpd2 = new RulePartData();
                rpd2.Bereich = new RectangleF(rr.MUSTER_X / _DBRatio, rr.MUSTER_Y / _DBRatio, rr.MUSTER_W / _DBRatio, rr.MUSTER_H / _DBRatio);
                rpd2.TextMuster = rr.MUSTER_TEXT;
                rc.Muster = rpd2;
                // AddRule groups the rule by FeldArt. Rows come in the order the adapter returns
                // them, and that order becomes each group's variant order.
                AddRule(rc);
            }
            return true;
        }




        /// <summary>
        /// Opens and disposes its own connection around the connection-based overload.
        /// </summary>
        public bool UnlockMask(string strDSN, string editKuerzel)
        {

            using (OdbcConnection conn = new OdbcConnection(strDSN))
            {
                conn.Open();
                return UnlockMask(conn, editKuerzel);
            }
        }

        /// <summary>
        /// Returns true at once when the mask is not locked in memory. Otherwise the in-memory flag
        /// is cleared only if the database update changed a row; if the row is not held by
        /// editKuerzel, Locked stays true and the result is false.
        /// </summary>
        public bool UnlockMask(OdbcConnection conn, string editKuerzel)
        {
            if (_Locked)
                _Locked = !UnlockMask(conn, Name, Kanzlei, BetriebNr, Fibu, editKuerzel);
            return !_Locked;
        }
        public static bool UnlockMask(string strDSN, string maskName, int kanzlei, int betrieb, Context.FIBU fibu, string editKuerzel)
        {
            using (OdbcConnection conn = new OdbcConnection(strDSN))
            {
                conn.Open();
                return UnlockMask(conn, maskName, kanzlei, betrieb, fibu, editKuerzel);
            }
        }

        /// <summary>
        /// Clears USER_LOCKED only where it equals editKuerzel, so one editor cannot release
        /// another user's lock. The result is true when at least one row was changed.
        /// </summary>
        public static bool UnlockMask(OdbcConnection conn, string maskName, int kanzlei, int betrieb, Context.FIBU fibu, string editKuerzel)
        {
            string cmdText = @"UPDATE SYS_MASKEN SET USER_LOCKED='' WHERE SYS_MASKEN.MASK_NAME=? AND USER_LOCKED=? and KANZLEI=? and FIBU=?";
            OdbcCommand cmd = new OdbcCommand(cmdText, conn);
            cmd.Parameters.AddWithValue("", maskName);
            cmd.Parameters.AddWithValue("", editKuerzel);
            cmd.Parameters.AddWithValue("", kanzlei);
            cmd.Parameters.AddWithValue("", fibu);
            int rowsAffected = cmd.ExecuteNonQuery();
            return rowsAffected > 0;
        }


        /// <summary>
        /// Default save keeps the lock for the editor, so editing can go on.
        /// </summary>
        public OperationResult SaveMaskToDB(string connectString, string editorKuerzel)
        {
            return SaveMaskToDB(connectString, editorKuerzel, true);
        }

        public OperationResult SaveMaskToDB(string connectString, string editorKuerzel, bool bKeepLockState)
        {
            using (OdbcConnection conn = new OdbcConnection(connectString))
            {
                conn.Open();
                return SaveMaskToDB(conn, editorKuerzel, bKeepLockState);
            }
        }


        /// <summary>
        /// Writes the mask header only; rules are saved separately through SaveRulesToDB. An
        /// existing row locked by another user blocks the save, and a new row is inserted when no
        /// row matches the name, Kanzlei and Fibu.
        /// </summary>
        public OperationResult SaveMaskToDB(OdbcConnection conn, string editorKuerzel, bool bKeepLockState)
        {
            if (!_Locked)
                return OperationResult.Mask_ShouldBeLocked;

            DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter mta = new DsMaskenRegelnTableAdapters.SYS_MASKENTableAdapter();
            mta.Connection = conn;
            DsMaskenRegeln.SYS_MASKENDataTable mdt = new DsMaskenRegeln.SYS_MASKENDataTable();
            DsMaskenRegeln.SYS_MASKENRow mr;
            bool bExist = false;
            if (string.IsNullOrEmpty(Name))
                return OperationResult.Mask_Not_Found;
            if (mta.FillByName(mdt, Name, Kanzlei, (int)Fibu) > 0)
            {
                mr = (DsMaskenRegeln.SYS_MASKENRow)mdt.Rows[0];
                if (!string.IsNullOrEmpty(mr.USER_LOCKED) && mr.USER_LOCKED != editorKuerzel)
                    return OperationResult.Mask_Locked;
                bExist = true;
            }
            else
            {
                mr = mdt.NewSYS_MASKENRow();
            }
            // LastUpdate is refreshed on every save attempt that gets this far, even if the update
            // below then fails.
            _lastUpdate = DateTime.Now;
            mr.MASK_NAME = Name;
            // Keeping the lock writes this editor into USER_LOCKED. Otherwise both the database
            // lock and the in-memory flag are cleared, so any further save on this instance
            // returns Mask_ShouldBeLocked until the mask is loaded again with a lock.
            if (bKeepLockState)
            {
                mr.USER_LOCKED = editorKuerzel;
            }
            else
            {
                _Locked = false;
                mr.USER_LOCKED = "";
            }

            mr.ARO = Aro;
            mr.ERSTELLER = Ersteller;
            mr.LAST_UPDATE = LastUpdate;
            mr.LAST_EDITOR = editorKuerzel;
            mr.FIX_PAGES = FixPages;
            mr.KREDITOR = Kreditor;
            mr.DEBITOR = Debitor;
            mr.MANDANT = Mandant;
            mr.KANZLEI = Kanzlei;
            // BETRIEB and BELEG_KENNUNG are always written as 0.
            mr.BETRIEB = 0;
            mr.FIBU = (int)Fibu;
            mr.ART = (int)Art;
            mr.BELEG_KENNUNG = 0;
            mr.BESCHREIBUNG = Caption;
            if (!bExist) // neue Maske
                mdt.AddSYS_MASKENRow(mr);
            try
            {
                mta.Update(mdt);
            }
            catch (Exception)
            {
                // An update exception is turned into ERROR; Id stays as it was.
                return OperationResult.ERROR;
            }
            // The row is read back so that a newly inserted mask gets the MASK_ID the database
            // assigned.
            mta.FillByName(mdt, Name, Kanzlei, (int)Fibu);
            Id = ((DsMaskenRegeln.SYS_MASKENRow)mdt.Rows[0]).MASK_ID;
            return OperationResult.Ok;

        }

        /// <summary>
        /// Rounds half up for non-negative values, e.g. 123456.4 gives 123456 and 123456.6 gives
        /// 123457, so float noise after scaling does not cut off the last digit.
        /// </summary>
        private int ConvertToInt(float fV)
        {
            return (int)(fV + 0.5);
        }


        /// <summary>
        /// Dependent suggestion rows are deleted for every rule before the rule rows themselves,
        /// since DeleteRuleDependencies needs each row's FELD_ART, MUSTER_TEXT and VORSCHLAG_UID to
        /// find them.
        /// </summary>
        private static void DeleteRulesFromDB(int maskID, string connectString)
        {
            DsMaskenRegelnTableAdapters.SYS_REGELNTableAdapter rta = new DsMaskenRegelnTableAdapters.SYS_REGELNTableAdapter();
            rta.OdbcConnectString = connectString;
            DsMaskenRegeln.SYS_REGELNDataTable rdt = new DsMaskenRegeln.SYS_REGELNDataTable();
            rta.FillByMask(rdt, maskID);
            using (OdbcConnection conn = new OdbcConnection(connectString))
            {
                conn.Open();
                foreach (DsMaskenRegeln.SYS_REGELNRow rr in rdt)
                {
                    DeleteRuleDependencies(conn, rr);
                }
                OdbcCommand cmd = new OdbcCommand(string.Format("DELETE FROM SYS_REGELN WHERE MASK_ID={0}", maskID), conn);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Replaces every stored rule of this mask: all rule rows and their suggestions are deleted
        /// first, then each non-empty group is written by type. A failing type sets the result to
        /// false, but the remaining types are still saved.
        /// </summary>
        public bool SaveRulesToDB(string connectString)
        {
            if (Id < 0 || !_Locked)
                return false;

            DeleteRulesFromDB(Id, connectString);
            bool ok = true;

            foreach (List<RuleData> arl in Rules)
            {
                if (arl.Count > 0)
                {
                    if (!SaveRulesToDB(connectString, arl[0].FeldArt))
                        ok = false;
                }
            }
            return ok;
        }

        /// <summary>
        /// Rewrites one rule type. Existing rows of that type and their suggestions are removed,
        /// the in-memory group is inserted with VARIANTE equal to its list index, and the new
        /// REGEL_IDs are copied back onto the rules.
        /// </summary>
        public bool SaveRulesToDB(string connectString, int art)
        {
            if (Id < 0 || !_Locked)
                return false;

            using (OdbcConnection conn = new OdbcConnection(connectString))
            {
                conn.Open();
                DsMaskenRegelnTableAdapters.SYS_REGELNTableAdapter rta = new DsMaskenRegelnTableAdapters.SYS_REGELNTableAdapter();
                rta.OdbcConnectString = connectString;
                DsMaskenRegeln.SYS_REGELNDataTable rdt = new DsMaskenRegeln.SYS_REGELNDataTable();
                rta.FillByType(rdt, Id, art);
                foreach (DsMaskenRegeln.SYS_REGELNRow rr in rdt)
                {
                    DeleteRuleDependencies(conn, rr);
                    rr.Delete();
                }
                // With no group in memory, only the deletions are committed, so the type is wiped
                // from the database and the method reports false.
                List<RuleData> al = GetRules(art);
                if (al == null)
                {
                    rta.Update(rdt);
                    return false;
                }
                for (int i = 0; i < al.Count; i++)
                {
                    RuleData r = al[i];

                    DsMaskenRegeln.SYS_REGELNRow rr = rdt.NewSYS_REGELNRow();
                    rr.MASK_ID = Id;
                    rr.FELD_ART = r.FeldArt;
                    rr.VARIANTE = i;
                    rr.KENNUNG_1 = r.Kennung1;
                    rr.KENNUNG_2 = r.Kennung2;
                    rr.FELD_NAME = r.FeldName;
                    // Coordinates are scaled and rounded to integers, e.g. an X of 0.25 is stored
                    // as 250000.
                    rr.ANKER_X = ConvertToInt(r.Anker.Bereich.X * _DBRatio);
                    rr.ANKER_Y = ConvertToInt(r.Anker.Bereich.Y * _DBRatio);
                    rr.ANKER_W = ConvertToInt(r.Anker.Bereich.Width * _DBRatio);
                    rr.ANKER_H = ConvertToInt(r.Anker.Bereich.Height * _DBRatio);
                    rr.ANKER_TEXT = r.Anker.TextMuster;
                    rr.LINK_X = ConvertToInt(r.Vector.X * _DBRatio);
                    rr.LINK_Y = ConvertToInt(r.Vector.Y * _DBRatio);
                    rr.MUSTER_X = ConvertToInt(r.Muster.Bereich.X * _DBRatio);
                    rr.MUSTER_Y = ConvertToInt(r.Muster.Bereich.Y * _DBRatio);
                    rr.MUSTER_W = ConvertToInt(r.Muster.Bereich.Width * _DBRatio);
                    rr.MUSTER_H = ConvertToInt(r.Muster.Bereich.Height * _DBRatio);

                    rr.MUSTER_TEXT = r.Muster.TextMuster;
                    if (r is RuleDataSplit)
                    {
                        RuleDataSplit rd = (RuleDataSplit)r;
                        // A missing UID is generated as a GUID without dashes in upper case, 32
                        // hex characters, and is kept on the rule so that later saves reuse the
                        // same suggestion row.
                        if (string.IsNullOrEmpty(rd.VorschlagUID))
                            rd.VorschlagUID = rd.VorschlagUID = Guid.NewGuid().ToString().Replace("-", "").ToUpper();
                        rr.VORSCHLAG_UID = rd.VorschlagUID;
                    }
                    else if (r is Rules.RuleDataKostSplit)
                    {
                        Rules.RuleDataKostSplit rcKr = (Rules.RuleDataKostSplit)r;
                        // For type 33 the suggestion key travels in MUSTER_TEXT. Only a newly
                        // generated UID overwrites it; otherwise the pattern text from Muster is
                        // written as it is.
                        if (string.IsNullOrEmpty(rcKr.VorschlagUID))
                        {
                            rcKr.VorschlagUID = Guid.NewGuid().ToString().Replace("-", "").ToUpper();
                            rr.MUSTER_TEXT = rcKr.VorschlagUID;
                        }
                    }
                    rdt.AddSYS_REGELNRow(rr);
                }




                // The update commits the deletions and insertions together, and the refill returns
                // the new rows with their REGEL_IDs.
                rta.Update(rdt);
                rta.FillByType(rdt, Id, art);


                foreach (var nr in rdt)
                {
                    // VARIANTE was set to the list index above, so it maps each stored row back to
                    // the same rule in the group.
                    RuleData r = al[nr.VARIANTE];
                    r.Id = nr.REGEL_ID;
                    if (r is RuleDataSplit)
                    {
                        try
                        {
                            RuleDataSplit rcBV = (RuleDataSplit)r;
                            // The suggestion row is deleted and inserted again instead of updated,
                            // so it is written whether or not a row with that UID existed.
                            OdbcCommand cmd = new OdbcCommand("delete from SYS_KONTEN_VORSCHLAG where UID=?", conn);
                            cmd.Parameters.AddWithValue("", rcBV.VorschlagUID);
                            cmd.ExecuteScalar();
                            cmd = new OdbcCommand("insert into SYS_KONTEN_VORSCHLAG (UID,KONTO,BU,KOST1,KOST2,BETRAG_TYP,STEUER_SATZ, TEXT, UKNR, BUCHUNGS_ART) VALUES (?,?,?,?,?,?,?,?,?,?)", conn);

                            cmd.Parameters.AddWithValue("", rcBV.VorschlagUID);
                            cmd.Parameters.AddWithValue("", rcBV.GKonto);
                            cmd.Parameters.AddWithValue("", rcBV.BU);
                            // Null texts are replaced with "" on the rule itself before they are
                            // bound, so the in-memory rule changes too.
                            if (string.IsNullOrEmpty(rcBV.Kost1))
                                rcBV.Kost1 = "";
                            cmd.Parameters.AddWithValue("", rcBV.Kost1);
                            if (string.IsNullOrEmpty(rcBV.Kost2))
                                rcBV.Kost2 = "";
                            cmd.Parameters.AddWithValue("", rcBV.Kost2);
                            cmd.Parameters.AddWithValue("", (int)rcBV.BetragTyp);
                            // The rate is stored in tenths, e.g. 19.0 is written as 190 and 7.5 as
                            // 75.
                            cmd.Parameters.AddWithValue("", ConvertToInt(rcBV.MW * 10));
                            if (string.IsNullOrEmpty(rcBV.Text))
                                rcBV.Text = "";
                            cmd.Parameters.AddWithValue("", rcBV.Text);
                            cmd.Parameters.AddWithValue("", rcBV.UKNR);
                            cmd.Parameters.AddWithValue("", (int)rcBV.BuchungsArt);
                            cmd.ExecuteScalar();
                        }
                        catch
                        {
                            // Any failure stops the loop and returns false. The rule rows are
                            // already committed at this point, and rules after this one keep their
                            // previous Id.
                            return false;
                        }

                    }
                    else if (r is Rules.RuleDataKostSplit)
                    {
                        try
                        {
                            Rules.RuleDataKostSplit rcKS = (Rules.RuleDataKostSplit)r;
                            if (rcKS.VorschlagInfo != null)
                            {
                                // The suggestion is stored under the rule's UID, which is the
                                // value written to MUSTER_TEXT when it was generated.
                                rcKS.VorschlagInfo.UID = rcKS.VorschlagUID;
                                BoolResult br = CSysVorschlag.Update(rcKS.VorschlagInfo, conn);
                                if (!br.Result || br.Error != null)
                                    return false;
                            }
                        }
                        catch
                        {
                            return false;
                        }
                    }

                }

            }

            return true;
        }
        /// <summary>
        /// Type 33 suggestions are deleted through CSysVorschlag using MUSTER_TEXT, and type 24
        /// suggestions are deleted from SYS_KONTEN_VORSCHLAG using VORSCHLAG_UID. Other rule types
        /// have nothing dependent to delete.
        /// </summary>
        private static void DeleteRuleDependencies(OdbcConnection conn, DsMaskenRegeln.SYS_REGELNRow row)
        {
            if (row.FELD_ART == 33)
            {
                if (!string.IsNullOrEmpty(row.MUSTER_TEXT))
                    CSysVorschlag.Delete(row.MUSTER_TEXT, conn);
            }
            else if (row.FELD_ART == 24) //Buchungsvorschlag
            {
                if (!string.IsNullOrEmpty(row.VORSCHLAG_UID))
                {
                    OdbcCommand cmd = new OdbcCommand("delete from SYS_KONTEN_VORSCHLAG where UID=?", conn);
                    cmd.Parameters.AddWithValue("", row.VORSCHLAG_UID);
                    cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// The global mask has mandant, Kanzlei, Kreditor and Betrieb 0 and uses the fixed name
        /// from GetGlobalMaskName.
        /// </summary>
        public static Mask LoadOrCreateGlbMask(string sDSN, string sKuerzel, Context.FIBU fibu, bool bLock)
        {
            return LoadOrCreateMask(sDSN, GetGlobalMaskName(), sKuerzel, 0, 0, 0, 0, Mask_Art.Global, fibu, bLock);
        }

        public static BoolResult LoadOrCreateGlbMask(string sDSN, string sKuerzel, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadOrCreateMask(sDSN, GetGlobalMaskName(), sKuerzel, 0, 0, 0, 0, Mask_Art.Global, fibu, bLock, out mask);
        }

        public static Mask LoadOrCreateGlbMask(OdbcConnection conn, string sKuerzel, Context.FIBU fibu, bool bLock)
        {
            return LoadOrCreateMask(conn, GetGlobalMaskName(), sKuerzel, 0, 0, 0, 0, Mask_Art.Global, fibu, bLock);
        }

        public static OperationResult LoadGlbMask(string sDSN, string sKuerzel, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(sDSN, GetGlobalMaskName(), 0, 0, Mask_Art.Global, fibu, sKuerzel, bLock, out mask);
        }

        public static OperationResult LoadGlbMask(OdbcConnection conn, string sKuerzel, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(conn, GetGlobalMaskName(), 0, 0, Mask_Art.Global, fibu, sKuerzel, bLock, out mask);
        }


        /// <summary>
        /// Fixed name of the shared global mask. LoadMaskFromDB and LoadOrCreateMask compare
        /// against it to force Kanzlei 0 and to word the lock message.
        /// </summary>
        public static string GetGlobalMaskName()
        {
            return "GLBREGEL";
        }

        /// <summary>
        /// The per-mandant global mask is created with Kreditor -1.
        /// </summary>
        public static Mask LoadOrCreateMandGlbMask(string sDSN, string sKuerzel, int iMandNr, int iKanzlei, int betriebNr, Context.FIBU fibu, bool bLock)
        {
            return LoadOrCreateMask(sDSN, GetMandGlbMaskName(iMandNr), sKuerzel, iMandNr, iKanzlei, -1, betriebNr, Mask_Art.Mand_Global, fibu, bLock);
        }

        public static BoolResult LoadOrCreateMandGlbMask(string sDSN, string sKuerzel, int iMandNr, int iKanzlei, int betriebNr, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadOrCreateMask(sDSN, GetMandGlbMaskName(iMandNr), sKuerzel, iMandNr, iKanzlei, -1, betriebNr, Mask_Art.Mand_Global, fibu, bLock, out mask);
        }


        public static Mask LoadOrCreateMandGlbMask(OdbcConnection conn, string sKuerzel, int iMandNr, int iKanzlei, int betriebNr, Context.FIBU fibu, bool bLock)
        {
            return LoadOrCreateMask(conn, GetMandGlbMaskName(iMandNr), sKuerzel, iMandNr, iKanzlei, -1, betriebNr, Mask_Art.Mand_Global, fibu, bLock);
        }

        public static OperationResult LoadMandGlbMask(OdbcConnection conn, string sKuerzel, int iMandNr, int iKanzlei, int betriebNr, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(conn, GetMandGlbMaskName(iMandNr), iKanzlei, betriebNr, Mask_Art.Mand_Global, fibu, sKuerzel, bLock, out mask);
        }


        public static OperationResult LoadMandGlbMask(string sDSN, string sKuerzel, int iMandNr, int iKanzlei, int betriebNr, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(sDSN, GetMandGlbMaskName(iMandNr), iKanzlei, betriebNr, Mask_Art.Mand_Global, fibu, sKuerzel, bLock, out mask);
        }




        /// <summary>
        /// The mandant number is padded to eight digits, e.g. 42 gives "00000042_MAND_GLB".
        /// </summary>
        public static string GetMandGlbMaskName(int iMandNr)
        {
            return string.Format("{0}_MAND_GLB", iMandNr.ToString("00000000"));
        }

        public static Mask LoadOrCreateKreditorMaskRechnungen(string sDSN, string sKuerzel, int iMandNr, int iKanzlei, long iKreditor, int betriebNr, Context.FIBU fibu, bool bLock)
        {
            return LoadOrCreateMask(sDSN, GetKreditorMaskNameRechnungen(iMandNr, iKreditor), sKuerzel, iMandNr, iKanzlei, iKreditor, betriebNr, Mask_Art.Default, fibu, bLock);
        }

        public static BoolResult LoadOrCreateKreditorMaskRechnungen(string sDSN, string sKuerzel, int iMandNr, int iKanzlei, long iKreditor, int betriebNr, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadOrCreateMask(sDSN, GetKreditorMaskNameRechnungen(iMandNr, iKreditor), sKuerzel, iMandNr, iKanzlei, iKreditor, betriebNr, Mask_Art.Default, fibu, bLock, out mask);
        }

        public static OperationResult LoadKreditorMaskRechnungen(string sDSN, string sKuerzel, int iMandNr, int iKanzlei, long iKreditor, int betriebNr, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(sDSN, GetKreditorMaskNameRechnungen(iMandNr, iKreditor), iKanzlei, betriebNr, Mask_Art.Default, fibu, sKuerzel, bLock, out mask);
        }

        public static OperationResult LoadKreditorMaskRechnungen(OdbcConnection conn, string sKuerzel, int iMandNr, int iKanzlei, long iKreditor, int betriebNr, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(conn, GetKreditorMaskNameRechnungen(iMandNr, iKreditor), iKanzlei, betriebNr, Mask_Art.Default, fibu, sKuerzel, bLock, out mask);
        }

        /// <summary>
        /// Removes every mask of one mandant, Kanzlei and FIBU together with its rules and
        /// suggestions. The dependent rows go first because their subqueries find them through
        /// SYS_REGELN and SYS_MASKEN; once those rows are gone, nothing would match any more.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, int betrieb, Context.FIBU fibu, OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);

            try
            {
                using (OdbcCommand cmd = new OdbcCommand())
                {
                    cmd.Connection = con;

                    // Deletes account suggestions linked through the rules' VORSCHLAG_UID, which
                    // is how type 24 rules refer to them.
                    cmd.CommandText = @"delete from SYS_KONTEN_VORSCHLAG where UID in 
( select IDvs from 
    (
    select SYS_KONTEN_VORSCHLAG.UID as IDvs from SYS_MASKEN inner join SYS_REGELN on
    (SYS_MASKEN.MASK_ID = SYS_REGELN.MASK_ID) inner join SYS_KONTEN_VORSCHLAG on(SYS_REGELN.VORSCHLAG_UID= SYS_KONTEN_VORSCHLAG.UID)
      where SYS_MASKEN.MANDANT=? and SYS_MASKEN.KANZLEI =? and SYS_MASKEN.FIBU =?
    ) 
    as t1
)";

                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", (int)fibu);
                    cmd.ExecuteNonQuery();

                    // Deletes the BU suggestions that type 33 rules reference through MUSTER_TEXT.
                    cmd.CommandText = "delete from SYS_BU_VORSCHLAG where UID in " +
                    "( select IDvs from " +
                    "    (" +
                    "    select SYS_BU_VORSCHLAG.UID as IDvs from SYS_MASKEN inner join SYS_REGELN on" +
                    "    (SYS_MASKEN.MASK_ID = SYS_REGELN.MASK_ID) inner join SYS_BU_VORSCHLAG on(SYS_REGELN.MUSTER_TEXT= SYS_BU_VORSCHLAG.UID)" +
                    "      where SYS_REGELN.FELD_ART= 33 and SYS_MASKEN.MANDANT =? and SYS_MASKEN.KANZLEI =? and SYS_MASKEN.FIBU =?" +
                    "    )" +
                    " as t1" +
                    ")";
                    // The same command object is reused, so the old parameters must be cleared
                    // before the three placeholders of each new statement are bound.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", (int)fibu);
                    cmd.ExecuteNonQuery();

                    // Deletes account suggestions that type 33 rules reference through
                    // MUSTER_TEXT.
                    cmd.CommandText = @"delete from SYS_KONTEN_VORSCHLAG where UID in 
( select IDvs from
    (
    select SYS_KONTEN_VORSCHLAG.UID as IDvs from SYS_MASKEN inner join SYS_REGELN on
    (SYS_MASKEN.MASK_ID = SYS_REGELN.MASK_ID) inner join SYS_KONTEN_VORSCHLAG on(SYS_REGELN.MUSTER_TEXT= SYS_KONTEN_VORSCHLAG.UID)
      where SYS_REGELN.FELD_ART= 33 and SYS_MASKEN.MANDANT =? and SYS_MASKEN.KANZLEI =? and SYS_MASKEN.FIBU =?
    ) 
 as t1
)";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", (int)fibu);
                    cmd.ExecuteNonQuery();

                    // The rules go before the masks because this subquery selects their MASK_IDs
                    // from SYS_MASKEN.
                    cmd.CommandText = "delete from SYS_REGELN where SYS_REGELN.Mask_ID in " +
                    "(" +
                    "    select SYS_MASKEN.MASK_ID from SYS_MASKEN where MANDANT = ? and KANZLEI=? and FIBU=?" +
                    ")";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", (int)fibu);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "delete from SYS_MASKEN where MANDANT = ? and KANZLEI=? and FIBU=?";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", (int)fibu);
                    cmd.ExecuteNonQuery();

                }

            }
            catch (Exception e)
            {
                // Any exception is returned as a failed result whose message includes the
                // exception text; statements that ran before it are not undone here.
                return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Regeln.\nDetails: " + e.ToString());
            }
            return new BoolResult(true, (string)null);
        }

        public static Mask LoadOrCreateKreditorMaskLieferscheine(string sDSN, string sKuerzel, int iMandNr, int iKanzlei, long iKreditor, int betriebNr, Context.FIBU fibu, bool bLock)
        {
            return LoadOrCreateMask(sDSN, GetKreditorMaskNameLieferscheine(iMandNr, iKreditor), sKuerzel, iMandNr, iKanzlei, iKreditor, betriebNr, Mask_Art.Lieferschein, fibu, bLock);
        }

        public static BoolResult LoadOrCreateKreditorMaskLieferscheine(string sDSN, string sKuerzel, int iMandNr, int iKanzlei, long iKreditor, int betriebNr, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadOrCreateMask(sDSN, GetKreditorMaskNameLieferscheine(iMandNr, iKreditor), sKuerzel, iMandNr, iKanzlei, iKreditor, betriebNr, Mask_Art.Lieferschein, fibu, bLock, out mask);
        }

        public static OperationResult LoadKreditorMaskLieferscheine(string sDSN, string sKuerzel, int iMandNr, int iKanzlei, long iKreditor, int betriebNr, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(sDSN, GetKreditorMaskNameLieferscheine(iMandNr, iKreditor), iKanzlei, betriebNr, Mask_Art.Lieferschein, fibu, sKuerzel, bLock, out mask);
        }

        public static OperationResult LoadKreditorMaskLieferscheine(OdbcConnection conn, string sKuerzel, int iMandNr, int iKanzlei, long iKreditor, int betriebNr, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(conn, GetKreditorMaskNameLieferscheine(iMandNr, iKreditor), iKanzlei, betriebNr, Mask_Art.Lieferschein, fibu, sKuerzel, bLock, out mask);
        }

        /// <summary>
        /// E.g. mandant 42 and kreditor 70001 give "00000042_70001"; the kreditor is not padded.
        /// </summary>
        public static string GetKreditorMaskNameRechnungen(int iMandNr, long iKreditor)
        {
            return string.Format("{0}_{1}", iMandNr.ToString("00000000"), iKreditor.ToString());
        }

        /// <summary>
        /// Same as the invoice name with an "L_" prefix, e.g. "L_00000042_70001".
        /// </summary>
        public static string GetKreditorMaskNameLieferscheine(int iMandNr, long iKreditor)
        {
            return string.Format("L_{0}_{1}", iMandNr.ToString("00000000"), iKreditor.ToString());
        }

        /// <summary>
        /// Returns null when either part is empty, e.g. "ABC" and "Set" give "ABC_Set".
        /// </summary>
        public static string GetUCMaskName(string sARO, string sRuleSetName)
        {
            if (string.IsNullOrEmpty(sARO) || string.IsNullOrEmpty(sRuleSetName))
                return null;
            return string.Format("{0}_{1}", sARO, sRuleSetName);
        }
        public static Mask LoadOrCreateUCMask(string sDSN, string sKuerzel, string sARO, string sRuleSetName,Context.FIBU fibu, bool bLock)
        {
            string sMaskName = GetUCMaskName(sARO, sRuleSetName);
            if (string.IsNullOrEmpty(sMaskName))
                return null;
            // The rule-set name is stored as caption and the ARO is kept on the mask. Mandant is
            // -1 and Kanzlei, Kreditor and Betrieb are 0.
            return LoadOrCreateMask(sDSN, sMaskName, sRuleSetName, sARO, sKuerzel, -1, 0, 0,0,  Mask_Art.Capture, fibu, bLock);
        }

        public static OperationResult LoadUCMask(string sDSN, string sKuerzel, string sARO, string sRuleSetName, Context.FIBU fibu, bool bLock, out Mask mask)
        {
            mask = null;
            string sMaskName = GetUCMaskName(sARO, sRuleSetName);
            if (string.IsNullOrEmpty(sMaskName))
                return OperationResult.ERROR;
            // Loads with Kanzlei 0, matching how LoadOrCreateUCMask stores these masks.
            return LoadMaskFromDB(sDSN, sMaskName, 0,0, Mask_Art.Capture, fibu , sKuerzel, bLock, out mask);
        }

        public static Mask LoadOrCreateMaskOutgoingInvoiceRechnungen(string sDSN, int mandantNr, int iKanzlei, int betriebNr, Context.FIBU fibu, string sKuerzel, int variante, bool bLock)
        {
            return LoadOrCreateMask(sDSN, GetMaskOutgoingInvoiceNameRechnungen(mandantNr, variante), sKuerzel, mandantNr, iKanzlei, 0, betriebNr, Mask_Art.Ausgang, fibu, bLock);
        }

        public static BoolResult LoadOrCreateMaskOutgoingInvoiceRechnungen(string sDSN, int mandantNr, int iKanzlei, int betriebNr, Context.FIBU fibu, string sKuerzel, int variante, bool bLock, out Mask mask)
        {
            return LoadOrCreateMask(sDSN, GetMaskOutgoingInvoiceNameRechnungen(mandantNr, variante), sKuerzel, mandantNr, iKanzlei, 0, betriebNr, Mask_Art.Ausgang, fibu, bLock, out mask);
        }

        public static OperationResult LoadMaskOutgoingInvoiceRechnungen(OdbcConnection conn, int mandantNr, int iKanzlei, int betriebNr, Context.FIBU fibu, string sKuerzel, int variante, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(conn, GetMaskOutgoingInvoiceNameRechnungen(mandantNr, variante), iKanzlei, betriebNr, Mask_Art.Ausgang, fibu, sKuerzel, bLock, out mask);
        }

        public static OperationResult LoadMaskOutgoingInvoiceRechnungen(string sDSN, int mandantNr, int iKanzlei, int betriebNr, Context.FIBU fibu, string sKuerzel, int variante, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(sDSN, GetMaskOutgoingInvoiceNameRechnungen(mandantNr, variante), iKanzlei, betriebNr, Mask_Art.Ausgang, fibu, sKuerzel, bLock, out mask);
        }

        /// <summary>
        /// Any variante below 1 maps to variant 1, e.g. 0 and 1 both give
        /// "00000042_ausgangsrechnung1", while 3 gives "00000042_ausgangsrechnung3".
        /// </summary>
        public static string GetMaskOutgoingInvoiceNameRechnungen(int mandantNr, int variante)
        {
            string maskName;
            if (variante < 1)
                maskName = string.Format("{0}_ausgangsrechnung1", mandantNr.ToString("00000000"));
            else
                maskName = string.Format("{0}_ausgangsrechnung{1}", mandantNr.ToString("00000000"), variante.ToString());
            return maskName;
        }

        #region "Outgoing Invoice Captions"
        public static bool UpdateOutgoingInvoiceLieferscheinCaption(int mandantNr, int kanzlei, int betrieb, Context.FIBU fibu, int variante, string newCaption, OdbcConnection conn)
        {
            string maskName = GetMaskOutgoingInvoiceNameLieferschein(mandantNr, variante);
            return UpdateCaptionByMaskName(maskName, newCaption, kanzlei, betrieb, fibu, conn);
        }

        public static bool UpdateOutgoingInvoiceRechungenCaption(int mandantNr, int kanzlei, int betrieb, Context.FIBU fibu, int variante, string newCaption, OdbcConnection conn)
        {
            string maskName = GetMaskOutgoingInvoiceNameRechnungen(mandantNr, variante);
            return UpdateCaptionByMaskName(maskName, newCaption, kanzlei, betrieb, fibu, conn);
        }

        /// <summary>
        /// Writes MASK_CAPTION, not the BESCHREIBUNG column behind Caption. It returns true whether
        /// or not a row matched, and exceptions from the command are not caught here.
        /// </summary>
        public static bool UpdateCaptionByMaskName(string maskName, string newCaption, int kanzlei, int betrieb, Context.FIBU fibu, OdbcConnection conn)
        {
            string cmdStr = "update SYS_MASKEN set MASK_CAPTION=? where MASK_NAME=? and FIBU=? and KANZLEI=?";
            using (OdbcCommand cmd = new OdbcCommand(cmdStr, conn))
            {
                cmd.Parameters.AddWithValue("", newCaption);
                cmd.Parameters.AddWithValue("", maskName);
                cmd.Parameters.AddWithValue("", (int)fibu);
                cmd.Parameters.AddWithValue("", kanzlei);
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        public static string[] GetMaskOutgoingInvoiceRechnungenCaptions(int mandantNr, int kanzlei, int betrieb, Context.FIBU fibu, OdbcConnection conn)
        {
            // Builds the names for variants 1 to 10 in upper case, so result index i belongs to
            // variant i+1.
            string[] maskNames = new string[10];
            for (int i = 0; i < 10; i++)
                maskNames[i] = Mask.GetMaskOutgoingInvoiceNameRechnungen(mandantNr, i + 1).ToUpper();

            return GetCaptionsByMaskNames(maskNames, kanzlei, betrieb, fibu, conn);
        }

        public static string[] GetMaskOutgoingInvoiceLieferscheinCaptions(int mandantNr, int kanzlei, int betrieb, Context.FIBU fibu, OdbcConnection conn)
        {
            string[] maskNames = new string[10];
            for (int i = 0; i < 10; i++)
                maskNames[i] = Mask.GetMaskOutgoingInvoiceNameLieferschein(mandantNr, i + 1).ToUpper();

            return GetCaptionsByMaskNames(maskNames, kanzlei, betrieb, fibu, conn);
        }


        public static string[] GetCaptionsByMaskNames(string[] maskNames, int kanzlei, int betrieb, Context.FIBU fibu, OdbcConnection conn)
        {
            // Names are upper-cased so the reader's upper-cased MASK_NAME can be found in the
            // array with Array.IndexOf.
            maskNames = System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Select<string, string>(maskNames, (string m) => (m.ToUpper())));

            // Every slot starts as its variant number, "1" to "10", so a mask without a stored
            // caption shows that number. The array always has ten entries, matching the ten names
            // the two callers pass in.
            string[] captions = new string[10];
            for (int i = 0; i < 10; i++)
                captions[i] = (i + 1).ToString();

            using (OdbcCommand cmd = new OdbcCommand("", conn))
            {
                // Query bauen
                string query = "";
                foreach (var maskName in maskNames)
                {
                    // FIBU and KANZLEI are bound before the first name because their placeholders
                    // come first in the query, and ODBC binds parameters by position.
                    if (string.IsNullOrEmpty(query))
                    {
                        query = "FIBU=? and KANZLEI=? and MASK_NAME in (";
                        cmd.Parameters.AddWithValue("", (int)fibu);
                        cmd.Parameters.AddWithValue("", kanzlei);
                    }
                    else
                    {
                        query += ",";
                    }
                    query += "?";
                    cmd.Parameters.AddWithValue("", maskName);
                }
                query += ")";

                cmd.CommandText = "select MASK_NAME, MASK_CAPTION from SYS_MASKEN where " + query;
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each returned row fills the slot of its name, and an empty caption
                        // leaves the default number in place.
                        int index = Array.IndexOf(maskNames, reader["MASK_NAME"].ToString().ToUpper());
                        string caption = reader["MASK_CAPTION"].ToString();
                        if (!string.IsNullOrEmpty(caption))
                            captions[index] = caption;
                    }
                }
            }

            return captions;
        }

        #endregion
        /// <summary>
        /// Delivery-note variant of the outgoing invoice mask, with Kreditor 0 and Art
        /// Ausgang_Liefer.
        /// </summary>
        public static Mask LoadOrCreateMaskOutgoingInvoiceLieferschein(string sDSN, int mandantNr, int iKanzlei, int betriebNr, Context.FIBU fibu, string sKuerzel, int variante, bool bLock)
        {
            return LoadOrCreateMask(sDSN, GetMaskOutgoingInvoiceNameLieferschein(mandantNr, variante), sKuerzel, mandantNr, iKanzlei, 0, betriebNr, Mask_Art.Ausgang_Liefer, fibu, bLock);
        }

        public static BoolResult LoadOrCreateMaskOutgoingInvoiceLieferschein(string sDSN, int mandantNr, int iKanzlei, int betriebNr, Context.FIBU fibu, string sKuerzel, int variante, bool bLock, out Mask mask)
        {
            return LoadOrCreateMask(sDSN, GetMaskOutgoingInvoiceNameLieferschein(mandantNr, variante), sKuerzel, mandantNr, iKanzlei, 0, betriebNr, Mask_Art.Ausgang_Liefer, fibu, bLock, out mask);
        }

        public static OperationResult LoadMaskOutgoingInvoiceLieferschein(string sDSN, int mandantNr, int iKanzlei, int betriebNr, Context.FIBU fibu, string sKuerzel, int variante, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(sDSN, GetMaskOutgoingInvoiceNameLieferschein(mandantNr, variante), iKanzlei, betriebNr, Mask_Art.Ausgang_Liefer, fibu, sKuerzel, bLock, out mask);
        }

        public static OperationResult LoadMaskKI_Rech(string sConnectionString, int nMandantNr, int iKanzlei, int nBetriebNr, Context.FIBU fibu, string sKuerzel, long iKreditor, bool bLock, out Mask mask)
        {
            return LoadMaskFromDB(sConnectionString, GetMasNameKI_Rech(nMandantNr, iKreditor), iKanzlei, nBetriebNr,  Mask_Art.KI_RECH, fibu, sKuerzel, bLock, out mask);
        }

        /// <summary>
        /// Same variant rule as the invoice name with an "L_" prefix, e.g. variante 0 gives
        /// "L_00000042_ausgangsrechnung1".
        /// </summary>
        public static string GetMaskOutgoingInvoiceNameLieferschein(int mandantNr, int variante)
        {
            string maskName;
            if (variante < 1)
                maskName = string.Format("L_{0}_ausgangsrechnung1", mandantNr.ToString("00000000"));
            else
                maskName = string.Format("L_{0}_ausgangsrechnung{1}", mandantNr.ToString("00000000"), variante.ToString());
            return maskName;
        }
      
        /// <summary>
        /// E.g. mandant 42 and kreditor 70001 give "00000042_70001_KI".
        /// </summary>
        public static string GetMasNameKI_Rech(int iMandNr, long iKreditor)
        {
            return string.Format("{0}_{1}_KI", iMandNr.ToString("00000000"), iKreditor.ToString());
        }

        /// <summary>
        /// Creates or loads the KI_RECH mask under the name from GetMasNameKI_Rech, using the same
        /// lookup key as LoadMaskKI_Rech.
        /// </summary>
        public static Mask LoadOrCreateKI_Rech(string sConnectionString, string sKuerzel, int iMandNr, int nKanzlei, long lKreditor, int nBetriebsNr, Context.FIBU fibu, bool bLock)
        {
            return LoadOrCreateMask(sConnectionString, GetMasNameKI_Rech(iMandNr, lKreditor), sKuerzel,
                iMandNr, nKanzlei, lKreditor, nBetriebsNr, Mask_Art.KI_RECH, fibu, bLock);
        }
    }
}
