/*
 * Code-behind for a result view whose XAML declares no content; it only loads that XAML and
 * exposes a ReadOnly property.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen
{
    /// <summary>
    /// Interaktionslogik für ZylinderGeschlossenResultView.xaml
    /// </summary>
    public partial class ZylinderGeschlossenResultView : UserControl
    {

        #region read only

        /// <summary>
        /// A plain auto-property, so setting it raises no change notification.
        /// </summary>
        public bool ReadOnly { get; set; }
        #endregion

        public ZylinderGeschlossenResultView()
        {
            InitializeComponent();
        }
    }
}
