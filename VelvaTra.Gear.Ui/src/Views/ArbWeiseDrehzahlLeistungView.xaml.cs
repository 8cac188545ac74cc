/*
 * Code-behind for the operating-mode, speed and power edit section; it only loads its XAML and
 * inherits BaseEditView's construction.
 */
using VelvaTra.Gear.Ui.ViewModels;
using System.Windows.Controls;

namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaction logic for ArbWeiseDrehzahlLeistungView.xaml
    /// </summary>
    public partial class ArbWeiseDrehzahlLeistungView : BaseEditView
    {
        public ArbWeiseDrehzahlLeistungView()
        {
            InitializeComponent();
        }
    }
}
