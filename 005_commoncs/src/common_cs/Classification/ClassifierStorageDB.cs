/*
 * Stores classifier terms, categories and domains in the SYS_KI_TERMS, SYS_KI_CATEGORIES and
 * SYS_KI_DOMAIN tables through ODBC. Reads, deletes and the creation of domains and categories run
 * at once on the standard connection, which Open and Close manage unless connection-pool mode is
 * on. Term adds, term updates and category updates become CacheItem records in a concurrent queue
 * instead. UpdateDB then enqueues a job on the sequence processor, whose handler drains the queue
 * in batches over a second connection and writes the latest command for each key. Callers either
 * wait for that flush or, in write-back mode, return at once and see a failed flush as an
 * exception on a later change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Data;
using UAManagement.Helpers;
using System.Collections.Concurrent;

namespace common_cs.Classification
{
    public class ClassifierStorageDB : IClassifierStorage
    {
        /// <summary>
        /// Count of dequeued items (duplicates included) after which a flush batch may close, but
        /// only at the next category item, at the cancel flag, or when the queue runs empty.
        /// </summary>
        private const int UPDATE_BAG_SIZE = 100000;
        /// <summary>
        /// Queue length above which UpdateDB, in write-back mode, sleeps the caller in one-second
        /// steps until the background flush has drained the queue below it.
        /// </summary>
        private const Int32 FLUSH_THROTTLING_TRESHHOLD = 150000;


        private bool _ConnectionPoolMode; //caller can select this if many iterativ open and close processes are expected
                                          
        /// <summary>
        /// Used only by the background flush, which opens it at the start of each flush and closes
        /// it at the end, so the flush never shares _ConnectionStd with foreground calls.
        /// </summary>
        private OdbcConnection _ConnectionCacheWriteBack;
        private OdbcConnection _ConnectionStd;
        /// <summary>
        /// Stays DateTime.MinValue until the first flush; afterwards holds the timestamp of the
        /// last command tried, whether or not it succeeded.
        /// </summary>
        private DateTime _LastExecutedFlushCommand = DateTime.MinValue;

        public DateTime LastExecutedFlushCommand
        {
            get
            {
                return this._LastExecutedFlushCommand;
            }
        }
        private SequenceProcessQuee<Object> _SequenceProcess = new SequenceProcessQuee<object>();
        private bool _ClassifyCacheWriteBackModus = false;
        private bool _bCancelFlushProcess = false;
        /// <summary>
        /// Set by the background handler and read and reset by UpdateDB, so a failure is reported
        /// to whichever caller reaches that check next.
        /// </summary>
        private bool _bFlushFailed = false;

        private ConcurrentQueue<CacheItem> _CacheItems = new ConcurrentQueue<CacheItem>();

        /// <summary>
        /// Both connections take the same DSN string and neither is opened here; the standard one
        /// waits for Open, the write-back one for the first flush.
        /// </summary>
        public ClassifierStorageDB(string sDSN)
        {
            this._ConnectionStd = new OdbcConnection(sDSN);
            this._ConnectionCacheWriteBack = new OdbcConnection(sDSN);
            _SequenceProcess.ProcessingJob += new EventHandler<JobProcessingEventArgs<Object>>(sequenceProcess_ProcessingJob);
            _SequenceProcess.AllowDuplicateJobs = true;
        }

        /// <summary>
        /// Runs on the sequence processor for each enqueued job; the null job payload is ignored,
        /// because every run drains whatever is in _CacheItems at that moment.
        /// </summary>
        void sequenceProcess_ProcessingJob(object sender, JobProcessingEventArgs<object> e)
        {
            if (this._bCancelFlushProcess == false)
            {
                try
                {
                    if (!FlushClassifyUpdates(Int32.MaxValue))
                        this._bFlushFailed = true;
                }
                catch (OdbcException)
                {
                    // The write-back connection could not be opened; the queue stays for the next
                    // flush.
                    this._bFlushFailed = true;
                }
            }
        }

        public void Open()
        {
            // In pool mode the connection stays open across calls, so the caller's Open and Close
            // pairs cost nothing.
            if (this._ConnectionPoolMode == true)
                return;

            if (this._ConnectionStd.State != ConnectionState.Open)
                this._ConnectionStd.Open();
        }
        public void Close()
        {
            if (this._ConnectionPoolMode == true)
                return;

            if (this._ConnectionStd.State == ConnectionState.Open)
                this._ConnectionStd.Close();
        }
        /// <summary>
        /// Reports only the standard connection; the write-back connection is open only while a
        /// flush runs.
        /// </summary>
        public bool IsOpen()
        {
            return this._ConnectionStd.State == ConnectionState.Open;
        }


        /// <summary>
        /// all open and close opertions on this instance will be ignored
        /// </summary>
        public void OpenConnectionPool()
        {
            // Open runs before the flag is set, because Open returns at once when pool mode is
            // already on.
            Open();
            this._ConnectionPoolMode = true;
        }
        /// <summary>
        /// closes the connection and set IClassifierStorage.Close() operations valid
        /// </summary>
        public void CloseConnectionPool()
        {
            // The flag is cleared first, otherwise Close would see pool mode and leave the
            // connection open.
            this._ConnectionPoolMode = false;
            Close();
        }


        //============================================================================
#region remote call implementation
        public void ExecutePruning()
        {
            // Deletes every term whose STATISTIC text, cast to varchar(100), is shorter than 20
            // characters and ends in 'N:1'; it runs at once on the standard connection, not
            // through the queue.
            string sSql = " delete FROM SYS_KI_TERMS where LEN(CAST(statistic AS varchar(100))) < 20 AND statistic like '%N:1'";
            OdbcCommand cmd = new OdbcCommand(sSql, this._ConnectionStd);

            cmd.ExecuteScalar();
        }
#endregion

        /// <summary>
        /// if true, modification operations on IClassifierStorage (Classifier) will be saved in cache and transfered from an other thread in the backgroud
        /// </summary>
        public bool ClassifyCacheWriteBackModus 
        {
            get
            {
                return this._ClassifyCacheWriteBackModus;
            }
            set
            {
                _ClassifyCacheWriteBackModus = value;
            }
        }

        /// <summary>
        /// discards all records to be flushed in the flush queue
        /// </summary>
        public void CancelFlushProcess()
        {
            // While the flag is set, pending jobs skip their flush and a running flush stops after
            // its current batch; it is cleared only after the processor has finished all jobs.
            this._bCancelFlushProcess = true;
            WaitForCompleted();
            this._bCancelFlushProcess = false;
        }

        // internal for internal remote process only
        internal void WaitForCompleted()
        {
            _SequenceProcess.WaitForCompleted();
        }

        /// <summary>
        /// Returns false when at least one queued command failed; an OdbcException from opening the
        /// connection instead propagates to the caller.
        /// </summary>
        private bool FlushClassifyUpdates(int iMaxFlushItemCount = int.MaxValue)
        {
            bool bResult = false;

            _ConnectionCacheWriteBack.Open();

            int iCounter = 0;
            do
            {

                // One batch: each key holds its merged item, so a term changed several times in a
                // batch costs one statement.
                Dictionary<String, CacheItem> idic = new Dictionary<String, CacheItem>();
                CacheItem item;
                int i = 0;
                while ((_CacheItems.TryDequeue(out item)))
                {
                    CacheItem ci;

                    // The merged item keeps the newest SQL but the oldest bIsExist and timestamp.
                    // Example: term x queued as insert, then as update, gives one item with the
                    // update's data and bIsExist false, so the new row is written with INSERT.
                    if (idic.TryGetValue(item.sKey, out ci))
                    {
                        // item also found in idic take ci and update last timestamp and remove old item
                        item.bIsExist = ci.bIsExist;
                        item.dtCommandTimeStamp = ci.dtCommandTimeStamp;
                        idic.Remove(ci.sKey);
                    }
                    idic.Add(item.sKey, item);
                    // Below the bag size and without cancel, dequeuing goes on. Past it, or after
                    // cancel, the batch closes only at a category item (bIsCompletedAction), so
                    // 100000 term items followed by a category at position 100005 give one batch
                    // of 100005.
                    if (++i < UPDATE_BAG_SIZE && this._bCancelFlushProcess == false)
                        continue;
                    if (item.bIsCompletedAction == true)
                        break;
                }

                // bIsExist selects UPDATE over INSERT; a failed statement only marks the result
                // and the remaining items still run.
                foreach (CacheItem val in idic.Values)
                {
                    string sCmd = val.sInsertCmd;
                    if (val.bIsExist == true)
                        sCmd = val.sUpdateCmd;

                    if (!ExecuteCmd(sCmd, _ConnectionCacheWriteBack))
                        bResult = true;
                    _LastExecutedFlushCommand = val.dtCommandTimeStamp;
                    // On cancel, the batch stops at a category item; items dequeued into the batch
                    // but not yet written are lost with it.
                    if (this._bCancelFlushProcess == true && val.bIsCompletedAction == true)
                        break;
                }

            } while (iCounter++ < iMaxFlushItemCount && this._bCancelFlushProcess == false && _CacheItems.Count > 0);

            _ConnectionCacheWriteBack.Close();
            // bResult is set when a command failed, so this returns false then.
            return !bResult;
        }

        /// <summary>
        /// Any database error is swallowed and reported only as false. A failing queued command is
        /// therefore skipped, and the flush goes on with the rest but reports the failure.
        /// </summary>
        private bool ExecuteCmd(string sSQLCmd, OdbcConnection conn)
        {
            try
            {
                OdbcCommand cmd = new OdbcCommand(sSQLCmd, conn);

                cmd.ExecuteScalar();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Doubles single quotes so values fit inside the quoted literals of the queued SQL; null
        /// stays null and String.Format then writes it as an empty string.
        /// </summary>
        private static string EscapeSqlString(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public TERM_DATA GetTerm(String sTermName)
        {
            string sSql = "SELECT * FROM SYS_KI_TERMS WHERE NAME=?";

            OdbcCommand cmd = new OdbcCommand(sSql, this._ConnectionStd);
            // ODBC binds the ? placeholders by position, so the parameter name has no effect; null
            // becomes an empty string.
            cmd.Parameters.AddWithValue("@NAME", sTermName ?? String.Empty);

            OdbcDataReader reader = cmd.ExecuteReader();

            TERM_DATA result = null;

            // Only the first matching row is read; null is returned when no term has that name.
            if (reader.Read())
            {
                result = new TERM_DATA();

                result.T_NAME = reader["NAME"].ToString();
                result.T_CLASS = reader["T_CLASS"].ToString();
                result.T_DATA = reader["STATISTIC"].ToString();
            }
            reader.Close();

            return result;

        }

        public TERM_DATA[] GetTerms(String sTermClass)
        {
            string sSql = "SELECT * FROM SYS_KI_TERMS WHERE T_CLASS = ?";
            List<TERM_DATA> resultset = new List<TERM_DATA>();

            OdbcCommand cmd = new OdbcCommand(sSql, this._ConnectionStd);
            cmd.Parameters.AddWithValue("@T_CLASS", sTermClass ?? String.Empty);

            OdbcDataReader reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                TERM_DATA result;
                result = new TERM_DATA();

                result.T_NAME = reader["NAME"].ToString();
                result.T_CLASS = reader["T_CLASS"].ToString();
                result.T_DATA = reader["STATISTIC"].ToString();
                resultset.Add(result);
            }
            reader.Close();

            return resultset.ToArray();

        }

        public TERM_DATA[] GetTerms(ClassIndex cat)
        {
            // Matches terms whose STATISTIC text holds this category's marker; for DomainID 3 and
            // ID 7 the pattern is '%D:3 C:7 N:%'.
            var sSql = String.Format("SELECT * FROM SYS_KI_TERMS WHERE STATISTIC LIKE '%D:{0} C:{1} N:%'", cat.DomainID, cat.ID);
            List<TERM_DATA> resultset = new List<TERM_DATA>();

            OdbcCommand cmd = new OdbcCommand(sSql, this._ConnectionStd);

            OdbcDataReader reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                TERM_DATA result;
                result = new TERM_DATA();

                result.T_NAME = reader["NAME"].ToString();
                result.T_CLASS = reader["T_CLASS"].ToString();
                result.T_DATA = reader["STATISTIC"].ToString();
                resultset.Add(result);
            }

            reader.Close();

            return resultset.ToArray();
        }

        /// <summary>
        /// Builds both the UPDATE and the INSERT text up front, because merging in the flush may
        /// switch which one runs; LAST_ACCESS gets only the date, while the timestamp keeps the
        /// full time.
        /// </summary>
        private void AddTermCatchItem(TERM_DATA term, bool bUpdateCase)
        {
            CacheItem item = new CacheItem();
            var dt = DateTime.Now;
            item.dtCommandTimeStamp = dt;
            String timestsmp = dt.ToString("yyyy-MM-dd");
            item.sUpdateCmd = String.Format("UPDATE SYS_KI_TERMS SET STATISTIC='{0}', LAST_ACCESS='{2}', T_CLASS='{3}' WHERE NAME='{1}'", EscapeSqlString(term.T_DATA), EscapeSqlString(term.T_NAME), timestsmp, EscapeSqlString(term.T_CLASS));
            item.sInsertCmd = String.Format("INSERT INTO SYS_KI_TERMS (NAME,STATISTIC,LAST_ACCESS,T_CLASS) VALUES('{0}','{1}','{2}','{3}')", EscapeSqlString(term.T_NAME), EscapeSqlString(term.T_DATA), timestsmp, EscapeSqlString(term.T_CLASS));

            item.bIsExist = bUpdateCase;
            // Keying by term name is what lets the flush merge repeated changes to one term.
            item.sKey = term.T_NAME; //add or update term generates a key==T_NAME
            item.bIsCompletedAction = false;

            this._CacheItems.Enqueue(item);
        }

        /// <summary>
        /// In write-back mode it returns without waiting and only throttles the queue length.
        /// Otherwise it blocks until the flush has finished, so the change is in the database on
        /// return. A flush that failed to write a change throws here; in write-back mode at the
        /// next call.
        /// </summary>
        void UpdateDB()
        {
            // damit beim BulkModus die Queue nicht zu stark ansteigt (nimmt usw sehr viel Speicher in Anspruch
            if (this._ClassifyCacheWriteBackModus == true)
            {
                // Only write-back callers are held here; in the other mode the caller waits for
                // the whole flush anyway.
                while (_CacheItems.Count > FLUSH_THROTTLING_TRESHHOLD)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                //every immediate update needs to reset stored duplicate caching items to prevend a new execution cmd
                //cyclic update inside the backround process should not reset the flush cmd duplicate checker
                if (this._SequenceProcess.IncommingJobs.Count == 0)
                    this._SequenceProcess.EnqueueJob(null);
            }
            else
            {
                // The caller blocks until the processor has finished this and every earlier job,
                // so the queue has been drained on return.
                this._SequenceProcess.EnqueueJob(null);
                this._SequenceProcess.WaitForCompleted();
            }
            // The flag also catches a failure from an earlier background flush, so a caller may
            // see an error caused by another change.
            if (this._bFlushFailed)
            {
                this._bFlushFailed = false;
                throw new Exception("Die Klassifizierungsdaten konnten nicht in die Datenbank geschrieben werden.");
            }
        }

        /// <summary>
        /// The change is queued like any other and written on the next flush, not on the standard
        /// connection.
        /// </summary>
        public void UpdateTerm(TERM_DATA term)
        {
            AddTermCatchItem(term, true);
            UpdateDB();
        }

        public void AddNewTerm(TERM_DATA term)
        {
            AddTermCatchItem(term, false);
            UpdateDB();
        }

        /// <summary>
        /// Category updates are queued with the term changes; ID and DocCount go into the SQL
        /// unquoted as formatted numbers, the text fields escaped.
        /// </summary>
        public void UpdateCategory(ClassIndex cat)
        {
            CacheItem item = new CacheItem();
            var dt = DateTime.Now;
            String timestsmp = dt.ToString("yyyy-MM-dd");
            item.sUpdateCmd = String.Format("UPDATE SYS_KI_CATEGORIES SET NAME='{0}', DOC_COUNT={1}, SUPPORT_T_CONDITION='{3}', PARAMETER='{4}'  WHERE ID={2}", EscapeSqlString(cat.Name), cat.DocCount, cat.ID, EscapeSqlString(SupportTermIndex.ConvertDataToString(cat.SupportTerms)), EscapeSqlString(cat.SupportVectorRunningVarianceState.GetDataAsString()));
            item.bIsExist = true;
            item.sKey = ClassIndex.BuildCategoryUID(cat); //AddCategory() operation not cached, to bulid up the right key a new suffix is needed
            // Marks this item as a point where a flush batch may end.
            item.bIsCompletedAction = true;
            item.dtCommandTimeStamp = dt;

            this._CacheItems.Enqueue(item);
            UpdateDB();
        }

        /// <summary>
        /// Runs directly on the standard connection, so the new ID is set on cat before the method
        /// returns and later queued updates can address the row by ID.
        /// </summary>
        public void AddNewCategory(ClassIndex cat)
        {
            OdbcCommand cmd = new OdbcCommand(
                "INSERT INTO SYS_KI_CATEGORIES (DOMAIN_ID, NAME, DOC_COUNT, SUPPORT_T_CONDITION, PARAMETER) VALUES(?,?,?,?,?)", this._ConnectionStd);
            cmd.Parameters.AddWithValue("@DOMAIN_ID", cat.DomainID);
            cmd.Parameters.AddWithValue("@NAME", cat.Name ?? String.Empty);
            cmd.Parameters.AddWithValue("@DOC_COUNT", cat.DocCount);
            cmd.Parameters.AddWithValue("@SUPPORT_T_CONDITION", SupportTermIndex.ConvertDataToString(cat.SupportTerms) ?? String.Empty);
            cmd.Parameters.AddWithValue("@PARAMETER", cat.SupportVectorRunningVarianceState.GetDataAsString() ?? String.Empty);
            cmd.ExecuteScalar();

            // The new ID is read back by name and domain. This assumes category names are unique
            // within a domain; if not, ExecuteScalar returns the first match.
            cmd = new OdbcCommand("SELECT ID FROM SYS_KI_CATEGORIES WHERE NAME=? and DOMAIN_ID=?", this._ConnectionStd);
            cmd.Parameters.AddWithValue("@NAME", cat.Name ?? String.Empty);
            cmd.Parameters.AddWithValue("@DOMAIN_ID", cat.DomainID);

            // The cast works only if the driver returns a boxed Int32 for the ID column.
            cat.ID = (int)(cmd.ExecuteScalar());

        }

        public List<ClassIndex> GetCategories(int domainID)
        {
            // The integer domain ID is formatted straight into the SQL text.
            string sSql = String.Format("SELECT * FROM SYS_KI_CATEGORIES WHERE DOMAIN_ID={0}", domainID);

            OdbcCommand cmd = new OdbcCommand(sSql, this._ConnectionStd);

            OdbcDataReader reader = cmd.ExecuteReader();
            List<ClassIndex> idxResult = new List<ClassIndex>();
            while (reader.Read())
            {
                ClassIndex ci = new ClassIndex();
                ci.DomainID = domainID;
                ci.ID = Convert.ToInt32(reader["ID"]);
                ci.Name = reader["NAME"].ToString();
                ci.DocCount = Convert.ToInt32(reader["DOC_COUNT"]);

                // Each optional column is applied only when it holds a string, so a DBNull leaves
                // the value the new ClassIndex already has.
                Object oSupportTerms = reader["SUPPORT_T_CONDITION"];
                if (oSupportTerms is String)
                {
                    ci.SupportTerms = SupportTermIndex.ConvertDataFromString((String)oSupportTerms);
                }

                Object oParam = reader["PARAMETER"];
                if (oParam is String)
                {
                    ci.SupportVectorRunningVarianceState.SetDataFromString((string)oParam);
                }

                // Marks the category as loaded from the table.
                ci.IsPersistent = true;

                idxResult.Add(ci);
            }

            reader.Close();
            return idxResult;

        }

        public BasicClassifier.Domain GetDomain(string sDomainName)
        {
            OdbcCommand cmd = new OdbcCommand(
                "SELECT ID FROM SYS_KI_DOMAIN WHERE NAME=?", this._ConnectionStd);
            cmd.Parameters.AddWithValue("@NAME", sDomainName ?? String.Empty);

            Object oResult = cmd.ExecuteScalar();
            BasicClassifier.Domain domResult = null;

            // Returns null when no domain has that name, and also when the ID column comes back as
            // a type other than Int32.
            if (oResult != null && oResult is Int32)
            {
                domResult = new BasicClassifier.Domain(sDomainName, (Int32)oResult);
            }
            return domResult;

        }

        /// <summary>
        /// No ID is returned; callers read it back through GetDomain.
        /// </summary>
        public void AddNewDomain(string sDomainName)
        {
            OdbcCommand cmd = new OdbcCommand(
                "INSERT INTO SYS_KI_DOMAIN (NAME) VALUES(?)", this._ConnectionStd);
            cmd.Parameters.AddWithValue("@NAME", sDomainName ?? String.Empty);

            cmd.ExecuteScalar();
        }

        /// <summary>
        /// Runs immediately on the standard connection, so it is not ordered against changes to the
        /// same term still waiting in the flush queue.
        /// </summary>
        public void DeleteTerm(string sTermName)
        {
            OdbcCommand cmd = new OdbcCommand(
                "DELETE FROM SYS_KI_TERMS WHERE NAME=?", this._ConnectionStd);
            cmd.Parameters.AddWithValue("@NAME", sTermName ?? String.Empty);

            cmd.ExecuteScalar();
        }

        public void DeleteDomain(string sDomainName)
        {
            OdbcCommand cmd = new OdbcCommand(
                "DELETE FROM SYS_KI_DOMAIN WHERE NAME=?", this._ConnectionStd);
            cmd.Parameters.AddWithValue("@NAME", sDomainName ?? String.Empty);

            cmd.ExecuteScalar();
        }


        /// <summary>
        /// Matches by name and domain, not by ID, so every category with that name in the domain is
        /// deleted.
        /// </summary>
        public void DeleteCategory(ClassIndex cat)
        {
            OdbcCommand cmd = new OdbcCommand(
                "DELETE FROM SYS_KI_CATEGORIES WHERE NAME=? and DOMAIN_ID=?", this._ConnectionStd);
            cmd.Parameters.AddWithValue("@NAME", cat.Name ?? String.Empty);
            cmd.Parameters.AddWithValue("@DOMAIN_ID", cat.DomainID);
            cmd.ExecuteScalar();
        }
    }
}
