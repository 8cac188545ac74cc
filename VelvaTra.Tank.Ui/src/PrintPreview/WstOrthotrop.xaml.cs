/*
 * User control for the orthotropic material print section, with a settable StatischeBelastung flag
 * that the constructor leaves false.
 */
using System.Windows.Controls;

namespace VelvaTra.Tank.Ui.PrintPreview
{
    /// <summary>
    /// Interaction logic for WstOrthotrop.xaml
    /// </summary>
    public partial class WstOrthotrop : UserControl
    {
        public WstOrthotrop()
        {
            InitializeComponent();
        }
        public bool StatischeBelastung { get; set; }

    }
}
