/*
 * Provides the code-behind for the settings window. It merges the main window's resources so that
 * shared styles apply, and it lets a caller close the window with a dialog result. Each of its two
 * buttons fills one storage folder path of the settings view model from a folder picker.
 */
using System.Windows;

using Telvibex.Common.Wpf.Interfaces;

namespace VelvaTra.NF.Views
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window, IWinHandling
    {
        #region methods

        public SettingsWindow()
        {
            // Merged after InitializeComponent so that the window's own resource dictionary
            // already exists.
            this.InitializeComponent();

            Telvibex.Common.App.UI.UiHelper.MergeWithMainWindowResourceDictionary(Resources);
        }

        public void Close(bool? dialogResult)
        {
            // Setting DialogResult throws unless the window was opened with ShowDialog.
            DialogResult = dialogResult;
            Close();
        }

        private void SelectAblageVerzeichnisPolymerFiles_OnClick(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Cancelling the picker leaves the stored path unchanged.
                if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                (DataContext as ViewModels.SettingsViewModel).AblageVerzeichnisEigeneKunststoffe = folderBrowserDialog.SelectedPath;
            }
        }

        private void SelectAblageVerzeichnisProjectFiles_OnClick(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Same flow as the polymer folder picker, writing the project files path instead.
                if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                (DataContext as ViewModels.SettingsViewModel).AblageVerzeichnisProjectFiles = folderBrowserDialog.SelectedPath;
            }
        }

        #endregion methods
    } // end of class
} // end of namespace
