/*
 * Hosts the isotropic and orthotropic plastic input views, each shown through its own binding
 * (IsIsotropWerkstoff or IsOrthotropWerkstoff), and passes its ReadOnly flag to both.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen
{
    /// <summary>
    /// Interaktionslogik für ZylGeschlGleicheWerkstoffeView.xaml
    /// </summary>
    public partial class ZylGeschlGleicheWerkstoffeView : UserControl
    {

        #region read only

        public bool ReadOnly { get; set; }

        #endregion


        public ZylGeschlGleicheWerkstoffeView()
        {
            InitializeComponent();
            // Runs once in the constructor, so both children receive the value ReadOnly has at
            // this point, which is its default, false.
            IsotropInputView.ReadOnly = ReadOnly;
            OrthotropInputView.ReadOnly = ReadOnly;
        }

    }
}
