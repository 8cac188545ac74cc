/*
 * Models a gear pair made of a pinion and a wheel, each with its own material, which is either a
 * Metall or a FormStoff. The constructor creates both gears and forwards their change events
 * through the pair's own PropertyChanged, so a listener on the pair also sees edits to tooth count
 * and face width. Material values such as friction and heat penetration are read on demand from
 * the assigned material objects. The pairing type is derived from the exact runtime types of the
 * two materials. Validation and InputsOk_ZahnbreitenZaehnezahlen check the same geometry rules,
 * one returning messages and the other a flag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static Telvibex.Common.Logics.BetriebsdatenZahnrad;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Metalle;
using Telvibex.Datamodel.Plastics;
using VelvaTra.Language.Properties;

namespace Telvibex.Standard.VelvaTra
{
    public class Zahnpaarung : DataModelBase
    {
        private int? _anzahlRitzel;
        private Zahnrad _rad;
        private Zahnrad _ritzel;
        private ObjBase _werkstoffRad;
        private ObjBase _werkstoffRitzel;
        /// <summary>
        /// These per-gear lists live as long as the pair does; they are only cleared and refilled,
        /// never replaced.
        /// </summary>
        private readonly List<PropertyChanges> _propertyChangesListRad = new();
        private readonly List<PropertyChanges> _propertyChangesListRitzel = new();

        public Zahnpaarung()
        {
            Ritzel = new Zahnrad(PpdDefinitions.ETypeOfGetriebeKontext.Ritzel);
            // The handler forwards each change of a gear as a PropertyChanged event of the pair,
            // keeping the gear as sender.
            Ritzel.PropertyChanged += Zahnrad_OnPropertyChanged;
            Rad = new Zahnrad(PpdDefinitions.ETypeOfGetriebeKontext.Rad);
            Rad.PropertyChanged += Zahnrad_OnPropertyChanged;
        }

        public int? AnzahlRitzel
        {
            get => _anzahlRitzel;
            set
            {
                _anzahlRitzel = value;
                // The expression supplies the name AnzahlRitzel for the notification, and the
                // event is raised even when the value did not change.
                NotifyPropertyChanged(m => AnzahlRitzel);
            }
        }

        /// <summary>
        ///     Zurückgeben true wenn beides Kunststoffe sind.
        ///     False wenn eines davon Metall ist.
        ///     Null falls eines davon nicht zugewiesen wurde.
        /// </summary>
        public bool? BeidesKunststoffe
        {
            get
            {
                // Compares exact runtime types, so a subclass of FormStoff does not count. A mixed
                // pair and a pair of two metals both give false.
                if (_werkstoffRad == null || _werkstoffRitzel == null) return null;
                return (_werkstoffRad.GetType() == _werkstoffRitzel.GetType() &&
                        _werkstoffRitzel.GetType() == typeof(FormStoff));
            }
        }

        /// <summary>
        ///     Zurückgeben true wenn beides Metalle sind.
        ///     False wenn eines davon Kunststoff ist.
        ///     Null falls eines davon nicht zugewiesen wurde.
        /// </summary>
        public bool? BeidesMetalle
        {
            get
            {
                if (_werkstoffRad == null || _werkstoffRitzel == null) return null;
                return (_werkstoffRad.GetType() == _werkstoffRitzel.GetType() &&
                        _werkstoffRitzel.GetType() == typeof(Metall));
            }
        }

        public Zahnrad Rad
        {
            get => _rad;
            set
            {
                _rad = value;
                NotifyPropertyChanged(m => Rad);
            }
        }

        /// <summary>
        /// Both gears need a tooth count and a face width, and the wheel may not have fewer teeth
        /// than the pinion. For example, pinion 12 with wheel 40 gives true, while pinion 40 with
        /// wheel 12 gives false. The lifted &gt;= is false whenever either count is null.
        /// </summary>
        public bool InputsOk_ZahnbreitenZaehnezahlen =>
            (Ritzel != null && Ritzel.InputsOk_ZahnbreiteZaehnezahl) &&
            (Rad != null && Rad.InputsOk_ZahnbreiteZaehnezahl) && (Rad.Zaehnezahl ?? Ritzel.Zaehnezahl) != null &&
            Rad.Zaehnezahl >= Ritzel.Zaehnezahl;

        public Zahnrad Ritzel
        {
            get => _ritzel;
            set
            {
                _ritzel = value;
                NotifyPropertyChanged(m => Ritzel);
            }
        }

        public ObjBase WerkstoffRad
        {
            get => _werkstoffRad;
            set
            {
                _werkstoffRad = value;
                NotifyPropertyChanged(m => WerkstoffRad);
            }
        }

        public ObjBase WerkstoffRitzel
        {
            get => _werkstoffRitzel;
            set
            {
                _werkstoffRitzel = value;
                NotifyPropertyChanged(m => WerkstoffRitzel);
            }
        }

        /// <summary>
        ///     Gibt true, falls der übergebene Formstoff eine freie Eingabe ist (also nicht aus der Datenbank kommt).
        /// </summary>
        /// <param name="formstoff"></param>
        /// <returns></returns>
        public static bool IsOwnFormstoff(FormStoff formstoff)
        {
            // True only when both the formstoff's id and its polymer's id are 0; a null formstoff
            // gives false.
            return formstoff != null && formstoff.Id == 0 && formstoff.Polymer.Id == 0;
        }

        public bool AllDataForCalculationComplete()
        {
            // Requires both materials and the pinion count; tooth counts and face widths are not
            // part of this check.
            var allDataComplete = _werkstoffRitzel != null;
            allDataComplete = allDataComplete && _werkstoffRad != null;
            allDataComplete = allDataComplete && _anzahlRitzel != null;

            //Prüfen ob schon für die eingegebenen Kunststoffe das Wärmedehnungsverhalten ausgefüllt wurden
            // A database plastic needs its entries; an own plastic brings its values itself and has none.
            if (_werkstoffRitzel is FormStoff formStoffRitzel && !IsOwnFormstoff(formStoffRitzel))
                allDataComplete = allDataComplete && _propertyChangesListRitzel.Count > 0;
            if (_werkstoffRad is FormStoff formStoffRad && !IsOwnFormstoff(formStoffRad))
                allDataComplete = allDataComplete && _propertyChangesListRad.Count > 0;
            return allDataComplete;
        }

        public List<PropertyChanges> GetPropertyChangesList(bool ritzel)
        {
            // Returns the live field list, not a copy, so any edits the caller makes change the
            // pair's stored data.
            if (!ritzel) return _propertyChangesListRad;
            return _propertyChangesListRitzel;
        }

        public ETypeOfZahnPaarung? GetTypeOfWerkstoffPaarung()
        {
            if (BeidesKunststoffe == true) return ETypeOfZahnPaarung.KunststoffKunststoff;
            // This line runs only when both materials are set, because BeidesKunststoffe is null
            // otherwise. A wheel of exact type FormStoff gives KunststoffMetall, and a pinion of
            // that type gives MetallKunststoff; the other material only has to be of some other
            // type. Two metals give null.
            if (BeidesKunststoffe == false && _werkstoffRad.GetType() == typeof(FormStoff))
                return ETypeOfZahnPaarung.KunststoffMetall;
            if (BeidesKunststoffe == false && _werkstoffRitzel.GetType() == typeof(FormStoff))
                return ETypeOfZahnPaarung.MetallKunststoff;
            return null;
        }

        public string GetWerkstoffBezeichnung(ObjBase objBase)
        {
            if (objBase is Metall metall) return metall.Bezeichnung;
            // A plastic is named by its complete short symbol; any type other than Metall or
            // FormStoff gives null.
            if (objBase is FormStoff formstoff) return formstoff.KurzzeichenKomplettProperty;
            return null;
        }

        public string GetWerkstoffBezeichnungEn(ObjBase objBase)
        {
            if (objBase is Metall metall) return metall.BezeichnungEn;
            if (objBase is FormStoff formstoff) return formstoff.GetKurzzeichenKomplett("en");
            return null;
        }

        public double? ReibWertRad()
        {
            // Friction is read only from a plastic's property named Reibwert, so a metal wheel or
            // no material gives null.
            if (_werkstoffRad is FormStoff formstoff) return formstoff.GetStoffeigenschaftswertVon_De("Reibwert");
            return null;
        }

        public double? ReibWertRitzel()
        {
            if (_werkstoffRitzel is FormStoff formstoff) return formstoff.GetStoffeigenschaftswertVon_De("Reibwert");
            return null;
        }

        public void UpdatePropertyChangesList(List<PropertyChanges> list, bool isRitzel)
        {
            // The entries are copied before clearing, so the very list that GetPropertyChangesList
            // handed out can be passed back. Clearing keeps that list instance; passing null simply
            // clears it.
            list = list?.ToList();
            if (isRitzel)
            {
                _propertyChangesListRitzel.Clear();
                if (list != null) _propertyChangesListRitzel.AddRange(list);
            }
            else
            {
                _propertyChangesListRad.Clear();
                if (list != null) _propertyChangesListRad.AddRange(list);
            }
        }

        public override List<string> Validation()
        {
            // Clears earlier messages so that only the results of this run are returned.
            base.Validation();

            /***********   Pflichtparameter also check, dass alle notwendigen Eigenschaften angegeben wurden  *********/

            var check = AnzahlRitzel != null;
            CreateValidationInfo(check, Resources.Anzahl_der_Ritzel_nicht_definiert);

            //Zahnbreite Rad, Zahnbreite Ritzel
            check = check && Ritzel != null && Ritzel.InputsOk_ZahnbreiteZaehnezahl;
            check = check && Rad != null && Rad.InputsOk_ZahnbreiteZaehnezahl;
            CreateValidationInfo(check, Resources.Zahnbreite_n__angeben_);


            //Zähnezahl muss für Ritzel und Rad vorhanden sein
            check = check && ((Rad.Zaehnezahl ?? Ritzel.Zaehnezahl) != null);
            CreateValidationInfo(check, Resources.Zähnezahl_en__angeben_);
            // For example, pinion 20 with wheel 18 fails here and adds the tooth count order
            // message.
            check = check && Rad.Zaehnezahl >= Ritzel.Zaehnezahl;
            CreateValidationInfo(check, Resources.Zähnezahl__Ritzel____Zähnezahl__Rad_);

            // Returns the same list instance that ValidationInfos exposes.
            return ValidationInfos;
        }

        public double? WaermeEindringzahlRad()
        {
            // Unlike friction, heat penetration is read for both plastic and metal, in each case
            // from the property named WaermeEindringZahl. Any other type, or no material, gives
            // null.
            if (_werkstoffRad is FormStoff formstoff) return formstoff.GetStoffeigenschaftswertVon_De("WaermeEindringZahl");
            var metall = _werkstoffRad as Metall;
            return metall?.GetStoffeigenschaftswertVon_De("WaermeEindringZahl");
        }

        public double? WaermeEindringzahlRitzel()
        {
            if (_werkstoffRitzel is FormStoff formstoff) return formstoff.GetStoffeigenschaftswertVon_De("WaermeEindringZahl");
            var metall = _werkstoffRitzel as Metall;
            return metall?.GetStoffeigenschaftswertVon_De("WaermeEindringZahl");
        }

        private void Zahnrad_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes the gear as sender, so a listener must tell pinion from wheel by the sender
            // object, because the property name is the same for both.
            NotifyPropertyChanged(sender, e.PropertyName);
        }
    }
}
