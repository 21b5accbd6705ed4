/*
 * Provides the design surface for StartExternJob. On load it reads the UAK name, the description
 * and the stored key bytes from the model item and shows them either in the expanded template's
 * controls or as one summary text in the collapsed view. The browse button lets the user pick a
 * .UAK file and rejects files without job-server settings or whose server is local or listed in
 * SYS_SERVER. Accepted files have their bytes and file name written into the model item.
 * SetInfoLabelFromKeyData builds the multi-line summary and, as a side effect, sets the Modul
 * property from the workflow path. Each change to the description text is written straight back to
 * the model.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Microsoft.Win32;
using common_cs;
using Dralalio.WindowsAuthentication;
using UAManagement.Context;
using System.Data.Odbc;
using Types;
using Dralalio;

namespace ActivityLib.Allgemein
{
  public partial class StartExternJobDesigner
  {
    /// <summary>
    /// Created only in the browse handler, just before the SYS_SERVER lookup.
    /// </summary>
    private CBaseSystemContext _baseContext;
    /// <summary>
    /// Set only in the expanded branch of the Loaded handler; the browse handler and the
    /// description handler use txtUAKFile, txtJobBeschreibung and tbJobData and depend on that
    /// lookup having run.
    /// </summary>
    private TextBox txtUAKFile;
    private TextBox txtJobBeschreibung;
    private TextBlock tbJobData;
    private TextBlock txtCollapsed;

    public StartExternJobDesigner()
    {
      InitializeComponent();
      this.Loaded += new RoutedEventHandler(StartExternJobDesigner_Loaded);
    }

    void StartExternJobDesigner_Loaded(object sender, RoutedEventArgs e)
    {
      // Applying the template first lets FindName on MainContentPresenter's ContentTemplate find
      // the named controls.
      this.ApplyTemplate();
      Object UAK_NAME = null;
      Object UAK_DATA = null;
      Object JobDescription = null;
      CryptIni.KEY_DATA_SS500 readKey = null;

      if (this.ModelItem.Properties["UAK"].Value != null)
      {
        UAK_NAME = (String)this.ModelItem.Properties["UAK"].Value.GetCurrentValue();
      }
      if (this.ModelItem.Properties["JobDescription"].Value != null)
      {
        JobDescription = (String)this.ModelItem.Properties["JobDescription"].Value.GetCurrentValue();
      }
      if (this.ModelItem.Properties["UAK_DATA"].Value != null)
      {
        UAK_DATA = (Object)this.ModelItem.Properties["UAK_DATA"].Value.GetCurrentValue();
        // The key data is decoded up front so that both the expanded and the collapsed view can
        // show the job summary.
        readKey = CryptIni.ReadKeyData(new MemoryStream((Byte[])UAK_DATA));
      }
      
      if (this.ShowExpanded)
      {
        txtUAKFile = this.MainContentPresenter.ContentTemplate.FindName("txtUAKFile", this.MainContentPresenter) as TextBox;
        this.txtJobBeschreibung = this.MainContentPresenter.ContentTemplate.FindName("txtJobBeschreibung", this.MainContentPresenter) as TextBox;
        this.tbJobData = this.MainContentPresenter.ContentTemplate.FindName("tbJobData", this.MainContentPresenter) as TextBlock;

        // readKey is non-null here because it was decoded whenever UAK_DATA was present.
        if (UAK_DATA != null)
        {
          this.tbJobData.Text = SetInfoLabelFromKeyData(readKey);
        }
        if (JobDescription != null)
        {
          txtJobBeschreibung.Text = JobDescription.ToString();
        }
        if (UAK_NAME != null)
        {
          this.txtUAKFile.Text = UAK_NAME.ToString();
        }
      }
      else
      {
        this.txtCollapsed = this.MainContentPresenter.ContentTemplate.FindName("txtCollapsed", this.MainContentPresenter) as TextBlock; 
	      if (this.txtCollapsed != null)
      	{
          // A missing or blank description is shown as "Standard Job-Beschreibung"; the key
          // summary follows on the next lines.
          txtCollapsed.Text = String.Format("Job-Beschreibung : {0}\n", (String.IsNullOrWhiteSpace((String)JobDescription)) ? "Standard Job-Beschreibung" : JobDescription.ToString());
          // With no stored key bytes readKey is null, and the summary shows the labels with empty
          // values.
          txtCollapsed.Text += SetInfoLabelFromKeyData(readKey);
      	}
      }
    }

    /// <summary>
    /// Builds a five-line summary: job name, firm or client, addressee kind, addressee and job
    /// server. For example, an empty sMandFullname with nKanzleiNr 12 gives the second line
    /// "Kanzlei: : Kanzlei 12", while nKanzleiNr 0 with nMandNr 7 gives "Mandant: : Mandant 7".
    /// </summary>
    private String SetInfoLabelFromKeyData(CryptIni.KEY_DATA_SS500 data)
    {
      String reciverGrp = string.Empty;
      String reciverGrpName = string.Empty;
      if (data == null)
      {
        // The format string has no placeholders, so the result is just the labels with no values.
        return String.Format("Job : \t\nMandant : \nEmpfänger-Art : \t\nEmpfänger: \t\nJobServer/Port : \t\n", "", "", "", "");
      }

      if (String.IsNullOrEmpty(data.sMandFullname))
      {
        if (data.nKanzleiNr > 0)
        {
          reciverGrp = "Kanzlei:";
          reciverGrpName = "Kanzlei " + data.nKanzleiNr;
        }
        else
        {
          reciverGrp = "Mandant:";
          reciverGrpName = "Mandant " + data.nMandNr;
        }
      }
      else
      {
        reciverGrp = "Mandant:";
        reciverGrpName = data.sMandFullname.ToString();
      }

      String reciverPrefatory = String.Empty;
      String reciverType = String.Empty;
      // nArt 1 and 2 both show "Benutzer" with a "BenutzerId : " prefix; nArt 3 shows "Gruppe"
      // with no prefix; other values leave both empty.
      switch (data.nArt)
      {
        case 1:
          {
            reciverType = "Benutzer";
            reciverPrefatory = "BenutzerId : ";
            break;
          }
        case 2:
          {
            reciverType = "Benutzer";
            reciverPrefatory = "BenutzerId : ";
            break;
          }
        case 3:
          {
            reciverType = "Gruppe";
            break;
          }
      }
      // Writes into the model: a path containing "\Rechnungswesen\" sets Modul 0, a path
      // containing "\Allgemein\" sets 1, and any other path leaves Modul unchanged. Because Loaded
      // calls this method too, opening the designer can update Modul.
      if (!String.IsNullOrEmpty(data.sWorkflow) && data.sWorkflow.IndexOf("\\Rechnungswesen\\") != -1)
      {
        this.ModelItem.Properties["Modul"].SetValue((Int32)0);
      }
      else if (!String.IsNullOrEmpty(data.sWorkflow) && data.sWorkflow.IndexOf("\\Allgemein\\") != -1)
      {
        this.ModelItem.Properties["Modul"].SetValue((Int32)1);
      }

      String reciver = String.Empty;
      // A full addressee name is shown as is; otherwise the short name gets the kind prefix, for
      // example "BenutzerId : " plus sEmpfaenger.
      if (String.IsNullOrEmpty(data.sEmpfaengerFullname))
      {
        reciver = reciverPrefatory + data.sEmpfaenger;
      }
      else
      {
        reciver = data.sEmpfaengerFullname;
      }

      String wfName = RevisionHelper.GetFileNameWithoutRev(data.sWorkflow);

      // The last line joins host and port with a colon, for example host "jobhost" and port 5000
      // give "jobhost:5000".
      return String.Format("Job : \t{0}\n{1} : {2}\nEmpfänger-Art : \t{3}\nEmpfänger: \t{4}\nJobServer/Port : \t{5}\n", wfName, reciverGrp, reciverGrpName, reciverType, reciver, data.sOcrServer + ":" + data.nOcrServerPort);
    }
    

    private void btnBrowseUAK_Click(object sender, RoutedEventArgs e)
    {
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.Filter = "UAK Dateien (*.UAK)|*.UAK";
      Boolean? result = dialog.ShowDialog();
      if (result == true)
      {
        // The text box shows the chosen file name before the checks run, so it keeps that name
        // even when the file is rejected below and the model keeps its earlier values.
        this.txtUAKFile.Text = System.IO.Path.GetFileName(dialog.FileName);
        CryptIni.KEY_DATA_SS500 data = null;
        data = CryptIni.ReadKeyData(dialog.FileName);

        // An nOcrServer value of 0 means the key file has no job-server settings.
        if (data.nOcrServer == 0)
        {
          MessageBox.Show("Die Konfigurationsdatei enthält keine JobServer Einstellungen.", "UAK Datei", MessageBoxButton.OK, MessageBoxImage.Hand);
          return;
        }

        // The host name is compared in upper case, so any spelling of "localhost" is rejected.
        if(data.sOcrServer.ToUpper().Equals("LOCALHOST"))
        {
          MessageBox.Show("Lokale JobServer sind nicht zulässig!\n\nBitte geben Sie einen externen JobServer an.", "UAK Datei", MessageBoxButton.OK, MessageBoxImage.Warning);
          return;
        }
        _baseContext = new CBaseSystemContext();
        // Any row in SYS_SERVER with the same host and port gets the same "local job server"
        // warning and stops the import.
        using (OdbcConnection con = new OdbcConnection(_baseContext.ConContext.ConnStrUD))
        {
          con.Open();
          OdbcCommand command = new OdbcCommand("", con);
          command.CommandText = "select * from SYS_SERVER where HOST=? and PORT=?";
          // ODBC binds the "?" markers by position, so the unnamed parameters must be added in
          // host, port order.
          command.Parameters.AddWithValue("", data.sOcrServer);
          command.Parameters.AddWithValue("", data.nOcrServerPort);
          using (OdbcDataReader dr = command.ExecuteReader())
          {
            if(dr.Read())
            {
              MessageBox.Show("Lokale JobServer sind nicht zulässig!\n\nBitte geben Sie einen externen JobServer an.", "UAK Datei", MessageBoxButton.OK, MessageBoxImage.Warning);
              return;
            }
          }
        }

        // Reached only after every check passes; the whole file is stored as bytes, and only its
        // name without the directory goes into UAK.
        this.ModelItem.Properties["UAK_DATA"].SetValue(File.ReadAllBytes(dialog.FileName));
        this.ModelItem.Properties["UAK"].SetValue(System.IO.Path.GetFileName(dialog.FileName));

        this.tbJobData.Text = SetInfoLabelFromKeyData(data);
      }
    }

    /// <summary>
    /// Every keystroke writes the current text into JobDescription.
    /// </summary>
    private void txtJobBeschreibung_TextChanged(object sender, TextChangedEventArgs e)
    {
      this.ModelItem.Properties["JobDescription"].SetValue(this.txtJobBeschreibung.Text);
    }
  }
}
