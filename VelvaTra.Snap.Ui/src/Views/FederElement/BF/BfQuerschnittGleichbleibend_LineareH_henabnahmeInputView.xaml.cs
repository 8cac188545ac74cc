/*
 * Geometry inputs of a bending spring with its cross-section picture.
 */
namespace VelvaTra.Snap.Ui.Views.FederElement.BF
{
    public partial class BfQuerschnittGleichbleibend_LineareHöhenabnahmeInputView : FederElementBaseGraphicInputsView
    {
        public BfQuerschnittGleichbleibend_LineareHöhenabnahmeInputView()
        {
            InitializeComponent();
        }
    }
}
