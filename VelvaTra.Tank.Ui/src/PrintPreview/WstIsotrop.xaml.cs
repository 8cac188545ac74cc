/*
 * User control for the isotropic material print section, with a settable StatischeBelastung flag
 * that the constructor leaves false.
 */
using System.Windows.Controls;

namespace VelvaTra.Tank.Ui.PrintPreview
{
    /// <summary>
    /// Interaction logic for WstIsotrop.xaml
    /// </summary>
    public partial class WstIsotrop : UserControl
    {
        public WstIsotrop()
        {
            InitializeComponent();
        }
        public bool StatischeBelastung { get; set; }
    }
}
