// Added for the build: CHelpFunctions.GetImportColorTypeFromEntry, called by Dralalio's CStack
// (e-invoice import) with the module, client, office, user and the UD connection string. Written
// from that caller and from the colour rule CStack spells out for the other import path: the client
// setting ImportColorType (SYS_MAND_PREF, stored as the number of ImportColorTypes) decides; when it
// is UserDefined, the user's black-and-white preference for the module (UA: UD_Convert2BlackAndWhite, UC:
// UC_Convert2BlackAndWhite in SYS_USER_PREF) decides; None (colour) is the fallback.
using System;
using System.Data.Odbc;

namespace UAManagement.Helpers
{
    public partial class CHelpFunctions
    {
        /// <summary>
        /// The colour type for imported files. <paramref name="modul"/> is the program module
        /// (its numbers are those of UniarchModulInternal).
        /// </summary>
        public static AdjustColorType GetImportColorTypeFromEntry(Enum modul, int nMandNr, int nKanzlei, string sKuerzel, string sConnStr)
        {
            using (OdbcConnection con = new OdbcConnection(sConnStr))
            {
                con.Open();
                string sMand = "";
                using (OdbcCommand cmd = new OdbcCommand("SELECT WERT FROM SYS_MAND_PREF WHERE MANDANT = ? AND KANZLEI=? AND SCHLUESSEL = ?;", con))
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", "ImportColorType");
                    object o = cmd.ExecuteScalar();
                    if (o != null && o != DBNull.Value) sMand = o.ToString();
                }
                ImportColorTypes type;
                if (!Enum.TryParse(sMand, out type))
                    type = ImportColorTypes.Color;

                switch (type)
                {
                    case ImportColorTypes.Grayscale:
                        return AdjustColorType.Grayscale;
                    case ImportColorTypes.Monochrome:
                        return AdjustColorType.Monochrome;
                    case ImportColorTypes.UserDefined:
                        int nModul = Convert.ToInt32(modul);
                        string sKey = nModul == (int)UniarchModulInternal.UA ? "UD_Convert2BlackAndWhite"
                            : nModul == (int)UniarchModulInternal.UC ? "UC_Convert2BlackAndWhite" : null;
                        if (sKey == null)
                            return AdjustColorType.None;
                        string sValue, sText;
                        FENSAREX.User.LoadUserSetting(sKuerzel, sKey, out sValue, out sText, con);
                        return sValue == "1" ? AdjustColorType.Monochrome : AdjustColorType.None;
                    default:
                        return AdjustColorType.None;
                }
            }
        }
    }
}
