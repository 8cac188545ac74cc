/*
 * Code-behind of ZylinderGeschlitztInputView. It loads its XAML and derives from the base input
 * view, so ShowAssginedQuerschnittImage starts as true.
 */
using System.Windows;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Ui.Views.FederElement;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap
{
    /// <summary>
    ///     Interaktionslogik für ZylinderGeschlitztInputView.xaml
    /// </summary>
    public partial class ZylinderGeschlitztInputView : FederElementBaseGraphicInputsView
    {
        public ZylinderGeschlitztInputView()
        {
            InitializeComponent();
        }
    }
}
