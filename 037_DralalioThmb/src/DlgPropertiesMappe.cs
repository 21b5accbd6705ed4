/*
 * Shows read-only properties for one item, which the caller supplies through the Prop* properties
 * before the form is shown. The Load handler copies those values into the value labels once, so
 * later setter calls do not change what is displayed. The displayed UID can be copied with the
 * copy button or with Ctrl+C, and both go through CopyToClipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;



namespace Dralalio.Thmb
{
	public partial class DlgPropertiesMappe : System.Windows.Forms.Form
	{
		private string m_strUId;
		private string m_strName;
		private string m_strAuthor;
		private string m_strDate;
		private string m_strTyp;
		private string m_strSize;

		private int	m_iHeftCounter;
		private int	m_iPageCounter;

		public int PropHeftCounter
		{
			get { return m_iHeftCounter; }
			set { m_iHeftCounter = value;}
		}

		public int PropPageCounter
		{
			get { return m_iPageCounter; }
			set { m_iPageCounter = value;}
		}

		public string PropUId
		{
			get { return m_strUId; }
			set { m_strUId = value;}
		}

		public string PropName
		{
			get { return m_strName; }
			set { m_strName = value;}
		}

		public string PropTyp
		{
			get { return m_strTyp; }
			set { m_strTyp = value;}
		}

		public string PropSize
		{
			get { return m_strSize; }
			set { m_strSize = value;}
		}
		
		public string PropAuthor
		{
			get { return m_strAuthor; }
			set { m_strAuthor = value;}
		}

		public string PropInfo { get; set; }

		public string PropDateTime
		{
			get { return m_strDate; }
			set { m_strDate = value;}
		}

		public DlgPropertiesMappe()
		{
			InitializeComponent();
			// Replaces the font set by the designer code, so it must run after
			// InitializeComponent.
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		}

		private void DlgProperties_Load(object sender, System.EventArgs e)
		{
			ulUIdValue.Text = m_strUId;
			ulNameValue.Text = m_strName;
			ulDatumValue.Text = m_strDate;
			ulAuthorValue.Text = m_strAuthor;
			ulInfo.Text = PropInfo;
			ulHeftCounterValue.Text = m_iHeftCounter.ToString();
			ulPageCounterValue.Text = m_iPageCounter.ToString();

			// At a factor of exactly 1 the button keeps the image loaded from the form resources.
			float iDpiFactor = CDPI_AwareHelper.GetDPIFactor(this);
			if (iDpiFactor != 1)
			{
				CDPI_AwareHelper.SetIcon(iDpiFactor, this.ultraButton1, CDPI_AwareHelper.IconKey.Copy, null);
			}
		}

		private void CopyToClipboard()
		{
			// Clipboard.SetText rejects null or empty text, so an empty UID copies nothing.
			if (!string.IsNullOrEmpty(ulUIdValue.Text))
				Clipboard.SetText(ulUIdValue.Text);
		}

		private void DlgPropertiesMappe_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set on the form, so Ctrl+C reaches this handler even while a child
			// control has focus.
			if (e.KeyCode == Keys.C && e.Control == true)
			{
				CopyToClipboard();
			}
		}

		private void utbOk_Click(object sender, System.EventArgs e)
		{
			// utbOk also has DialogResult.OK, so ShowDialog returns OK.
			Close();
		}

		private void ultraButton1_Click(object sender, System.EventArgs e)
		{
			CopyToClipboard();
		}

	}
}
