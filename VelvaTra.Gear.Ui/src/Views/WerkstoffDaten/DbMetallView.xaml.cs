/*
 * User control for metal material data that exposes IsRadKontext as a dependency property, so the
 * hosting XAML can bind or set it.
 */
using VelvaTra.Gear.Ui.ItemViewModels;
using VelvaTra.Gear.Ui.PrismEvents;
using VelvaTra.Gear.Ui.ViewModels;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;
using Telvibex.PrismServices;

namespace VelvaTra.Gear.Ui.Views.WerkstoffDaten
{
    /// <summary>
    /// Interaction logic for DbMetallView.xaml
    /// </summary>
    public partial class DbMetallView : UserControl
    {
        /// <summary>
        /// This is registered with a default of false, so the view stays out of the Rad context
        /// until the flag is set.
        /// </summary>
        public static readonly DependencyProperty IsRadKontextProperty =
            DependencyProperty.Register("IsRadKontext",
            typeof(bool), typeof(DbMetallView), new PropertyMetadata(false));

        public DbMetallView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wrapper only forwards to GetValue and SetValue. WPF bindings set the value directly
        /// through the dependency property system and skip this setter, so no extra logic belongs
        /// here.
        /// </summary>
        public bool IsRadKontext
        {
            get { return (bool)GetValue(IsRadKontextProperty); }
            set { SetValue(IsRadKontextProperty, value); }
        }
    }
}
