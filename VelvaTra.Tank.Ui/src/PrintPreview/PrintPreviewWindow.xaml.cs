/*
 * Print preview window that merges the main window's resources into its own and passes the main UI
 * to its FlowDocReader for recalculation.
 */
using Telvibex.Common.App.UI;
using VelvaTra.Tank.Ui.Interfaces;
using System.Printing.Interop;
using System.Windows;

namespace VelvaTra.Tank.Ui.PrintPreview
{
    /// <summary>
    /// Interaction logic for PrintPreviewWindow.xaml
    /// </summary>
    public partial class PrintPreviewWindow : Window
    {
        public PrintPreviewWindow(ITankMainUi mainUi)
        {
            InitializeComponent();
            UiHelper.MergeWithMainWindowResourceDictionary(Resources);

            FlowDocReader.MainUi = mainUi;
        }
    }
}
