/*
 * Design-time view for the ExternUser activity. It supplies the choice lists for the day and hour
 * combos and a German summary of the invitation link's lifetime, read from the model's Days and
 * Hours properties. RegisterMetadata shows Betreff and hides Body in the property grid. A
 * LostFocus handler resets a blank or negative day entry to 0.
 */
namespace ActivityLib.Externe
{
    using System;
    using System.Activities.Presentation.Metadata;
    using System.Activities.Presentation.PropertyEditing;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für ExternUserDesigner.xaml
    /// </summary>
    public partial class ExternUserDesigner
    {
        /// <summary>
        /// Built once on the first read, then reused.
        /// </summary>
        private List<int> _numDays;

        /// <summary>
        /// Days 1 through 120. Each read returns a new array from the cached list.
        /// </summary>
        public int[] NumDays
        {
            get
            {
                if (_numDays == null)
                {
                    _numDays = new List<int>();
                    for (var i = 1; i <= 120; i++)
                    {
                        _numDays.Add(i);
                    }
                }

                var context = Context; // do not remove!!!
                return _numDays.ToArray();
            }
        }

        private List<int> _numHours;

        /// <summary>
        /// Hours 0 through 23, cached and copied the same way as NumDays.
        /// </summary>
        public int[] NumHours
        {
            get
            {
                if (_numHours == null)
                {
                    _numHours = new List<int>();
                    for (var i = 0; i <= 23; i++)
                    {
                        _numHours.Add(i);
                    }
                }

                var context = Context; // do not remove!!!
                return _numHours.ToArray();
            }
        }

        /// <summary>
        /// Gets the activity info string for extern user activity designer.
        /// </summary>
        /// <value>The activity info string.</value>
        public String ActivityInfoString
        {
            get
            {
                object days = null;
                object hours = null;

                try
                {
                    if (ModelItem.Properties["Days"].Value != null)
                    {
                        days = ModelItem.Properties["Days"].Value.GetCurrentValue();
                    }

                    if (ModelItem.Properties["Hours"].Value != null)
                    {
                        hours = ModelItem.Properties["Hours"].Value.GetCurrentValue();
                    }

                    // If Days or Hours has no value, calling ToString on null throws. The catch
                    // then turns that case, and any other failure, into an empty string.
                    return string.Format("E-Mail wird für die Einladung versendet.\nDeepLink läuft in {0} {1} und {2} {3} ab", days.ToString(), (days.ToString() == "1" ? "Tag" : "Tagen"), hours.ToString(), (hours.ToString() == "1" ? "Stunde" : "Stunden"));
                }
                catch (Exception )
                {
                }
                
                return "";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternUserDesigner" /> class.
        /// </summary>
        public ExternUserDesigner()
        {
            InitializeComponent();
        }
        

        /// <summary>
        /// Registers the metadata.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            var type = typeof(ExternUser);

            builder.AddCustomAttributes(type, type.GetProperty("Betreff"), new BrowsableAttribute(true));
            builder.AddCustomAttributes(type, type.GetProperty("Body"), new BrowsableAttribute(false));
        }

        /// <summary>
        /// Runs only in expanded view, where it finds cbDays inside the content template. Blank
        /// text becomes "0", and so does "-3". Text such as "abc" fails to parse, leaves iVal at 0
        /// and is kept unchanged.
        /// </summary>
        private void cbDays_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = null;
            if (ShowExpanded)
            {
                // scheissegal was hier raus kommt, da ExpandedTemplate verwendet wird
                cmb = MainContentPresenter.ContentTemplate.FindName("cbDays", MainContentPresenter) as ComboBox;
                if (cmb != null)
                {
                    if (string.IsNullOrWhiteSpace(cmb.Text))
                    {
                        cmb.Text = "0";
                    }

                    var iVal = 0;
                    int.TryParse(cmb.Text, out iVal);
                    if (iVal < 0)
                    {
                        cmb.Text = "0";
                    }
                }
            }
        }
    }
}
