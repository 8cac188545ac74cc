/*
 * Code-behind for ZylinderGeschlossenAmAußenteilInputView, whose XAML declares no content, so all
 * of its behaviour comes from FederElementBaseGraphicInputsView.
 */
using System.Windows;
using System.Windows.Controls;
using static Telvibex.Common.Logics.Deformationskennwerte;
using VelvaTra.Snap.Ui.ItemViewModels;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen
{
    /// <summary>
    /// Interaktionslogik für ZylinderGeschlossenAmAußenteilInputView.xaml
    /// </summary>
    public partial class ZylinderGeschlossenAmAußenteilInputView : FederElementBaseGraphicInputsView
    {
        public ZylinderGeschlossenAmAußenteilInputView()
        {
            // Loads the XAML, which only sets the root name to Root.
            InitializeComponent();
        }
    }
}
