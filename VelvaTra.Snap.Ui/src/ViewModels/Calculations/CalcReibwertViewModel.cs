/*
 * Computes a friction coefficient for a material pairing in a dialog and closes the owning window
 * with a positive result once a value exists. The setters for the friction inputs, the operating
 * condition and each plastic group store the value and then recompute Result, so Result always
 * matches the current inputs. The operating condition and the plastic groups also refresh the
 * guide-range texts. The pairing type is fixed at construction and decides both the formula and
 * whether the second material's inputs are shown. Acceptance is enabled only while Result is
 * non-null.
 */
using static Telvibex.Common.Logics.LogicDefinitions;
using static VelvaTra.Snap.Domain.Definitions;
using System.Windows;
using System.Windows.Input;
using Telvibex.MVVM;
using Telvibex.Common.Logics;

namespace VelvaTra.Snap.Ui.ViewModels.Calculations
{
    public class CalcReibwertViewModel : BaseViewmodel
    {
        /// <summary>
        /// Window closed by the accept command; may be null, in which case accepting does nothing.
        /// </summary>
        readonly Window _owner;
        string _bezeichnungWerkstoff1;
        string _bezeichnungWerkstoff2;
        ICommand _cmdAccept;
        double? _reibwertTrockgleitreibungStahlWerstoff1;
        double? _reibwertTrockgleitreibungStahlWerstoff2;
        double? _result;
        ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe? _typeOfAnwendungsBedingungFügenLösen;
        ETypeOfWerkstoffKombination? _typeOfWerkstoffKombination;
        EKunststoffeWerkstoffGruppe? _typeOfWerkstoffZuordnung1;
        EKunststoffeWerkstoffGruppe? _typeOfWerkstoffZuordnung2;

        /// <summary>
        /// The pairing type is applied before the names are stored; for pairings with one plastic this clears
        /// the second material's inputs, and those setters recompute Result, which stays null
        /// because no first value is set yet.
        /// </summary>
        public CalcReibwertViewModel(Window owner, string formmasseBezeichnung1, string formmasseBezeichnung2, ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
        {
            _owner = owner;
            SetTypeOfWerkstoffKombination(typeOfWerkstoffKombination);
            _bezeichnungWerkstoff1 = formmasseBezeichnung1;
            _bezeichnungWerkstoff2 = formmasseBezeichnung2;
        }

        public string BezeichnungWerkstoff1
        {
            get { return _bezeichnungWerkstoff1; }
        }

        public string BezeichnungWerkstoff2
        {
            get { return _bezeichnungWerkstoff2; }
        }

        /// <summary>
        /// The command is created on first access; its enabled state reads the stored result.
        /// </summary>
        public ICommand CmdAccept { get { return _cmdAccept ?? (_cmdAccept = new RelayCommand(CmdAccept_Execute, CmdAccept_CanExecute)); } }

        /// <summary>
        /// Only the pairings with one plastic hide the second material; a null pairing type still
        /// shows it.
        /// </summary>
        public bool HaveToShowInputsOfWerkstoff2
        {
            get
            {
                if (_typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.GleicheKunststoffe) return false;
                if (_typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.KunststoffMetall) return false;

                return true;
            }
        }

        public string Reibwert1_Orientierung
        {
            get { return GetReibwertOrientierungText(_typeOfWerkstoffZuordnung1); }
        }

        public string Reibwert2_Orientierung
        {
            get { return GetReibwertOrientierungText(_typeOfWerkstoffZuordnung2); }

        }

        public double? ReibwertTrockgleitreibungStahlWerstoff1
        {
            get { return _reibwertTrockgleitreibungStahlWerstoff1; }
            set
            {
                SetField(ref _reibwertTrockgleitreibungStahlWerstoff1, value);
                // Recomputing here keeps Result in step with every edit, which in turn drives
                // whether accept is enabled.
                Result = CalcTheResult();
            }
        }

        public double? ReibwertTrockgleitreibungStahlWerstoff2
        {
            get { return _reibwertTrockgleitreibungStahlWerstoff2; }
            set
            {
                SetField(ref _reibwertTrockgleitreibungStahlWerstoff2, value);
                Result = CalcTheResult();
            }
        }
        public double? Result
        {
            get { return _result; }
            set { SetField(ref _result, value); }
        }

        public ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe? TypeOfAnwendungsBedingungFügenLösen
        {
            get { return _typeOfAnwendungsBedingungFügenLösen; }
            set
            {
                SetField(ref _typeOfAnwendungsBedingungFügenLösen, value);
                // Both guide texts depend on the operating condition, so both are refreshed, not
                // just the one for the edited material.
                NotifyPropertyChanged(m => Reibwert1_Orientierung);
                NotifyPropertyChanged(m => Reibwert2_Orientierung);
                Result = CalcTheResult();
            }
        }

        public EKunststoffeWerkstoffGruppe? TypeOfWerkstoffZuordnung1
        {
            get { return _typeOfWerkstoffZuordnung1; }
            set
            {
                SetField(ref _typeOfWerkstoffZuordnung1, value);
                NotifyPropertyChanged(m => Reibwert1_Orientierung);
                Result = CalcTheResult();
            }
        }


        public EKunststoffeWerkstoffGruppe? TypeOfWerkstoffZuordnung2
        {
            get { return _typeOfWerkstoffZuordnung2; }
            set
            {
                SetField(ref _typeOfWerkstoffZuordnung2, value);
                NotifyPropertyChanged(m => Reibwert2_Orientierung);
                Result = CalcTheResult();
            }
        }

        /// <summary>
        /// Without an operating condition or a first value the result is null. With GleicheKunststoffe, a
        /// first value of 0.3 gives 1.3 × 0.3 × f = 0.39 × f, where f is the application factor.
        /// </summary>
        private double? CalcTheResult()
        {
            if (_typeOfAnwendungsBedingungFügenLösen == null || _reibwertTrockgleitreibungStahlWerstoff1 == null)
                return null;

            var anwendungsFaktor = Verschleisskennwerte.GetAnwendungsFaktor(_typeOfAnwendungsBedingungFügenLösen);

            // KunststoffMetall uses the first value unscaled, apart from the application factor.
            if (_typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.KunststoffMetall)
                return _reibwertTrockgleitreibungStahlWerstoff1 * anwendungsFaktor;

            if (_typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.GleicheKunststoffe)
            {
                var factor = 1.3;
                return factor * _reibwertTrockgleitreibungStahlWerstoff1 * anwendungsFaktor; ;
            }

            // Every other pairing, including a null pairing type, averages both values. For 0.3
            // and 0.5 this gives 0.5 × 0.8 × f = 0.4 × f. A missing second value makes the result
            // null.
            if (_reibwertTrockgleitreibungStahlWerstoff2 == null)
                return null;
            {
                var factor = 0.5;
                return factor * (_reibwertTrockgleitreibungStahlWerstoff1 + _reibwertTrockgleitreibungStahlWerstoff2) * anwendungsFaktor;
            }
        }

        private bool CmdAccept_CanExecute(object obj)
        {
            return _result != null;
        }

        private void CmdAccept_Execute(object obj)
        {
            if (_owner == null) return;

            // The caller sees true as the dialog result before the window closes.
            _owner.DialogResult = true;
            _owner.Close();
        }

        string GetReibwertOrientierungText(EKunststoffeWerkstoffGruppe? typeOfWerkstoffGruppe)
        {
            // An empty text is returned until both the group and the operating condition are
            // chosen.
            if (typeOfWerkstoffGruppe == null || _typeOfAnwendungsBedingungFügenLösen == null)
                return string.Empty;
            
            double? reibkoef_min;
            double? reibkoef_max;
            // Only the friction-reducing additives condition is passed as true; every other
            // condition selects the other set of guide values.
            Verschleisskennwerte.GetOrientierungsWerte_ReibungsKoeffizientTrockengleitreibungPolymerStahl(_typeOfAnwendungsBedingungFügenLösen == ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe.Reibkraftmindernde_Zusatzstoffe, typeOfWerkstoffGruppe, out reibkoef_min, out reibkoef_max);
            // With "0.##", a minimum of 0.25 and a maximum of 0.4 show as "0.25...0.4".
            return string.Format("{0:0.##}...{1:0.##}", reibkoef_min, reibkoef_max);
  
        }

        void SetTypeOfWerkstoffKombination(ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
        {
            _typeOfWerkstoffKombination = typeOfWerkstoffKombination;
            // Only the pairings with one plastic clear the second material's value and group, so hidden
            // inputs cannot feed a stale value into the average.
            switch (_typeOfWerkstoffKombination)
            {
                case ETypeOfWerkstoffKombination.GleicheKunststoffe:
                case ETypeOfWerkstoffKombination.KunststoffMetall:
                    ReibwertTrockgleitreibungStahlWerstoff2 = null;
                    TypeOfWerkstoffZuordnung2 = null;
                    break;
            }

            // The pairing type can change what is visible, so the view is told to re-read the
            // visibility flag.
            NotifyPropertyChanged(m => HaveToShowInputsOfWerkstoff2);
        }
    }
}
