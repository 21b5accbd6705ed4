/*
 * Fills the StartJob designer's expanded view from the model item when it loads. The job, module,
 * addressee kind, addressee and description are each copied into a named control of the content
 * template, and each one is skipped when its property value or its control is missing. The
 * collapsed view is left untouched, and this code never writes anything back to the model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dralalio.WindowsAuthentication;
using UAManagement.Context;
using System.Data.Odbc;
using Dralalio;

namespace ActivityLib.Allgemein
{
  public partial class StartJobDesigner
  {
    public StartJobDesigner()
    {
      this.InitializeComponent();
      this.Loaded += new RoutedEventHandler(StartJobDesigner_Loaded);
    }

    void StartJobDesigner_Loaded(object sender, RoutedEventArgs e)
    {
      // Applying the template first lets FindName find the named controls of the expanded view.
      this.ApplyTemplate();
      if(this.ShowExpanded)
      {
        if (this.ModelItem.Properties["Job"].Value != null)
        {
          // The value is cast to String and kept as an object, so the null check below catches a
          // property whose current value is null.
          Object _Job = (String)this.ModelItem.Properties["Job"].Value.GetCurrentValue();
          if (_Job != null)
          {
            TextBox txtJob = this.MainContentPresenter.ContentTemplate.FindName("txtJob", this.MainContentPresenter) as TextBox;
            if (txtJob != null)
            {
              txtJob.Text = _Job.ToString();
            }
          }
        }
        if (this.ModelItem.Properties["Modul"].Value != null)
        {
          // An Int32 boxed here can never be null, so the field is filled whenever the Modul
          // property has a value.
          Object _Modul = (Int32)this.ModelItem.Properties["Modul"].Value.GetCurrentValue();
          if (_Modul != null)
          {
            TextBox txtModul = this.MainContentPresenter.ContentTemplate.FindName("txtModul", this.MainContentPresenter) as TextBox;
            if (txtModul != null)
            {
              txtModul.Text = _Modul.ToString();
            }
          }
        }
        if (this.ModelItem.Properties["AdrArt"].Value != null)
        {
          Int32 _AdrArt = (Int32)this.ModelItem.Properties["AdrArt"].Value.GetCurrentValue();
          // AdrArt is used directly as the combo box index, so the item at index n must stand for
          // AdrArt n; -1 leaves the current selection as it is.
          if (_AdrArt != -1)
          {
            ComboBox cbAdrArt = this.MainContentPresenter.ContentTemplate.FindName("cbAdrArt", this.MainContentPresenter) as ComboBox;
            if (cbAdrArt != null)
            {
              cbAdrArt.SelectedIndex = _AdrArt;
            }
          }
        }
        if (this.ModelItem.Properties["Empfaenger"].Value != null)
        {
          Object _Empfaenger = (String)this.ModelItem.Properties["Empfaenger"].Value.GetCurrentValue();
          if (_Empfaenger != null)
          {
            TextBox txtEmpfaenger = this.MainContentPresenter.ContentTemplate.FindName("txtEmpfaenger", this.MainContentPresenter) as TextBox;
            if (txtEmpfaenger != null)
            {
              txtEmpfaenger.Text = _Empfaenger.ToString();
            }
          }
        }
        if (this.ModelItem.Properties["Beschreibung"].Value != null)
        {
          Object _Beschreibung = (String)this.ModelItem.Properties["Beschreibung"].Value.GetCurrentValue();
          if (_Beschreibung != null)
          {
            TextBox txtBeschreibung = this.MainContentPresenter.ContentTemplate.FindName("txtBeschreibung", this.MainContentPresenter) as TextBox;
            if (txtBeschreibung != null)
            {
              txtBeschreibung.Text = _Beschreibung.ToString();
            }
          }
        }

      }
    }

  }
}
