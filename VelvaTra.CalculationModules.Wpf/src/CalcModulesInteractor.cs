/*
 * Creates the three calculation windows once, all owned by the given window, and shows them on
 * request. Each window's Closing event is cancelled and the window is hidden instead, so one
 * instance and the values typed into it outlive every close, and the Show methods only reveal it
 * again. CreateModuleWindows must run before any Show method; until then the fields are null and
 * the Show calls do nothing.
 */
using VelvaTra.CalculationModules.Wpf.ViewModels;
using VelvaTra.CalculationModules.Wpf.Views;
using VelvaTra.DataService;
using Window = System.Windows.Window;

namespace VelvaTra.CalculationModules.Wpf
{
    public class CalcModulesInteractor
    {
        private readonly DataServiceVelvaTra _dataService;
        private readonly bool _isDemoVersion;
        private EModuleWindow _eModuleUi;
        private CalcWaermeeindringZahlWindow _wärmeEindringZahlUi;
        private ZulässigeDehnungWindow _zulässigeDehnungUi;

        public CalcModulesInteractor(bool isDemoVersion, DataServiceVelvaTra dataService)
        {
            _isDemoVersion = isDemoVersion;
            _dataService = dataService;
        }

        public void CreateModuleWindows(Window owner)
        {
            var eModuleViewModel = new EModuleViewModel {IsDemoversion = _isDemoVersion};

            _eModuleUi = new EModuleWindow
            {
                DataContext = eModuleViewModel,
                Owner = owner
            };
            // Cancelling keeps the window object alive. Without it, a later Show on a closed
            // window would throw, because WPF does not reopen a closed window.
            _eModuleUi.Closing += (o, args) =>
            {
                (args).Cancel = true;
                _eModuleUi.Hide();
            };

            var zulässigeDehnungViewModel = new ZulässigeDehnungViewModel {IsDemoversion = _isDemoVersion};

            _zulässigeDehnungUi = new ZulässigeDehnungWindow
            {
                DataContext = zulässigeDehnungViewModel,
                Owner = owner
            };
            _zulässigeDehnungUi.Closing += (o, args) =>
            {
                (args).Cancel = true;
                _zulässigeDehnungUi.Hide();
            };

            // The reference table is read once here and handed to the window, which wraps each
            // entry as a grid row in its constructor.
            var werkstoffWerteFürWärmeleitzahlen = _dataService.ReadWerkstoffwerteFürWärmeleitfähigkeiten();

            _wärmeEindringZahlUi = new CalcWaermeeindringZahlWindow(false, werkstoffWerteFürWärmeleitzahlen, _isDemoVersion);
            _wärmeEindringZahlUi.DataContext = _wärmeEindringZahlUi;
            _wärmeEindringZahlUi.Owner = owner;
            _wärmeEindringZahlUi.Closing += (o, args) =>
            {
                (args).Cancel = true;
                _wärmeEindringZahlUi.Hide();
            };
        }

        public void ShowEModuleWindow()
        {
            _eModuleUi?.Show();
        }

        public void ShowZulässigeDehnungWindow()
        {
            _zulässigeDehnungUi?.Show();
        }

        public void ShowWärmeeindringzahlWindow()
        {
            _wärmeEindringZahlUi?.Show();
        }
    }
}
