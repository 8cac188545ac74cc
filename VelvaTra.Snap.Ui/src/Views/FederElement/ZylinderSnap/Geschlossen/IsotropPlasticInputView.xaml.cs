/*
 * Code-behind for IsotropPlasticInputView, whose XAML declares no content of its own, so all
 * behaviour comes from PlasticInputView.
 */
using System.Windows;
using System.Windows.Controls;
using static Telvibex.Common.Logics.Deformationskennwerte;
using VelvaTra.Snap.Ui.ItemViewModels;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen
{
    /// <summary>
    /// Interaktionslogik für IsotropPlasticInputView.xaml
    /// </summary>
    public partial class IsotropPlasticInputView : PlasticInputView
    {
        public IsotropPlasticInputView()
        {
            // Loads the XAML, which only names the root; the base constructor has already hooked
            // DataContextChanged before this runs.
            InitializeComponent();
        }
    }
}
