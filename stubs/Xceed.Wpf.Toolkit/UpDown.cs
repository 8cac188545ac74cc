/*
 * Stand-in for the Xceed toolkit's numeric up-down inputs: a text box that takes a number
 * (empty = null) within Minimum and Maximum, arrow keys and the mouse wheel step by Increment.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public abstract partial class UpDownBase<T> : TextBox where T : struct, IComparable<T>
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(T?), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UpDownBase<T>)d).ShowValue()));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(T?), typeof(UpDownBase<T>), new PropertyMetadata(null));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(T?), typeof(UpDownBase<T>), new PropertyMetadata(null));
        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(nameof(Increment), typeof(T?), typeof(UpDownBase<T>), new PropertyMetadata(null));

        private bool _showing;

        protected UpDownBase()
        {
            TextChanged += (s, e) => TakeText();
            LostFocus += (s, e) => ShowValue();
            PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Up) { Step(+1); e.Handled = true; }
                else if (e.Key == Key.Down) { Step(-1); e.Handled = true; }
            };
            MouseWheel += (s, e) => { if (IsKeyboardFocusWithin) { Step(Math.Sign(e.Delta)); e.Handled = true; } };
        }

        public T? Value { get => (T?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public T? Minimum { get => (T?)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public T? Maximum { get => (T?)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public T? Increment { get => (T?)GetValue(IncrementProperty); set => SetValue(IncrementProperty, value); }

        protected abstract bool TryParse(string text, out T value);
        protected abstract T Add(T value, T increment, int sign);
        protected abstract T DefaultIncrement { get; }

        private T Clamp(T value)
        {
            if (Minimum.HasValue && value.CompareTo(Minimum.Value) < 0) return Minimum.Value;
            if (Maximum.HasValue && value.CompareTo(Maximum.Value) > 0) return Maximum.Value;
            return value;
        }

        private void Step(int sign)
        {
            if (IsReadOnly || sign == 0) return;
            Value = Clamp(Add(Value ?? Minimum ?? default, Increment ?? DefaultIncrement, sign));
        }

        private void TakeText()
        {
            if (_showing) return;
            if (string.IsNullOrWhiteSpace(Text)) { SetCurrentValue(ValueProperty, null); return; }
            if (TryParse(Text, out var value)) SetCurrentValue(ValueProperty, Clamp(value));
        }

        private void ShowValue()
        {
            if (IsKeyboardFocusWithin && !_showing && Value.HasValue && TryParse(Text, out var typed) && typed.Equals(Value.Value)) return;
            _showing = true;
            Text = Value.HasValue ? Convert.ToString(Value.Value, CultureInfo.CurrentCulture) : string.Empty;
            _showing = false;
        }
    }

    public partial class IntegerUpDown : UpDownBase<int>
    {
        protected override bool TryParse(string text, out int value) => int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value);
        protected override int Add(int value, int increment, int sign) => value + sign * increment;
        protected override int DefaultIncrement => 1;
    }

    public partial class DoubleUpDown : UpDownBase<double>
    {
        protected override bool TryParse(string text, out double value) => double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        protected override double Add(double value, double increment, int sign) => value + sign * increment;
        protected override double DefaultIncrement => 1.0;
    }
}
