/*
 * Code-behind for TorsionEinseitigGraphicInputsView; its XAML declares no content, so its
 * behaviour comes from FederElementBaseGraphicInputsView.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.TF
{
    /// <summary>
    /// Interaktionslogik für TorsionEinseitigGraphicInputsView.xaml
    /// </summary>
    public partial class TorsionEinseitigGraphicInputsView : FederElementBaseGraphicInputsView
    {
        public TorsionEinseitigGraphicInputsView()
        {
            InitializeComponent();
        }
    }
}
