/*
 * Code-behind for the results panel shown in the first result tab; it only loads its XAML.
 */
using System.Windows.Controls;

namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaction logic for ResultsView.xaml
    /// </summary>
    public partial class ResultsView : UserControl
    {
        public ResultsView()
        {
            InitializeComponent();
        }
    }
}
