/*
 * Note on the fatigue strength of torsion snap-fits that are operated often.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.TF
{
    public partial class ErmüdungsfestigkeitView : UserControl
    {
        public ErmüdungsfestigkeitView()
        {
            InitializeComponent();
        }
    }
}
