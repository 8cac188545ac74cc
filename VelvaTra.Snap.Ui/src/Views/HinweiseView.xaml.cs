/*
 * Shows a notes text (e.g. why the inputs give no results) in place of the results.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views
{
    public partial class HinweiseView : UserControl
    {
        public HinweiseView()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => TextBlockHinweise.Text;
            set => TextBlockHinweise.Text = value;
        }
    }
}
