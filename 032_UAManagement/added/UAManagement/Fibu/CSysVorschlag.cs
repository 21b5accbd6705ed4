// Added for the build: the booking suggestion as one unit (UAManagement.Fibu.CSysVorschlag), not
// in the snapshot. A SysVorschlagInfo joins the account suggestion (SYS_KONTEN_VORSCHLAG, through
// Sys_Konten_Vorschlag) and its booking lines (SYS_BU_VORSCHLAG, through SysBuVorschlag) under one
// UID; callers are PersonenKonto.Update and the mask rules (Mask.cs).
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    public static class CSysVorschlag
    {
        /// <summary>
        /// Writes the account suggestion and the booking lines, each when given. The result is the
        /// passed object, with Error set when a part could not be written.
        /// </summary>
        public static SysVorschlagInfo Create(SysVorschlagInfo info, OdbcConnection con)
        {
            if (info == null)
            {
                return new SysVorschlagInfo { Error = new CManageError("Der Buchungsvorschlag ist ungültig.") };
            }
            if (info.KontoVorschlag != null)
            {
                info.KontoVorschlag.UID = info.UID;
                Sys_Konten_VorschlagInfo kv = Sys_Konten_Vorschlag.Create(info.KontoVorschlag, con);
                if (kv == null || kv.Error != null)
                {
                    info.Error = kv != null ? kv.Error : new CManageError("Der Kontenvorschlag konnte nicht angelegt werden.");
                    return info;
                }
            }
            if (info.Buchungsvorschlaege != null)
            {
                BoolResult br = SysBuVorschlag.Update(new SysBuVorschlagInfos { UID = info.UID, Items = info.Buchungsvorschlaege }, con);
                if (!br.Result)
                {
                    info.Error = br.Error;
                }
            }
            return info;
        }

        /// <summary>
        /// Updates the account suggestion and replaces the booking lines, each when given.
        /// </summary>
        public static BoolResult Update(SysVorschlagInfo info, OdbcConnection con)
        {
            if (info == null)
            {
                return new BoolResult(false, "Der Buchungsvorschlag ist ungültig.");
            }
            if (info.KontoVorschlag != null)
            {
                info.KontoVorschlag.UID = info.UID;
                IntResult ir = Sys_Konten_Vorschlag.Update(info.KontoVorschlag, con);
                if (ir.Result != 0)
                {
                    return new BoolResult { Result = false, Error = ir.Error ?? new CManageError("Der Kontenvorschlag konnte nicht gespeichert werden.") };
                }
            }
            if (info.Buchungsvorschlaege != null)
            {
                return SysBuVorschlag.Update(new SysBuVorschlagInfos { UID = info.UID, Items = info.Buchungsvorschlaege }, con);
            }
            return new BoolResult(true);
        }

        /// <summary>
        /// Removes the booking lines and the account suggestion of the UID.
        /// </summary>
        public static BoolResult Delete(string sUID, OdbcConnection con)
        {
            BoolResult br = SysBuVorschlag.Delete(sUID, con);
            if (!br.Result && br.Error != null)
            {
                return br;
            }
            return Sys_Konten_Vorschlag.Delete(sUID, con);
        }

        /// <summary>
        /// Reads both parts of the UID; null when there is no account suggestion with it.
        /// </summary>
        public static SysVorschlagInfo GetByID(string sUID, OdbcConnection con, out CManageError error)
        {
            error = null;
            Sys_Konten_VorschlagInfo kv = Sys_Konten_Vorschlag.GetByID(sUID, con);
            if (kv == null)
            {
                return null;
            }
            if (kv.Error != null)
            {
                error = kv.Error;
                return new SysVorschlagInfo { Error = kv.Error };
            }
            SysVorschlagInfo info = new SysVorschlagInfo { KontoVorschlag = kv, UID = sUID };
            SysBuVorschlagInfos bu = SysBuVorschlag.GetByID(sUID, con, out error);
            if (error != null)
            {
                info.Error = error;
                return info;
            }
            info.Buchungsvorschlaege = bu != null ? bu.Items : null;
            return info;
        }
    }
}
