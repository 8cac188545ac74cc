/*
 * Code-behind of KugelSnapInputView. It loads its XAML and inherits ShowAssginedQuerschnittImage,
 * which starts as true, from the base input view.
 */
using System.Windows;
using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Ui.Views.FederElement.KugelSnap
{
    /// <summary>
    ///     Interaktionslogik für KugelSnapInputView.xaml
    /// </summary>
    public partial class KugelSnapInputView : FederElementBaseGraphicInputsView
    {
        public KugelSnapInputView()
        {
            InitializeComponent();
        }
    }
}
