/*
 * Shows the project view model's cross-section images and lets the user edit one in a modal
 * dialog. The dialog works on a JSON copy of the cross-section. Only an accepted dialog writes the
 * copy back to the image item and raises QuerschnittInputsAccepted.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Telvibex.MVVM;
using Newtonsoft.Json;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Ui.EventArgs;
using VelvaTra.Snap.Ui.ItemViewModels;
using VelvaTra.Snap.Ui.ViewModels;

namespace VelvaTra.Snap.Ui.Views.Querschnitte;

public partial class QuerschnitteView
{
    public event EventHandler QuerschnittInputsAccepted;

    private ICommand _cmdSelectImage;

    private bool _lupeVerwenden;

    public QuerschnitteView()
    {
        InitializeComponent();
        DataContext = ProjectViewModel.Instance;
    }

    public ICommand CmdSelectImage => _cmdSelectImage ??= new RelayCommand(CmdSelectImage_Execute);

    public bool LupeVerwenden
    {
        get => _lupeVerwenden;
        set => SetField(ref _lupeVerwenden, value);
    }

    private void CmdSelectImage_Execute(object obj)
    {
        if (!(obj is QuerschnittImageItemViewModel imageItem))
            return;

        imageItem.IsSelected = true;

        QuerschnittBase querschnitt = imageItem.Querschnitt;
        // The helper takes the cross-section by ref, so the instance copied below may differ from
        // the item's. A null window means no dialog exists for the type, and the item stays
        // selected.
        var window = SnapUiHelper.CreateQuerschnittsWindow(imageItem.TypeOfQuerschnitt, ref querschnitt);
        if (window == null)
            return;

        window.Owner = Application.Current.MainWindow;

        // Serializing and deserializing with the runtime type keeps the derived class, so
        // cancelling leaves the item's original untouched.
        var cloned = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(querschnitt), querschnitt.GetType());

        window.DataContext = cloned;

        var dialogeResult = window.ShowDialog(); // modal

        if (dialogeResult == true)
        {
            imageItem.Querschnitt = cloned as QuerschnittBase;
            QuerschnittInputsAccepted?.Invoke(this,
                new QuerschnittEventArgs {Querschnitt = imageItem.Querschnitt});
        }
    }
}
