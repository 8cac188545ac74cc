/*
 * Code-behind for the gear stage and normal module edit section; it only loads its XAML.
 */
namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaction logic for GetriebestufeNormalmodulView.xaml
    /// </summary>
    public partial class GetriebestufeNormalmodulView : BaseEditView
    {
        public GetriebestufeNormalmodulView()
        {
            InitializeComponent();
        }
    }
}
