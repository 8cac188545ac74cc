/*
 * Code-behind of KugelResultView. It only loads its XAML and carries a ReadOnly property that no
 * code here reads.
 */
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.KugelSnap
{
    /// <summary>
    /// Interaktionslogik für KugelResultView.xaml
    /// </summary>
    public partial class KugelResultView : UserControl
    {
        public KugelResultView()
        {
            InitializeComponent();
        }

        public bool ReadOnly { get; set; }
    }
}
