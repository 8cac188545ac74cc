/*
 * Window for own polymers that loads its XAML and then merges in the main window's resource
 * dictionary, so it uses the application's styles.
 */
using Telvibex.Common.App.UI;
using System.Windows;

namespace VelvaTra.Gear.Ui.Views.OwnPolymers
{
    /// <summary>
    /// Interaction logic for OwnPolymerWindow.xaml
    /// </summary>
    public partial class OwnPolymerWindow : Window
    {
        /// <summary>
        ///     Erzeugt eine neue Instanz der <see cref="OwnPolymerWindow"/>-Klasse.
        /// </summary>
        public OwnPolymerWindow()
        {
            InitializeComponent();
            // This is done after InitializeComponent, so it acts on the resources the XAML has
            // already set up.
            UiHelper.MergeWithMainWindowResourceDictionary(this.Resources);
        }
    }
}
