/*
 * Stand-in for the maker's main window base (Telvibex.Common.App.UI.Views), code-only so that the
 * program's XAML window can derive from it: software name, the title view model, the help keys
 * (OnHelpKeyPressed) and the scale of the main view set from the status bar.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prism.Events;
using Telvibex.Common.App.UI.ViewModels;
using Telvibex.PrismServices;

namespace Telvibex.Common.App.UI.Views
{
    public partial class MainWindowBase : Window
    {
        protected readonly string _softwareName;
        protected AppIndependentViewModel _appIndependentViewModel;
        private readonly Key[] _helpKeys;

        public MainWindowBase(string softwareName, Key[] helpKeys)
        {
            _softwareName = softwareName;
            _helpKeys = helpKeys ?? new Key[0];
            UiHelper.MergeWithMainWindowResourceDictionary(Resources);
        }

        public event Action<Key> OnHelpKeyPressed;

        protected IEventAggregator EventAggregator => PrismServiceManager.Instance.Resolve<IEventAggregator>();

        protected void RegisterForBaseViewModelActions(AppIndependentViewModel viewModel)
        {
            viewModel.OnCloseRequested += Close;
        }

        /// <summary>Takes the status bar's scale factor into the main view model, whose Scale the main view follows.</summary>
        protected void SetAndPublish_ScaleFactorChanged(CommonAppMainViewModel viewModel, RoutedEventArgs e)
        {
            if (viewModel != null && e.OriginalSource is StatusBarView statusBarView)
                viewModel.Scale = statusBarView.ScaleFactor;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (_helpKeys.Contains(e.Key))
            {
                OnHelpKeyPressed?.Invoke(e.Key);
                e.Handled = true;
            }
        }
    }
}
