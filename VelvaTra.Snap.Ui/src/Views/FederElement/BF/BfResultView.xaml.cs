/*
 * Results of a bending spring: strain, joining and release force, tilt safety and the result list.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.BF
{
    public partial class BfResultView : UserControl
    {
        public BfResultView()
        {
            InitializeComponent();
        }

        public bool ReadOnly { get; set; }
    }
}
