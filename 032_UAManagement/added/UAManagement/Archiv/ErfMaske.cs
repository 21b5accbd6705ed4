// Added for the build: the capture masks (Erfassungsmasken) of a folder and their fields
// (UAManagement.Archiv.ErfMaske, ErfFelder), which the snapshot lacks; callers are Ordner and the
// capture/web code. Tables: SYS_ERF_MASKEN (UID, NAME, ART) and SYS_ERF_MASKEN_FELDER (ERF_MASK_UID,
// ERF_FELD_UID, XA, YA, XE, YE, TAB, INFO, BESCHREIBUNG, DBUSER, DBPWD, ARC_IDX_KEY) as the code
// uses them elsewhere; the link of a mask to its folder is SYS_ERF_MASKEN_ORDNER (ERF_MASKE_UID,
// ARO) and a field's name and kind are SYS_ERF_FELDER (UID, NAME, ART, EXT_ART).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using Dralalio.Context;

namespace UAManagement.Archiv
{
    public static class ErfMaske
    {
        public static BoolResult GetByOrdner(string sARO, OdbcConnection con, out ErfMaskeInfo[] masks)
        {
            return Read("select M.UID, M.NAME, M.ART from SYS_ERF_MASKEN M inner join SYS_ERF_MASKEN_ORDNER MO on MO.ERF_MASKE_UID = M.UID where MO.ARO = ?",
                sARO, con, true, out masks);
        }

        /// <summary>
        /// The mask of the given name and ART; mask is null when there is none.
        /// </summary>
        public static BoolResult GetByName(string sName, OdbcConnection con, out ErfMaskeInfo mask, bool bWithFields, int nArt)
        {
            ErfMaskeInfo[] masks;
            BoolResult br = Read("select UID, NAME, ART from SYS_ERF_MASKEN where NAME = ? and ART = " + nArt, sName, con, bWithFields, out masks);
            mask = masks.Length > 0 ? masks[0] : null;
            return br;
        }

        /// <summary>
        /// Stores a mask for a folder: the mask row (a new UID when it has none), its link to the
        /// folder and, with bWithFields, its fields. With bIgnoreIfExist an existing mask of that
        /// UID is only linked.
        /// </summary>
        public static BoolResult Create(OrdnerInfo oi, ErfMaskeInfo mask, OdbcConnection con, DBType dbType, FIBU fibu, bool bWithFields, bool bIgnoreIfExist)
        {
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                if (string.IsNullOrEmpty(mask.Id))
                {
                    mask.Id = Guid.NewGuid().ToString("N");
                }
                bool bExists;
                using (OdbcCommand cmd = new OdbcCommand("select count(*) from SYS_ERF_MASKEN where UID = ?", con))
                {
                    cmd.Parameters.AddWithValue("", mask.Id);
                    bExists = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                }
                if (bExists && !bIgnoreIfExist)
                {
                    return new BoolResult(false, string.Format("Die Erfassungsmaske '{0}' existiert bereits.", mask.Name));
                }
                using (OdbcCommand cmd = new OdbcCommand("", con))
                {
                    if (!bExists)
                    {
                        cmd.CommandText = "insert into SYS_ERF_MASKEN (UID, NAME, ART) values (?,?,?)";
                        cmd.Parameters.AddWithValue("", mask.Id);
                        cmd.Parameters.AddWithValue("", mask.Name ?? "");
                        cmd.Parameters.AddWithValue("", mask.ART);
                        cmd.ExecuteNonQuery();
                    }
                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from SYS_ERF_MASKEN_ORDNER where ERF_MASKE_UID = ? and ARO = ?";
                    cmd.Parameters.AddWithValue("", mask.Id);
                    cmd.Parameters.AddWithValue("", oi.Id);
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "insert into SYS_ERF_MASKEN_ORDNER (ERF_MASKE_UID, ARO) values (?,?)";
                    cmd.ExecuteNonQuery();
                }
                if (bWithFields && !bExists && mask.Felder != null)
                {
                    foreach (FeldInfo fi in mask.Felder)
                    {
                        BoolResult br = ErfFelder.AddToMaske(mask.Id, fi, con);
                        if (!br.Result)
                        {
                            return br;
                        }
                    }
                }
                return new BoolResult(true, "");
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Anlegen der Erfassungsmaske '{0}': {1}", mask.Name, ex.Message));
            }
        }

        private static BoolResult Read(string sSql, string sParam, OdbcConnection con, bool bWithFields, out ErfMaskeInfo[] masks)
        {
            List<ErfMaskeInfo> list = new List<ErfMaskeInfo>();
            masks = list.ToArray();
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand(sSql, con))
                {
                    cmd.Parameters.AddWithValue("", sParam);
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            list.Add(new ErfMaskeInfo { Id = rd["UID"].ToString(), Name = rd["NAME"].ToString(), ART = Convert.ToInt32(rd["ART"]) });
                        }
                    }
                }
                if (bWithFields)
                {
                    foreach (ErfMaskeInfo m in list)
                    {
                        FeldInfo[] fields;
                        BoolResult br = ErfFelder.GetByErfMaske(m.Id, con, out fields);
                        if (!br.Result)
                        {
                            return br;
                        }
                        m.Felder = fields;
                    }
                }
                masks = list.ToArray();
                return new BoolResult(true, "");
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Lesen der Erfassungsmasken: " + ex.Message);
            }
        }
    }

    public static class ErfFelder
    {
        /// <summary>
        /// The fields of a mask with their place on the mask; an empty array when it has none.
        /// </summary>
        public static BoolResult GetByErfMaske(string sMaskId, OdbcConnection con, out FeldInfo[] fields)
        {
            List<FeldInfo> list = new List<FeldInfo>();
            fields = list.ToArray();
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand(
                    "select F.UID, F.NAME, F.ART, F.EXT_ART, MF.XA, MF.YA, MF.XE, MF.YE, MF.TAB, MF.INFO, MF.BESCHREIBUNG, MF.DBUSER, MF.DBPWD, MF.ARC_IDX_KEY " +
                    "from SYS_ERF_MASKEN_FELDER MF inner join SYS_ERF_FELDER F on F.UID = MF.ERF_FELD_UID where MF.ERF_MASK_UID = ?", con))
                {
                    cmd.Parameters.AddWithValue("", sMaskId);
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            list.Add(new FeldInfo
                            {
                                Id = rd["UID"].ToString(),
                                Name = rd["NAME"].ToString(),
                                ART = Int(rd["ART"]),
                                EXT_ART = Int(rd["EXT_ART"]),
                                XA = Int(rd["XA"]),
                                YA = Int(rd["YA"]),
                                XE = Int(rd["XE"]),
                                YE = Int(rd["YE"]),
                                TAB = Int(rd["TAB"]),
                                INFO = rd["INFO"].ToString(),
                                BESCHREIBUNG = rd["BESCHREIBUNG"].ToString(),
                                DBUSER = rd["DBUSER"].ToString(),
                                DBPWD = rd["DBPWD"].ToString(),
                                ArcIdxKey = rd["ARC_IDX_KEY"].ToString()
                            });
                        }
                    }
                }
                fields = list.ToArray();
                return new BoolResult(true, "");
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Lesen der Felder der Erfassungsmaske: " + ex.Message);
            }
        }

        /// <summary>
        /// Checks a capture field: with bCheckForFieldTypeMismatch a field of the same name must
        /// have the same ART; unless bIgnoreIfExist it must not exist yet.
        /// </summary>
        public static FieldAnalyseResult AnalyseNewErfField(FeldInfo fi, OdbcConnection con, DBType dbType, bool bCheckForFieldTypeMismatch, bool bIgnoreIfExist)
        {
            FieldAnalyseResult result = new FieldAnalyseResult { Return = new BoolResult(true, "") };
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand("select ART from SYS_ERF_FELDER where NAME = ?", con))
                {
                    cmd.Parameters.AddWithValue("", fi.Name);
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            if (!bIgnoreIfExist)
                            {
                                result.Return = new BoolResult(false, string.Format("Das Erfassungsfeld '{0}' existiert bereits.", fi.Name));
                                break;
                            }
                            if (bCheckForFieldTypeMismatch && Int(rd["ART"]) != fi.ART)
                            {
                                result.Return = new BoolResult(false, string.Format("Das Erfassungsfeld '{0}' existiert mit einem anderen Feldtyp.", fi.Name));
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.Return = new BoolResult(false, "Fehler beim Prüfen des Erfassungsfeldes '" + fi.Name + "': " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Puts a field on a mask, adding the field itself when no field of that name exists.
        /// </summary>
        internal static BoolResult AddToMaske(string sMaskId, FeldInfo fi, OdbcConnection con)
        {
            string sFeldUid = null;
            using (OdbcCommand cmd = new OdbcCommand("select UID from SYS_ERF_FELDER where NAME = ?", con))
            {
                cmd.Parameters.AddWithValue("", fi.Name);
                object o = cmd.ExecuteScalar();
                if (o != null && o != DBNull.Value)
                {
                    sFeldUid = o.ToString();
                }
            }
            using (OdbcCommand cmd = new OdbcCommand("", con))
            {
                if (sFeldUid == null)
                {
                    sFeldUid = Guid.NewGuid().ToString("N");
                    cmd.CommandText = "insert into SYS_ERF_FELDER (UID, NAME, ART, EXT_ART) values (?,?,?,?)";
                    cmd.Parameters.AddWithValue("", sFeldUid);
                    cmd.Parameters.AddWithValue("", fi.Name);
                    cmd.Parameters.AddWithValue("", fi.ART);
                    cmd.Parameters.AddWithValue("", fi.EXT_ART);
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                }
                cmd.CommandText = "insert into SYS_ERF_MASKEN_FELDER (ERF_MASK_UID, ERF_FELD_UID, XA, YA, XE, YE, TAB, INFO, BESCHREIBUNG, DBUSER, DBPWD, ARC_IDX_KEY) values (?,?,?,?,?,?,?,?,?,?,?,?)";
                cmd.Parameters.AddWithValue("", sMaskId);
                cmd.Parameters.AddWithValue("", sFeldUid);
                cmd.Parameters.AddWithValue("", fi.XA);
                cmd.Parameters.AddWithValue("", fi.YA);
                cmd.Parameters.AddWithValue("", fi.XE);
                cmd.Parameters.AddWithValue("", fi.YE);
                cmd.Parameters.AddWithValue("", fi.TAB);
                cmd.Parameters.AddWithValue("", fi.INFO ?? "");
                cmd.Parameters.AddWithValue("", fi.BESCHREIBUNG ?? "");
                cmd.Parameters.AddWithValue("", fi.DBUSER ?? "");
                cmd.Parameters.AddWithValue("", fi.DBPWD ?? "");
                cmd.Parameters.AddWithValue("", fi.ArcIdxKey ?? "");
                cmd.ExecuteNonQuery();
            }
            return new BoolResult(true, "");
        }

        private static int Int(object o)
        {
            return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
        }
    }
}
