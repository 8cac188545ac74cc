/*
 * Base control for the spring-element graphic input views. ShowAssginedQuerschnittImage starts as
 * true, and users of a view can set it to false.
 */
using System.Windows;
using System.Windows.Controls;
using VelvaTra.Snap.Ui.ViewModels.FederElement;

namespace VelvaTra.Snap.Ui.Views.FederElement
{
    public class FederElementBaseGraphicInputsView : UserControl
    {
        public FederElementBaseGraphicInputsView()
        {
            ShowAssginedQuerschnittImage = true;
        }

        public bool ShowAssginedQuerschnittImage { get; set; }
    }
}
