// Rest of the partial class CStack: members its other parts use but do not declare (settings, position,
// events and the methods that raise them); written from their uses in the other parts.
using System;
using System.Data.Odbc;
using UAManagement.Capture;

namespace Dralalio.UACommonUD
{
    public partial class CStack
    {
        /// <summary>
        /// Suppresses the stack's change events.
        /// </summary>
        public bool SuspressMessage { get; set; }

        /// <summary>
        /// New folders and documents of the stack create their OCR text on their own.
        /// </summary>
        public bool AutoOCR { get; set; }

        /// <summary>
        /// New folders and documents of the stack are analysed on their own.
        /// </summary>
        public bool AutoAnalyse { get; set; }

        /// <summary>
        /// Position of the stack among the stacks of its manager.
        /// </summary>
        public int Pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Number of folders of the stack.
        /// </summary>
        public int CountItems
        {
            get { return _collection.Count; }
        }

        public event EventHandler<StackChangedEventArgs> StackModified;
        public event EventHandler<DocStateChangedEventArgs> DocStateChanged;
        public event EventHandler<ObjectMovedEventArgs> DocMoved;
        public event EventHandler<FolderChangedEventArgs> FolderModified;
        public event EventHandler<DmsProcessCreatedEventArgs> DMSProcessCreated;
        public event EventHandler<BeforeInsertDmsProcessEventArgs> BeforeInsertDMSProcess;
        public event EventHandler<AfterInsertDmsProcessEventArgs> AfterInsertDMSProcess;
        public event EventHandler<BeforeDocSendToWFEventArgs> BeforeDocSendToWF;
        public event EventHandler<DocSendToWFEventArgs> DocSendToWF;

        protected virtual void OnDocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            DocStateChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Reports the documents handed to a DMS process, to the stack's listeners and to its manager.
        /// </summary>
        protected virtual void OnDMSProcessCreated(object sender, DmsProcessCreatedEventArgs e)
        {
            DMSProcessCreated?.Invoke(sender, e);
            CStackManager manager = StackManager;
            if (manager != null)
                manager.OnDMSProcessCreated(e);
        }

        protected virtual void OnBeforeDocSendToWF(BeforeDocSendToWFEventArgs e)
        {
            BeforeDocSendToWF?.Invoke(this, e);
        }

        protected virtual void OnDocSendToWF(DocSendToWFEventArgs e)
        {
            DocSendToWF?.Invoke(this, e);
        }

        /// <summary>
        /// Sets the booking period (month and year, e.g. "032024"); with bSave it is written to
        /// SYS_STAPEL as well.
        /// </summary>
        public void SetBUPeriode(string strBUPeriode, bool bSave)
        {
            _strBuPeriode = strBUPeriode ?? string.Empty;
            if (!bSave)
                return;
            int nPeriode;
            if (!int.TryParse(_strBuPeriode, out nPeriode))
                return;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                StapelInfo info = Stapel.GetById(Guid, con);
                if (info == null || info.Error != null || string.IsNullOrEmpty(info.ID))
                    return;
                info.BUPERIODE = nPeriode;
                Stapel.Modify(info, con);
            }
        }
    }
}
