/*
 * Copies masks and their rules between clients (MANDANT, KANZLEI, FIBU). Export writes a UTF-8
 * file with a marker line followed by an XML list of Mask objects, and import reads exactly that
 * layout back. On import, each mask is renamed for the target client, reassigned to it, saved,
 * given its rules and unlocked. Masks whose name cannot be mapped, or whose kreditor is missing in
 * the target client, are reported through caller-supplied lists rather than saved. Every public
 * method opens its own ODBC connection from the stored connection string.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using System.Data.Odbc;
using Dralalio.Context;
using System.Windows.Forms;
using System.IO;

namespace Dralalio.UACommonUD
{
    public class MandRegelExpImp
    {
        /// <summary>
        /// Export writes this as the first line, and import rejects any file whose first line is
        /// not exactly this text before it tries to read the XML.
        /// </summary>
        private const string DATEI_KENNUNG = "MANDANTEN_REGELN_EXPORT_IMPORT";
        private string dbConnection;
        /// <summary>
        /// The connection string is only stored here; nothing connects until a method runs.
        /// </summary>
        public MandRegelExpImp(string dbConnection)
        {
            this.dbConnection = dbConnection;
        }

        /// <summary>
        /// Counts the rule rows joined to this client's masks, so the result is true only if at
        /// least one mask for the given mandant, kanzlei and fibu has a rule.
        /// </summary>
        public bool HatMandantRegeln(int mandantNr, int kanzlei, FIBU fibu)
        {
            using (OdbcConnection odbcCon = new OdbcConnection(dbConnection))
            {
                odbcCon.Open();
                string sql = "SELECT count(*) FROM SYS_MASKEN JOIN SYS_REGELN ON SYS_MASKEN.MASK_ID = SYS_REGELN.MASK_ID WHERE MANDANT = ? and KANZLEI = ? and FIBU=?";
                OdbcCommand cmd = new OdbcCommand(sql, odbcCon);
                cmd.Parameters.AddWithValue("", mandantNr);
                cmd.Parameters.AddWithValue("", kanzlei);
                cmd.Parameters.AddWithValue("", (int)fibu);
                // An unboxing cast, so it only succeeds if the driver returns COUNT(*) as a 32-bit
                // int.
                int count = (int)cmd.ExecuteScalar();
                return (count > 0);
            }
        }
        /// <summary>
        /// Returns how many masks were written. When that count is 0, no StreamWriter is created,
        /// so no file is created or overwritten.
        /// </summary>
        public int ExportForMandant(int mandantNr, int kanzlei, int betrieb, FIBU fibu, string fileName)
        {
            List<Mask> liMask = new List<Mask>();
            using (OdbcConnection odbcCon = new OdbcConnection(dbConnection))
            {
                odbcCon.Open();

                // Name and type are collected into parallel lists, and the reader is closed before
                // the loop reuses the same connection to load each mask.
                List<string> maskNameList = new List<string>();
                List<int> typeList = new List<int>();
                OdbcCommand cmd = new OdbcCommand("SELECT MASK_NAME, ART from SYS_MASKEN WHERE MANDANT = ? and KANZLEI = ? and FIBU=?", odbcCon);
                cmd.Parameters.AddWithValue("", mandantNr);
                cmd.Parameters.AddWithValue("", kanzlei);
                cmd.Parameters.AddWithValue("", (int)fibu);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string maskName = reader["MASK_NAME"].ToString();
                        int type = (int)reader["ART"];
                        //das Anlegen von sachbearbeiter_kreditor mit SYS_REGELN sind nur für alte Masken geeignet, 
                        if (!maskName.EndsWith("_KI"))
                        {
                            maskNameList.Add(maskName);
                            typeList.Add(type);
                        }
                    }
                }
                // The shared index i keeps each name paired with its ART value.
                for (int i = 0; i < maskNameList.Count; i++)
                {
                    string maskName = maskNameList[i];
                    int type = typeList[i];

                    Mask resultMask;
                    // A mask is exported only if it loads Ok and its rules load too. Any other
                    // mask is dropped without a report.
                    Mask.OperationResult clOperationResult = Mask.LoadMaskFromDB(odbcCon, maskName, kanzlei, betrieb, (Mask_Art)type, fibu, null, false, out resultMask);
                    if (clOperationResult == Mask.OperationResult.Ok)
                    {
                        if (resultMask.LoadRulesFromDB(odbcCon))
                        {
                            liMask.Add(resultMask);
                        }
                    }

                }
            }

            if (liMask.Count > 0)
            {
                // append is false, so an existing file is overwritten. The marker line goes first
                // and the XML follows it.
                using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
                {
                    sw.WriteLine(DATEI_KENNUNG);
                    System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(List<Mask>));
                    xs.Serialize(sw, liMask);
                }
            }
            return liMask.Count;
        }
        /// <summary>
        /// Both result lists are filled rather than replaced, so the caller must pass lists that
        /// are not null.
        /// </summary>
        public void ImportForMandant(int mandantNr, int kanzlei, int betrieb, int fibu, string fileName, string editorKuerzel,
            List<long> nichtImportierteKreditoren, List<string> nichtImportierteMasken)
        {
            List<Mask> liMask;
            using (StreamReader sr = new StreamReader(fileName, Encoding.UTF8))
            {
                string str = sr.ReadLine();
                if (str != DATEI_KENNUNG)
                {
                    throw new Exception("Die zu importierende Datei hat das falsche Format.");
                }

                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(List<Mask>));
                // The XML is read from the rest of the stream after the marker line.
                liMask = (List<Mask>)xs.Deserialize(sr);
            }

            using (OdbcConnection odbcCon = new OdbcConnection(dbConnection))
            {
                odbcCon.Open();

                foreach (Mask mask in liMask)
                {
                    if (mask != null)
                    {

                        bool maskNameWithKreditor;
                        string newMaskName = CreateNewMaskName(mask.Name, mandantNr, mask.Kreditor, out maskNameWithKreditor);
                        // A kreditor-specific mask is skipped before anything is saved if its
                        // kreditor is not in LIEFERANTEN for the target client.
                        if (maskNameWithKreditor && !CheckIfKreditorExist(mandantNr, kanzlei, fibu, mask.Kreditor, odbcCon))
                        {
                            nichtImportierteKreditoren.Add(mask.Kreditor);
                            continue;
                        }

                        if (!String.IsNullOrEmpty(newMaskName))
                        {
                            mask.Name = newMaskName;
                            mask.Mandant = mandantNr;
                            mask.Kanzlei = kanzlei;
                            mask.BetriebNr = betrieb;
                            mask.Fibu = (FIBU)fibu;
                            mask.Ersteller = editorKuerzel;
                            mask.LastEditor = editorKuerzel;
                            // The mask is locked before it is saved, and the UnlockMask call below
                            // releases it whether or not the save succeeded.
                            mask.Locked = true;
                            Mask.OperationResult result = mask.SaveMaskToDB(dbConnection, editorKuerzel);
                            if (result == Mask.OperationResult.Ok)
                            {
                                // Rules are written only after the mask itself has saved Ok.
                                mask.SaveRulesToDB(dbConnection);
                            }
                            mask.UnlockMask(dbConnection, editorKuerzel);
                        }
                        else
                        {
                            // The original name is reported, because no new name could be derived
                            // from it.
                            nichtImportierteMasken.Add(mask.Name);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// The checks run in this order: empty name, "MAND_GLB", "ausgangsrechnung", then the
        /// underscore patterns. Anything else yields null, which the import reports as not
        /// imported.
        /// </summary>
        private string CreateNewMaskName(string oldMaskName, int newMandant, long kreditor, out bool maskNameWithKreditor)
        {
            maskNameWithKreditor = false;
            if (String.IsNullOrEmpty(oldMaskName))
            {
                return null;
            }

            if (oldMaskName.Contains("MAND_GLB"))
            {
                return Mask.GetMandGlbMaskName(newMandant);
            }

            if (oldMaskName.Contains("ausgangsrechnung"))
            {
                // Only the final character is parsed. For example, "…3" gives 3, "…12" gives 2,
                // and a non-digit ending gives null.
                string strEnde = oldMaskName.Substring(oldMaskName.Length - 1);
                int ausgangsText;
                if (!int.TryParse(strEnde, out ausgangsText))
                {
                    return null;
                }
                // A leading "L" selects the delivery-note variant of the outgoing invoice name.
                if (oldMaskName.StartsWith("L"))
                {
                    return Mask.GetMaskOutgoingInvoiceNameLieferschein(newMandant, ausgangsText);
                }
                else
                {
                    return Mask.GetMaskOutgoingInvoiceNameRechnungen(newMandant, ausgangsText);
                }
            }

            string[] contents = oldMaskName.Split('_');
            int mand;
            long kred;

            // beispielweise 2_10203
            if (contents.Length == 2 && int.TryParse(contents[0], out mand) && long.TryParse(contents[1], out kred))
            {
                maskNameWithKreditor = true;
                // For example, "2_10203" splits into ["2","10203"], and both parts parse. The
                // parsed numbers only confirm the name's shape; the new name is built from the
                // mask's own kreditor value.
                return Mask.GetKreditorMaskNameRechnungen(newMandant, kreditor);
            }

            //beispielweise L_2_10203456
            if (contents.Length == 3 && contents[0] == "L" && int.TryParse(contents[1], out mand) && long.TryParse(contents[2], out kred))
            {
                maskNameWithKreditor = true;
                // For example, "L_2_10203456" splits into three parts with "L" first, which
                // selects the delivery-note kreditor name.
                return Mask.GetKreditorMaskNameLieferscheine(newMandant, kreditor);
            }
         

            return null;
        }
        /// <summary>
        /// This uses the caller's already open connection and is true when at least one supplier
        /// row matches all four keys.
        /// </summary>
        private bool CheckIfKreditorExist(int mandantNr, int kanzlei, int fibu, long kreditor, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("SELECT COUNT(*) from LIEFERANTEN WHERE MANDNR = ? and KANZLEI = ? and FIBU = ? and NR = ?", con);
            cmd.Parameters.AddWithValue("", mandantNr);
            cmd.Parameters.AddWithValue("", kanzlei);
            cmd.Parameters.AddWithValue("", fibu);
            cmd.Parameters.AddWithValue("", kreditor);
            int count = (int)cmd.ExecuteScalar();

            return count > 0;
        }
    }
}
