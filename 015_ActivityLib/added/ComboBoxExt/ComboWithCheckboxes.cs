// Added for the build: a WPF ComboBox whose drop-down lists SelectableNodeObject entries with a
// check box each (receivers in SelectReceiver and the e-mail activity designer). Written from its
// callers: ItemsSource is an ObservableSelectableNodeObjectList, ticking an entry sets its
// IsSelected, the closed box shows the selected display texts, and CurrentTextChanged tells the
// owner that the selection (and so the text) changed. SetText refreshes the text after the owner
// set IsSelected in code.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ActivityLib.Allgemein;

namespace ActivityLib.ComboBoxExt
{
    public class ComboWithCheckboxes : ComboBox
    {
        public static readonly RoutedEvent CurrentTextChangedEvent = EventManager.RegisterRoutedEvent(
            "CurrentTextChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComboWithCheckboxes));

        public event RoutedEventHandler CurrentTextChanged
        {
            add { AddHandler(CurrentTextChangedEvent, value); }
            remove { RemoveHandler(CurrentTextChangedEvent, value); }
        }

        public ComboWithCheckboxes()
        {
            IsEditable = true;
            IsReadOnly = true;

            FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetBinding(ToggleButton_IsChecked, new Binding("IsSelected") { Mode = BindingMode.TwoWay });
            check.SetBinding(ContentControl.ContentProperty, new Binding("DisplayText"));
            check.AddHandler(System.Windows.Controls.Primitives.ToggleButton.CheckedEvent, new RoutedEventHandler(OnItemToggled));
            check.AddHandler(System.Windows.Controls.Primitives.ToggleButton.UncheckedEvent, new RoutedEventHandler(OnItemToggled));
            ItemTemplate = new DataTemplate() { VisualTree = check };
        }

        private static DependencyProperty ToggleButton_IsChecked
        {
            get { return System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty; }
        }

        /// <summary>The display texts of the selected entries, comma separated.</summary>
        public string CurrentText
        {
            get { return ItemsSource is ObservableSelectableNodeObjectList ? ItemsSource.ToString() : string.Empty; }
        }

        /// <summary>Shows the current selection in the box.</summary>
        public void SetText()
        {
            Text = CurrentText;
        }

        private void OnItemToggled(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            SetText();
            RaiseEvent(new RoutedEventArgs(CurrentTextChangedEvent, this));
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // Entries are chosen by their check boxes; picking a row only ticks nothing and the
            // box keeps showing the ticked entries.
            base.OnSelectionChanged(e);
            if (SelectedIndex != -1)
                SelectedIndex = -1;
            SetText();
        }

        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            SetText();
        }
    }
}
