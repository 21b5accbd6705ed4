/*
 * Represents a rule for cost splits and booking suggestions, where the rule's pattern text carries
 * the suggestion UID and a SysVorschlagInfo holds the split entries and an account suggestion.
 * IsEqual and IsEmptyRule first ask the base RuleData, then add checks on this suggestion data.
 * Equality compares the XML serialization of the splits and of the normalized account suggestion,
 * then the UID. Clone deep-copies the suggestion data onto the base clone.
 */
using System;
using System.Linq;
using UAManagement.Fibu;
using UAManagement.Serializer;

namespace Dralalio.UACommonUD.Rules
{
    /// <summary>
    /// Sonderregel für KostSplits/Buchungsvorschläge.
    /// Die Unterscheidung ist nötig, da die Zuordnung hierüber anders implementiert ist (UID basiert). (Die anderen UI-Typen
    /// separieren über die Fieldart).
    /// und die Rules anders geprüft werden.
    /// </summary>
    public class RuleDataKostSplit : RuleData  
    {
        private SysVorschlagInfo _VorschlagInfo;

        public SysVorschlagInfo VorschlagInfo
        {
            get => _VorschlagInfo;
            set => _VorschlagInfo = value;
        }


        /// <summary>
        /// The UID is stored as the pattern text, so reading and writing it goes through Muster.
        /// </summary>
        public string VorschlagUID
        {
            get { return Muster.TextMuster; }
            set { SetMusterText(value); }
        }


        /// <summary>
        /// Returns false as soon as one aspect differs, and only compares suggestion data when the
        /// base comparison already succeeded and the other rule is also a RuleDataKostSplit.
        /// </summary>
        public override bool IsEqual(RuleData rule)
        {
            var res = base.IsEqual(rule);
            if (res && rule is RuleDataKostSplit )
            {
                var r = (RuleDataKostSplit) rule;
                // A null info, a null array and a zero-length array all count as "no splits", so a
                // rule without info equals one with an empty array here.
                var thisEmptyVarsplit = (VorschlagInfo?.Buchungsvorschlaege?.Length ?? 0) == 0;
                var thisEmptyKonto = VorschlagInfo?.KontoVorschlag == null ||VorschlagInfo.KontoVorschlag.IsEmpty() ;
                var otherRuleEmptyVarsplit = (r.VorschlagInfo?.Buchungsvorschlaege?.Length ?? 0) == 0;
                var otherRuleEmptyKonto = r.VorschlagInfo?.KontoVorschlag == null || r.VorschlagInfo.KontoVorschlag.IsEmpty();


                if (thisEmptyVarsplit != otherRuleEmptyVarsplit)
                    return false;
                // Splits are compared by their serialized XML, so the same entries in a different
                // order make the rules unequal.
                if (!thisEmptyVarsplit)
                {

                    CXmlSerializer.Serialise(VorschlagInfo.Buchungsvorschlaege, out string furstConto);
                    CXmlSerializer.Serialise(r.VorschlagInfo.Buchungsvorschlaege, out string secondConto);
                    if (furstConto != secondConto)
                        return false;
                }

                if (thisEmptyKonto != otherRuleEmptyKonto)
                    return false;
                if (!thisEmptyKonto)
                {
                    // Both account suggestions are normalized first, so null and empty KOST1,
                    // KOST2 or TEXT values serialize alike and do not make rules differ.
                    CXmlSerializer.Serialise(Normalize(VorschlagInfo.KontoVorschlag), out string furstConto);
                    CXmlSerializer.Serialise(Normalize(r.VorschlagInfo.KontoVorschlag), out string secondConto);
                    if (furstConto != secondConto)
                        return false;
                }

                // The UID is checked only after the content matched; two null infos give equal
                // (null) UIDs.
                if (r?.VorschlagInfo?.UID != VorschlagInfo?.UID)
                    return false;
            }
            

            return res;
        }

        /// <summary>
        /// Clone kann unbenutzte Deklarationen erzeugen. Für den Rulevergleich benutzen wir die Normalisierung.
        /// </summary>
        /// <param name="vorschlag"></param>
        /// <returns></returns>
        public static Sys_Konten_VorschlagInfo Normalize(Sys_Konten_VorschlagInfo vorschlag)
        {
            // Works on a clone, so the rule's own account suggestion is left unchanged by the null
            // replacement.
            var vorschlagNormalized = vorschlag.Clone();
            vorschlagNormalized.KOST1 = vorschlagNormalized.KOST1 ?? "";
            vorschlagNormalized.KOST2 = vorschlagNormalized.KOST2 ?? "";
            vorschlagNormalized.TEXT = vorschlagNormalized.TEXT ?? "";
            return vorschlagNormalized;
        }


        /// <summary>
        /// Prüft zusätzlich, ob Buchungsvorschläge, Kontovorschlag oder UID gesetzt sind.
        /// </summary>
        /// <returns></returns>
        public override bool IsEmptyRule()
        {
            var res = base.IsEmptyRule();
            // A rule the base already considers non-empty stays non-empty; the suggestion data can
            // only turn an empty result into non-empty.
            if (res)
            {
                // Unlike IsEqual, a zero-length split array is not null and therefore makes the
                // rule non-empty here.
                res = _VorschlagInfo is null || (_VorschlagInfo.Buchungsvorschlaege == null &&
                                                 (_VorschlagInfo?.KontoVorschlag?.IsEmpty() ?? true) &&
                                                 String.IsNullOrEmpty(_VorschlagInfo.UID)
                    );
            }

            return res;
        }


        public override RuleData Clone()
        {
            var clone = (RuleDataKostSplit) base.Clone();

            if (_VorschlagInfo != null)
            {
                // The clone's UID comes from the cloned pattern text, not from the source info's
                // UID field.
                clone.VorschlagInfo = new SysVorschlagInfo() {UID = clone.VorschlagUID};
                // A zero-length split array is not copied, so the clone's array stays null in that
                // case.
                if (_VorschlagInfo.Buchungsvorschlaege != null && _VorschlagInfo.Buchungsvorschlaege.Length != 0)
                    clone.VorschlagInfo.Buchungsvorschlaege = _VorschlagInfo.Buchungsvorschlaege
                        .Select(info => info.Clone()).ToArray();

                if (_VorschlagInfo.KontoVorschlag != null)
                    clone.VorschlagInfo.KontoVorschlag = _VorschlagInfo.KontoVorschlag.Clone();
            }

            return clone;
        }
    }
}
