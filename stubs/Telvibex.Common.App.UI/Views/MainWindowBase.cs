/*
 * Stand-in for the maker's main window base (Telvibex.Common.App.UI.Views.MainWindowBase): the
 * software name, the title view model, the event aggregator, help keys, the language choice and
 * the display scale of the main view. Code-only, so the program's XAML
 * main window can use it as its root.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Prism.Events;
using Telvibex.Common.App.UI.ViewModels;
using Telvibex.PrismEvents;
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
            _helpKeys = helpKeys ?? Array.Empty<Key>();
            PreviewKeyDown += (sender, e) =>
            {
                if (_helpKeys.Contains(e.Key))
                {
                    e.Handled = true;
                    OnHelpKeyPressed?.Invoke(e.Key);
                }
            };
        }

        /// <summary>One of the help keys was pressed.</summary>
        public event Action<Key> OnHelpKeyPressed;

        /// <summary>The user chose another user interface language (language code).</summary>
        public event Action<string> OnLanguageSelected;

        protected IEventAggregator EventAggregator => PrismServiceManager.Instance.Resolve<IEventAggregator>();

        /// <summary>Follows the view model's language in the window's language.</summary>
        protected void RegisterForBaseViewModelActions(AppIndependentViewModel viewModel)
        {
            ApplyLanguage(viewModel?.SelectedLanguage);
            if (viewModel == null) return;
            viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(AppIndependentViewModel.SelectedLanguage)) ApplyLanguage(viewModel.SelectedLanguage);
            };
        }

        /// <summary>Takes the language choice into the view model and tells the subscribers.</summary>
        public void SelectLanguage(string language)
        {
            if (_appIndependentViewModel != null) _appIndependentViewModel.SelectedLanguage = language;
            OnLanguageSelected?.Invoke(language);
        }

        /// <summary>
        /// Sets the main view's scale from the status bar, scales the window's content beside the
        /// status bar by it (so the slider stays under the pointer) and publishes it.
        /// </summary>
        protected void SetAndPublish_ScaleFactorChanged(CommonAppMainViewModel viewModel, RoutedEventArgs e)
        {
            if (!(e?.OriginalSource is StatusBarView statusBar)) return;
            if (viewModel != null) viewModel.Scale = statusBar.ScaleFactor;
            if (Content is Panel panel)
                foreach (UIElement child in panel.Children)
                    if (child != statusBar && child is FrameworkElement element)
                        element.LayoutTransform = new ScaleTransform(statusBar.ScaleFactor, statusBar.ScaleFactor);
            EventAggregator?.GetEvent<ScaleFactorChangedEvent>().Publish(statusBar.ScaleFactor);
        }

        private void ApplyLanguage(string language)
        {
            if (string.IsNullOrEmpty(language)) return;
            try
            {
                Language = XmlLanguage.GetLanguage(language);
            }
            catch (ArgumentException)
            {
                // Not a language tag: the window keeps its language.
            }
        }
    }
}
