/*
 * Code-behind of an input control for the secant modulus with a way to start its calculation.
 * EModulValue, IsReadOnly, ButtonCommand and ButtonCommandParameter are dependency properties for
 * binding. The click handler re-raises the click as ShowCalculationWindowClick with this control
 * as sender, so a host can react through the command or the event.
 */
using Telvibex.Common.Wpf.Applications;
using System;
using System.Windows;
using System.Windows.Input;

namespace VelvaTra.Shared.Wpf.Deformation.Controls
{
    public partial class SekantenEModulInputCalculation : BaseUserControl
    {
        /// <summary>
        /// Registered without metadata, so both command properties default to null.
        /// </summary>
        public static readonly DependencyProperty ButtonCommandParameterProperty = DependencyProperty.Register("ButtonCommandParameter", typeof(object),
                                                                                                                typeof(SekantenEModulInputCalculation));

        public static readonly DependencyProperty ButtonCommandProperty = DependencyProperty.Register("ButtonCommand", typeof(ICommand),
                                                                                                      typeof(SekantenEModulInputCalculation));


        /// <summary>
        /// Typed as Int32?, so the modulus is held as a whole number, even though Minimum and
        /// Maximum below are doubles.
        /// </summary>
        public static readonly DependencyProperty EModulValueProperty = DependencyProperty.Register("EModulValue", typeof(Int32?), typeof(SekantenEModulInputCalculation),
                                                                                                    new PropertyMetadata(null));

        /// <summary>
        /// Defaults to false, so the control is editable unless the host sets it.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(SekantenEModulInputCalculation),
                                                                                                   new PropertyMetadata(false));

        private double _textBoxWidth;

        public SekantenEModulInputCalculation()
        {
            InitializeComponent();
            // Default width in device-independent units.
            this.TextBoxWidth = 70;
        }

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }

        public object ButtonCommandParameter
        {
            get => GetValue(ButtonCommandParameterProperty);
            set => SetValue(ButtonCommandParameterProperty, value);
        }

        public Int32? EModulValue
        {
            get => (Int32?)GetValue(EModulValueProperty);
            set => SetValue(EModulValueProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// Plain auto-properties without change notification.
        /// </summary>
        public Double? Maximum { get; set; }
        public Double? Minimum { get; set; }

        public double TextBoxWidth
        {
            get => _textBoxWidth;
            set => this.SetField(ref _textBoxWidth, value, nameof(this.TextBoxWidth));
        }

        /// <summary>
        /// A plain CLR event; it does not bubble, so only handlers attached directly to this
        /// control are called.
        /// </summary>
        public event RoutedEventHandler ShowCalculationWindowClick;

        /// <summary>
        /// Passes this control as sender with new empty arguments, so a shared handler can tell
        /// which input control asked. Nothing happens when no handler is attached.
        /// </summary>
        private void ShowCalculationWindow_OnClick(Object sender, RoutedEventArgs e)
        {
            this.ShowCalculationWindowClick?.Invoke(this, new RoutedEventArgs());
        }
    }
}
