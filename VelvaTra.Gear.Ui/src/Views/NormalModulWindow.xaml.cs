using Telvibex.Common.Wpf;
using Telvibex.Common.Wpf.Applications;
using Telvibex.MVVM;
using VelvaTra.Gear.Ui.ItemViewModels;
using VelvaTra.Gear.Ui.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvibex.Common.App.UI;
using LanguageResources = VelvaTra.Language.Properties.Resources;

namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaction logic for NormalModulWindow.xaml
    /// </summary>
    public partial class NormalModulWindow : WindowBase
    {
        #region Private Fields

        private RelayCommand _doubleClickCommand;

        private ObservableCollection<NormalModulItemViewModel> _normalModulItems = new ObservableCollection<NormalModulItemViewModel>();

        /// <summary>
        /// Series key compared against each module's Key; it starts at series I, matching the radio
        /// button checked in the constructor.
        /// </summary>
        private string _filter = LanguageResources.Vorzugsreihe_I;

        #endregion Private Fields

        #region Constructors

        public NormalModulWindow()
        {
            InitializeComponent();
            UiHelper.MergeWithMainWindowResourceDictionary(Resources);

            // Bindings for the items, the selection and the double-click command resolve against
            // the window itself.
            this.DataContext = this;

            RadioButtonVorzugsreihe1.IsChecked = true;

            CreateItems();
        }

        #endregion Constructors

        #region Public Properties

        public ICommand DoubleClickCommand
        {
            get
            {
                return _doubleClickCommand ?? (_doubleClickCommand = new RelayCommand(DoubleClickCommand_Execute));
            }
        }

        public List<NormalModulItemViewModel> NormalModulItems
        {
            // Builds a new filtered list on each read, so a changed _filter shows only after a
            // NormalModulItems notification.
            get { return _normalModulItems.Where(m=>m.VorzugsreiheModul.Key == _filter).ToList(); }
        }


        /// <summary>
        /// Set by the grid's SelectedItem binding; it is null if nothing was selected before
        /// closing.
        /// </summary>
        public NormalModulItemViewModel SelectedNormalModulItem { get; set; }

        #endregion Public Properties

        #region Private Methods

        private void CreateItems()
        {
            // Cleared first so that switching series replaces the items instead of appending to
            // them.
            _normalModulItems.Clear();
            
            GearGuiManager.Instance.NormalModules.Where(x => (x.Key == _filter)).ToList().ForEach(nm =>
            {
                _normalModulItems.Add(new NormalModulItemViewModel(nm));
            });

        }

        private void DoubleClickCommand_Execute(object obj)
        {
            // Any double-click on the grid accepts the current selection.
            DialogResult = true;
            Close();
        }

        private void Ok_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Vorzugsreihe1_OnClick(object sender, RoutedEventArgs e)
        {
            _filter = LanguageResources.Vorzugsreihe_I;
            CreateItems();
            OnPropertyChanged("NormalModulItems");
        }

        private void VorzugsReihe2_OnClick(object sender, RoutedEventArgs e)
        {
            _filter = LanguageResources.Vorzugsreihe_II;
            CreateItems();
            OnPropertyChanged("NormalModulItems");
        }
        #endregion Private Methods
    }
}
