using System.Windows.Controls;

namespace VelvaTra.Tank.Ui.PrintPreview
{
    /// <summary>
    /// Interaction logic for Results.xaml
    /// </summary>
    public partial class Results : UserControl
    {
        public Results()
        {
            InitializeComponent();
        }
    }
}
