/*
 * Geometry inputs of a bending spring with its cross-section picture.
 */
namespace VelvaTra.Snap.Ui.Views.FederElement.BF
{
    public partial class BfQuerschnittGleichbleibend_GleicheAbsätzeInputView : FederElementBaseGraphicInputsView
    {
        public BfQuerschnittGleichbleibend_GleicheAbsätzeInputView()
        {
            InitializeComponent();
        }
    }
}
