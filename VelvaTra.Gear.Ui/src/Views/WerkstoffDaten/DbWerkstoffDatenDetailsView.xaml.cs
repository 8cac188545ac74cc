/*
 * User control for material data details that loads its XAML and carries an IsRadKontext flag.
 */
using VelvaTra.Gear.Ui.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Telvibex.Datamodel.Plastics;
using Visiblox.Charts;

namespace VelvaTra.Gear.Ui.Views.WerkstoffDaten
{
    /// <summary>
    /// Interaction logic for DbWerkstoffDatenDetailsView.xaml
    /// </summary>
    public partial class DbWerkstoffDatenDetailsView : UserControl
    {
        public DbWerkstoffDatenDetailsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the dependency property of the same name on DbMetallView, this is a plain CLR
        /// property. It defaults to false and can be set in XAML as a literal, but it cannot be a
        /// binding target.
        /// </summary>
        public bool IsRadKontext
        {
            get;
            set;
        }
    }
}
