/*
 * Configures the Prism bootstrapper for a window-less start. CreateShell returns no shell because
 * Program creates and runs the main window itself. RegisterTypes first keeps the base
 * registrations, then adds single instances of the data service and the snap, tank and general
 * version providers to the shared service manager. Program resolves the data service and
 * SoftwareVersionProvider from that manager, so the bootstrapper must run before those calls.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using Telvibex.Common;
using Telvibex.Common.Wpf.Applications;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.DataService;
using VelvaTra.Gear.Ui;
using VelvaTra.NF.Views;
using Prism.Events;
using Prism.Ioc;
using VelvaTra.NF.Provider;

namespace VelvaTra.NF
{
    public class Bootstrapper : BaseBootstrapper
    {
        #region Methods

        protected override DependencyObject CreateShell()
        {
            return null;
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            base.RegisterTypes(containerRegistry);

            // An exception while building any provider is logged, and the providers after it stay
            // unregistered.
            try
            {
                DataServiceVelvaTra dataServiceVelvaTra = new DataServiceVelvaTra(null);

                PrismServiceManager.Instance.RegisterInstance(dataServiceVelvaTra);

                // snap industrie: register my dependanced services
                Snap.Ui.Provider.SnapDemoVersionProvider snapDemoVersionProvider = new Snap.Ui.Provider.SnapDemoVersionProvider();

                PrismServiceManager.Instance.RegisterInstance(snapDemoVersionProvider);
                //snap industrie - end

                //tank mittel - start
                Tank.Ui.Shared.TankDemoVersionProvider tankDemoVersionProvider = new Tank.Ui.Shared.TankDemoVersionProvider();

                PrismServiceManager.Instance.RegisterInstance(tankDemoVersionProvider);
                //tank mittel - end

                SoftwareVersionProvider demoVersionProvider = new SoftwareVersionProvider();

                PrismServiceManager.Instance.RegisterInstance(demoVersionProvider);
            }
            catch (Exception exception)
            {
                PrismServiceManager.Instance.Resolve<ILoggingService>()?.ErrorFormat(GetType(), "{0}", exception);
            }
        }

        #endregion Methods
    } // end of class
} // end of namespace
