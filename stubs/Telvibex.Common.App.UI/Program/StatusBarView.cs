/*
 * Stand-in for the maker's status bar (Telvibex.Common.App.UI.Views), code-only: the state of the
 * service connection and a scale slider (enabled while scaling is possible) that raises
 * ScaleFactorChanged.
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

        private readonly Slider _slider = new Slider { Minimum = 0.5, Maximum = 2, Value = 1, Width = 150, IsEnabled = false };
        private readonly TextBlock _scaleText = new TextBlock { Text = "100 %" };
        private readonly TextBlock _connectionText = new TextBlock();

        public StatusBarView()
        {
            var statusBar = new StatusBar();
            statusBar.Items.Add(new StatusBarItem { Content = _connectionText });
            statusBar.Items.Add(new StatusBarItem { Content = _slider, HorizontalAlignment = HorizontalAlignment.Right });
            statusBar.Items.Add(new StatusBarItem { Content = _scaleText });
            Content = statusBar;
            ServiceConnectionIsAvailable = false;
            _slider.ValueChanged += (sender, args) =>
            {
                _scaleText.Text = (int)System.Math.Round(args.NewValue * 100) + " %";
                RaiseEvent(new RoutedEventArgs(ScaleFactorChangedEvent, this));
            };
        }

        public event RoutedEventHandler ScaleFactorChanged
        {
            add => AddHandler(ScaleFactorChangedEvent, value);
            remove => RemoveHandler(ScaleFactorChangedEvent, value);
        }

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

        public bool ServiceConnectionIsAvailable
        {
            get => _connectionText.Tag is true;
            set
            {
                _connectionText.Tag = value;
                _connectionText.Text = value ? "Telvibex-Dienst: verbunden" : "Telvibex-Dienst: nicht erreichbar";
            }
        }
    }
}
