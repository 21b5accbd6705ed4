/*
 * Holds a display name, a workflow id and a checked flag for one selectable entry. Only changes to
 * IsChecked raise PropertyChanged, so a bound view sees later changes to IsChecked but not to Name
 * or WFId.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Dralalio.Workflow.Designer.ImportExport
{
    public class CheckBoxData : INotifyPropertyChanged
    {
        private bool isChecked;

        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public bool IsChecked 
        { 
            get { return isChecked; }
            set
            {
                isChecked = value;
                // The event argument must name the property exactly, or bindings to IsChecked will
                // not refresh.
                this.OnPropertyChanged(new PropertyChangedEventArgs("IsChecked"));
            }
        }
        private string _id = string.Empty;
        public string WFId
        {
            get { return _id; }
            set { _id = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, e);
        }
    }
}
