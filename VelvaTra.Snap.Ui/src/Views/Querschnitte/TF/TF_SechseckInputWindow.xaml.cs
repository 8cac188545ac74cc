/*
 * Code-behind for a cross-section window whose XAML adds no elements, so the constructor only
 * loads markup onto QuerschnittBaseWindow.
 */
using System.Windows;
namespace VelvaTra.Snap.Ui.Views.Querschnitte.TF
{
    /// <summary>
    ///     Interaktionslogik für TF_SechseckWindow.xaml
    /// </summary>
    public partial class TF_SechseckInputWindow : QuerschnittBaseWindow
    {
        #region ctor

        public TF_SechseckInputWindow()
        {
            InitializeComponent();
        }

        #endregion
    }
}
