/*
 * Code-behind of ZylinderGeschlitztResultView. It only loads its XAML and has a ReadOnly property
 * that no code here reads.
 */
using System.Windows;
using System.Windows.Controls;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement; 

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap
{
    /// <summary>
    /// Interaktionslogik für ZylinderGeschlitztResultView.xaml
    /// </summary>
    public partial class ZylinderGeschlitztResultView : UserControl
    {
        public ZylinderGeschlitztResultView()
        {
            InitializeComponent();
        }

        public bool ReadOnly { get; set; }
    }
}
