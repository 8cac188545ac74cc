/*
 * Input view for a Wulstraste that opens a popup for the angle calculation. It hands the accepted
 * angle to the IFederElementViewModel it was built with.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using VelvaTra.Snap.Ui.Interfaces;
using VelvaTra.Snap.Ui.Views.Querschnitte;

namespace VelvaTra.Snap.Ui.Views.Rastelemente;

/// <summary>
///     Interaction logic for WulstrasteInputView.xaml
/// </summary>
public partial class WulstrasteInputView : UserControl
{
    private readonly IFederElementViewModel _takeoverValueSubscriber;

    public WulstrasteInputView(IFederElementViewModel takeoverValueSubscriber)
    {
        InitializeComponent();
        _takeoverValueSubscriber = takeoverValueSubscriber;
    }

    public bool IsReadOnly { get; set; }

    #region private

    private void WinkelBerechnung_OnClick(object sender, System.Windows.RoutedEventArgs e)
    {
        PopupShoreWinkelberechnung.IsOpen = true;
    }

    private void WulstrasteView_OnAcceptedClick(object sender, System.Windows.RoutedEventArgs e)
    {
        // The popup is closed before the value is passed on; an OriginalSource that is not a
        // double arrives as null.
        PopupShoreWinkelberechnung.IsOpen = false;

        var source = e.OriginalSource as double?;
        // The same value is passed for both the Füge and the Löse angle.
        _takeoverValueSubscriber.UpdateFügeUndLöseWinkel(source, source);
    }

    #endregion private
}
