/*
 * User control for the print preview whose layout comes wholly from its XAML; the code only loads
 * it.
 */
using System.Windows.Controls;

namespace VelvaTra.Gear.Ui.Views.PrintPreview
{
    /// <summary>
    /// Interaction logic for PrintPrevDrehzahlMomentView.xaml
    /// </summary>
    public partial class PrintPrevDrehzahlMomentView : UserControl
    {
        public PrintPrevDrehzahlMomentView()
        {
            InitializeComponent();
        }
    }
}
