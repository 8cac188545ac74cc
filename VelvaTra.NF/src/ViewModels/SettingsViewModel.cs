/*
 * Holds the values shown in the settings dialog: it loads the two storage folders and the logging
 * reset flag from user settings when constructed, and closes its window with a true result when
 * the accept command runs. Accepting stores the logging reset flag; MainView reads the folder
 * properties after the dialog returns true, stores them and saves the settings.
 */
using System.Windows.Input;
using Telvibex.Common.App.DataExchange;
using Telvibex.Common.App.Settings;
using Telvibex.Common.Wpf.Interfaces;
using Telvibex.MVVM;

namespace VelvaTra.NF.ViewModels
{
    public class SettingsViewModel : BaseViewmodel
    {
        /// <summary>
        /// The window this view model closes; MainView passes the settings window itself.
        /// </summary>
        private readonly IWinHandling _winHandling;
        private string _ablageVerzeichnisEigeneKunststoffe;
        private string _ablageVerzeichnisProjectFiles;
        private ICommand _cmdAccept;
        private bool _loggingResultsResetBefore;

        public SettingsViewModel(IWinHandling winHandling)
        {
            _winHandling = winHandling;
            AblageVerzeichnisEigeneKunststoffe = UserSettingsProvider.GetValue("Folder.EigeneKunststoffe");
            AblageVerzeichnisProjectFiles = UserSettingsProvider.GetValue("Folder.ProjectFile");
            LoggingResultsResetBefore = (bool)UserSettingsProvider.GetValue<bool>("Logging.ResetResultsBefore");
        }

        public string AblageVerzeichnisEigeneKunststoffe
        {
            get => _ablageVerzeichnisEigeneKunststoffe;
            set
            {
                _ablageVerzeichnisEigeneKunststoffe = value;
                NotifyPropertyChanged(m => AblageVerzeichnisEigeneKunststoffe);
            }
        }

        public string AblageVerzeichnisProjectFiles
        {
            get => _ablageVerzeichnisProjectFiles;
            set
            {
                _ablageVerzeichnisProjectFiles = value;
                NotifyPropertyChanged(m => AblageVerzeichnisProjectFiles);
            }
        }

        /// <summary>
        /// Built on first access and then reused, so bindings always get the same command instance.
        /// </summary>
        public ICommand CmdAccept => _cmdAccept ?? (_cmdAccept = new RelayCommand(CmdAccept_Execute));

        public bool LoggingResultsResetBefore
        {
            get => _loggingResultsResetBefore;
            set
            {
                _loggingResultsResetBefore = value;
            }
        }

        public bool? UserIsTelvibexDeveloper => UserSettingsProvider.UserIsTelvibexDeveloper();

        private void CmdAccept_Execute(object obj)
        {
            UserSettingsProvider.SetValue("Logging.ResetResultsBefore", LoggingResultsResetBefore);
            // Closing with true makes ShowDialog in MainView return true, which leads to the
            // folders being saved.
            _winHandling.Close(true);
        }
    }
}
