/*
 * Builds weighted term lists from the fields of a PersonenKontoInfo and turns them into classifier
 * parameters. It keeps one classifier domain per FIBU and mandant number, with one category per
 * account, in a ClassifierStorageMemory. Domain names have the form fibu_mandant and category
 * names NR_KANZLEI, and MatchKreditorCategory parses both back to look up an account.
 * BuildWeightedTermsFromPK supplies both the classification input and the input of
 * ComputeClassifyParams, whose thresholds AddNewKreditorCategory stores on each new category.
 * Every method of KreditorClassifier is static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using UAManagement.Fibu;
using common_cs.Classification.BasicClassifier;
using Dralalio.Context;

namespace common_cs.Classification
{
    /// <summary>
    /// Output of ComputeClassifyParams: a minimum probability threshold, a support term count and
    /// two flags chosen by the confidence level.
    /// </summary>
    public class ClassifyParams
    {
        public double dMinP_Term_Category
        {
            get;
            set;
        }
        public int iSupportTermCount
        {
            get;
            set;
        }
        public bool bUseOnlyWithTConditions
        {
            get;
            set;
        }
        public bool bUseFuzzyTSupportMatch
        {
            get;
            set;
        }

    }

    public class KreditorClassifier
    {
        /// <summary>
        /// Weight that marks a term as identifying on its own; ComputeClassifyParams counts terms
        /// with exactly this weight as unique.
        /// </summary>
        const int UNIQUE_TERM_WEIGHT = 100;
        const int NON_UNIQUE_TERM_WEIGHT = 1;

        /// <summary>
        /// HIGH, NORMAL and LOW have the values 0, 1 and 2. MatchKreditorCategory steps through
        /// them by casting its loop index, so reordering the members changes that sequence.
        /// </summary>
        public enum ClassifyConfidence
        {
            HIGH,
            NORMAL,
            LOW
        };

        public static bool MatchKreditorCategory(PersonenKontoInfo fuzzyKonto, ClassifierIndex mandantenDomain, OdbcConnection con, out PersonenKontoInfo matchedKonto, out ClassifyConfidence confidence)
        {

            confidence = ClassifyConfidence.LOW;
            matchedKonto = null;

            // BuildWeightedTermsFromPK has already dropped empty fields, so only filled fields
            // become classification terms.
            var terms = BuildWeightedTermsFromPK(fuzzyKonto);

            List<string> terms2classify = new List<string>();
            foreach (IWeightedTermClass term in terms)
            {
                terms2classify.Add(term.TermClassValue);
            }
            // Classifies on each term's TermClassValue in single-document mode, using the odds
            // estimator and the standard Laplace constant.
            Classifier.ComputeClassSupport(mandantenDomain.CreateDataInstance(terms2classify.ToArray(), TERM_CREATION_MODUS.SINGLE_DOC_TERM), mandantenDomain, Classifier.EstimatorType.Odds, Classifier.STD_LAPLACE_CONST);

            ClassifyResult result = null;
            for (int i = 0; i < 3; i++)
            {
                confidence = (ClassifyConfidence)i;

                var ret = ComputeClassifyParams(terms, confidence);

                if (result != null && result.IsClassified == true)
                    break;
            }

            if (result != null && result.IsClassified == true)
            {
                long kto;
                int iFibu, nr, kanzlei;

                // GetMandantDomainName builds domain names as fibu_mandant, so 2_00000042 parses
                // to iFibu 2 and nr 42. Any part that does not parse makes the method return
                // false.
                var arr = mandantenDomain.Domain.Name.Split('_');
                if (Int32.TryParse(arr[0], out iFibu) == false)
                    return false;
                if (Int32.TryParse(arr[1], out nr) == false)
                    return false;

                // GetKreditorCategoryName builds category names as NR_KANZLEI, and NR is parsed as
                // a long for the account number.
                arr = result.ClassifiedCategory.Name.Split('_');

                if (Int64.TryParse(arr[0], out kto) == false)
                    return false;
                if (Int32.TryParse(arr[1], out kanzlei) == false)
                    return false;


                var p = UAManagement.Fibu.PersonenKonto.GetById(nr, kanzlei, iFibu, 0, kto, UAManagement.Fibu.BUCHUNG_MODE.BUCHUNGS_KONTEN, con, false);

                matchedKonto = p;
                return true;
            }
            return false;
        }

        public static ClassifierIndex CreateMandantenDomain(FIBU fibu, int iMandantNr)
        {
            // A new ClassifierStorageMemory is created on each call. The domain is looked up by
            // name and created first if it does not exist yet.
            ClassifierStorageMemory stor = new ClassifierStorageMemory();
            String domainName = GetMandantDomainName( fibu,  iMandantNr);

            var tDomain = stor.GetDomain(domainName);
            if (tDomain == null)
            {
                stor.AddNewDomain(domainName);
                tDomain = stor.GetDomain(domainName);
            }

            return new ClassifierIndex(stor, tDomain);

        }

        private static string GetMandantDomainName(FIBU fibu, int iMandantNr)
        {
            // The mandant number is zero-padded to eight digits, so FIBU value 2 and mandant 42
            // give 2_00000042 and the second part always has a fixed width.
            return string.Format("{0}_{1}", (int)fibu, iMandantNr.ToString("00000000"));
        }
        public static bool AddNewKreditorCategory(PersonenKontoInfo pk, ClassifierIndex tIndex)
        {
            string sCategory = GetKreditorCategoryName(pk);

            // A category that already has the same NR_KANZLEI name counts as success, and its
            // thresholds are left unchanged.
            var cat = tIndex.Categories.Values.FirstOrDefault(c => c.Name == sCategory);
            if (cat != null)
                return true; //already exist ignore

            cat = tIndex.LoadOrCreateCategory(sCategory);
            // Thresholds always use HIGH confidence and only the account's own non-empty fields.
            var param = ComputeClassifyParams(BuildWeightedTermsFromPK(pk), ClassifyConfidence.HIGH);

            cat.MinSupportTValue = param.dMinP_Term_Category;
            cat.MaxSupportTCount = param.iSupportTermCount;

            return true;
        }

        public static string GetKreditorCategoryName(PersonenKontoInfo pk)
        {
            // Example: NR 4711 and KANZLEI 3 give 4711_3.
            return String.Format("{0}_{1}", pk.NR, pk.KANZLEI);
        }

        public static void DeleteKreditorCategory(PersonenKontoInfo pk, ClassifierIndex tIndex)
        {
                ClassIndex c = tIndex.GetCategory(GetKreditorCategoryName(pk));
                tIndex.DeleteCategory(c);
        }

        public static void DeleteMandantenDomain(FIBU fibu, Int32 iMandNr, OdbcConnection conn)
        {
            // Looks up the domain the same way CreateMandantenDomain does but never creates it, so
            // a missing domain means there is nothing to delete.
            ClassifierStorageMemory stor = new ClassifierStorageMemory();
            String domainName = GetMandantDomainName(fibu, iMandNr);

            var tDomain = stor.GetDomain(domainName);
            if (tDomain == null)
                return;


            var tIndex = new ClassifierIndex(stor, tDomain);

            // delete ki-entries before deleting domain to force an update over all categories in the domain
            var pks = UAManagement.Fibu.PersonenKonto.GetByMandant(iMandNr, (int)fibu, conn, false);

            foreach (var pk in pks.Result)
            {
                KreditorClassifier.DeleteKreditorCategory(pk, tIndex);
            }
            stor.DeleteDomain(tDomain.Name);
        }

        private static List<IWeightedTermClass> BuildWeightedTermsFromPK(UAManagement.Fibu.PersonenKontoInfo pk)
        {
            List<IWeightedTermClass> record = new List<IWeightedTermClass>();
            // Single identifiers get weight 100. Bank code and account number get weight 1 on
            // their own but 100 together as a collection.
            record.Add(new common_cs.Classification.BasicClassifier.WeightedTermClass("U_ST_ID", pk.U_ST_ID, UNIQUE_TERM_WEIGHT));
            record.Add(new common_cs.Classification.BasicClassifier.WeightedTermClass("STEUERNR", pk.STEUERNR, UNIQUE_TERM_WEIGHT));


            common_cs.Classification.BasicClassifier.WeightedTermClass blz = new common_cs.Classification.BasicClassifier.WeightedTermClass("BLZ", pk.BLZ, 1);
            common_cs.Classification.BasicClassifier.WeightedTermClass kto = new common_cs.Classification.BasicClassifier.WeightedTermClass("BANKKONTO", pk.BANKKONTO, 1);
            record.AddRange(new common_cs.Classification.BasicClassifier.WeightedTermClass[]{blz,kto});
            // The collection reuses the blz and kto objects from the single entries, so the same
            // instances appear twice in the record.
            record.Add(new WeightedTermClassCollection(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { blz, kto }, true, UNIQUE_TERM_WEIGHT));


            common_cs.Classification.BasicClassifier.WeightedTermClass blz2 = new common_cs.Classification.BasicClassifier.WeightedTermClass("BLZ", pk.BLZ2, 1);
            common_cs.Classification.BasicClassifier.WeightedTermClass kto2 = new common_cs.Classification.BasicClassifier.WeightedTermClass("BANKKONTO", pk.BANKKONTO2, 1);
            record.AddRange(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { blz2, kto2 });
            record.Add(new WeightedTermClassCollection(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { blz2, kto2 }, true, UNIQUE_TERM_WEIGHT));

            // IBAN and IBAN2 share the IBAN class name, just as TEL1 and TEL2 share TEL below.
            record.Add(new WeightedTermClass("IBAN", pk.IBAN, UNIQUE_TERM_WEIGHT));
            record.Add(new WeightedTermClass("IBAN", pk.IBAN2, UNIQUE_TERM_WEIGHT));

            common_cs.Classification.BasicClassifier.WeightedTermClass str = new common_cs.Classification.BasicClassifier.WeightedTermClass("STRASSE", pk.STRASSE, 1);
            // PLZ is converted with ToString, so a PLZ of 0 becomes "0", and the cleanup loop
            // below removes it.
            common_cs.Classification.BasicClassifier.WeightedTermClass plz = new common_cs.Classification.BasicClassifier.WeightedTermClass("PLZ", pk.PLZ.ToString(), 1);
            common_cs.Classification.BasicClassifier.WeightedTermClass ort = new common_cs.Classification.BasicClassifier.WeightedTermClass("ORT", pk.ORT, 1);
            common_cs.Classification.BasicClassifier.WeightedTermClass po = new common_cs.Classification.BasicClassifier.WeightedTermClass("POSTFACH", pk.POSTFACH, 1);
            record.AddRange(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { str, plz, ort, po });
            // Address pairs get weight 1, while the two triples that combine PLZ and ORT with the
            // street or PO box get weight 100.
            record.Add(new WeightedTermClassCollection(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { plz, str }, true, NON_UNIQUE_TERM_WEIGHT));
            record.Add(new WeightedTermClassCollection(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { plz, po }, true, NON_UNIQUE_TERM_WEIGHT));
            record.Add(new WeightedTermClassCollection(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { ort, str }, true, NON_UNIQUE_TERM_WEIGHT));
            record.Add(new WeightedTermClassCollection(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { ort, po }, true, NON_UNIQUE_TERM_WEIGHT));
            record.Add(new WeightedTermClassCollection(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { str, po }, true, NON_UNIQUE_TERM_WEIGHT));
            record.Add(new WeightedTermClassCollection(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { plz, ort, str }, true, UNIQUE_TERM_WEIGHT));
            record.Add(new WeightedTermClassCollection(new common_cs.Classification.BasicClassifier.WeightedTermClass[] { plz, ort, po }, true, UNIQUE_TERM_WEIGHT));


            record.Add(new common_cs.Classification.BasicClassifier.WeightedTermClass("LAND", pk.LAND, NON_UNIQUE_TERM_WEIGHT));


            record.Add(new common_cs.Classification.BasicClassifier.WeightedTermClass("TEL", pk.TEL1, UNIQUE_TERM_WEIGHT));
            record.Add(new common_cs.Classification.BasicClassifier.WeightedTermClass("TEL", pk.TEL2, UNIQUE_TERM_WEIGHT));
            record.Add(new common_cs.Classification.BasicClassifier.WeightedTermClass("EMAIL", pk.EMAIL, UNIQUE_TERM_WEIGHT));
            

            record.Add(new common_cs.Classification.BasicClassifier.WeightedTermClass("KUNDENNR", pk.KUNDENNR, UNIQUE_TERM_WEIGHT));
            record.Add(new common_cs.Classification.BasicClassifier.WeightedTermClass("FIRMENBEZ", pk.FIRMENBEZ, UNIQUE_TERM_WEIGHT));

            // Runs backwards so that RemoveAt never shifts an index still to be visited. Terms
            // that are null, empty or "0" are dropped. Inside a collection only the member is
            // removed, and the collection keeps its weight while any member is left. For example,
            // {plz, ort, str} without a street keeps weight 100 with two members.
            for (int i = record.Count - 1; i >= 0; i--)
            {

                if (record[i] is WeightedTermClassCollection)
                {
                    var wc = (WeightedTermClassCollection)record[i];
                    for (int j = wc.Count - 1; j >= 0; j--)
                    {
                        if (String.IsNullOrEmpty(wc[j].Term) == true || wc[j].Term == "0")
                        {
                            wc.RemoveAt(j);
                        }
                    }
                    if (wc.Count == 0)
                        record.RemoveAt(i);
                }
                else if (record[i] is WeightedTermClass)
                {
                    var wt = (WeightedTermClass)record[i];
                    if (String.IsNullOrEmpty(wt.Term) == true || wt.Term == "0")
                    {
                        record.RemoveAt(i);
                    }
                }
            }

            return record;
        }

        public static ClassifyParams ComputeClassifyParams(List<IWeightedTermClass> terms, ClassifyConfidence confidence = ClassifyConfidence.HIGH)
        {
            var param = new ClassifyParams();
            int iUniqueCount = 0;
            int iMaxWeightsSum = 0;
            foreach (IWeightedTermClass t in terms)
            {
                if (t.Weight == UNIQUE_TERM_WEIGHT)
                    iUniqueCount++;
                iMaxWeightsSum += t.Weight;
            }

            // The threshold is 100 divided by the total weight, minus 0.005; weights summing to
            // 250 give 0.4 - 0.005 = 0.395. An empty list gives a sum of 0, and since this is
            // double division the result is positive infinity, not an exception.
            param.dMinP_Term_Category = 100.0 / iMaxWeightsSum - 0.005; ;

            // Counts only terms weighted exactly 100, collections included.
            param.iSupportTermCount = iUniqueCount;


            switch (confidence)
            {
                // LOW drops the support term condition and leaves bUseFuzzyTSupportMatch at its
                // default false. NORMAL and HIGH both require the condition and differ only in
                // fuzzy matching.
                case ClassifyConfidence.LOW:
                    param.bUseOnlyWithTConditions = false;
                    break;
                case ClassifyConfidence.NORMAL:
                    param.bUseOnlyWithTConditions = true;
                    param.bUseFuzzyTSupportMatch = true;
                    break;
                case ClassifyConfidence.HIGH:
                    param.bUseOnlyWithTConditions = true;
                    param.bUseFuzzyTSupportMatch = false;
                    break;
            }

            return param;
        }
    }
}
