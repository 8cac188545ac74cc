/*
 * Lets the user manage their own plastic material data files: create, edit, copy and delete
 * entries. Each action writes or deletes the file through OwnPolymersFileManager and then updates
 * the selectable material list through GearGuiManager, so both stay in step. The list shown here
 * is the file manager's own shared collection. The selected item drives a detail view model and
 * enables the edit, copy and delete commands. A SettingsChanged event makes bindings re-read the
 * storage folder and the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using Telvibex.Datamodel.Plastics;
using Telvibex.MVVM;
using Telvibex.PrismServices;
using Telvibex.Standard.VelvaTra;
using VelvaTra.Gear.Ui.ItemViewModels;
using VelvaTra.Gear.Ui.Providers;
using VelvaTra.Gear.Ui.Views.OwnPolymers;
using Prism.Events;
using Telvibex.Common.App.Settings;
using Telvibex.VelvaTra.Prism;

namespace VelvaTra.Gear.Ui.ViewModels.OwnPolymers
{
    public class DataManagementOwnPolymersViewModel : BaseViewmodel
    {
        #region Constructors

        public DataManagementOwnPolymersViewModel()
        {
            // The subscription is made once per instance, so any SettingsChanged published later
            // raises OnSettingsChanged for this view model.
            PrismServiceManager.Instance.Resolve<IEventAggregator>().GetEvent<SettingsChanged>().Subscribe(OnSettingsChanged);
        }

        #endregion

        #region Properties

        public string AblageVerzeichnisEigeneKunststoffe
        {
            // Read on every get rather than cached, so the change notification raised in
            // OnSettingsChanged shows the current folder setting.
            get { return UserSettingsProvider.GetValue("Folder.EigeneKunststoffe"); }
        }

        #region CmdDeleteOwnPlastics

        private System.Windows.Input.ICommand _cmdDeleteOwnPlastics;

        /// <summary>
        /// Each command is built on first access and then reused, so bindings always see the same
        /// instance.
        /// </summary>
        public System.Windows.Input.ICommand CmdDeleteOwnPlastics => _cmdDeleteOwnPlastics ?? (_cmdDeleteOwnPlastics = new RelayCommand(CmdDeleteOwnPlastics_Execute, CmdDeleteNewPlastics_CanExecute));

        #endregion

        #region CmdEditOwnPlastics 

        private System.Windows.Input.ICommand _cmdEditOwnPlastics;

        public System.Windows.Input.ICommand CmdEditOwnPlastics => _cmdEditOwnPlastics ?? (_cmdEditOwnPlastics = new RelayCommand(CmdEditOwnPlastics_Execute, CmdEditNewPlastics_CanExecute));

        #endregion

        #region CmdNewOwnPlastics

        private System.Windows.Input.ICommand _cmdNewOwnPlastics;

        public System.Windows.Input.ICommand CmdNewOwnPlastics => _cmdNewOwnPlastics ?? (_cmdNewOwnPlastics = new RelayCommand(CmdNewOwnPlastics_Execute, CmdNewPlastics_CanExecute));

        #endregion

        #region CmdSaveCopyOwnPlastics

        private System.Windows.Input.ICommand _cmdSaveCopyOwnPlastics;

        public System.Windows.Input.ICommand CmdSaveCopyOwnPlastics => _cmdSaveCopyOwnPlastics ?? (_cmdSaveCopyOwnPlastics = new RelayCommand(CmdSaveCopyOwnPlastics_Execute, CmdSaveCopyNewPlastics_CanExecute));

        #endregion

        /// <summary>
        /// Reads straight through to the file manager's singleton collection, so items added or
        /// removed there show here without being copied.
        /// </summary>
        public ObservableCollection<OwnPolymerFileItem> OwnPolymerFileItems => OwnPolymersFileManager.Instance.Items;

        private OwnPolymerFileItem _selectedOwnPolymerFileItem;

        public OwnPolymerFileItem SelectedOwnPolymerFileItem
        {
            get => _selectedOwnPolymerFileItem;
            set
            { 
                _selectedOwnPolymerFileItem = value;

                // The setter raises no change notification of its own; it moves the chosen
                // polymer, or null when the selection is cleared, into the detail view model.
                ViewModelOfSelectedItem.OwnPolymer = _selectedOwnPolymerFileItem?.OwnPolymer;
            }
        }
        
        /// <summary>
        /// Created with a null polymer so the selection setter always finds a detail view model to
        /// write into, even before anything is chosen.
        /// </summary>
        private OwnPolymerViewModel _viewModelOfSelectedItem = new OwnPolymerViewModel(null);
        public OwnPolymerViewModel ViewModelOfSelectedItem
        {
            get => _viewModelOfSelectedItem;
            set
            {
                _viewModelOfSelectedItem = value;
                NotifyPropertyChanged(m => ViewModelOfSelectedItem);
            }
        }
        
        #endregion

        #region CommandActions
        private bool CmdDeleteNewPlastics_CanExecute(object obj)
        {
            // Delete, edit and copy all need a selection; their CanExecute checks all return the
            // same result.
            return _selectedOwnPolymerFileItem != null;
        }

        private void CmdDeleteOwnPlastics_Execute(object obj)
        {
            // The default button is No, so only an explicit Yes goes on to delete the file.
            if (MessageBox.Show(VelvaTra.Language.Properties.Resources.Die_Datei_wird_gelöscht_und_der_Eintrag_aus_der_Liste_der_auswählbaren_Werkstoffe_wird_entfernt__Wollen_Sie_die_Daten_Datei_wirklich_löschen_, VelvaTra.Language.Properties.Resources.Kunststoff_Datei_löschen, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                return;

            // Entries change only when the file deletion reports success; if it fails, the list
            // and selection stay as they were.
            if (OwnPolymersFileManager.Instance.DeleteFile(_selectedOwnPolymerFileItem.FilePath))
            {
                // The material list entry is removed by file path before the item is removed and
                // the selection cleared, while that path can still be read.
                GearGuiManager.Instance.DeleteWerkstoffItem(_selectedOwnPolymerFileItem?.FilePath);
                OwnPolymersFileManager.Instance.RemoveItem(_selectedOwnPolymerFileItem);
                // Going through the property also resets the detail view model's polymer to null.
                SelectedOwnPolymerFileItem = null;
                NotifyPropertyChanged(m => OwnPolymerFileItems);
            }
        }

        private bool CmdEditNewPlastics_CanExecute(object obj)
        {
            return _selectedOwnPolymerFileItem != null;
        }

        private void CmdEditOwnPlastics_Execute(object obj)
        {
            OwnPolymerWindow inputWindow = new OwnPolymerWindow();
            // The dialog gets the result of ShallowCopy rather than the listed instance, and the
            // selected item's OwnPolymer is reassigned only on accept.
            OwnPolymerViewModel viewModel = new OwnPolymerViewModel(_selectedOwnPolymerFileItem.OwnPolymer.ShallowCopy());
            
            // The name is saved before editing so the duplicate check can skip an unchanged name.
            // Otherwise the entry would match itself and could never be saved again.
            string oldDesignation = _selectedOwnPolymerFileItem.OwnPolymer.FormmasseBezeichnung;
            OwnPolymerFileItem editedItem = _selectedOwnPolymerFileItem;
            
            viewModel.OnAccept += (editedPolymer) =>
            {
                if (oldDesignation != editedPolymer.FormmasseBezeichnung && GearGuiManager.Instance.CountItemsWithThisDesignation(editedPolymer.FormmasseBezeichnung) > 0)
                {
                    MessageBox.Show(string.Format(VelvaTra.Language.Properties.Resources.In_der_Werkstoff_Auswahlliste_existiert_bereits_ein_Werkstoff_mit_der_Bezeichnung___0____Bitte_wählen_Sie_eine_andere_Bezeichnung_, editedPolymer.FormmasseBezeichnung), Telvibex.Common.Language.Properties.Resources.Hinweis, MessageBoxButton.OK, MessageBoxImage.Information);
                    // Returning before Close leaves the dialog open, so the user can pick another
                    // name.
                    return;
                }

                inputWindow.Close();
                OwnPolymersFileManager.Instance.SaveWst(editedItem.FilePath, editedPolymer);
                // The material entry is always built with the de-DE culture, whatever the UI
                // culture is.
                FormStoff formStoff = GearGuiManager.Instance.CreateFormStoffInstance(editedPolymer, new CultureInfo("de-DE"));
                GearGuiManager.Instance.UpdateWerkstoffeItem(formStoff, editedItem.FilePath);
                
                editedItem.OwnPolymer = editedPolymer;
                if (SelectedOwnPolymerFileItem == editedItem)
                    ViewModelOfSelectedItem.OwnPolymer = editedPolymer;
            };
            
            inputWindow.DataContext = viewModel;
            inputWindow.Owner = Application.Current?.MainWindow;
            inputWindow.Closed += (sender, args) => { inputWindow = null; };
            // Show opens the window without blocking, so this method returns at once and all
            // saving happens later in the OnAccept handler.
            inputWindow.Show();
        }

        private void CmdNewOwnPlastics_Execute(object obj)
        {
            var ownPolymer = new OwnPolymer();
            OwnPolymerWindow inputWindow = new OwnPolymerWindow();
            OwnPolymerViewModel viewModel = new OwnPolymerViewModel(ownPolymer);
            viewModel.OnAccept += (polymer) =>
            {
                // A new entry has no earlier name, so any existing entry with the same name blocks
                // it.
                if (GearGuiManager.Instance.CountItemsWithThisDesignation(polymer.FormmasseBezeichnung) > 0)
                {
                    MessageBox.Show(string.Format(VelvaTra.Language.Properties.Resources.In_der_Werkstoff_Auswahlliste_existiert_bereits_ein_Werkstoff_mit_der_Bezeichnung___0____Bitte_wählen_Sie_eine_andere_Bezeichnung_, polymer.FormmasseBezeichnung), Telvibex.Common.Language.Properties.Resources.Hinweis, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                inputWindow.Close();

                string filepath;
                OwnPolymersFileManager.Instance.SaveAsWst(out filepath, ownPolymer, Telvibex.Common.Language.Properties.Resources.Speichern_unter);

                // If SaveAsWst gives back a null or empty path, nothing is added to either list.
                if (string.IsNullOrEmpty(filepath))
                    return;

                OwnPolymerFileItem item = GearGuiManager.Instance.CreatePolymerFileItem(filepath, ownPolymer);
                OwnPolymersFileManager.Instance.AddItem(item);

                FormStoff formStoff = GearGuiManager.Instance.CreateFormStoffInstance(viewModel.OwnPolymer, new CultureInfo("de-DE"));
                // Index 0 places the new entry at the head of the material list.
                GearGuiManager.Instance.InsertOrUpdateWerkstoffeItem(0, formStoff, filepath);
            };
            inputWindow.DataContext = viewModel;
            inputWindow.Owner = Application.Current?.MainWindow;
            inputWindow.Closed += (sender, args) => { inputWindow = null; };
            inputWindow.Show();
        }

        private bool CmdSaveCopyNewPlastics_CanExecute(object obj)
        {
            return _selectedOwnPolymerFileItem != null;
        }

        private void CmdSaveCopyOwnPlastics_Execute(object obj)
        {
            OwnPolymer copy = _selectedOwnPolymerFileItem.OwnPolymer.ShallowCopy();
            // For example, a designation "PA66" becomes "PA66", a space, then the localized copy
            // suffix. The copy does not go through the name check used by new and edit.
            copy.FormmasseBezeichnung = copy.FormmasseBezeichnung + " " + Telvibex.Common.Language.Properties.Resources._Kopie_;

            string copyfilepath;
            OwnPolymersFileManager.Instance.SaveAsWst(out copyfilepath, copy, Telvibex.Common.Language.Properties.Resources.Kopie_speichern_unter);

            // With no path from the Save As dialog, the copy is dropped and neither list changes.
            if (string.IsNullOrEmpty(copyfilepath)) return;

            OwnPolymerFileItem item = GearGuiManager.Instance.CreatePolymerFileItem(copyfilepath, copy);
            OwnPolymersFileManager.Instance.AddItem(item);

            FormStoff formStoff = GearGuiManager.Instance.CreateFormStoffInstance(copy, new CultureInfo("de-DE"));
            GearGuiManager.Instance.InsertOrUpdateWerkstoffeItem(0, formStoff, item.FilePath);
        }

        private bool CmdNewPlastics_CanExecute(object obj)
        {
            // Creating a new material needs no selection, so this command is always enabled.
            return true;
        }

        private void OnSettingsChanged()
        {
            NotifyPropertyChanged(m => AblageVerzeichnisEigeneKunststoffe);
            // Notifying both properties makes bindings re-read the folder setting and the shared
            // collection after settings change.
            NotifyPropertyChanged(m => OwnPolymerFileItems);
        }

        #endregion
    }
}
