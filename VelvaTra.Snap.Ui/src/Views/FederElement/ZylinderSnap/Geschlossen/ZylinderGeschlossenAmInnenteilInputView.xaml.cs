/*
 * Code-behind for ZylinderGeschlossenAmInnenteilInputView, whose XAML declares no content, so all
 * of its behaviour comes from FederElementBaseGraphicInputsView.
 */
using System.Windows;
using System.Windows.Controls;
using static Telvibex.Common.Logics.Deformationskennwerte;
using VelvaTra.Snap.Ui.ItemViewModels;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen
{
    /// <summary>
    /// Interaktionslogik für ZylinderGeschlossenAmInnenteilInputView.xaml
    /// </summary>
    public partial class ZylinderGeschlossenAmInnenteilInputView : FederElementBaseGraphicInputsView
    {
        public ZylinderGeschlossenAmInnenteilInputView()
        {
            // Loads the XAML, which only sets the root name to Root.
            InitializeComponent();
        }
    }
}
