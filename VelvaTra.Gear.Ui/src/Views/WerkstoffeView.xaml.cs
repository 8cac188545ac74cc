/*
 * Code-behind for the materials edit section; it loads its XAML and inherits BaseEditView's
 * constructor behaviour.
 */
using VelvaTra.Gear.Ui.ViewModels;

namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaction logic for WerkstoffeView.xaml
    /// </summary>
    public partial class WerkstoffeView : BaseEditView
    {
        public WerkstoffeView()
        {
            InitializeComponent();
        }
    }
}
