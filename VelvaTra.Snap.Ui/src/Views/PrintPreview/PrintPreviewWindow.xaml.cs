/*
 * Hosts a FlowDocReader, merges its resources with the main window's dictionary and passes in the
 * main UI.
 */
using System.Windows;
using Telvibex.Common.App.UI;
using VelvaTra.Snap.Ui.Interfaces;

namespace VelvaTra.Snap.Ui.Views.PrintPreview
{
    /// <summary>
    ///     Interaction logic for PrintPreviewWindow.xaml
    /// </summary>
    public partial class PrintPreviewWindow
    {
        #region ctor

        public PrintPreviewWindow(ISnapMainUi mainUi)
        {
            InitializeComponent();

            UiHelper.MergeWithMainWindowResourceDictionary(Resources);
            // The reader exists only after InitializeComponent, and CreateContent later reads
            // MainUi.
            FlowDocReader.MainUi = mainUi;
        }

        #endregion
    }
}
