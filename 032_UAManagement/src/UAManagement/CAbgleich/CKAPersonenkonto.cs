/*
 * Collects the fields of a debtor or creditor account into one string-keyed dictionary that
 * callers read through Data. Every property is write-only and stores its value under a fixed
 * upper-case key, so a key appears in Data only after its setter has run, and setting it again
 * overwrites the entry. The constructors check the account type first and then seed the
 * identifying keys MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, SA and KUNDENNR. The overloads that take
 * the account number as int widen it to Int64 and delegate to the Int64 constructors, so the type
 * check lives only there.
 */
using System;
using System.Collections.Generic;

namespace UAManagement.CAbgleich
{
    public class CKAPersonenkonto
    {
        /// <summary>
        /// Created once per instance. Every setter below writes into this same dictionary.
        /// </summary>
        private Dictionary<string, object> _Data = new Dictionary<string, object>();

        /// <summary>
        /// Hands out the live dictionary rather than a copy, so a caller that adds or removes
        /// entries changes this object's state.
        /// </summary>
        public Dictionary<string, object> Data { get { return _Data; } }// Übergabeobjekt an Sage API

        #region Konstruktoren

        /// <summary>
        /// Converts the int account number to Int64 and chains to the full constructor, which does
        /// the type check and all key seeding.
        /// </summary>
        public CKAPersonenkonto(int mandantNr, int kanzleiNr, Helpers.FIBUState fibu, int betriebsNummer, int nKontonummer, KontoTyp kontotyp) : this(mandantNr, kanzleiNr, fibu, betriebsNummer, Convert.ToInt64(nKontonummer), kontotyp)
        {

        }

        /// <summary>
        /// Chains to the short Int64 constructor, which writes 0 for KANZLEI and BETRIEBNR.
        /// </summary>
        public CKAPersonenkonto(int mandantNr, Helpers.FIBUState fibu, int nKontonummer, KontoTyp kontotyp) : this(mandantNr, fibu, Convert.ToInt64(nKontonummer), kontotyp)
        {

        }

        /// <summary>
        /// Seeds the identifying keys from the arguments. Example: kontotyp Debitor with mandantNr
        /// 5 gives MANDNR=5 and SA=Debitor, and KUNDENNR is set to an empty string.
        /// </summary>
        public CKAPersonenkonto(int mandantNr, int kanzleiNr, Helpers.FIBUState fibu, int betriebsNummer, Int64 nKontonummer, KontoTyp kontotyp)
        {
            // The type check runs before any key is written. A rejected type throws out of the
            // constructor, so no instance exists.
            switch (kontotyp)
            {
                case KontoTyp.Undefined:
                case KontoTyp.Sachkonto:
                    throw new Exception("Personenkonto kann nur vom KontoTyp \"Debitor\" oder \"Kreditor\" sein.");
                case KontoTyp.Debitor:
                case KontoTyp.Kreditor:
                // default shares this branch, so any KontoTyp value other than Undefined and
                // Sachkonto is accepted, including numeric values that have no name.
                default:
                    MandNr = mandantNr;
                    Kanzlei = kanzleiNr;
                    // FIBU is stored as the integer of the FIBUState, not as the enum itself.
                    FIBU = (int)fibu;
                    BetriebsNr = betriebsNummer;
                    Nr = nKontonummer;
                    SA = kontotyp;
                    // Seeding KundenNr with an empty string makes the KUNDENNR key present from
                    // construction onward.
                    KundenNr = "";
                    break;
            }
        }
        /// <summary>
        /// Same check and seeding as the full constructor, but KANZLEI and BETRIEBNR are written as
        /// 0 so both keys still exist.
        /// </summary>
        public CKAPersonenkonto(int mandantNr, Helpers.FIBUState fibu, Int64 nKontonummer, KontoTyp kontotyp)
        {
            switch (kontotyp)
            {
                case KontoTyp.Undefined:
                case KontoTyp.Sachkonto:
                    throw new Exception("Personenkonto kann nur vom KontoTyp \"Debitor\" oder \"Kreditor\" sein.");
                case KontoTyp.Debitor:
                case KontoTyp.Kreditor:
                default:
                    MandNr = mandantNr;
                    Kanzlei = 0;
                    FIBU = (int)fibu;
                    BetriebsNr = 0;
                    Nr = nKontonummer;
                    SA = kontotyp;
                    KundenNr = "";
                    break;
            }
        }
        #endregion

        #region Werteeigenschaften
        /// <summary>
        /// NR holds a boxed Int64, even when the int constructor supplied the number.
        /// </summary>
        public Int64 Nr
        {
            set
            {
                this._Data["NR"] = value;
            }
        }

        /// <summary>
        /// SA stores the KontoTyp enum value itself, not its integer, unlike FIBU.
        /// </summary>
        public KontoTyp SA
        {
            set
            {
                this._Data["SA"] = value;
            }
        }

        public int KONTO
        {
            set
            {
                this._Data["KONTO"] = value;
            }
        }

        public int SEPA
        {
            set
            {
                this._Data["SEPA"] = value;
            }
        }

        public string FORMULAR
        {
            set
            {
                this._Data["FORMULAR"] = value;
            }
        }

        public string U_ST_ID
        {
            set
            {
                this._Data["U_ST_ID"] = value;
            }
        }

        public string STEUERNR
        {
            set
            {
                this._Data["STEUERNR"] = value;
            }
        }

        public string KOST_1
        {
            set
            {
                this._Data["KOST_1"] = value;
            }
        }

        public string KOST_2
        {
            set
            {
                this._Data["KOST_2"] = value;
            }
        }

        public string KOST_WERT
        {
            set
            {
                this._Data["KOST_WERT"] = value;
            }
        }

        public int NZT
        {
            set
            {
                this._Data["NZT"] = value;
            }
        }

        public int ZKZ
        {
            set
            {
                this._Data["ZKZ"] = value;
            }
        }

        public string SP
        {
            set
            {
                this._Data["SP"] = value;
            }
        }

        public int ST
        {
            set
            {
                this._Data["ST"] = value;
            }
        }

        public int MKZ
        {
            set
            {
                this._Data["MKZ"] = value;
            }
        }

        public string BANKKONTO
        {
            set
            {
                this._Data["BANKKONTO"] = value;
            }
        }

        public string BLZ
        {
            set
            {
                this._Data["BLZ"] = value;
            }
        }

        public string BANKKONTO2
        {
            set
            {
                this._Data["BANKKONTO2"] = value;
            }
        }

        public string BLZ2
        {
            set
            {
                this._Data["BLZ2"] = value;
            }
        }

        public string IBAN
        {
            set
            {
                this._Data["IBAN"] = value;
            }
        }

        public string IBAN2
        {
            set
            {
                this._Data["IBAN2"] = value;
            }
        }

        public string BIC1

        {
            set
            {
                this._Data["BIC1"] = value;
            }
        }

        public string BIC2

        {
            set
            {
                this._Data["BIC2"] = value;
            }
        }

        public string Strasse

        {
            set
            {
                this._Data["STRASSE"] = value;
            }
        }

        /// <summary>
        /// Converts the number to a string and routes it through PLZ_AN, so both properties write
        /// the same "PLZ" key and whichever setter runs last wins. Example: 80331 is stored as
        /// "80331".
        /// </summary>
        public int PLZ
        {
            set
            {
                PLZ_AN = value.ToString();
            }
        }

        //Die neuere Sage API nutzt PLZ als String anstelle des Integers
        public string PLZ_AN
        {
            set
            {
                this._Data["PLZ"] = value;
            }
        }

        public string Ort
        {
            set
            {
                this._Data["ORT"] = value;
            }
        }

        public string Land
        {
            set
            {
                this._Data["LAND"] = value;
            }
        }

        public string LKZ
        {
            set
            {
                this._Data["LKZ"] = value;
            }
        }

        public string Tel1
        {
            set
            {
                this._Data["TEL1"] = value;
            }
        }

        public string Tel2
        {
            set
            {
                this._Data["TEL2"] = value;
            }
        }

        public string Fax
        {
            set
            {
                this._Data["FAX"] = value;
            }
        }

        public string EMail
        {
            set
            {
                this._Data["EMAIL"] = value;
            }
        }

        public string Postfach
        {
            set
            {
                this._Data["POSTFACH"] = value;
            }
        }

        public string KundenNr
        {
            set
            {
                this._Data["KUNDENNR"] = value;
            }
        }

        public string FirmenBez
        {
            set
            {
                this._Data["FIRMENBEZ"] = value;
            }
        }

        public string MND_NAME
        {
            set
            {
                this._Data["MND_NAME"] = value;
            }
        }

        public string MND_STRASSE
        {
            set
            {
                this._Data["MND_STRASSE"] = value;
            }
        }

        /// <summary>
        /// Unlike PLZ, MND_PLZ is stored as an int.
        /// </summary>
        public int MND_PLZ
        {
            set
            {
                this._Data["MND_PLZ"] = value;
            }
        }

        public string MND_ORT
        {
            set
            {
                this._Data["MND_ORT"] = value;
            }
        }

        public string MND_POSTFACH
        {
            set
            {
                this._Data["MND_POSTFACH"] = value;
            }
        }

        public int MND_13B
        {
            set
            {
                this._Data["MND_13B"] = value;
            }
        }

        public string MND_RNR_MUSTER
        {
            set
            {
                this._Data["MND_RNR_MUSTER"] = value;
            }
        }

        public int MND_EU

        {
            set
            {
                this._Data["MND_EU"] = value;
            }
        }

        public int Kanzlei
        {
            set
            {
                this._Data["KANZLEI"] = value;
            }
        }

        public int FIBU
        {
            set
            {
                this._Data["FIBU"] = value;
            }
        }

        public int MandNr

        {
            set
            {
                this._Data["MANDNR"] = value;
            }
        }

        /// <summary>
        /// Writes the key "BETRIEBNR", which is spelled differently from the property name.
        /// </summary>
        public int BetriebsNr

        {
            set
            {
                this._Data["BETRIEBNR"] = value;
            }
        }

        /// <summary>
        /// Writes the key "BEZEICHNUNG", which is spelled differently from the property name.
        /// </summary>
        public string Bezeichung

        {
            set
            {
                this._Data["BEZEICHNUNG"] = value;
            }
        }

        public int ProblemFlag

        {
            set
            {
                this._Data["PROBLEMFLAG"] = value;
            }
        }

        /// <summary>
        /// UKNR holds a boxed Int64.
        /// </summary>
        public Int64 UKNR

        {
            set
            {
                this._Data["UKNR"] = value;
            }
        }

        /// <summary>
        /// Stored under "ENABLE_WFNOTES", with an underscore that the property name lacks.
        /// </summary>
        public int EnableWfNotes

        {
            set
            {
                this._Data["ENABLE_WFNOTES"] = value;
            }
        }

        #endregion
    }
}
