/*
 * User control for entering the friction coefficient whose content comes wholly from its XAML.
 */
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;

namespace VelvaTra.Gear.Ui.ViewParts
{
    /// <summary>
    /// Interaction logic for ReibwertView.xaml
    /// </summary>
    public partial class ReibwertView : UserControl
    {
        public ReibwertView()
        {
            InitializeComponent();
        }
    }
}
