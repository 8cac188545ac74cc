/*
 * Provides one shared view model for the main view, created on first access to Instance, plus the
 * developer results window. The results window is created once and shows the main window's logging
 * list. Closing it normally is cancelled and only minimizes it, so the next command shows the same
 * window again; only Dispose sets ForceClose to let it really close. Help commands go to the HTML
 * help provider, the commercial products help with a language-specific file.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Telvibex.Common.App.Settings;
using Telvibex.Common.App.Startup;
using Telvibex.Common.App.UI.ViewModels;
using Telvibex.Common.Wpf.Applications.Provider;
using Telvibex.Common.Wpf.Applications.Views.DevelopAndTest;
using Telvibex.MVVM;
using Application = System.Windows.Application;

namespace VelvaTra.NF.ViewModels
{
    public class MainViewViewModel : CommonAppMainViewModel, IDisposable
    {
        /// <summary>
        /// Set on first access to Instance and never reset, so every caller shares one instance.
        /// </summary>
        private static MainViewViewModel _instance;
        private ICommand _cmdShowErgebnisAenderungsWindow;
        private ErgebnisListWindow _ergebnisAenderungsWindow;

        private MainViewViewModel()
        {
            CopyRightText = "Copyright © 2021-2025, Telvibex GbR Berlin";
            // Starts at scale 1, matching the status bar value set in MainWindow.Init.
            Scale = 1;
        }

        public static MainViewViewModel Instance => _instance ?? (_instance = new MainViewViewModel());

        public ICommand CmdShowErgebnisAenderungsWindow => _cmdShowErgebnisAenderungsWindow ?? (_cmdShowErgebnisAenderungsWindow = new RelayCommand(CmdShowErgebnisAenderungsWindow_Execute));

        /// <summary>
        /// True in debug builds or when the user settings mark a developer; a null result from that
        /// check counts as false.
        /// </summary>
        public bool DeveloperExtrasUseable => IsDebugConfiguration || UserSettingsProvider.UserIsTelvibexDeveloper() == true;

        public bool? UserIsTelvibexDeveloper => UserSettingsProvider.UserIsTelvibexDeveloper();

        public override void Dispose()
        {
            base.Dispose();
            if (_ergebnisAenderungsWindow != null)
            {
                // ForceClose must be set before Close, otherwise the Closing handler cancels the
                // close and only minimizes the window.
                _ergebnisAenderungsWindow.ForceClose = true;
                _ergebnisAenderungsWindow.Close();
                // Clearing the field lets a later command build a new window.
                _ergebnisAenderungsWindow = null;
            }
        }

        protected override void CmdLocalHelp_Execute(object obj)
        {
            HtmlHelpProvider.Instance.ShowHelp();
        }

        protected override void CmdLocalHelpHandelsProdukteDb_Execute(object obj)
        {
            var filePath = BaseApp.GetlocalHelpFilePath(_loggingService, "HandelsProdukteDb", Language);
            HtmlHelpProvider.Instance.ShowHelp(helpFilePath: filePath);
        }

        private void CmdShowErgebnisAenderungsWindow_Execute(object obj)
        {
            if (_ergebnisAenderungsWindow == null)
            {
                // Takes the logging list that MainWindow exposes from DevelopLoggingHelper.
                var mainWindow = Application.Current.MainWindow as Views.MainWindow;
                _ergebnisAenderungsWindow = new ErgebnisListWindow(mainWindow.ValueLoggingList);
                _ergebnisAenderungsWindow.Closing += (object o, CancelEventArgs args) =>
                                                {
                                                    // Cancels every close that Dispose didn't force and
                                                    // minimizes instead, so the window and its list stay
                                                    // available for reuse.
                                                    args.Cancel = !_ergebnisAenderungsWindow.ForceClose;
                                                    _ergebnisAenderungsWindow.WindowState = System.Windows.WindowState.Minimized;
                                                }
                                            ;
            }

            // Restores the state to undo the minimize left by a cancelled close, then shows the
            // window again.
            _ergebnisAenderungsWindow.WindowState = System.Windows.WindowState.Normal;
            _ergebnisAenderungsWindow.Show();
        }
    }
}
