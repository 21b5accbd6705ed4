/*
 * Shows a read-only properties dialog for one item, identified by its UID, and fed entirely
 * through the Prop* setters, which the caller must set before the form is shown because the Load
 * handler reads the fields only once. On Load the stored values are copied into the labels, the
 * integer status flags become "Ja" or "Nein", and, when a system context was passed in, the item's
 * index fields are loaded from the database by UID. The UID can be copied with Ctrl+C or the copy
 * button, the archive id with Ctrl+Shift+C. The index fields button opens an overview dialog on
 * the loaded index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Common;
using Dralalio.Context;

namespace Dralalio.Thmb
{
    /// <summary>
    /// Zusammenfassung für DlgPropertiesHeft.
    /// </summary>
    public partial class DlgPropertiesHeft: Form
    {
		private int m_iDoccounter = 0;                          // Anzahl der Dokumente
		/// <summary>
		/// A value of 0 or -1 is shown as not locked, and any other value as locked.
		/// </summary>
		private int m_iLockedStat = 0;                          // Dokument gesperrt Kennung
		private int m_iArchivStat = 0;                          // Dokument im Archiv abgelegt Kennung
		/// <summary>
		/// Only 0 counts as not exported here, so -1 is shown as "Ja", unlike the locked and
		/// archived flags.
		/// </summary>
		private int m_iExportFibuStat = 0;                      // Dokument nach Fibu exportiert Kennung
		private int m_iExportDMSStat = 0;                       // Dokument nach DMS exportiert Kennung
		private string m_strName = "";                          // Name des Dokuments
        private string m_strUId = "";                           // UId des Dokuments
		private string m_strAuthor = "";                        // Autor des Dokuments
		/// <summary>
		/// This default is shown unchanged if the caller never sets an archive id.
		/// </summary>
		private string m_strArchivID = "Keine";                 // ArchivID des Dokuments
		private string m_strDate = "";                          // Datum des Dokuments
        private bool   m_iWFHasUserNote = false;                // Workflow Attribut HAS_USERNOTE gesetzt

        /// <summary>
        /// Created only in Load and only when _sysContext is not null; the index button handler
        /// checks the same condition before using it.
        /// </summary>
        private UDDocIndex _docIndex;
        private CSystemContext _sysContext;

        #region Properties

        public string PropArchivID
        {
            set 
            {
                m_strArchivID = value;
            }
            get 
            {
                return m_strArchivID;
            }
        }

		public int PropLockedStat
		{
			set 
			{
				m_iLockedStat = value;
			}
			get 
			{
				return m_iLockedStat;
			}
		}

		public int PropArchivStat
		{
			set 
			{
				m_iArchivStat = value;
			}
			get 
			{
				return m_iArchivStat;
			}
		}

		public int PropExportFibuStat
		{
			set 
			{
				m_iExportFibuStat = value;
			}
			get 
			{
				return m_iExportFibuStat;
			}
		}

		public int PropExportDMSStat
		{
			set 
			{
				m_iExportDMSStat = value;
			}
			get 
			{
				return m_iExportDMSStat;
			}
		}

		public int PropDocCounter
		{
			set 
			{
				m_iDoccounter = value;
			}
			get
			{
				return m_iDoccounter;
			}
		}

        public string PropUId
        {
            set 
            {
                m_strUId = value;
            }
            get
            {
                return m_strUId;
            }
        }

		public string PropName
		{
			set 
			{
				m_strName = value;
			}
			get
			{
				return m_strName;
			}
		}

		public string PropAuthor
		{
			set 
			{
				m_strAuthor = value;
			}
			get
			{
				return m_strAuthor;
			}
		}

		public string PropDateTime
		{
			set 
			{
				m_strDate = value;
			}
			get
			{
				return m_strDate;
			}
		}

        public bool PropWFHasUserNote
        {
            set
            {
                m_iWFHasUserNote = value;
            }
            get
            {
                return m_iWFHasUserNote;
            }
        }

        #endregion


        #region Constructor

        /// <summary>
        /// sysContext may be null; the index fields are then never loaded and the index button does
        /// nothing.
        /// </summary>
        public DlgPropertiesHeft(CSystemContext sysContext)
        {
            InitializeComponent();
            // Set after InitializeComponent, because the designer code does not assign a form
            // font.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _sysContext = sysContext;
        }

        #endregion


        /// <summary>
        /// Load -> copy various text values into labels
        /// </summary>
        /// <param name="sender">Form object who sends message</param>
        /// <param name="e">Parameter of message</param>
		private void DlgProperties_Load(object sender, System.EventArgs e)
		{
            ulUIdValue.Text = m_strUId;
			ulNameValue.Text = m_strName;
			ulDatumValue.Text = m_strDate;
			ulAuthorValue.Text = m_strAuthor;
			ulDocCounterValue.Text = m_iDoccounter.ToString();
            ulArchivIDValue.Text = m_strArchivID;

			// For example, -1 gives "Nein" and 2 gives "Ja".
			if(m_iLockedStat == 0 || m_iLockedStat == -1) 
			{
				ulLockedStatValue.Text = "Nein";
			}
			else 
			{
				ulLockedStatValue.Text = "Ja";
			}

			if(m_iArchivStat == 0 || m_iArchivStat == -1) 
			{
				ulArchivStatValue.Text = "Nein";
                // A non-empty archive id stays visible even when the archived flag is 0 or -1;
                // only a null or empty id is replaced by "Keine".
                if (string.IsNullOrEmpty(m_strArchivID))
                {
                    ulArchivIDValue.Text = "Keine";
                }
            }
			else 
			{
				ulArchivStatValue.Text = "Ja";
                ulArchivIDValue.Text = m_strArchivID;
            }

			// For example, -1 gives "Ja" and 0 gives "Nein".
			if(m_iExportFibuStat == 0) 
			{
				ulExportFibuStatValue.Text = "Nein";
			}
			else 
			{
				ulExportFibuStatValue.Text = "Ja";
			}

			if(m_iExportDMSStat == 0) 
			{
				ulExportDmsStatValue.Text = "Nein";
			}
			else 
			{
				ulExportDmsStatValue.Text = "Ja";
			}
            if (m_iWFHasUserNote)
            {
                ulWF_HAS_USERNOTEStatValue.Text = "Ja";
            }
            else
            {
                ulWF_HAS_USERNOTEStatValue.Text = "Nein";
            }

            if (_sysContext != null)
            {
                _docIndex = new UDDocIndex(_sysContext);
                // The index is looked up by the UID set through PropUId, so that property must be
                // set before the dialog is shown.
                _docIndex.LoadFromDB(m_strUId);
                if (_docIndex.IndexFields.Count == 0)
                {
                    // With no index fields there is nothing to list, so the overview dialog cannot
                    // be opened.
                    this.btnIndexfields.Enabled = false;
                }
            }

            // The copy icon is replaced only when the factor differs from 1, for example 1.5; at a
            // factor of exactly 1 the designer image is kept.
            float scaling = CDPI_AwareHelper.GetDPIFactor(this);
            if (scaling != 1)
            {
               CDPI_AwareHelper.SetIcon(scaling, this.ultraButton1, CDPI_AwareHelper.IconKey.Copy, null);
            }
        }


        /// <summary>
        /// Copy specified string into clipboard
        /// </summary>
        /// <param name="Guid">String to copy</param>
        private void CopyToClipboard(string Guid)
        {
            // Copies whatever text the label shows after Load, not the backing field.
            Clipboard.SetText(Guid);
        }


        /// <summary>
        /// Window key down -> allow key short cuts for clipboard commands
        /// </summary>
        /// <param name="sender">Sender form</param>
        /// <param name="e">Parameter of form</param>
        private void DlgPropertiesHeft_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // ARCHIV_ID copy shortcut STRG+SHIFT+C
            if (e.KeyCode == System.Windows.Forms.Keys.C && e.Control && e.Shift)
            {
                // This branch must come before the plain Ctrl+C branch, because Ctrl+Shift+C also
                // has Control set and would otherwise copy the UID. The text copied may be "Keine"
                // when no archive id is present.
                CopyToClipboard(this.ulArchivIDValue.Text);
            }
            // UID copy shortcut STRG+C
            else if (e.KeyCode == System.Windows.Forms.Keys.C && e.Control)
            {
                CopyToClipboard(this.ulUIdValue.Text);
            }
        }


        /// <summary>
        /// OK clicked -> close dialog
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Parameter of message</param>
		private void utbOk_Click(object sender, System.EventArgs e)
		{
            // utbOk also carries DialogResult.OK, so a modal caller gets OK back from ShowDialog.
            Close();
		}


        /// <summary>
        /// Copy clicked -> copy desired string into clipboard
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Parameter to button</param>
        private void ultraButton1_Click(object sender, System.EventArgs e)
        {            
            // Does the same as the Ctrl+C shortcut.
            CopyToClipboard(this.ulUIdValue.Text);
        }

        private void btnIndexfields_Click(object sender, EventArgs e)
        {
            if (_sysContext != null)
            {
                // The overview dialog receives the index already loaded in Load and does not query
                // the database again.
                var dlgIndexfields = new DlgDocIndexOverview(_docIndex);
                dlgIndexfields.ShowDialog(this);
            }
        }
    }
}
