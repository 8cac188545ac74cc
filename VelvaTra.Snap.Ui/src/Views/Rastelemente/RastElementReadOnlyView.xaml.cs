/*
 * Read-only display of one Rastelement image item; the item is set through the base control's
 * SetField helper rather than by a plain field assignment.
 */
using Telvibex.Common.Wpf.Applications;
using VelvaTra.Snap.Ui.ItemViewModels;

namespace VelvaTra.Snap.Ui.Views.Rastelemente;

/// <summary>
///     Interaction logic for RastElementReadOnlyView.xaml
/// </summary>
public partial class RastElementReadOnlyView
{
    private RastElementImageItemViewModel imageItem;

    public RastElementReadOnlyView()
    {
        InitializeComponent();
    }

    public RastElementImageItemViewModel ImageItem
    {
        get => imageItem;
        set => SetField(ref imageItem, value);
    }
}
