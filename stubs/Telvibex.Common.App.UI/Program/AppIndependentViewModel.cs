/*
 * Stand-in for the maker's program-independent main window view model
 * (Telvibex.Common.App.UI.ViewModels): software name and settings language of the main window,
 * and the close command the window follows.
 */
using System;
using System.Windows.Input;
using Telvibex.MVVM;

namespace Telvibex.Common.App.UI.ViewModels
{
    public partial class AppIndependentViewModel : BaseViewmodel
    {
        private ICommand _cmdClose;

        public AppIndependentViewModel(string softwareName, string language)
        {
            SoftwareName = softwareName;
            SettingsLanguage = language;
        }

        public event Action OnCloseRequested;

        public string SoftwareName { get; }

        public string SettingsLanguage { get; }

        public ICommand CmdClose => _cmdClose ?? (_cmdClose = new RelayCommand(o => OnCloseRequested?.Invoke()));
    }
}
