/*
 * Replays stored invoice documents through the classifier one at a time, first measuring how it
 * classifies each document it has not yet seen and then training it on that document. Start reads
 * the SYS_SUCHTAB rows whose ARO matches '%:%:RECHNUNGEN' and that have no SYS_KI_STATISTIC row
 * with a matching DOC_UID. For each row it builds a data instance from the cleaned full text,
 * calls ClassifyTest once per confidence level, and then updates the index with the document's ARO
 * as the category. Each test and the training step are logged through AddNewStatisticEntry on a
 * second connection. The progress counters, the running average step time and the Abort flag are
 * shared with the caller, who is notified through TraningStepCompleted and Completed.
 */
#region System
using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using common_cs.Classification.BasicClassifier;
#endregion

namespace common_cs.Classification
{
    public class ArcOfflineTrainer
    {
        /// <summary>
        /// This index is both classified against and updated. Its Source must be a
        /// ClassifierStorageDB for Start to get past its setup.
        /// </summary>
        private ClassifierIndex _ClassifierIndex = null;
        private string _sConn = "";
        private CClassifierSettings _settings = null;
        /// <summary>
        /// Counts the documents whose processing threw. Start does not reset it, so it accumulates
        /// across runs.
        /// </summary>
        private int _iErrorCount = 0;
        private Boolean _bAbort = false;

        /// <summary>
        /// Running average of the time per document in Stopwatch ticks, with the previous average
        /// weighted by at most 50; see the update in Start.
        /// </summary>
        private Int64 _lAveStapTicks = 0;
        private int _iCurCount = 0;
        /// <summary>
        /// Number of pending rows counted before the loop. Rows skipped for a short ARO are
        /// included here but never advance CurCount, so CurCount can end below it.
        /// </summary>
        private int _iTotalCount = 0;

        public ArcOfflineTrainer(string sConn, ClassifierIndex tIndex, CClassifierSettings settings)
        {
            _ClassifierIndex = tIndex;
            _sConn = sConn;
            _settings = settings;
        }

        public int ErrorCount
        {
            get { return _iErrorCount; }
        }

        /// <summary>
        /// Read after each document in Start; setting it, for example from a TraningStepCompleted
        /// handler, stops the run once the current document is done.
        /// </summary>
        public Boolean Abort
        {
            get { return _bAbort; }
            set { _bAbort = value; }
        }

        public Int64 AveStapTicks
        {
            get 
            { 
                return _lAveStapTicks; 
            }
        }

        public int CurCount
        {
            get { return _iCurCount; }
        }

        public int TotalCount
        {
            get { return _iTotalCount; }
        }

        /// <summary>
        /// Raised on the thread running Start after every document that passed the ARO check,
        /// whether its processing succeeded or threw.
        /// </summary>
        public event EventHandler<EventArgs> TraningStepCompleted;
        public event EventHandler<EventArgs> Completed;

        #region Private methods
        /// <summary>
        /// Classifies an already built data instance with the given settings, times only the
        /// Classify call, prints the outcome to the console and writes one statistic row. The
        /// training duration passed in is recorded unchanged.
        /// </summary>
        private void ClassifyTest(OdbcConnection conn2, CClassifierSettings settings, String sARO, String sDocUID, ClassifierDataInstance dataInstance, TimeSpan tsTrainingDuration, TimeSpan tsTermBuildDuration)
        {
            Stopwatch sw = new Stopwatch();

            // Test classification
            sw.Start();
            ClassifyResult res = Classifier.Classify(dataInstance, _ClassifierIndex, settings);
            sw.Stop();
            TimeSpan tsClassifyDuration = new TimeSpan(sw.Elapsed.Ticks);

            String sClassifiedCategory = String.Empty;
            Boolean bTrueCat = false;
            if (res.IsClassified)
            {
                sClassifiedCategory = res.ClassifiedCategory.Name;
                // Compares the whole ARO string with the category name, ignoring case. A result
                // counts as true only when the two are equal in full.
                bTrueCat = sARO.ToUpper() == sClassifiedCategory.ToUpper();
            }

            if (res.IsClassified)
            {
                if (bTrueCat)
                {
                    System.Console.WriteLine("True Classified: {0}", sClassifiedCategory);
                }
                else
                {
                    System.Console.WriteLine("False Classified: {0} , true cat {1}", sClassifiedCategory, sARO);
                }
            }
            else
            {
                System.Console.WriteLine("Not Classified: {0} ", sARO);
            }
            // The statistic modus combines the confidence level and the estimator: it is the
            // enum's integer value, plus 10 for Bernoulli, so a level with value 2 under Bernoulli
            // is stored as 12. Start only uses Odds.
            int iClassifyModus = (int)settings.ClassifyConfidence;

            if (settings.EstimatorType == Classifier.EstimatorType.Bernoulli)
            {
                iClassifyModus = 10 + iClassifyModus;
            }

            AddNewStatisticEntry(conn2, sDocUID, sClassifiedCategory, bTrueCat, res.IsClassified, tsClassifyDuration, tsTrainingDuration, tsTermBuildDuration, iClassifyModus, dataInstance.ClassifyTerms.Count);
        }

        /// <summary>
        /// Writes one row to SYS_KI_STATISTIC. A null or empty category is passed through
        /// unchanged, so unclassified results are stored with an empty category.
        /// </summary>
        public void AddNewStatisticEntry(OdbcConnection conn, String sDocUID, String sCategory, Boolean bTrueCategory, Boolean bPositiveClassify, TimeSpan tsClassifyDuration,
            TimeSpan tsTrainingDuration, TimeSpan tsTermBuildDuration, int iClassifyModus, int iDocTermCount)
        {
            try
            {
                if (!String.IsNullOrEmpty(sCategory))
                {
                    sCategory = sCategory.ToUpper();
                }

                // The ten values are positional, so the AddWithValue order below must match the
                // table's column order.
                OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_KI_STATISTIC VALUES(?,?,?,?,?,?,?,?,?,?)", conn);
                cmd.Parameters.AddWithValue("", sDocUID);
                cmd.Parameters.AddWithValue("", iClassifyModus);

                cmd.Parameters.AddWithValue("", sCategory);

                cmd.Parameters.AddWithValue("", bTrueCategory);
                cmd.Parameters.AddWithValue("", bPositiveClassify);
                // Durations are stored as whole milliseconds; the fractional part is truncated.
                cmd.Parameters.AddWithValue("", (int)(tsClassifyDuration.TotalMilliseconds));
                cmd.Parameters.AddWithValue("", (int)(tsTrainingDuration.TotalMilliseconds));
                cmd.Parameters.AddWithValue("", (int)(tsTermBuildDuration.TotalMilliseconds));
                cmd.Parameters.AddWithValue("", DateTime.Now);
                cmd.Parameters.AddWithValue("", iDocTermCount);
                // Any exception is swallowed, so the caller gets no sign that a row was not
                // written.
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {

            }
        }
        #endregion

        public void Start()
        {
            // Resets progress for a new run. ErrorCount is deliberately left as it is.
            _lAveStapTicks = 0;
            _iCurCount = 0;
            _iTotalCount = 0;
            _bAbort = false;

            OdbcConnection conn = null;
            OdbcConnection conn2 = null;
            try
            {
                conn = new OdbcConnection(_sConn);
                conn.Open();
                

                // A second connection carries the statistic inserts while the open reader keeps
                // conn busy.
                conn2 = new OdbcConnection(_sConn);
                conn2.Open();

                // Rechnungen
                OdbcCommand cmdTotCount = new OdbcCommand("select COUNT(*) from SYS_SUCHTAB LEFT JOIN SYS_KI_STATISTIC ON SYS_SUCHTAB.UID_THIS=SYS_KI_STATISTIC.DOC_UID WHERE SYS_KI_STATISTIC.DOC_UID is NULL and SYS_SUCHTAB.ARO like '%:%:RECHNUNGEN'", conn);
                cmdTotCount.CommandTimeout = 60;
                // A count that does not parse as an int leaves TotalCount at 0.
                if (!int.TryParse(cmdTotCount.ExecuteScalar().ToString(), out _iTotalCount))
                {
                    _iTotalCount = 0;
                }
                // Uses the same filter as the count, ordered with the newest A_DATUM first.
                // Documents already logged under their UID are excluded, so a later Start
                // continues with the rest.
                OdbcCommand cmd = new OdbcCommand("select UID_THIS, A_DATUM, ARO, VOLLTEXT from SYS_SUCHTAB LEFT JOIN SYS_KI_STATISTIC ON SYS_SUCHTAB.UID_THIS=SYS_KI_STATISTIC.DOC_UID WHERE SYS_KI_STATISTIC.DOC_UID is NULL  and SYS_SUCHTAB.ARO like '%:%:RECHNUNGEN' ORDER BY A_DATUM desc, A_ZEIT", conn);
                cmd.CommandTimeout = 60;
                OdbcDataReader reader = cmd.ExecuteReader();

                // For any other source type the cast yields null. The call below then throws and
                // ends the run in the outer catch.
                var idxClassifierDB = _ClassifierIndex.Source as ClassifierStorageDB;
                idxClassifierDB.OpenConnectionPool();
                idxClassifierDB.ClassifyCacheWriteBackModus = true;

                while (reader.Read())
                {
                    Stopwatch swGlobal = new Stopwatch();
                    swGlobal.Start();

                    Stopwatch swTermBuild = new Stopwatch();
                    Stopwatch swTraining = new Stopwatch();


                    //
                    // Get document data
                    //
                    try
                    {
                        string sDocText = reader["VOLLTEXT"].ToString();
                        String sDocAro = reader["ARO"].ToString();
                        // AROs with fewer than three colon-separated parts are skipped. Here
                        // continue also bypasses the timing, the CurCount increment, the step
                        // event and the abort check below.
                        if (sDocAro.Split(new char[] { ':' }).Length < 3)
                            continue;

                        String sDocUID = reader["UID_THIS"].ToString();

                        if (!String.IsNullOrEmpty(sDocText))
                        {
                            // Page markers become spaces, and everything from the first IDX:::IDX
                            // marker onward is cut off, so only the body text reaches term
                            // building.
                            sDocText = sDocText.Replace(":::END_PAGE:::", " ");
                            int iIndexIndex = sDocText.IndexOf("IDX:::IDX");
                            if (iIndexIndex >= 0)
                            {
                                sDocText = sDocText.Substring(0, iIndexIndex);
                            }
                        }
                        //
                        // Actual training
                        //
                        swTermBuild.Start();
                        
                        ClassifierDataInstance d = _ClassifierIndex.CreateDataInstance(sDocText, TERM_CREATION_MODUS.SUPPORT_TERM_PROJECTION_COMBINED);
                        swTermBuild.Stop();
                        TimeSpan tsTermBuild = new TimeSpan(swTermBuild.Elapsed.Ticks);
                        

                        // A fresh Odds settings object is used for the tests. Its confidence is
                        // changed before each of the six calls, and each call writes its own row.
                        CClassifierSettings settings = new CClassifierSettings();
                        settings.EstimatorType = Classifier.EstimatorType.Odds;
                        settings.ClassifyConfidence = ClassifyConfidence.LOW;
                        // Test classification without the document
                        ClassifyTest(conn2, settings, sDocAro, sDocUID, d, new TimeSpan(0), tsTermBuild);
                        settings.ClassifyConfidence = ClassifyConfidence.NORMAL;
                        // Test classification without the document
                        ClassifyTest(conn2, settings, sDocAro, sDocUID, d, new TimeSpan(0), tsTermBuild);
                        settings.ClassifyConfidence = ClassifyConfidence.HIGH;
                        // Test classification without the document
                        ClassifyTest(conn2, settings,sDocAro, sDocUID, d, new TimeSpan(0), tsTermBuild);
                        settings.ClassifyConfidence = ClassifyConfidence.VERY_HIGH;
                        // Test classification without the document
                        ClassifyTest(conn2, settings, sDocAro, sDocUID, d, new TimeSpan(0), tsTermBuild);
                        settings.ClassifyConfidence = ClassifyConfidence.PROJECTION;
                        // Test classification without the document
                        ClassifyTest(conn2, settings, sDocAro, sDocUID, d, new TimeSpan(0), tsTermBuild);
                        settings.ClassifyConfidence = ClassifyConfidence.PROJECTION_2;
                        // Test classification without the document
                        ClassifyTest(conn2, settings, sDocAro, sDocUID, d, new TimeSpan(0), tsTermBuild);

                        // Training runs only after the six tests, so every test sees the index
                        // before this document has been learned.
                        swTraining.Restart();
                        _ClassifierIndex.Update(d, sDocAro.ToString(), 0.9, 0.8, 10, false);
                        swTraining.Stop();
                        TimeSpan tsTraining = new TimeSpan(swTraining.Elapsed.Ticks);


                        // Training row: modus -1 sets it apart from the test rows, the category is
                        // the ARO, both flags are true, the classify time is zero and the term
                        // count comes from UpdateTerms.
                        AddNewStatisticEntry(conn2, sDocUID, sDocAro, true, true, new TimeSpan(0), tsTraining, tsTermBuild, -1, d.UpdateTerms.Count);
                    }
                    catch (Exception)
                    {
                        // A failing document is counted, and the loop continues with the next row.
                        _iErrorCount++;
                    }
                    // signalizing the next out
                    swGlobal.Stop();
                    int count = Math.Min(_iCurCount, 50);
                    // Running average example: for the first step CurCount is 0, so the average
                    // equals the elapsed ticks. Later, with an average of 100, CurCount 60 (capped
                    // to 50) and a step of 151 ticks, the result is (50*100+151)/51 = 101 in
                    // integer division.
                    _lAveStapTicks = (count * _lAveStapTicks + swGlobal.Elapsed.Ticks) / (count + 1);
                    _iCurCount++;

                    if (TraningStepCompleted != null)
                        TraningStepCompleted(this, new EventArgs());

                    // Abort is checked only between documents, so the current one always finishes
                    // first.
                    if (_bAbort)
                    {
                        // aktrive process abortation
                        (_ClassifierIndex.Source as ClassifierStorageDB).CancelFlushProcess();
                        break;
                    }
                }

                // waiting the process completed
                (_ClassifierIndex.Source as ClassifierStorageDB).WaitForCompleted();

                // The pool is closed only after the pending writes have finished, both on a normal
                // end and after an abort.
                _ClassifierIndex.Source.CloseConnectionPool();
            }
            catch (Exception e)
            {
                // Any failure outside a single document ends the run and is shown to the user;
                // Completed is still raised afterwards.
                MessageBox.Show(String.Format("Systemfehler: {0}", e.Message), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (conn2 != null)
                    conn2.Dispose();
                if (conn != null)
                    conn.Dispose();
            }

            if (Completed != null)
            {
                Completed(this, new EventArgs());
            }
        }
    }
}
