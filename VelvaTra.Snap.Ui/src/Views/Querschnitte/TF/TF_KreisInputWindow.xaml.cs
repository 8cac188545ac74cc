/*
 * Code-behind for a QuerschnittBaseWindow whose markup adds nothing but the name Root, which the
 * constructor loads.
 */
using System.Windows;
namespace VelvaTra.Snap.Ui.Views.Querschnitte.TF
{
    /// <summary>
    ///     Interaktionslogik für TF_KreisInputWindow.xaml
    /// </summary>
    public partial class TF_KreisInputWindow : QuerschnittBaseWindow
    {
        #region ctor

        public TF_KreisInputWindow()
        {
            InitializeComponent();
        }

        #endregion
    }
}
