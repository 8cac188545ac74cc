/*
 * Popup content of the Wulstraste input: computes the joining/release angle from the entered latch
 * width and the project's snap height through the main UI, and reports the accepted angle through
 * the routed AcceptedClick event (the angle is the event's OriginalSource).
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Telvibex.PrismServices;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Ui.Interfaces;

namespace VelvaTra.Snap.Ui.Views.Rastelemente;

public partial class WulstrasteView : UserControl
{
    public static readonly RoutedEvent AcceptedClickEvent =
        EventManager.RegisterRoutedEvent("AcceptedClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WulstrasteView));

    private double? _winkel;

    public WulstrasteView()
    {
        InitializeComponent();
    }

    public event RoutedEventHandler AcceptedClick
    {
        add => AddHandler(AcceptedClickEvent, value);
        remove => RemoveHandler(AcceptedClickEvent, value);
    }

    private void Berechnen_OnClick(object sender, RoutedEventArgs e)
    {
        var mainUi = PrismServiceManager.Instance.Resolve<ISnapMainUi>();
        var wulstRaste = mainUi?.OnGetProjectInstance?.Invoke()?.FederElement?.RastElement as WulstRaste;
        if (wulstRaste == null)
            return;

        wulstRaste.Rastbreite = double.TryParse(TextBoxRastbreite.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var rastbreite)
            ? rastbreite
            : null;

        var result = mainUi.OnGetFügeBzwLösewinkel?.Invoke(wulstRaste);
        _winkel = result?.ValueVon as double?;
        TextBlockWinkel.Text = _winkel.HasValue ? $"{_winkel.Value:0.##} °" : result?.Info;
    }

    private void Übernehmen_OnClick(object sender, RoutedEventArgs e)
    {
        if (_winkel.HasValue)
            RaiseEvent(new RoutedEventArgs(AcceptedClickEvent, _winkel.Value));
    }
}
