/*
 * Code-behind whose XAML adds no elements; the constructor only loads the markup that declares the
 * QuerschnittBaseWindow base and names it Root.
 */
using System.Windows;
namespace VelvaTra.Snap.Ui.Views.Querschnitte.TF
{
    /// <summary>
    ///     Interaktionslogik für TF_RechteckInputWindow.xaml
    /// </summary>
    public partial class TF_RechteckInputWindow : QuerschnittBaseWindow
    {
        #region ctor

        public TF_RechteckInputWindow()
        {
            InitializeComponent();
        }

        #endregion
    }
}
