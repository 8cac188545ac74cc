/*
 * Print preview user control defined entirely in XAML; the constructor only loads it.
 */
using System.Windows.Controls;

namespace VelvaTra.Gear.Ui.Views.PrintPreview
{
    /// <summary>
    /// Interaction logic for PrintPrevZaehneView.xaml
    /// </summary>
    public partial class PrintPrevZaehneView : UserControl
    {
        public PrintPrevZaehneView()
        {
            InitializeComponent();
        }
    }
}
