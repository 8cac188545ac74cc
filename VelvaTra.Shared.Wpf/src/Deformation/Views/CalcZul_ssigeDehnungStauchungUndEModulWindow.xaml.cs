/*
 * Dialog for the rough estimate of the permissible strain/compression or the secant modulus. Its
 * DataContext is a CalcZulässigeDehnungStauchungUndEModulViewModel set by the caller: OK runs the
 * view model's accept command (which closes the dialog with true), Abbrechen closes it with false.
 * The caller sets the label and the editability of the load cycle input.
 */
using System.Windows;

namespace VelvaTra.Shared.Wpf.Deformation.Views
{
    public partial class CalcZulässigeDehnungStauchungUndEModulWindow : Window
    {
        public static readonly DependencyProperty TitelLastwechselZahlProperty =
            DependencyProperty.Register(nameof(TitelLastwechselZahl), typeof(string), typeof(CalcZulässigeDehnungStauchungUndEModulWindow), new PropertyMetadata("Lastwechselzahl:"));

        public static readonly DependencyProperty LastWechselzahlReadOnlyProperty =
            DependencyProperty.Register(nameof(LastWechselzahlReadOnly), typeof(bool), typeof(CalcZulässigeDehnungStauchungUndEModulWindow), new PropertyMetadata(false));

        public CalcZulässigeDehnungStauchungUndEModulWindow()
        {
            InitializeComponent();
        }

        /// <summary>Label of the load cycle input.</summary>
        public string TitelLastwechselZahl
        {
            get => (string)GetValue(TitelLastwechselZahlProperty);
            set => SetValue(TitelLastwechselZahlProperty, value);
        }

        public bool LastWechselzahlReadOnly
        {
            get => (bool)GetValue(LastWechselzahlReadOnlyProperty);
            set => SetValue(LastWechselzahlReadOnlyProperty, value);
        }
    }
}
