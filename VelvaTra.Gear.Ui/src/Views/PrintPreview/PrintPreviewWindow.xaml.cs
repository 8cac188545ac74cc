/*
 * Window for the print preview that loads its XAML and then merges in the main window's resources,
 * so both share the same styles.
 */
using Telvibex.Common.App.UI;
using System.Windows;

namespace VelvaTra.Gear.Ui.Views.PrintPreview
{
    /// <summary>
    /// Interaction logic for PrintPreviewWindow.xaml
    /// </summary>
    public partial class PrintPreviewWindow : Window
    {
        /// <summary>
        ///     Erzeugt eine neue Instanz der <see cref="PrintPreviewWindow"/>-Klasse.
        /// </summary>
        public PrintPreviewWindow()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so the merge acts on the resources the XAML has
            // already set up.
            UiHelper.MergeWithMainWindowResourceDictionary(this.Resources);
        }
    }
}
