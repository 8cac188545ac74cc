/*
 * Stand-in for the Xceed toolkit's material controls: tab control, tab item, radio button and
 * icon button as the plain WPF controls they extend, with the extra color properties the XAML
 * sets.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public partial class MaterialTabControl : TabControl
    {
    }

    public partial class MaterialTabItem : TabItem
    {
    }

    public partial class IconButton : Button
    {
    }

    /// <summary>Radio button whose colors and border change with its checked state.</summary>
    public partial class MaterialRadioButton : RadioButton
    {
        public static readonly DependencyProperty BackgroundColorProperty = Register(nameof(BackgroundColor), typeof(Brush), null);
        public static readonly DependencyProperty ForegroundColorProperty = Register(nameof(ForegroundColor), typeof(Brush), null);
        public static readonly DependencyProperty CheckedBackgroundColorProperty = Register(nameof(CheckedBackgroundColor), typeof(Brush), null);
        public static readonly DependencyProperty CheckedForegroundColorProperty = Register(nameof(CheckedForegroundColor), typeof(Brush), null);
        public static readonly DependencyProperty CheckedBorderThicknessProperty = Register(nameof(CheckedBorderThickness), typeof(Thickness), new Thickness(0));

        private Thickness? _uncheckedBorderThickness;

        public MaterialRadioButton()
        {
            Checked += (s, e) => ApplyState();
            Unchecked += (s, e) => ApplyState();
            Loaded += (s, e) => ApplyState();
        }

        public Brush BackgroundColor { get => (Brush)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }

        public Brush ForegroundColor { get => (Brush)GetValue(ForegroundColorProperty); set => SetValue(ForegroundColorProperty, value); }

        public Brush CheckedBackgroundColor { get => (Brush)GetValue(CheckedBackgroundColorProperty); set => SetValue(CheckedBackgroundColorProperty, value); }

        public Brush CheckedForegroundColor { get => (Brush)GetValue(CheckedForegroundColorProperty); set => SetValue(CheckedForegroundColorProperty, value); }

        public Thickness CheckedBorderThickness { get => (Thickness)GetValue(CheckedBorderThicknessProperty); set => SetValue(CheckedBorderThicknessProperty, value); }

        private static DependencyProperty Register(string name, System.Type type, object defaultValue) =>
            DependencyProperty.Register(name, type, typeof(MaterialRadioButton),
                new PropertyMetadata(defaultValue, (d, e) => ((MaterialRadioButton)d).ApplyState()));

        private void ApplyState()
        {
            _uncheckedBorderThickness ??= BorderThickness;
            bool isChecked = IsChecked == true;
            var background = isChecked ? CheckedBackgroundColor ?? BackgroundColor : BackgroundColor;
            var foreground = isChecked ? CheckedForegroundColor ?? ForegroundColor : ForegroundColor;
            if (background != null) Background = background;
            if (foreground != null) Foreground = foreground;
            BorderThickness = isChecked ? CheckedBorderThickness : _uncheckedBorderThickness.Value;
        }
    }
}
