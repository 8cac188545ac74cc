/*
 * Code-behind for the lubrication, temperature and running-time edit section; it only loads its
 * XAML.
 */
namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaction logic for SchmierungTempLaufzeitView.xaml
    /// </summary>
    public partial class SchmierungTempLaufzeitView : BaseEditView
    {
        public SchmierungTempLaufzeitView()
        {
            InitializeComponent();
        }
    }
}
