/*
 * Builds maps from rule field type IDs to field names for the mask editors of each document kind,
 * and loads the rule mask such a map is built against. GetRuleMask picks a mask loader by role
 * model and module. The MapFieldIDsToIndex methods first add fixed fields with hard-coded IDs;
 * when a mask is given, they then read the archive's custom field descriptions and pass them
 * through BuildCustomFieldTypeInfo to get IDs. Every addition goes through AddIndexField, where
 * the first entry for an ID or a name wins, so the order of calls decides which field keeps a
 * clashing ID. The fibu given to the constructor picks the field sets and archive names, while the
 * fibu argument of GetRuleMask goes only to the loaders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dralalio.Context;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Archiv.AROFieldFunction;
using UAManagement.Helpers;

namespace Dralalio.UACommonUD.Rules
{
    public class MaskView
    {
        /// <summary>
        /// Accounting system fixed at construction; in every mapping method it selects the fixed
        /// fields and the archive name, and it decides whether configuration labels apply.
        /// </summary>
        private FIBU fibu;
        /// <summary>
        /// Connection string handed to the mask loaders and to the field description lookups.
        /// </summary>
        private string connStrUD;

        /// <summary>
        /// Raised with a null sender and a German message naming the unknown data type and field
        /// whenever a custom field's art is not a defined enumMaskenElemente value; that field is
        /// then left out of the map.
        /// </summary>
        public event EventHandler<string> CustomFieldTypeUnknown;

        public MaskView(FIBU fibu, string connStrUD)
        {
            this.fibu = fibu;
            this.connStrUD = connStrUD;
        }

        /// <summary>
        /// Returns success together with the loaded mask. Role model 2 needs kreditorNr above zero,
        /// and role model 3 loads the outgoing invoice mask. For roles 2 and 3, uniarchModul 1
        /// picks the delivery note loader and any other value picks the invoice loader. Any role
        /// model other than 1 to 3 gives false with a null mask.
        /// </summary>
        public BoolResult GetRuleMask(int uniarchModul, int roleModel, int mandantNr, int kanzleiNr, long kreditorNr,
            int betriebNr,
            FIBU fibu, int rechnungsvariante, string kuerzel, out Mask mask)
        {
            var res = new BoolResult(false);
            mask = null;
            switch (roleModel)
            {
                // Role 1 needs no mask, so callers get success with a null mask and must handle
                // that case.
                case 1: // Mandant
                    res = new BoolResult(true);
                    break;
                case 2: // Kreditor
                    // Without a positive creditor number nothing is loaded, res stays false and
                    // mask stays null.
                    if (kreditorNr > 0)
                    {
                        if (uniarchModul == 1)
                        {
                            res = Mask.LoadOrCreateKreditorMaskLieferscheine(connStrUD, kuerzel, mandantNr, kanzleiNr,
                                kreditorNr,
                                betriebNr, fibu, true, out mask);
                        }
                        else
                        {
                            res = Mask.LoadOrCreateKreditorMaskRechnungen(connStrUD, kuerzel, mandantNr, kanzleiNr,
                                kreditorNr,
                                betriebNr, fibu, true, out mask);
                        }
                    }

                    break;
                case 3: // Ausgangsrechnung
                    if (uniarchModul == 1)
                    {
                        res = Mask.LoadOrCreateMaskOutgoingInvoiceLieferschein(connStrUD, mandantNr, kanzleiNr,
                            betriebNr,
                            fibu, kuerzel, rechnungsvariante, true, out mask);
                    }
                    else
                    {
                        res = Mask.LoadOrCreateMaskOutgoingInvoiceRechnungen(connStrUD, mandantNr, kanzleiNr, betriebNr,
                            fibu,
                            kuerzel, rechnungsvariante, true, out mask);
                    }
                    break;
            }

            return res;
        }

        /// <summary>
        /// Map for incoming and outgoing invoice masks. Fixed fields come first so that they keep
        /// their IDs; for example, 18 is named Kost 1 here, and a custom field also ending up at 18
        /// is dropped. OEM adds 25 and showDebitorRuleType adds 13.
        /// </summary>
        public Dictionary<int, string> MapFieldIDsToIndexUDRechnungen(Mask ruleMask, FieldInputMaskConfig configObject,
            bool OEM, bool showDebitorRuleType, bool isAusgangsrechnung, bool orderCustomFields = false)
        {
            var fieldIndexDic = new Dictionary<int, string>();
            AddIndexField(fieldIndexDic, "Kennung", 0);
            AddIndexField(fieldIndexDic, "Anfang", 1);
            AddIndexField(fieldIndexDic, "Ende", 2);

            AddIndexField(fieldIndexDic, "Gutschrift", 5);
            // Datum, Umsatz, USt-ID and Text, and the Beleg fields outside DATEV_MANDANT, go
            // through the label lookup, so for MATERIALWIRTSCHAFT a configuration can rename or
            // drop them.
            AddCustomIndexField(configObject, fieldIndexDic, "Datum", "Datum", 12);
            if (OEM)
                AddIndexField(fieldIndexDic, "Valutadatum", 25);

            // DATEV_MANDANT uses fixed names for IDs 6 and 7 instead of the configurable ones.
            if (fibu == FIBU.DATEV_MANDANT)
            {
                AddIndexField(fieldIndexDic, "Beleg/2", 7);
                AddIndexField(fieldIndexDic, "Belegfeld1", 6);
            }
            else
            {
                AddCustomIndexField(configObject, fieldIndexDic, "Belegfeld 1", "Beleg1", 6);
                AddCustomIndexField(configObject, fieldIndexDic, "Belegfeld 2", "Beleg2", 7);
            }

            AddCustomIndexField(configObject, fieldIndexDic, "Umsatz", "Umsatz", 3);
            AddCustomIndexField(configObject, fieldIndexDic, "USt-ID", "USt-ID", 4);
            AddCustomIndexField(configObject, fieldIndexDic, "Text", "Text", 17);

            // ID 20 names a different field per accounting system: Kostenart for LODAS and
            // Kostmenge for the others. DATEV_MANDANT has no 20 and uses 32 for Auftragsnummer
            // instead.
            switch (fibu)
            {
                case FIBU.LODAS:
                    AddIndexField(fieldIndexDic, "Kost 1", 18);
                    AddIndexField(fieldIndexDic, "Kost 2", 19);
                    AddIndexField(fieldIndexDic, "Kostenart", 20);
                    AddIndexField(fieldIndexDic, "Fälligkeit", 21);
                    break;
                case FIBU.MATERIALWIRTSCHAFT:
                    AddCustomIndexField(configObject, fieldIndexDic, "MwSt", "MwSt", 31);
                    AddCustomIndexField(configObject, fieldIndexDic, "Netto", "Netto", 30);
                    AddCustomIndexField(configObject, fieldIndexDic, "Kost 1", "Kost 1", 18);
                    AddCustomIndexField(configObject, fieldIndexDic, "Kost 2", "Kost 2", 19);
                    AddCustomIndexField(configObject, fieldIndexDic, "Kostmenge", "Kostmenge", 20);
                    break;
                case FIBU.DATEV_MANDANT:
                    AddIndexField(fieldIndexDic, "Kost 1", 18);
                    AddIndexField(fieldIndexDic, "Kost 2", 19);
                    AddIndexField(fieldIndexDic, "Auftragsnummer", 32);
                    break;
                default:
                    AddIndexField(fieldIndexDic, "Kost 1", 18);
                    AddIndexField(fieldIndexDic, "Kost 2", 19);
                    AddIndexField(fieldIndexDic, "Kostmenge", 20);
                    AddIndexField(fieldIndexDic, "Fälligkeit", 21);
                    break;
            }

            if (showDebitorRuleType)
                AddIndexField(fieldIndexDic, "Debitor", 13);

            // IDs 24 and 33 are left out for DATEV_MANDANT, and 34 is added only for AGENDA.
            if (fibu != FIBU.DATEV_MANDANT)
            {
                AddIndexField(fieldIndexDic, "Aufteilung", 24);
            }

            if (fibu != FIBU.DATEV_MANDANT)
            {
                AddIndexField(fieldIndexDic, "Kontierungsvorschlag", 33);
            }

            if (fibu == FIBU.AGENDA)
            {
                AddIndexField(fieldIndexDic, "Leistungsdatum", 34);
            }


            // Without a mask, only the fixed fields are returned.
            if (ruleMask != null)
            {
                // Archive whose custom fields are read. DATEV_MANDANT keeps separate archives for
                // outgoing and incoming invoices, while the other systems share one invoice
                // archive.
                var prodBasisRegalName = "MANDANTEN:BASISREGAL:";
                if (fibu == FIBU.DATEV_MANDANT)
                {
                    if (isAusgangsrechnung)
                        prodBasisRegalName += "AUSGANGSRECHNUNGEN";
                    else
                        prodBasisRegalName += "EINGANGSRECHNUNGEN";
                }
                else
                {
                    prodBasisRegalName += "RECHNUNGEN";
                }


                var descr = CAROFieldHelpers.GetFildsDescriptionListSorted(prodBasisRegalName, connStrUD, true,
                    CAROFieldHelpers.FieldSelectType.CustomFields);
                // Fields that Feld.IsFibuFeld accepts by name are dropped; only the rest are
                // treated as custom fields.
                var customFields = descr.FindAll(f => !Feld.IsFibuFeld(f.szName));
                // Sorting by name changes the order in which BuildCustomFieldTypeInfo hands out
                // new IDs, so the same field can get a different ID with and without this flag.
                if (orderCustomFields)
                {
                    customFields = customFields.OrderBy(x => x.szName).ToList();
                }

                // Custom fields are added after every fixed field, so they lose any ID or name
                // clash with them.
                AddIndexFields(fieldIndexDic, BuildCustomFieldTypeInfo(ruleMask, customFields.ToArray()));
            }

            return fieldIndexDic;
        }

        /// <summary>
        /// Map for delivery note masks. Kennung, Anfang and Ende use 27 to 29 here rather than 0 to
        /// 2 as for invoices, and custom fields come from the delivery note archive only when
        /// ruleMask is set.
        /// </summary>
        public Dictionary<int, string> MapFieldIDsToIndexUDLieferschein(Mask ruleMask, bool orderCustomFields = false)
        {
            var fieldIndexDic = new Dictionary<int, string>();
            AddIndexField(fieldIndexDic, "Kennung", 27);
            AddIndexField(fieldIndexDic, "Anfang", 28);
            AddIndexField(fieldIndexDic, "Ende", 29);

            AddIndexField(fieldIndexDic, "Lieferscheindatum", 8);
            AddIndexField(fieldIndexDic, "Lieferscheinnummer", 26);
            AddIndexField(fieldIndexDic, "Lieferscheintext", 17);
            if (ruleMask != null)
            {
                var prodBasisRegalName = "MANDANTEN:BASISREGAL:LIEFERSCHEINE";

                var descrList = CAROFieldHelpers.GetFildsDescriptionListSorted(prodBasisRegalName, connStrUD, true,
                    CAROFieldHelpers.FieldSelectType.CustomFields);
                var descr = new List<Feldbeschreibung>();
                foreach (var field in descrList)
                {
                    // Skips any custom field whose external name equals, ignoring case, a name
                    // already in the map, so a custom Lieferscheintext cannot take a second ID.
                    // Clashes on the ID itself are still settled later by AddIndexField.
                    if (!fieldIndexDic.Any(x => x.Value.ToUpper() == field._externName.ToUpper()))
                    {
                        descr.Add(field);
                    }
                }

                if (orderCustomFields)
                {
                    descr = descr.OrderBy(x => x.szName).ToList();
                }

                AddIndexFields(fieldIndexDic, BuildCustomFieldTypeInfo(ruleMask, descr.ToArray()));
            }

            return fieldIndexDic;
        }

        /// <summary>
        /// Map for Glb masks. DATEV_MANDANT gets 23, 7 and, unless ADATA_AUTOBELEG is set, 6. Other
        /// systems get 6, 7, 3, 18 and 19, under names written without spaces. ID 22 is always
        /// added.
        /// </summary>
        public Dictionary<int, string> MapFieldIDsToIndexUDGlb(Mask ruleMask, bool ADATA_AUTOBELEG,
            bool orderCustomFields = false)
        {
            var fieldIndexDic = new Dictionary<int, string>();

            if (fibu == FIBU.DATEV_MANDANT)
            {
                AddIndexField(fieldIndexDic, "Eingangsdatum", 23);
                AddIndexField(fieldIndexDic, "Beleg/2", 7);
                if (!ADATA_AUTOBELEG)
                    AddIndexField(fieldIndexDic, "Belegfeld1", 6);
            }
            else
            {
                AddIndexField(fieldIndexDic, "Beleg1", 6);
                AddIndexField(fieldIndexDic, "Beleg2", 7);
                AddIndexField(fieldIndexDic, "Umsatz", 3);
                AddIndexField(fieldIndexDic, "Kost1", 18);
                AddIndexField(fieldIndexDic, "Kost2", 19);
            }

            AddIndexField(fieldIndexDic, "Barcode/QR-Code", 22);
            

            if (ruleMask != null)
            {
                var prodBasisRegalName = "MANDANTEN:BASISREGAL:";
                if (fibu == FIBU.DATEV_MANDANT)
                    prodBasisRegalName += "EINGANGSRECHNUNGEN";
                else
                    prodBasisRegalName += "RECHNUNGEN";
                var descr = CAROFieldHelpers.GetFildsDescriptionListSorted(prodBasisRegalName, connStrUD, true,
                    CAROFieldHelpers.FieldSelectType.CustomFields);
                // Keeps every custom field except SYS_BC. A field that Feld.IsFibuFeld accepts
                // stays only when its Appended_Flag is 1.
                var customFields = descr.FindAll(f => f.szName != "SYS_BC" 
                                                                          && (!Feld.IsFibuFeld(f.szName) 
                                                                              || f.Appended_Flag == 1));
                    if (orderCustomFields)
                    {
                        customFields = customFields.OrderBy(x => x.szName).ToList();
                    }

                AddIndexFields(fieldIndexDic, BuildCustomFieldTypeInfo(ruleMask, customFields.ToArray()));
            }

            return fieldIndexDic;
        }

        /// <summary>
        /// Map for UC masks: four fixed fields, then every field of the mask's own archive taken
        /// from ruleMask.Aro. Because ruleMask is read directly here, it must not be null, and
        /// unlike the other mappings no IsFibuFeld filter applies.
        /// </summary>
        public Dictionary<int, string> MapFieldIDsToIndexUC(Mask ruleMask)
        {
            var fieldIndexDic = new Dictionary<int, string>();
            var ruleInfos = new List<RuleFieldInfo>();
            ruleInfos.Add(new RuleFieldInfo {sFieldName = "Kennung", iFieldType = 0});
            ruleInfos.Add(new RuleFieldInfo {sFieldName = "Barcode/QR-Code", iFieldType = 22});
            ruleInfos.Add(new RuleFieldInfo {sFieldName = "Anfang", iFieldType = 1});
            ruleInfos.Add(new RuleFieldInfo {sFieldName = "Ende", iFieldType = 2});

            // These fixed fields go through AddIndexFields, so they enter the map before any
            // custom field.
            AddIndexFields(fieldIndexDic, ruleInfos.ToArray());

            // custom fields
            var prodBasisRegalName = ruleMask.Aro;
            var descr = CAROFieldHelpers.GetFildsDescriptionListSorted(prodBasisRegalName, connStrUD, false);
            AddIndexFields(fieldIndexDic, BuildCustomFieldTypeInfo(ruleMask, descr.ToArray()));
            return fieldIndexDic;
        }

        /// <summary>
        /// Ordnet über die Maskenregel eine Fieldart zu, was nötig ist für Custom Fields, welche ja verschiedene FieldArts
        /// abdecken, aber die FieldArt in der Regel auch bestimmt. Es wird hierüber auch bei UD execution ein Element hinzugefügt,
        /// das in der Maske sonst fehlen würde.
        /// </summary>
        /// <param name="maske"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        private RuleFieldInfo[] BuildCustomFieldTypeInfo(Mask maske, Feldbeschreibung[] fields)
        {
            // Works in two passes. The first pass drops system fields, MASKEN_NICHT_GLOBAL_DATUM
            // and MASKEN_DEBITOR fields and unknown types, and raises each type's next free ID
            // above any ID already used by a rule of the mask. The second pass gives each field
            // its rule's ID or, if it has none, the next free ID of its type.
            var candidateFields = new List<RuleFieldInfo>();
            // Next free ID per mask element type, seeded from RuleData.GetFirstIDFromArcMaskType.
            var maxFieldArt = new Dictionary<enumMaskenElemente, int>();
            foreach (var item in Enum.GetValues(typeof(enumMaskenElemente)))
                maxFieldArt[(enumMaskenElemente) item] =
                    RuleData.GetFirstIDFromArcMaskType((enumMaskenElemente) item);
            foreach (var field in fields)
            {
                // Systemfelder nicht hinzufügen
                switch (field._externName.ToUpper())
                {
                    // System fields are matched by upper-cased external name and never become
                    // candidates.
                    case "VOLLTEXT":
                    case "A_NAME":
                    case "A_DATUM":
                    case "A_ZEIT":
                    case "MANDANT":
                    case "MANDANTNAME":
                        continue;
                }

                if (field.art == (int) enumMaskenElemente.MASKEN_NICHT_GLOBAL_DATUM
                    || field.art == (int) enumMaskenElemente.MASKEN_DEBITOR)
                    continue;
                // Unknown types are reported through CustomFieldTypeUnknown and skipped, so they
                // get no ID.
                if (!Enum.IsDefined(typeof(enumMaskenElemente), field.art))
                {
                    CustomFieldTypeUnknown?.Invoke(null,
                        string.Format("Der Datentyp '{0}' ist nicht bekannt (Feldname:'{1}')!", field.art.ToString(),
                            field._externName));
                    continue;
                }

                var newField = new RuleFieldInfo()
                    {sFieldName = field._externName, iArcMaskType = (enumMaskenElemente) field.art};
                candidateFields.Add(newField);
                // Only the first rule for a name counts. Example: the text counter starts at N,
                // and an existing rule for text field A has FeldArt N+2; the counter becomes N+3,
                // so new text fields get N+3, N+4 and so on. Finishing this for all fields before
                // any ID is handed out keeps a new ID from repeating a rule ID of the same type
                // seen here.
                var similarRules = maske.GetRules(field._externName);
                if (similarRules != null && similarRules.Count > 0)
                    maxFieldArt[(enumMaskenElemente) field.art] = Math.Max(similarRules[0].FeldArt + 1,
                        maxFieldArt[(enumMaskenElemente) field.art]);
            }

            for (var i = 0; i < candidateFields.Count; i++)
            {
                var candidate = candidateFields[i];
                var fieldType = candidate.iFieldType;
                var rules = maske.GetRules(candidate.sFieldName);
                if (rules != null && rules.Count > 0)
                {
                    // A field with a rule keeps that rule's ID, so IDs already saved in the mask
                    // stay the same.
                    fieldType = rules[0].FeldArt;
                }
                else
                {
                    // Every candidate from the first pass still has iFieldType -1, so this branch
                    // runs for each field without a rule.
                    if (fieldType < 0)
                    {
                        if (!Enum.IsDefined(typeof(enumMaskenElemente), candidateFields[i].iArcMaskType))
                        {
                            CustomFieldTypeUnknown?.Invoke(null,
                                string.Format("Der Datentyp '{0}' ist nicht bekannt (Feldname:'{1}')!",
                                    candidateFields[i].iArcMaskType.ToString(), candidateFields[i].sFieldName));
                            continue;
                        }

                        // Post-increment: the field gets the current value and the counter moves
                        // on, so two new text fields starting at N receive N and N+1.
                        var tMax = maxFieldArt[candidateFields[i].iArcMaskType]++;
                        fieldType = tMax;
                    }
                }

                candidateFields[i].iFieldType = fieldType;
            }

            // All candidates are returned, but AddIndexField still drops any whose ID or name is
            // already in the map.
            return candidateFields.ToArray();
        }

        /// <summary>
        /// First entry wins: nothing is added when the ID or the exact, case-sensitive name is
        /// already present, so no ID and no name appears twice.
        /// </summary>
        private void AddIndexField(Dictionary<int, string> indexFieldDic, string sFieldName, int iFieldType)
        {
            if (!indexFieldDic.ContainsKey(iFieldType) && !indexFieldDic.ContainsValue(sFieldName))
            {
                indexFieldDic.Add(iFieldType, sFieldName);
            }
        }

        /// <summary>
        /// Zum Ersetzen statischer SplashMask Indicies.
        /// </summary>
        /// <param name="indexFieldDic"></param>
        /// <param name="fields"></param>
        private void AddIndexFields(Dictionary<int, string> indexFieldDic, RuleFieldInfo[] fields)
        {
            // Fields named UKNR, in any letter case, never enter the map.
            foreach (var field in fields)
                if (field.sFieldName.ToUpper() != "UKNR")
                    AddIndexField(indexFieldDic, field.sFieldName, field.iFieldType);
        }

        /// <summary>
        /// Fügt ein Custom Field mit einem Namen aus einer FieldinputConfig hinzu, Mit fallback. Wird genutzt
        /// für UD Invoice.
        /// </summary>
        /// <param name="configObject"></param>
        /// <param name="indexFieldDic"></param>
        /// <param name="sFieldName"></param>
        /// <param name="sDef"></param>
        /// <param name="iFieldType"></param>
        private void AddCustomIndexField(FieldInputMaskConfig configObject, Dictionary<int, string> indexFieldDic,
            string sFieldName, string sDef, int iFieldType)
        {
            // An empty label from GetStaticConfigLabel means the field is not added at all.
            var field = GetStaticConfigLabel(configObject, sFieldName, sDef);
            if (!string.IsNullOrEmpty(field))
                AddIndexField(indexFieldDic, field, iFieldType);
        }

        /// <summary>
        /// Only for MATERIALWIRTSCHAFT with a configuration does the first entry whose Name equals
        /// sSearch matter. A non-empty label gives that label if the entry is visible and an empty
        /// string if it is hidden. Every other case, including a missing entry or an empty label,
        /// returns sDef.
        /// </summary>
        private string GetStaticConfigLabel(FieldInputMaskConfig configObject, string sSearch, string sDef)
        {
            if (fibu == FIBU.MATERIALWIRTSCHAFT)
            {
                if (configObject != null)
                {
                    var conf = configObject.Fields.Where(c => c.Name == sSearch).FirstOrDefault();
                    if (conf != null && !string.IsNullOrEmpty(conf.Label))
                    {
                        // im Array steht nur, ob man das Feld sehen möchte, nicht ob es 
                        // auch im Rechnungsarchiv eingeblendet wird.
                        // wenn Label gesetzt aber Feld unsichtbar -> Feld soll in der mittleren Spalte sichtbar sein
                        // if label set, but field hidden -> field should be in the middle column
                        if (conf.Visible)
                            return conf.Label;
                        return String.Empty;
                    }
                }
            }

            return sDef;
        }

        /// <summary>
        /// Working record pairing a field name with its ID and mask element type. iFieldType -1
        /// marks an ID not yet assigned, and iArcMaskType defaults to MASKEN_TEXT.
        /// </summary>
        class RuleFieldInfo
        {
            public string sFieldName;
            public int iFieldType = -1;
            public enumMaskenElemente iArcMaskType = enumMaskenElemente.MASKEN_TEXT;
        }
    }
}
