/*
 * Code-behind for the toothing and shielding edit section; it only loads its XAML.
 */
namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaction logic for VerzahnungAbschirmungView.xaml
    /// </summary>
    public partial class VerzahnungAbschirmungView : BaseEditView
    {
        public VerzahnungAbschirmungView()
        {
            InitializeComponent();
        }
    }
}
