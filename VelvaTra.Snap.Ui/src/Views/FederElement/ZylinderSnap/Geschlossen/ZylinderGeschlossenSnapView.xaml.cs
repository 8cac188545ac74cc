/*
 * Code-behind for a two-tab view holding the unequal-materials and own-modulus input views; it
 * passes its inherited ReadOnly flag to both.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen
{
    /// <summary>
    /// Interaktionslogik für ZylinderGeschlossenSnapView.xaml
    /// </summary>
    public partial class ZylinderGeschlossenSnapView : OtherDataInputsView
    {
        public ZylinderGeschlossenSnapView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the named child fields stay null until the
            // XAML has loaded.
            ZylGeschlUnterschiedlWerkstoffeView.ReadOnly = ReadOnly;
            ZylGeschlGleicheWerkstoffeView.ReadOnly = ReadOnly;
        }
    }
}
