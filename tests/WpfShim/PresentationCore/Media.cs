/*
 * Test-only stand-in for WPF's PresentationCore (brushes, routed event arguments), so that view
 * models whose calculation paths name these types can run in the test host, which has no WPF
 * runtime on Linux. Holds only the members those paths reach.
 */
namespace System.Windows.Media
{
    public abstract class Brush
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(string colorName)
        {
            ColorName = colorName;
        }

        public string ColorName { get; }

        public override string ToString() => ColorName;
    }

    public static class Brushes
    {
        public static SolidColorBrush Black { get; } = new SolidColorBrush(nameof(Black));
        public static SolidColorBrush Crimson { get; } = new SolidColorBrush(nameof(Crimson));
        public static SolidColorBrush Gold { get; } = new SolidColorBrush(nameof(Gold));
        public static SolidColorBrush MediumBlue { get; } = new SolidColorBrush(nameof(MediumBlue));
        public static SolidColorBrush MediumVioletRed { get; } = new SolidColorBrush(nameof(MediumVioletRed));
        public static SolidColorBrush Red { get; } = new SolidColorBrush(nameof(Red));
        public static SolidColorBrush White { get; } = new SolidColorBrush(nameof(White));
    }
}

namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
        public RoutedEventArgs()
        {
        }

        public RoutedEventArgs(object routedEvent, object source)
        {
            Source = source;
            OriginalSource = source;
        }

        public object OriginalSource { get; }

        public object Source { get; set; }
    }
}
