/*
 * Stand-in for the maker's Prism bootstrapper base: Run registers the common services in the
 * process-wide container, lets the program register its own types and then creates the shell.
 */
using System.Windows;
using Prism.Ioc;
using Telvibex.LoggingService;
using Telvibex.PrismServices;

namespace Telvibex.Common.Wpf.Applications
{
    public abstract partial class BaseBootstrapper
    {
        public void Run()
        {
            RegisterTypes(PrismServiceManager.Instance.Container);
            CreateShell();
        }

        protected abstract DependencyObject CreateShell();

        /// <summary>Registers the logging service unless the program registered one already.</summary>
        protected virtual void RegisterTypes(IContainerRegistry containerRegistry)
        {
            if (containerRegistry.Resolve(typeof(ILoggingService)) == null)
            {
                containerRegistry.RegisterInstance(typeof(ILoggingService), new Telvibex.LoggingService.LoggingService());
            }
        }
    }
}
