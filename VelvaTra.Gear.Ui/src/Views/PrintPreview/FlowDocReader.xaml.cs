/*
 * User control whose content is defined entirely in its XAML; the constructor only loads it.
 */
using System.Windows.Controls;

namespace VelvaTra.Gear.Ui.Views.PrintPreview
{
    /// <summary>
    /// Interaction logic for FlowDocReader.xaml
    /// </summary>
    public partial class FlowDocReader : UserControl
    {
        public FlowDocReader()
        {
            InitializeComponent();
        }
    }
}
