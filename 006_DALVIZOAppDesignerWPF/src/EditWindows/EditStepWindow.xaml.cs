using System.Windows;

namespace DALVIZO.AppDesigner.WPF.EditWindows
{
    /// <summary>
    /// Property dialog of a root flow, a flow step or a code step. EditMapItemBase fills the named
    /// controls, hides the ones that do not apply, and reads them back when DialogResult is true.
    /// The combo boxes hold the member names of Core's TaskLockOptions, ThreadOptions and
    /// ThreadLockOptions, the generator's default first, because their text is stored as the
    /// pattern parameter.
    /// </summary>
    public partial class EditStepWindow : Window
    {
        public EditStepWindow()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
