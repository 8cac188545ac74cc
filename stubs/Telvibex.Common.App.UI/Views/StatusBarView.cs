/*
 * Stand-in for the maker's status bar (Telvibex.Common.App.UI.Views.StatusBarView): a scale
 * slider for the main view (enabled while scaling is possible) that raises ScaleFactorChanged
 * with the new factor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telvibex.Common.App.UI.Views
{
    public partial class StatusBarView : UserControl
    {
        public static readonly RoutedEvent ScaleFactorChangedEvent =
            EventManager.RegisterRoutedEvent(nameof(ScaleFactorChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StatusBarView));

        private readonly Slider _slider = new Slider { Minimum = 0.5, Maximum = 2, Value = 1, Width = 150, TickFrequency = 0.1, IsSnapToTickEnabled = true };
        private readonly TextBlock _text = new TextBlock { Margin = new Thickness(6, 0, 0, 0), Text = "100 %" };

        public StatusBarView()
        {
            var bar = new StatusBar();
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(new TextBlock { Text = "Skalierung:", Margin = new Thickness(0, 0, 6, 0) });
            panel.Children.Add(_slider);
            panel.Children.Add(_text);
            bar.Items.Add(new StatusBarItem { Content = panel, HorizontalAlignment = HorizontalAlignment.Right });
            Content = bar;
            _slider.ValueChanged += (s, e) =>
            {
                _text.Text = $"{e.NewValue * 100:0} %";
                RaiseEvent(new RoutedEventArgs(ScaleFactorChangedEvent, this));
            };
        }

        public event RoutedEventHandler ScaleFactorChanged { add => AddHandler(ScaleFactorChangedEvent, value); remove => RemoveHandler(ScaleFactorChangedEvent, value); }

        public double ScaleFactor
        {
            get => _slider.Value;
            set => _slider.Value = value;
        }

        public bool ScalingPossible
        {
            get => _slider.IsEnabled;
            set => _slider.IsEnabled = value;
        }
    }
}
