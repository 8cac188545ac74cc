/*
 * Computes a heat penetration coefficient from density, thermal conductivity and specific heat
 * capacity, each typed into a text box or taken from a reference row. Every input setter stores
 * the value, raises its change notification and reruns Calculation. Calculation clears Result and
 * fills it only once all three inputs hold a value. Double-clicking a grid row copies that row's
 * three values into the inputs, and the window serves as its own data context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Telvibex.Common.App.UI;
using Telvibex.Common.Logics;
using Telvibex.Common.Wpf;
using Telvibex.Standard.VelvaTra;
using VelvaTra.CalculationModules.Wpf.ItemViewModels;

namespace VelvaTra.CalculationModules.Wpf.Views
{
    public partial class CalcWaermeeindringZahlWindow : WindowBase
    {
        private double? _dichte;

        /// <summary>
        /// Holds the grid rows, filled in the constructor. As a plain List it raises no change
        /// events, so rows added after binding would not show.
        /// </summary>
        private List<WstWerteFürWärmeleitzahlItemViewModel> _orientierungsWertItems =
            new List<WstWerteFürWärmeleitzahlItemViewModel>();

        private double? _result;

        private double? _spezWaermekapazitaet;

        private double? _waermeleitzahl;

        public CalcWaermeeindringZahlWindow(bool modal,
            List<WerkstoffWerteFürWärmeleitzahl> werkstoffWerteFürWärmeleitzahlen, bool isDemoversion = false)
        {
            InitializeComponent();

            IsDemoversion = isDemoversion;

            this.Modal = modal;
            UiHelper.MergeWithMainWindowResourceDictionary(Resources);

            DataContext = this;

            if (IsDemoversion)
            {
                ReduceThePossibleValues(werkstoffWerteFürWärmeleitzahlen);
            }
            else
            {
                // Each material entry is wrapped in an item view model so the grid columns can
                // bind through its WerkstoffWerteFürWärmeleitzahl property.
                _orientierungsWertItems.AddRange(werkstoffWerteFürWärmeleitzahlen.Select(m =>
                    new WstWerteFürWärmeleitzahlItemViewModel {WerkstoffWerteFürWärmeleitzahl = m}));
            }
        }

        public bool IsDemoversion { get; set; }

        public double? Dichte
        {
            get => _dichte;
            set
            {
                _dichte = value;
                OnPropertyChanged(nameof(Dichte));
                Calculation();
            }
        }

        /// <summary>
        /// All three inputs are required. A text box cleared to empty hands null back through
        /// TargetNullValue, which makes the window invalid again.
        /// </summary>
        public bool IsValid => Dichte.HasValue && SpezWaermekapazitaet.HasValue && Waermeleitzahl.HasValue;

        public List<WstWerteFürWärmeleitzahlItemViewModel> OrientierungsWertItems
        {
            get { return _orientierungsWertItems; }
            set { _orientierungsWertItems = value; }
        }

        public double? Result
        {
            get => _result;
            set
            {
                _result = value;
                OnPropertyChanged(nameof(Result));
            }
        }

        public double? SpezWaermekapazitaet
        {
            get => _spezWaermekapazitaet;
            set
            {
                _spezWaermekapazitaet = value;
                OnPropertyChanged(nameof(SpezWaermekapazitaet));
                Calculation();
            }
        }

        public double? Waermeleitzahl
        {
            get => _waermeleitzahl;
            set
            {
                _waermeleitzahl = value;
                OnPropertyChanged(nameof(Waermeleitzahl));
                Calculation();
            }
        }

        public bool Modal { get; set; }

        private void Calculation()
        {
            // Clearing first means a stale result never stays visible once an input is removed.
            // IsValid is announced here because it is computed, not stored.
            Result = null;
            OnPropertyChanged(nameof(IsValid));
            if (IsValid)
            {
                Result = ThermischeKennwerte.CalcWaermeeindringZahl(Dichte, Waermeleitzahl,
                    SpezWaermekapazitaet);
            }
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(DataGrid?.SelectedItem is WstWerteFürWärmeleitzahlItemViewModel werkstoffWerteFürWärmeleitzahl))
            {
                return;
            }

            // Each assignment reruns Calculation, so the first two may leave Result empty. After
            // the third all inputs are set and the result appears, provided the row's values are
            // not null.
            Dichte = werkstoffWerteFürWärmeleitzahl.WerkstoffWerteFürWärmeleitzahl.Dichte;
            Waermeleitzahl = werkstoffWerteFürWärmeleitzahl.WerkstoffWerteFürWärmeleitzahl.Waermeleitfaehigkeit;
            SpezWaermekapazitaet = werkstoffWerteFürWärmeleitzahl.WerkstoffWerteFürWärmeleitzahl
                .SpezifischeWaermeKapazitaet;
        }

        private void Ok_OnClick(object sender, RoutedEventArgs e)
        {
            // DialogResult may only be set on a window shown as a dialog. Otherwise the plain
            // Close applies, which an owner's Closing handler can turn into a hide.
            if (this.Modal)
            {
                DialogResult = true;
            }

            Close();
        }

        private void ReduceThePossibleValues(List<WerkstoffWerteFürWärmeleitzahl> alleWerte)
        {
            var i = 0;
            alleWerte.ForEach(m =>
            {
                // The post-increment tests the index before counting, so entries 0, 5, 10 and so
                // on are kept: 12 entries give 3 rows.
                if (i++ % 5 == 0)
                {
                    _orientierungsWertItems.Add(new WstWerteFürWärmeleitzahlItemViewModel {WerkstoffWerteFürWärmeleitzahl = m});
                }
            });
        }
    }
}
