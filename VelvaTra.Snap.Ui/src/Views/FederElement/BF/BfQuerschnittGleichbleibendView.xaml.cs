/*
 * Other inputs of a bending spring: material pairing, E-modulus, allowed strain, friction and the number of spring elements.
 */
namespace VelvaTra.Snap.Ui.Views.FederElement.BF
{
    public partial class BfQuerschnittGleichbleibendView : OtherDataInputsView
    {
        public BfQuerschnittGleichbleibendView()
        {
            InitializeComponent();
        }
    }
}
