/*
 * Code-behind for TorsionZweiseitigGraphicInputsView; its XAML declares no content, so all of its
 * behaviour comes from FederElementBaseGraphicInputsView.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.TF
{
    /// <summary>
    /// Interaktionslogik für TorsionZweiseitigGraphicInputsView.xaml
    /// </summary>
    public partial class TorsionZweiseitigGraphicInputsView : FederElementBaseGraphicInputsView
    {
        public TorsionZweiseitigGraphicInputsView()
        {
            InitializeComponent();
        }
    }
}
