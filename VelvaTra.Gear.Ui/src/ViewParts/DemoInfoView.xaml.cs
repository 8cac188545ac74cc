/*
 * Notice control that shows or hides itself in response to two Prism events. A license check
 * result hides it for a full version and shows it otherwise. A software-use event sets its
 * visibility from the demo version provider, so whichever event arrives last decides. If resolving
 * the aggregator or subscribing fails, the exception is swallowed and the visibility stays as the
 * XAML set it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telvibex.PrismServices;
using Prism.Events;
using Telvibex.PrismEvents;

namespace VelvaTra.Gear.Ui.ViewParts
{
    /// <summary>
    /// Interaction logic for DemoInfoView.xaml
    /// </summary>
    public partial class DemoInfoView : UserControl
    {
        #region Konstruktor

        /// <summary>
        ///     Erzeugt eine neue Instanz der <see cref="DemoInfoView"/>-Klasse.
        /// </summary>
        public DemoInfoView()
        {
            InitializeComponent();
            // The control is its own data context, so the XAML bindings refer to its own members.
            DataContext = this;

            try
            {
                IEventAggregator eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
                eventAggregator.GetEvent<SoftwareUsingEvent>().Subscribe(OnSoftwareUsing);
                eventAggregator.GetEvent<LicenseCheckedEvent>().Subscribe(OnLicenseChecked);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Event handler

        private void OnLicenseChecked(LicenseCheckedPayload payload)
        {
            // A null FullVersion counts as false, so an undecided license check shows the notice.
            Visibility = payload.FullVersion.GetValueOrDefault() ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        ///     Ereignismethode die aufgerufen wird, wenn die Software genutzt wird.
        /// </summary>
        /// <param name="obj">Hilfsinformationen, wie die Versionsangabe etc..</param>
        private void OnSoftwareUsing(PayloadSoftwareUsing obj)
        {
            // The payload is not read; only the provider's demo flag decides.
            bool demoVersion = Providers.GearDemoVersionProvider.Instance.IsDemoVersion;
            Visibility = demoVersion ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion
    }
}
