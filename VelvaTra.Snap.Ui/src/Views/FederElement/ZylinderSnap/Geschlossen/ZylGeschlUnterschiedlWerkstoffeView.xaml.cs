/*
 * Hosts the isotropic, metal and orthotropic input views, each made visible by its own
 * material-type binding, and copies its ReadOnly flag to all three after the XAML loads.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen
{
    /// <summary>
    /// Interaktionslogik für ZylGeschlUnterschiedlWerkstoffeView.xaml
    /// </summary>
    public partial class ZylGeschlUnterschiedlWerkstoffeView : UserControl
    {
        #region read only

        public bool ReadOnly { get; set; }

        #endregion

        public ZylGeschlUnterschiedlWerkstoffeView()
        {
            InitializeComponent();
            // The copy happens only here, so each child receives the value ReadOnly holds during
            // construction.
            IsotropInputView.ReadOnly = ReadOnly;
            OrthotropInputView.ReadOnly = ReadOnly;
            MetallInputView.ReadOnly = ReadOnly;
        }
    }
}
