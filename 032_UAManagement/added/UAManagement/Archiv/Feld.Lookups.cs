// Added for the build: further static members of UAManagement.Archiv.Feld that callers in the other
// projects use: reading a field input mask configuration (an XML-serialised FieldInputMaskConfig
// file), looking up a folder's field by name or kind, ordering fields by their mask position, and
// the entries of a description list field (table CMB2_<field name>, ENTRY and ENTRY_DESCRIPTION,
// named as the capture dialog that edits them names it).
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Helpers;
using UAManagement.Serializer;

namespace UAManagement.Archiv
{
    public partial class Feld
    {
        /// <summary>Reads the field input mask configuration file (XML of FieldInputMaskConfig).</summary>
        public static FieldInputMaskConfig GetFieldInputMaskConfigData(string sConfigPath)
        {
            FieldInputMaskConfig config = CXmlSerializer.Deserialize<FieldInputMaskConfig>(sConfigPath) ?? new FieldInputMaskConfig();
            if (config.Fields == null)
            {
                config.Fields = new FieldElement[0];
            }
            return config;
        }

        /// <summary>Result true when the folder sARO has a field named sFeldName (compared without case).</summary>
        public static BoolResult IsFeldExist(string sARO, string sFeldName, OdbcConnection con)
        {
            try
            {
                FeldInfo[] felder = GetByOrdner(sARO, con, true) ?? new FeldInfo[0];
                return new BoolResult(felder.Any(f => string.Equals(f.TAG, sFeldName, StringComparison.OrdinalIgnoreCase)));
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Prüfen des Feldes {0} im Ordner {1}: {2}", sFeldName, sARO, ex.Message));
            }
        }

        /// <summary>The first field of the folder sARO whose ART is the given kind; null when there is none.</summary>
        public static FeldInfo GetByFieldType(string sARO, enumMaskenElemente fieldType, OdbcConnection con)
        {
            FeldInfo[] felder = GetByOrdner(sARO, con, true) ?? new FeldInfo[0];
            return felder.FirstOrDefault(f => f.ART == (int)fieldType);
        }

        /// <summary>The fields in mask order: top to bottom (YA), then left to right (XA); null stays null.</summary>
        public static FeldInfo[] OrderByMaskPosition(FeldInfo[] felder)
        {
            if (felder == null)
            {
                return null;
            }
            return felder.OrderBy(f => f.YA).ThenBy(f => f.XA).ToArray();
        }

        /// <summary>
        /// The entries of a description list field with their descriptions; null and error set
        /// when the table cannot be read.
        /// </summary>
        public static DescriptionListItem[] GetDescriptionListFieldEntries(OdbcConnection conn, string sFieldName, out CManageError error)
        {
            error = null;
            // Characters outside A-Z and 0-9 become underscores, as in the dialog that edits the list.
            string sTable = Regex.Replace(("CMB2_" + (sFieldName ?? "").ToLower()).ToUpper(), "[^A-Z0-9]", "_");
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                List<DescriptionListItem> items = new List<DescriptionListItem>();
                using (OdbcCommand cmd = new OdbcCommand("select ENTRY, ENTRY_DESCRIPTION from " + sTable, conn))
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        items.Add(new DescriptionListItem
                        {
                            ListValue = rd.IsDBNull(0) ? "" : rd.GetValue(0).ToString(),
                            LIValueDescription = rd.IsDBNull(1) ? "" : rd.GetValue(1).ToString()
                        });
                    }
                }
                return items.ToArray();
            }
            catch (Exception ex)
            {
                error = new CManageError(string.Format("Die Einträge der Liste {0} konnten nicht gelesen werden: {1}", sFieldName, ex.Message));
                return null;
            }
        }

        // The accounting fields that AddDorrinexFields, AddAdataFields, AddDatevFields and
        // AddWACFields put into a folder.
        private static readonly HashSet<string> _FibuFeldNamen = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Auftr.Nr.", "BKZ", "BLZ", "BU", "Bankkonto", "Beleg/2", "Belegdatum", "Belegfeld 1",
            "Belegfeld 2", "Belegnummer", "Bemerkung", "Betrieb", "Brutto", "Buchungstext", "Datum", "Eing.Datum",
            "Fälligkeit", "G-Konto", "Gegenkonto", "Gegenkonto-Name", "KST", "KTR", "Konto", "Konto-Name",
            "Kost 1", "Kost 2", "Kost Wert", "Kost1-Name", "Kost2-Name", "Kostenart", "MW", "Mandant",
            "Mandant-Name", "Mw1", "Mw2", "MwSt-Betrag 1", "MwSt-Betrag 2", "N-T", "Netto", "RA",
            "SA", "SK-T", "SL", "Sk-%", "Sk-Frist", "Skonto", "Skontoabzug", "St.Satz",
            "Text", "U.St.Id", "Umsatz", "Verwendungszweck", "WKZ", "Währung", "ZKZ"
        };

        /// <summary>True when the name is one of the accounting fields the accounting systems add to a folder.</summary>
        public static bool IsFibuFeld(string sFeldName)
        {
            return sFeldName != null && _FibuFeldNamen.Contains(sFeldName);
        }

        /// <summary>The index field that holds the description of a description list field: its name followed by " Bez.".</summary>
        public static string GetDescriptionFieldName(Feldbeschreibung feld)
        {
            return feld.szName + " Bez.";
        }

        /// <summary>
        /// Updates a field of a base folder in the folders the clients have of it (see
        /// MandFolderSync.UpdateIndexFieldForAllMandanten; the statements do not depend on the
        /// database type).
        /// </summary>
        public static BoolResult UpdateIndexFieldForAllMandanten(FeldInfo field, Dralalio.Context.DBType dbType, Dralalio.Context.FIBU fibu, OdbcConnection conn)
        {
            return MandFolderSync.UpdateIndexFieldForAllMandanten(field, fibu, conn);
        }
    }
}
