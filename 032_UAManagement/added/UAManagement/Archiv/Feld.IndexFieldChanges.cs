// Added for the build: the members of UAManagement.Archiv.Feld (033 Archiv/Feld.cs) that the 032
// archive code (Ordner, MandFolderSync, CustomFilterHelper) calls but the snapshot lacks. They are
// built on the FELDER code of Feld: the overloads with the flags the callers pass, the check of a
// new index field against FELDER, the fields of the base invoice folder and their labels.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Dralalio.Context;
using UAManagement.Context;
using UAManagement.Fibu;

namespace UAManagement.Archiv
{
    /// <summary>
    /// Result of checking a new index or capture field; Return holds the verdict.
    /// </summary>
    public class FieldAnalyseResult
    {
        public BoolResult Return { get; set; }
    }

    public partial class Feld
    {
        /// <summary>
        /// The accounting fields of an invoice folder that FolderTypeInfo lists as editable in
        /// client folders. Nothing in the snapshot reads the numbers back; they only have to be
        /// distinct.
        /// </summary>
        public enum FELDNR
        {
            KREDITORENNR = 1,
            RECHNUNGSNR = 2,
            ZAHLLIST_FREIGEGEB = 3,
            ZAHLLIST_ARCHIVTYP = 4
        }

        /// <summary>
        /// The index fields of a folder (APPENDED_FLAG 0), with bWithAppendedFields also its
        /// appended fields (Zusatzfelder, any other value); bWithStandardFields asks for the
        /// standard fields A_NAME, A_DATUM, A_ZEIT, which the reader leaves out in any case.
        /// </summary>
        public static FeldInfo[] GetByOrdner(string sId, OdbcConnection conn, bool bWithStandardFields, bool bWithAppendedFields)
        {
            FeldInfo[] all = GetByOrdner(sId, conn, bWithStandardFields) ?? new FeldInfo[0];
            return all.Where(f => f.APPENDED_FLAG == 0 || bWithAppendedFields).ToArray();
        }

        /// <summary>
        /// Checks a new index field: unless bIgnoreIfExist it must not exist in its folder yet, and
        /// with bCheckForFieldTypeMismatch a field of the same name elsewhere must have the same
        /// ART (the archive index tables hold one column per name).
        /// </summary>
        public static FieldAnalyseResult AnalyseNewIndexField(FeldInfo fi, OdbcConnection con, bool bIgnoreIfExist, bool bCheckForFieldTypeMismatch)
        {
            FieldAnalyseResult result = new FieldAnalyseResult { Return = new BoolResult(true, "") };
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand("select ARO, ART from FELDER where NAME = ?", con))
                {
                    cmd.Parameters.AddWithValue("", fi.Name);
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            string sAro = rd["ARO"].ToString();
                            int nArt = Convert.ToInt32(rd["ART"]);
                            if (sAro == fi.ARO)
                            {
                                if (!bIgnoreIfExist)
                                {
                                    result.Return = new BoolResult(false, string.Format("Das Feld '{0}' existiert bereits im Ordner '{1}'.", fi.Name, fi.ARO));
                                    return result;
                                }
                            }
                            else if (bCheckForFieldTypeMismatch && nArt != fi.ART)
                            {
                                result.Return = new BoolResult(false, string.Format("Das Feld '{0}' existiert im Ordner '{1}' mit einem anderen Feldtyp ({2} statt {3}).", fi.Name, sAro, nArt, fi.ART));
                                return result;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.Return = new BoolResult(false, "Fehler beim Prüfen des Feldes '" + fi.Name + "': " + ex.Message);
            }
            return result;
        }

        public static BoolResult AddNewIndexField(FeldInfo fi, DBType nGlbDBType, OdbcConnection conn, bool bIgnoreIfExist, bool bCheckForFieldTypeMismatch)
        {
            if (bCheckForFieldTypeMismatch)
            {
                BoolResult check = AnalyseNewIndexField(fi, conn, true, true).Return;
                if (!check.Result)
                {
                    return check;
                }
            }
            return AddNewIndexField(fi, nGlbDBType, conn, bIgnoreIfExist);
        }

        /// <summary>
        /// Updates the field definition; with bCheckForFieldTypeMismatch a field of the same name
        /// in another folder must have the same ART.
        /// </summary>
        public static BoolResult UpdateIndexField(FeldInfo fi, OdbcConnection conn, bool bIgnoreIfExist, bool bCheckForFieldTypeMismatch)
        {
            if (bCheckForFieldTypeMismatch)
            {
                BoolResult check = AnalyseNewIndexField(fi, conn, true, true).Return;
                if (!check.Result)
                {
                    return check;
                }
            }
            return UpdateIndexField(fi, conn);
        }

        /// <summary>
        /// Deletes the field; with bForAllMandanten and a base folder also from the folders the
        /// clients have of it.
        /// </summary>
        public static BoolResult DeleteIndexField(FeldInfo fi, DBType type, FIBU fibu, OdbcConnection conn, bool bForAllMandanten)
        {
            BoolResult result = DeleteIndexField(fi, type, conn);
            if (!result.Result || !bForAllMandanten || !Ordner.IsBasisordner(fi.ARO))
            {
                return result;
            }
            string sFolderName = fi.ARO.Split(':')[2];
            MandantInfos mandanten = Mandant.GetAll((int)fibu, conn);
            if (mandanten.Error != null || mandanten.Mandanten == null)
            {
                return result;
            }
            foreach (MandantInfo m in mandanten.Mandanten)
            {
                FeldInfo cp = (FeldInfo)fi.Clone();
                cp.ARO = Ordner.BuildMandantAROInfo(m.MANDANTENNR, m.KANZLEI, sFolderName, fibu).sAROName;
                if (GetByOrdner(cp.ARO, conn, true, true).Any(f => f.Name == cp.Name))
                {
                    BoolResult r = DeleteIndexField(cp, type, conn);
                    if (!r.Result)
                    {
                        return r;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Adds a field of a base folder to the folders the clients have of it (see
        /// MandFolderSync.AddNewIndexFieldForAllMandanten).
        /// </summary>
        public static BoolResult AddIndexFieldForAllMandanten(FeldInfo field, DBType dbType, FIBU fibu, OdbcConnection conn)
        {
            return MandFolderSync.AddNewIndexFieldForAllMandanten(field, dbType, fibu, conn);
        }

        /// <summary>
        /// The base invoice folder of the accounting system: DATEV keeps incoming invoices in
        /// their own folder, the others in RECHNUNGEN.
        /// </summary>
        public static string GetBasisRechnungsordnerID(FIBU fibu)
        {
            return fibu == FIBU.DATEV ? "MANDANTEN:BASISREGAL:EINGANGSRECHNUNGEN" : "MANDANTEN:BASISREGAL:RECHNUNGEN";
        }

        /// <summary>
        /// The index fields of a folder (without system fields) as name, index column and ART.
        /// </summary>
        public static FelderbeschrBase[] GetAllErfassungFields(string sARO, OdbcConnection conn)
        {
            return (GetByOrdner(sARO, conn, false) ?? new FeldInfo[0])
                .Select(f => new FelderbeschrBase(f.Name, f.INDEX_BEZ, f.ART)).ToArray();
        }

        /// <summary>
        /// Label per field name: the INFO text of the field in FELDER, else its name. Names that no
        /// folder has are left out.
        /// </summary>
        public static Dictionary<string, string> GetDisplayNamesForFieldNames(CBaseSystemContext baseSystemContext, List<string> fieldNames)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            using (OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                using (OdbcCommand cmd = new OdbcCommand("select NAME, INFO from FELDER where NAME = ?", con))
                {
                    foreach (string sName in fieldNames.Where(n => n != null).Distinct())
                    {
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("", sName);
                        using (OdbcDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                string sInfo = rd["INFO"] == DBNull.Value ? "" : rd["INFO"].ToString();
                                string sLabel = string.IsNullOrWhiteSpace(sInfo) ? sName : sInfo;
                                if (!result.ContainsKey(sName) || result[sName] == sName)
                                {
                                    result[sName] = sLabel;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
