/*
 * Code-behind of an input control for permissible strain that can also start the calculation. The
 * value, the read-only flag, and ButtonCommand with its parameter are dependency properties for
 * binding. The click handler re-raises the button click as ShowCalculationWindowClick, with this
 * control as sender. A host can therefore react either through the bound command or through the
 * event.
 */
using Telvibex.Common.Wpf.Applications;
using System;
using System.Windows;
using System.Windows.Input;

namespace VelvaTra.Shared.Wpf.Deformation.Controls
{
    public partial class ZulässigeDehnungInputCalculation : BaseUserControl
    {
        /// <summary>
        /// Registered without metadata, so both command properties default to null.
        /// </summary>
        public static readonly DependencyProperty ButtonCommandParameterProperty = DependencyProperty.Register("ButtonCommandParameter", typeof(object),
                                                                                                                typeof(ZulässigeDehnungInputCalculation));

        public static readonly DependencyProperty ButtonCommandProperty =
            DependencyProperty.Register("ButtonCommand", typeof(ICommand), typeof(ZulässigeDehnungInputCalculation));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(Boolean), typeof(ZulässigeDehnungInputCalculation), new PropertyMetadata(false));

        public static readonly DependencyProperty ZulässigeDehnungValueProperty =
            DependencyProperty.Register("ZulässigeDehnungValue", typeof(Double?), typeof(ZulässigeDehnungInputCalculation), new PropertyMetadata(null));

        private double _textBoxWidth;

        /// <summary>
        /// A plain CLR event, not a registered routed event, so it does not bubble; only handlers
        /// attached directly to this control receive it.
        /// </summary>
        public event RoutedEventHandler ShowCalculationWindowClick;

        public ZulässigeDehnungInputCalculation()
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

        public Boolean IsReadOnly
        {
            get => (Boolean)this.GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// Plain auto-properties; they raise no change notification.
        /// </summary>
        public Double? Maximum { get; set; }
        public Double? Minimum { get; set; }

        public double TextBoxWidth
        {
            get => _textBoxWidth;
            set => this.SetField(ref _textBoxWidth, value, nameof(this.TextBoxWidth));
        }

        public Double? ZulässigeDehnungValue
        {
            get => (Double?)this.GetValue(ZulässigeDehnungValueProperty);
            set => this.SetValue(ZulässigeDehnungValueProperty, value);
        }

        /// <summary>
        /// Passes this control as sender instead of the clicked element, together with new empty
        /// event arguments. Handlers can therefore tell which input control asked for the
        /// calculation. Nothing happens when no handler is attached.
        /// </summary>
        private void ShowCalculationWindow_OnClick(Object sender, RoutedEventArgs e)
        {
            this.ShowCalculationWindowClick?.Invoke(this, new RoutedEventArgs());
        }
    }
}
