/*
 * Code-behind whose XAML declares only the QuerschnittBaseWindow base and the name Root; the
 * constructor loads that markup and nothing else.
 */
using System.Windows;
namespace VelvaTra.Snap.Ui.Views.Querschnitte.BF
{
    /// <summary>
    ///     Interaktionslogik für BF_TrapezInputWindow.xaml
    /// </summary>
    public partial class BF_TrapezInputWindow : QuerschnittBaseWindow
    {
        #region ctor

        public BF_TrapezInputWindow()
        {
            InitializeComponent();
        }

        #endregion
    }
}
