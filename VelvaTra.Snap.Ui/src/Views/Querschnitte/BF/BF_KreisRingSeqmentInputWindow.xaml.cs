/*
 * Code-behind for a cross-section window with element-free XAML; the constructor only loads the
 * markup onto the QuerschnittBaseWindow base class.
 */
using System.Windows;
namespace VelvaTra.Snap.Ui.Views.Querschnitte.BF
{
    /// <summary>
    ///     Interaktionslogik für BF_KreisRingSeqmentInputWindow.xaml
    /// </summary>
    public partial class BF_KreisRingSeqmentInputWindow : QuerschnittBaseWindow
    {
        #region ctor

        public BF_KreisRingSeqmentInputWindow()
        {
            InitializeComponent();
        }

        #endregion
    }
}
