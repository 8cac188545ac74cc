/*
 * Dialog for the friction coefficient of a material pairing; its CalcReibwertViewModel closes it on
 * acceptance.
 */
using System.Windows;

namespace VelvaTra.Snap.Ui.Views.Calculations
{
    public partial class CalcReibwertWindow : Window
    {
        public CalcReibwertWindow()
        {
            InitializeComponent();
        }
    }
}
