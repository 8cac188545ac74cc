/*
 * Code-behind of an input control for Querkontraktionszahl. Value, ValueOrientierung and
 * IsReadOnly are dependency properties, so a host can bind them. TextBoxWidth raises change
 * notification through SetField, while Minimum and Maximum are plain auto-properties.
 */
using Telvibex.Common.Wpf.Applications;
using System.Windows;

namespace VelvaTra.Shared.Wpf.Deformation.Controls
{
    public partial class QuerkontrationInputView : BaseUserControl
    {
        /// <summary>
        /// Defaults to false, so the control is editable unless the host sets it.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(QuerkontrationInputView), new PropertyMetadata(false));

        /// <summary>
        /// Both value properties default to null, so an unbound control holds no number.
        /// </summary>
        public static readonly DependencyProperty ValueOrientierungProperty =
            DependencyProperty.Register("ValueOrientierung", typeof(double?), typeof(QuerkontrationInputView), new PropertyMetadata(null));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), typeof(QuerkontrationInputView), new PropertyMetadata(null));

        private double _textBoxWidth;

        public QuerkontrationInputView()
        {
            InitializeComponent();
            // Default width in device-independent units; a host can override it after
            // construction.
            this.TextBoxWidth = 100;
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public double TextBoxWidth
        {
            get => _textBoxWidth;
            set => this.SetField(ref _textBoxWidth, value, nameof(this.TextBoxWidth));
        }

        public double? Value
        {
            get => (double?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public double? ValueOrientierung
        {
            get => (double?)GetValue(ValueOrientierungProperty);
            set => SetValue(ValueOrientierungProperty, value);
        }

        /// <summary>
        /// Auto-properties without notification; they must be set before bindings read them.
        /// </summary>
        public double? Minimum { get; set; }
        public double? Maximum { get; set; }
    }
}
