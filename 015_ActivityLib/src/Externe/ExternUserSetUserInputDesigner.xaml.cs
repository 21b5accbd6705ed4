/*
 * Design-time view for the ExternUserSetUserInput activity. It only loads its XAML layout, and no
 * logic runs here.
 */
namespace ActivityLib.Externe
{
    using System.Activities;
    using System.Activities.Presentation.Metadata;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für ExternUserSetUserInputDesigner.xaml
    /// </summary>
    public partial class ExternUserSetUserInputDesigner
    {
        public ExternUserSetUserInputDesigner()
        {
            InitializeComponent();
        }
    }
}
