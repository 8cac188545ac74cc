/*
 * Modal dialog that lists the Rastelement types offered for a given FederElement type and returns
 * the one the user marks. It binds to itself, fills its list once loaded, and enables Accept only
 * while an item is selected. The caller reads the result through GetSelectedTypeOfRastElement
 * after ShowDialog.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telvibex.Common.App.UI;
using Telvibex.MVVM;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Ui.Interfaces;
using VelvaTra.Snap.Ui.ItemViewModels;

namespace VelvaTra.Snap.Ui.Views.Rastelemente;

public partial class RastelementSelectWindow : Window, IRastElementSelect
{
    private readonly ETypeOfFederElement? _typeOfFederElement;

    private ICommand _cmdAccept;

    private ObservableCollection<RastElementImageItemViewModel> _rastElementImageItems = new();

    public RastelementSelectWindow(ETypeOfFederElement? typeOfFederElement)
    {
        InitializeComponent();
        UiHelper.MergeWithMainWindowResourceDictionary(Resources);
        DataContext = this;
        _typeOfFederElement = typeOfFederElement;
        // The list is filled on Loaded, so before the window loads the selection query returns
        // null.
        Loaded += (sender, args) => { CreateRastElementImageItems(); };
    }

    public ICommand CmdAccept =>
        _cmdAccept ??= new RelayCommand(CmdAccept_Execute, CmdAccept_CanExecute);

    public IEnumerable<RastElementImageItemViewModel> RastElementImageItems => _rastElementImageItems;

    public ETypeOfRastelement? GetSelectedTypeOfRastElement()
    {
        // Returns null when nothing is selected; SingleOrDefault throws if more than one item is
        // selected.
        return _rastElementImageItems?.SingleOrDefault(m => m.IsSelected)?.TypeOfRastelement;
    }

    private bool CmdAccept_CanExecute(object obj)
    {
        return _rastElementImageItems.Any(m => m.IsSelected);
    }

    private void CmdAccept_Execute(object obj)
    {
        DialogResult = true;
        Close();
    }

    private void CreateRastElementImageItems()
    {
        IList<RastElementImageItemViewModel> items = SnapUiHelper.Instance.GetRastelementImageItems(_typeOfFederElement);

        foreach (var item in items)
        {
            // The window's list holds what Clone returns, not the helper's own entries.
            var clonedItem = item.Clone();
            _rastElementImageItems.Add(clonedItem);
        }
    }
}
