/*
 * Holds the data of one recognition rule: an anchor area with its text, an offset vector, and a
 * pattern area with its text, plus field identifiers. It also classifies numeric field types into
 * fixed groups and into ranges tied to enumMaskenElemente values. IsCompleteRule, IsEmptyRule and
 * IsEqual check a rule before it is kept or compared. RuleDataSplit adds booking fields, and its
 * overrides extend the empty and equality checks with them. Both classes are registered for XML
 * serialization under the RuleData type.
 */
using System;
using Helpers = UAManagement.Helpers;
using System.Drawing;

namespace Dralalio.UACommonUD
{
    #region RulePartData >

    /// <summary>
    /// An area plus a text pattern; being a struct, it is copied whenever it is read through a
    /// property.
    /// </summary>
    public struct RulePartData : IXMLRulePartData
    {
        private RectangleF _bereich;
        private string _text;

        #region Properties
        
        public RectangleF Bereich
        {
            get { return _bereich; }
            set { _bereich = value; }
        }

        public string TextMuster
        {
            get { return _text; }
            set { _text = value; }
        }
        #endregion
        #region methods
        public bool IsEqual(RulePartData part)
        {
            // Each of the four coordinates may differ by less than 0.0001. The text must match
            // exactly and by ordinal comparison, and two null texts count as equal.
            return
                Math.Abs(_bereich.X - part._bereich.X) < 0.0001 &&
                Math.Abs(_bereich.Y - part._bereich.Y) < 0.0001 &&
                Math.Abs(_bereich.Width - part._bereich.Width) < 0.0001 &&
                Math.Abs(_bereich.Height - part._bereich.Height) < 0.0001 &&
                _text == part._text;
        }

        #endregion
    }

    #endregion
    #region RuleData >

    /// <summary>
    /// XmlInclude lets XmlSerializer read and write the two subclasses wherever the declared type
    /// is RuleData.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(RuleDataSplit))]
    [System.Xml.Serialization.XmlInclude(typeof(UACommonUD.Rules.RuleDataKostSplit))]
    public class RuleData : IXMLRuleData
    {
        #region constants

        /// <summary>
        /// Public, static and not readonly, so assigning it moves every range computed by
        /// IsArcMaskType and GetFirstIDFromArcMaskType.
        /// </summary>
        public static int CUSTOM_FIELD_TYPE_START_INDEX = 1000;

        #endregion

        #region Members

        // für Rechnungsnummer
        private int _feldArt;
        // für Lieferantenname, Leistungsdatum
        private string _feldName;
        private int _kennung1;
        private int _kennung2;
        private RulePartData _anker;
        private PointF _vector;
        private RulePartData _muster;

        #endregion
        #region properties

        public int FeldArt
        {
            get { return _feldArt; }
            set { _feldArt = value; }
        }

        public string FeldName
        {
            get { return _feldName; }
            set { _feldName = value; }
        }

        public int Kennung1
        {
            get { return _kennung1; }
            set { _kennung1 = value; }
        }

        public int Kennung2
        {
            get { return _kennung2; }
            set { _kennung2 = value; }
        }

        public RulePartData Anker
        {
            get { return _anker; }
            set { _anker = value; }
        }

        public PointF Vector
        {
            get { return _vector; }
            set { _vector = value; }
        }

        public RulePartData Muster
        {
            get { return _muster; }
            set { _muster = value; }
        }

        #endregion
        #region methods

        /// <summary>
        /// _muster is a struct, so setting Muster.TextMuster through the property would only change
        /// a copy and does not compile. This method changes the stored field in place.
        /// </summary>
        public void SetMusterText(string musterText)
        {
            _muster.TextMuster = musterText;
        }


        #endregion

        /// <summary>
        /// Starts at -1. It is not compared by IsEqual and is copied by Clone.
        /// </summary>
        private int _id = -1;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public RuleData()
        {
            // Every new rule starts with Kennung1 set to 81, while Kennung2 and FeldArt start at
            // 0.
            Kennung1 = 81;
        }


        #region static methods

        public static Helpers.enumMaskenElemente GetArcMaskType(int curType)
        {
            // Enum values are tried in the order Enum.GetValues returns them, and the first value
            // whose range or exact value matches wins. If nothing matches, eFeldUnbekannt is
            // returned.
            foreach (Helpers.enumMaskenElemente type in (Helpers.enumMaskenElemente[])Enum.GetValues(typeof(Helpers.enumMaskenElemente)))
            {
                if (IsArcMaskType(curType, type))
                    return type;
            }
            return Helpers.enumMaskenElemente.eFeldUnbekannt;
        }

        public static bool IsArcMaskType(int curFieldType, Helpers.enumMaskenElemente targetArcMaskType)
        {
            // Each enum value owns a block of 1000 types. For an enum value of 3 the block is 3000
            // to 3999, and the plain value 3 also counts as a match.
            int startRange = ((int)targetArcMaskType) * CUSTOM_FIELD_TYPE_START_INDEX;
            return (curFieldType >= startRange && curFieldType <= (startRange + CUSTOM_FIELD_TYPE_START_INDEX - 1)) || (curFieldType == (int)targetArcMaskType);
        }

        public static int GetFirstIDFromArcMaskType(Helpers.enumMaskenElemente targetArcMaskType)
        {
            // Returns the first custom type ID of the block, for example 3000 for an enum value of
            // 3.
            return ((int)targetArcMaskType) * CUSTOM_FIELD_TYPE_START_INDEX;
        }

        /// <summary>
        /// For replacement and match rules the Anker and the vector are not set
        /// so special checks are necessary
        /// </summary>
        public static bool IsMatchRule(int type)
        {
            // Types listed here skip the pattern-area check in IsCompleteRule. Any type not listed
            // returns false.
            bool bRes = false;
            switch (type)
            {
                case 0: // Handlungslager, XInAuftrag
                case 1:
                case 2:
                case 4:
                case 5:
                case 22:    // targetProvider
                case 27: // UAVCFixed, for acc. Journal in Workflow Task
                case 28: // UAVCFixed, for acc. Journal in Workflow Task
                case 29: // UAVCFixed, for acc. Journal in Workflow Task
				case 33: // Rechnungsempfänger OPOS
                    bRes = true;
                    break;
            }
            return bRes;
        }


        public static bool IsSeparationRule(int type)
        {
            bool bRes = false;
            // Every type in this list is also a match rule.
            switch (type)
            {
                case 0:
                case 1:
                case 2:
                case 27:
                case 28:
                case 29:
                    bRes = true;
                    break;
            }
            return bRes;
        }


        public static bool IsBetragRule(int type)
        {
            bool bRes = false;
            // None of these types is a match rule, so IsCompleteRule requires a pattern area for
            // them.
            switch (type)
            {
                case 3:
                case 30:
                case 31:
                case 24:
                    bRes = true;
                    break;
            }
            return bRes;
        }

        #endregion
        /// <returns>-1 incomplete (no anker at all), -2 incomplete (no muster area)</returns>
        public int IsCompleteRule()
        {
            // The anchor text is checked first, so a match rule without anchor text still gives
            // -1. With anchor text present, FeldArt 3 and an empty pattern area give -2, while
            // FeldArt 22 in the same state gives 1.
            int nRes = 1;   // complete
            if (string.IsNullOrEmpty(Anker.TextMuster))
            {
                nRes = -1;
            }
            else if (IsMatchRule(_feldArt) == false)
            {
                // RectangleF.IsEmpty is true when the width or height is zero or less, so a
                // zero-size area counts as missing.
                if (this.Muster.Bereich.IsEmpty)
                {
                    nRes = -2;
                }
            }
            return nRes;
        }

        public virtual bool IsEmptyRule()
        {            
            // Subclasses extend this check; the base part is kept separate as IsBaseRuleEmpty so
            // they can still call it.
            return IsBaseRuleEmpty();
        }

        public virtual bool IsBaseRuleEmpty()
        {
            // Both texts must be null or empty and both areas empty; a rule that only has a
            // position or only has text is not empty.
            return string.IsNullOrEmpty(Anker.TextMuster) && string.IsNullOrEmpty(Muster.TextMuster) && Anker.Bereich.IsEmpty && Muster.Bereich.IsEmpty;
        }

        public virtual bool IsEqual(RuleData rule)
        {
            // The vector check adds the absolute X and Y differences and requires the sum to be
            // under 0.0001. Id and FeldName are not compared. A null argument throws.
            return
                Muster.IsEqual(rule.Muster) &&
                Math.Abs(Vector.X - rule.Vector.X) + Math.Abs(Vector.Y - rule.Vector.Y) < 0.0001 &&
                Anker.IsEqual(rule.Anker) &&
                Kennung1 == rule.Kennung1 &&
                Kennung2 == rule.Kennung2 &&
                FeldArt == rule.FeldArt;
        }

        public virtual RuleData Clone()
        {
            // MemberwiseClone keeps the runtime type, so cloning a RuleDataSplit yields a
            // RuleDataSplit. The struct fields are copied by value.
            return (RuleData)this.MemberwiseClone();

        }
    }

    #region RuleDataSplit

    public class RuleDataSplit : RuleData
    {
        #region Members
        private string _VorschlagUID;
        /// <summary>
        /// NETTO and AUTO are the defaults that IsEmptyRule expects, so a fresh instance counts as
        /// empty while its base fields are also empty.
        /// </summary>
        private BetragTyp _BetragTyp = BetragTyp.NETTO;
        private float _StSatz;
        private int _SL;
        private long _Konto;
        private int _UKNR;
        private string _Kost1;
        private string _Kost2;
        private string _Text;
        private BuchungsArt _BuchungsArt = BuchungsArt.AUTO;
        
        #endregion

        #region properties

        public string VorschlagUID
        {
            get { return _VorschlagUID; }
            set { _VorschlagUID = value; }
        }

        /// <summary>
        /// has to be aligned with BetragTyp.NETTO
        /// </summary>
        public BetragTyp BetragTyp
        {
            get { return _BetragTyp; }
            set { _BetragTyp = value; }
        }

        /// <summary>
        /// has to be aligned with MwStSteuertyp of BetragRule
        /// </summary>
        public float MW
        {
            get { return _StSatz; }
            set { _StSatz = value; }
        }

        public int BU
        {
            get { return _SL; }
            set { _SL = value; }
        }

        public Int64 GKonto
        {
            get { return _Konto; }
            set { _Konto = value; }
        }

        public int UKNR
        {
            get { return _UKNR; }
            set { _UKNR = value; }
        }

        public string Kost1
        {
            get { return _Kost1; }
            set { _Kost1 = value; }
        }

        public string Kost2
        {
            get { return _Kost2; }
            set { _Kost2 = value; }
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public BuchungsArt BuchungsArt
        {
            get { return _BuchungsArt; }
            set { _BuchungsArt = value; }
        }
        #endregion
        #region methods

        public override bool IsEqual(RuleData rule)
        {
            bool res = base.IsEqual(rule);

            // The split fields are compared only when the other rule is also a RuleDataSplit;
            // against a plain RuleData, only the base comparison decides. Null and empty Kost
            // values count as equal, Text is compared as is, and VorschlagUID is not compared.
            if (res && rule is RuleDataSplit)
            {
                RuleDataSplit partRule = (RuleDataSplit)rule;
                res = BU == partRule.BU &&
                   GKonto == partRule.GKonto &&
                   ((Kost1 ?? "") == (partRule.Kost1 ?? "")) &&
                   ((Kost2 ?? "") == (partRule.Kost2 ?? "")) &&
                   BetragTyp == partRule.BetragTyp &&
                   MW == partRule.MW &&
				   Text == partRule.Text &&
                   UKNR == partRule.UKNR &&
                   partRule.BuchungsArt == BuchungsArt;
            }

            return res;
        }

        public override bool IsEmptyRule()
        {
            bool res = base.IsEmptyRule();
            if (res)
            {
                // UKNR, MW and VorschlagUID are not checked here, so a rule holding only those
                // values still counts as empty.
                res = BU == 0 &&
                    GKonto == 0 &&
                    string.IsNullOrEmpty(Kost1) &&
                    string.IsNullOrEmpty(Kost2) &&
                    BetragTyp == BetragTyp.NETTO &&
					string.IsNullOrEmpty(Text) &&
                    BuchungsArt == BuchungsArt.AUTO;
            }

            return res;
        }

        #endregion
        #region construction / destruction

        public RuleDataSplit()
		{
		}
		
		
		#endregion

    }

    #endregion

    #endregion
}
