/*
 * Stand-in for the maker's start-up helpers (Telvibex.Common.App.Startup): the language selection
 * (a small dialog; the chosen culture becomes the user interface culture) and the logging of an
 * unhandled UI exception.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telvibex.LoggingService;

namespace Telvibex.Common.App.Startup
{
    public static partial class AppStartUp
    {
        public static readonly string[] Languages = { "de-DE", "en-US" };

        /// <summary>
        /// Without a stored language one is chosen, by the user when askUser is set, otherwise from the
        /// system's user interface culture, and handed to onLanguageSelected. The language then
        /// becomes the user interface culture.
        /// </summary>
        public static void SelectLanguageIfNecessary(Window owner, string language, string softwareName, bool askUser, Action<string> onLanguageSelected)
        {
            if (!string.IsNullOrEmpty(language))
            {
                ApplyLanguage(language);
                return;
            }

            if (askUser)
            {
                SelectLanguage(owner, null, softwareName, onLanguageSelected);
                return;
            }

            language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ? "de-DE" : "en-US";
            ApplyLanguage(language);
            onLanguageSelected?.Invoke(language);
        }

        /// <summary>
        /// Lets the user choose a language; cancelling keeps the preselected one (the current one,
        /// else the first), which is applied and handed on as a choice is.
        /// </summary>
        public static void SelectLanguage(Window owner, string currentLanguage, string softwareName, Action<string> onLanguageSelected)
        {
            string preselected = string.IsNullOrEmpty(currentLanguage) ? Languages[0] : currentLanguage;
            var list = new ListBox { ItemsSource = Languages, SelectedItem = preselected, Margin = new Thickness(8) };
            var ok = new Button { Content = "OK", IsDefault = true, Margin = new Thickness(8), Width = 80 };
            var panel = new StackPanel();
            panel.Children.Add(list);
            panel.Children.Add(ok);
            var window = new Window
            {
                Title = softwareName + " - Sprache / Language",
                Content = panel,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner,
                Owner = owner,
                // Above the splash screen, which is shown topmost during the start.
                Topmost = true
            };
            ok.Click += (sender, args) => window.DialogResult = list.SelectedItem != null;
            string language = window.ShowDialog() == true ? (string)list.SelectedItem : preselected;
            ApplyLanguage(language);
            onLanguageSelected?.Invoke(language);
        }

        public static void ApplyLanguage(string language)
        {
            var culture = new CultureInfo(language);
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>Logs the exception and marks it handled, so the caller decides how to end.</summary>
        public static void LogTheUnhandledException(ILoggingService loggingService, DispatcherUnhandledExceptionEventArgs eventArgs)
        {
            loggingService?.ErrorFormat(typeof(AppStartUp), "Unhandled exception: {0}", eventArgs.Exception);
            eventArgs.Handled = true;
        }
    }
}
