/*
 * Code-behind of MetallInputView. It loads its XAML and has a ReadOnly property that no code here
 * reads.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen
{
    /// <summary>
    ///     Interaktionslogik für MetallInputView.xaml
    /// </summary>
    public partial class MetallInputView : UserControl
    {
        public MetallInputView()
        {
            InitializeComponent();
        }
        public bool ReadOnly { get; set; }
    }
}
