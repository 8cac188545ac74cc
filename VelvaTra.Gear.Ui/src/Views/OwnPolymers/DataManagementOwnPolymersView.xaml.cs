/*
 * User control for managing own polymers that loads its XAML and gives itself a view model as data
 * context.
 */
using VelvaTra.Gear.Ui.ViewModels.OwnPolymers;
using System.Windows.Controls;

namespace VelvaTra.Gear.Ui.Views.OwnPolymers
{
    /// <summary>
    /// Interaction logic for DataManagementOwnPolymersView.xaml
    /// </summary>
    public partial class DataManagementOwnPolymersView : UserControl
    {
        public DataManagementOwnPolymersView()
        {
            InitializeComponent();

            // Every instance of the view creates its own view model here, and the XAML bindings
            // resolve against it.
            DataContext = new DataManagementOwnPolymersViewModel();
        }
    }
}
