/*
 * Reports the outcome of an archive export. On load it picks an information or warning icon,
 * writes a summary into the read-only text box and builds the log text in _sProtokoll. The details
 * button extends that log with the serialized settings and a numbered list of output files, then
 * shows it in DlgProtokoll, so it depends on the load handler having run. The target-directory
 * button opens Explorer on the first output file or on the target directory.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using common_cs;
using Dralalio.UACommonUD.ArcExportUDD2;

namespace Dralalio.UACommonDlg
{
	public partial class DlgExportReport : System.Windows.Forms.Form
	{
		private string _sTargetDir;
		private ArcExportUDSettings _ExpSettings;
		private int _nDocCount2Export;
		private ArcExportResult resultExp;
		private string _sProtokoll = "";

		public DlgExportReport(string sTargetDir, ArcExportUDSettings expSettings, int nDocCount2Export, ArcExportResult resultExp)
		{
			InitializeComponent();

			// Set after InitializeComponent so it replaces the designer's font for the whole form.
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			_sTargetDir = sTargetDir;
			_ExpSettings = expSettings;
			_nDocCount2Export = nDocCount2Export;
			this.resultExp = resultExp;

			this.Load += new EventHandler(DlgExportReport_Load);

			ubtnDetails.Click += new EventHandler(ubtnDetails_Click);

			// This guards the index-0 access in ubtnTargetDir_Click, and the load handler may
			// still disable the button when the target directory is empty.
			ubtnTargetDir.Enabled = resultExp != null && resultExp.OutputFileNames != null && resultExp.OutputFileNames.Length > 0;
		}

		void ubtnDetails_Click(object sender, EventArgs e)
		{
			StringBuilder sb = new StringBuilder(_sProtokoll);
			sb.AppendLine();
			sb.AppendLine();

			string sSerializedSettings = "";
			// The settings section is added only when serialization reports success; otherwise it
			// is left out without notice.
			if (UAManagement.Serializer.CXmlSerializer.Serialise(_ExpSettings, out sSerializedSettings))
			{
				sb.AppendLine("Exporteinstellungen:");
				sb.AppendLine(sSerializedSettings);
				sb.AppendLine();
			}

			sb.AppendLine("Exportdateien:");
			int nCounter = 0;
			if (resultExp.OutputFileNames != null)
			{
				foreach (string sOutputFileName in resultExp.OutputFileNames)
				{
					nCounter++;
					sb.AppendLine($"{nCounter}. {sOutputFileName}");
				}
			}

			DlgProtokoll dlgProt = new DlgProtokoll(sb.ToString());
			dlgProt.ShowDialog();
		}

		private void DlgExportReport_Load(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(_sTargetDir))
				ubtnTargetDir.Enabled = false;

			StringBuilder sb = new StringBuilder();
			// Per-document states are listed only when the overall result is successful; a failed
			// export shows just the error text.
			if (resultExp.ExportState.Result == ExportState.RESULT.SUCCESSFUL)
			{
				pictureBox1.Image = SystemIcons.Information.ToBitmap();

				int nSuccessCount = 0;
				foreach (ExpDocResult expDocResult in resultExp.DocsExportResult)
				{
					if (expDocResult.ExportState.Result == ExportState.RESULT.SUCCESSFUL)
					{
						nSuccessCount++;
					}
					string sLog = string.Format("DocId: {0} Status: {1}{2}{3}{4}", expDocResult.DocUID, ExportState.GetRESULT_Descr(expDocResult.ExportState.Result), Environment.NewLine, expDocResult.ExportState.Message, string.IsNullOrEmpty(expDocResult.ExportState.Message) ? "" : Environment.NewLine);
					sb.AppendLine(sLog);
				}

				// With 2 successful entries in DocsExportResult and 5 documents requested, this
				// reads "Es wurden 2 von 5 Heftungen exportiert."
				string sSummary = string.Format("Es wurden {0} von {1} Heftungen exportiert.{2}{2}", nSuccessCount.ToString(), _nDocCount2Export.ToString(), Environment.NewLine);
				textBox1.Text = sSummary;
				sb.Insert(0, sSummary);
				_sProtokoll = sb.ToString();
			}
			else
			{
				pictureBox1.Image = SystemIcons.Warning.ToBitmap();
				string sMessage = "Fehler beim Exportieren der Archivdokumente!";
				textBox1.Text = sMessage;
				_sProtokoll = string.Format("{0}{1}", sMessage, resultExp.ExportState.Message);
			}
		}

		private void ubtnTargetDir_Click(object sender, EventArgs e)
		{
			string sOutputFile = resultExp.OutputFileNames[0];   
			if (string.IsNullOrEmpty(sOutputFile))
			{
				sOutputFile = _sTargetDir + @"\";   // Makes explorer open the target dir
				// With _sTargetDir "C:\Out", GetDirectoryName("C:\Out\") returns "C:\Out", so the
				// directory itself is started.
				CHelpers.StartProcess(System.IO.Path.GetDirectoryName(sOutputFile));
				return;
			}
			else
			{
				string arguments = "/select, \"" + sOutputFile + "\"";
				CHelpers.StartProcess("explorer.exe", arguments);
				return;
			}
		}
	}
}
