/*
 * Supplies material values for a gear whose material is either a Metall or a FormStoff. The
 * constructor takes its own copy of a list of PropertyChanges tables and fixes the material and
 * the IsRitzel flag. Every lookup reads those two fields: when the list has entries, values come
 * from the tables; otherwise they come from the material's own property values. Table lookups take
 * the entry whose X value lies nearest the requested temperature, and for fatigue and
 * flank-pressure tables also the nearest load-cycle count within that temperature. Y values are
 * parsed with German culture, and most methods log exceptions and return null or false.
 */
using Telvibex.Common.Logics;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Metalle;
using Telvibex.Datamodel.Plastics;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
namespace Telvibex.VelvaTra.Logic.Gear
{
    public class WerkstoffWerteProvider
    {
        #region Props

        /// <summary>
        /// The nullable values below are set and read only by callers, never by this class.
        /// onCalculation in GetZulässigeFlankenpressung receives the provider itself, so a callback
        /// can use them. ResetMembers clears most of them.
        /// </summary>
        public double? DeformationsBeiwert { get; set; }
        public double? FormFaktor { get; set; }
        public bool IsRitzel
        {
            get { return _isRitzel; }
        }
        public double? LinearitaetsFaktor { get; set; }
        public double? RechnerischerEModul { get; set; }
        public double? SchaedigungsFaktor { get; set; }
        public double? SicherheitZahnfussFestigkeit { get; set; }
        public double? Teilueberdeckung { get; set; }
        public double? TemperaturBeiwert { get; set; }
        public double? TemperaturFaktor { get; set; }
        public double? WaermeUebergangsFlaeche { get; set; }
        public double? WaermeUebergangsZahl { get; set; }
        public ObjBase WerkStoff
        {
            get { return _werkStoff; }
        }
        public double? ZaehigkeitsFaktor { get; set; }
        public double? ZahnflankenTemperaturKorrektur { get; set; }
        public double? ZahnfussSpannung { get; set; }
        public double? ZulaessigeFlankenPressung { get; set; }
        public double? ZulaessigeRandfaserDehnung { get; set; }
        public double? ZulässigeZahnfussFestigkeit { get; set; }

        #endregion Props

        #region Methods

        /// <summary>
        /// Returns null when the material is not a FormStoff, the property is missing, its value is
        /// empty, or parsing fails.
        /// </summary>
        public double? GetAnwendungseigenschaftswerte(string nameAnwendungsEigenschaft)
        {
            try
            {
                var formstoff = _werkStoff as FormStoff;
                // Every application-property entry with the given name is kept; one of them is
                // then chosen by State.
                IEnumerable<AnwendungsEigenschaftsWert>? q = formstoff?.AnwendungsEigenschaftsWerte.Where(m => m.Eigenschaft == nameAnwendungsEigenschaft);
                // The IsRitzel flag selects the entry with State 1, otherwise the one with State
                // 2. Two entries with the same State make SingleOrDefault throw, which is logged
                // and gives null.
                string? wert = _isRitzel ? q?.SingleOrDefault(m => m.State == 1)?.WertVon : q?.SingleOrDefault(m => m.State == 2)?.WertVon;

                return wert == null ? null : string.IsNullOrEmpty(wert) ? null : ObjBase.ConvertToDouble(wert);
            }
            catch (Exception _error)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + _error.Message);

                return null;
            }
        }

        public double? GetBruchOderStreckgrenzDehnungOfDatabase()
        {
            FormStoff formstoff = _werkStoff as FormStoff;
            if (formstoff == null)
            {
                return null;
            }
            // The breaking elongation is preferred; the yield elongation is used only when the
            // breaking value is null.
            return formstoff.GetStoffeigenschaftswertVon_De("BruchDehnung") ?? formstoff.GetStoffeigenschaftswertVon_De("StreckgrenzDehnung");
        }

        public double? GetEModulOfStoffeigenschaftswerten(string keyStoffEigenschaft, FormStoff formStoff)
        {
            try
            {
                // Matches on the property key, so any stored property can be read, not only a
                // modulus. A null formStoff gives null.
                var stoffEigenschaft = formStoff?.StoffeigenschaftsWerte.SingleOrDefault(m => m.Eigenschaft.Key == keyStoffEigenschaft);

                return stoffEigenschaft == null || string.IsNullOrEmpty(stoffEigenschaft.WertVon) ? null : ObjBase.ConvertToDouble(stoffEigenschaft.WertVon);
            }
            catch (Exception _error)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + _error.Message);

                return null;
            }
        }

        /// <summary>
        /// Reads one value from the Temperatur table of the given property key. Without such a
        /// table, or if the table has no values, the result is null.
        /// </summary>
        public double? GetTemperaturAbhaengigerWert(double? temperatur, string stoffEigenschaftKey)
        {
            try
            {
                var temperaturAbhaengigeStoffEigenschaft = _listOfPropertyChanges?.SingleOrDefault(m => m.TypeOfAbhaengigkeit == PropertyChanges.ETypeOfAbhaengigkeit.Temperatur && m.Stoffeigenschaft.Key == stoffEigenschaftKey);
                if (temperaturAbhaengigeStoffEigenschaft == null || !temperaturAbhaengigeStoffEigenschaft.AbhaengigkeitsWerte.Any())
                {
                    return null;
                }
                // Each table point is reduced to its Id and its X value as a whole number of
                // degrees. An X value that is not an integer string makes Convert.ToInt32 throw,
                // which is logged and gives null.
                var listOfTemperaturDistances = temperaturAbhaengigeStoffEigenschaft.AbhaengigkeitsWerte.Select(m => new KeyValuePair<long, int>(m.Id, Convert.ToInt32(m.XWert))).ToList();
                // Example: stored temperatures 20, 60 and 100 with temperatur 50 give distances
                // 30, 10 and 50, so the point at 60 wins. On a tie, the ordering is stable, so the
                // earlier point wins. A null temperatur throws and is caught.
                var resultMitKleinsterTemperaturAbweichung = listOfTemperaturDistances.OrderBy(m => Math.Abs(m.Value - temperatur!.Value)).FirstOrDefault();

                if (resultMitKleinsterTemperaturAbweichung.Equals(default(KeyValuePair<long, int>)))
                {
                    return null;
                }

                // The chosen point is found again by its Id to reach its Y value.
                var dbTemperaturAbhaengigeStoffEigenschaft = temperaturAbhaengigeStoffEigenschaft.AbhaengigkeitsWerte.SingleOrDefault(m => m.Id == resultMitKleinsterTemperaturAbweichung.Key);

                // Y values are stored with a comma as the decimal separator, so "1,5" reads as
                // 1.5.
                return Convert.ToDouble(dbTemperaturAbhaengigeStoffEigenschaft!.YWertVon, cultureInfoDbValues);
            }
            catch (Exception _error)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + _error.Message);

                return null;
            }
        }

        public List<AbhaengigkeitsWerte>? GetTemperaturAbhaengigeWerte(string propertyName)
        {
            try
            {
                // Unlike GetTemperaturAbhaengigerWert, this does not filter by dependency type. It
                // joins the points of every table with this property key into one list.
                return
                    _listOfPropertyChanges?.Where(m => m.Stoffeigenschaft.Key == propertyName)
                        .SelectMany(x => x.AbhaengigkeitsWerte)
                        .ToList();
            }
            catch (Exception _error)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + _error.Message);

                return null;
            }
        }

        /// <summary>
        /// The result stays null when there are no tables or when any step throws.
        /// </summary>
        public void GetTemperaturUndLastwechselAbhängigeZahnfussSpannung(long? lastWechselZahl, double? temperatur, out double? zulässigeZahnfussSpannung)
        {
            zulässigeZahnfussSpannung = null;
            try
            {
                FormStoff? formstoff = _werkStoff as FormStoff;
                if (_listOfPropertyChanges != null && _listOfPropertyChanges.Any())
                {
                    // Exactly one Ermüdungsfestigkeit table must exist for this FormStoff's Id;
                    // none or several make Single throw. If the material is not a FormStoff,
                    // reading its Id throws. Both cases are logged.
                    PropertyChanges? abhaengigeValues = _listOfPropertyChanges?.Single(
                        m =>
                            m.TypeOfAbhaengigkeit == PropertyChanges.ETypeOfAbhaengigkeit.Ermüdungsfestigkeit
                            && m.FormStoff.Id == formstoff.Id);
                    if (abhaengigeValues == null)
                    {
                        return;
                    }

                    // XWert holds "temperature;load cycles". Example: points 20;1000, 20;100000
                    // and 60;1000 with temperatur 25 and lastWechselZahl 50000. The temperature
                    // group 20 (distance 5) is chosen. Within it, 1000 is 49000 away and 100000 is
                    // 50000 away, so the 20;1000 point is used. GroupBy keeps first-occurrence
                    // order, so First is the nearest temperature.
                    var listAbh =
                        abhaengigeValues?.AbhaengigkeitsWerte
                            .Select(
                                m => new
                                         {
                                             temp = Convert.ToInt32(m.XWert.Split(new[] { ';' })[0]),
                                             lastWechsel = Convert.ToInt32(m.XWert.Split(new[] { ';' })[1]),
                                             abhWerte = m
                                         })
                            .ToList()
                            .OrderBy(m => Math.Abs(m.temp - temperatur!.Value))
                            .GroupBy(m => m.temp)
                            .First()
                            .OrderBy(m => Math.Abs((double)m.lastWechsel - lastWechselZahl!.Value))
                            .ToList();

                    // This table supplies the stress from YWertBis, unlike the other lookups,
                    // which read YWertVon.
                    zulässigeZahnfussSpannung = Convert.ToDouble(listAbh.First().abhWerte.YWertBis, cultureInfoDbValues);
                }
            }
            catch (Exception _error)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + _error.Message);
            }
        }

        /// <summary>
        /// Returns true once lookups were made, even if every out value is null. Returns false when
        /// there is no material or when an exception is caught.
        /// </summary>
        public bool GetTemperaturWerteOderOwnPolymerWerte(double temperatur, out double? daempfungsFaktor, out double? querKontraktionsZahl, out double? e0Modul)
        {
            daempfungsFaktor = null;
            querKontraktionsZahl = null;
            e0Modul = null;

            try
            {
                if (_werkStoff == null)
                {
                    return false;
                }
                if (_werkStoff is Metall)
                {
                    // Metals read their values directly; their modulus comes from "E-Modul
                    // (sonstige)", not from "E0-Modul".
                    GetMetallEigenschaftsWerte(_werkStoff as Metall, out daempfungsFaktor, out querKontraktionsZahl, out e0Modul);

                    return true;
                }
                // With tables present, each value comes only from its temperature table. A missing
                // table gives null for that value, with no fallback to the material's own value.
                if (_listOfPropertyChanges != null && _listOfPropertyChanges.Any())
                {
                    daempfungsFaktor = GetTemperaturAbhaengigerWert(temperatur, "Daempfungsfaktor");
                    querKontraktionsZahl = GetTemperaturAbhaengigerWert(temperatur, "QuerKontraktionsZahl");
                    e0Modul = GetTemperaturAbhaengigerWert(temperatur, "E0-Modul");
                }
                else
                {
                    FormStoff? formstoff = _werkStoff as FormStoff;
                    daempfungsFaktor = formstoff?.GetStoffeigenschaftswertVon_De("Daempfungsfaktor");
                    querKontraktionsZahl = formstoff?.GetStoffeigenschaftswertVon_De("QuerKontraktionsZahl");
                    e0Modul = formstoff?.GetStoffeigenschaftswertVon_De("E0-Modul");
                }
                return true;
            }
            catch (Exception _error)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + _error.Message);

                return false;
            }
        }

        /// <summary>
        /// The get branch returns null, so a value can only come from onCalculation. onCalculation
        /// runs only when there are no PropertyChanges and receives this provider rather than the
        /// FormStoff.
        /// </summary>
        public void GetZulässigeFlankenpressung(
            double zahnFlankenTemperatur,
            long lastwechsel,
            BetriebsdatenZahnrad.ETypeOfSchmierung typeOfSchmierung,
            out double? zulässigeFlankenpressung,
            Func<WerkstoffWerteProvider, double?>? onCalculation)
        {
            zulässigeFlankenpressung = null;
            try
            {
                GetOrCalcZulaessigeFlankenpressung(
                    out zulässigeFlankenpressung,
                    (formstoff) =>
                    {
                        return null;
                    },
                    (ownFormstoff) => { return onCalculation?.Invoke(this); });
            }
            catch (Exception _error)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + _error.Message);
            }
        }

        /// <summary>
        /// Has no exception handling of its own, so a malformed XWert or a failed parse reaches the
        /// caller.
        /// </summary>
        public void GetZulässigeFlankenpressungOfDatabaseData(
            double temperatur,
            long lastwechsel,
            BetriebsdatenZahnrad.ETypeOfSchmierung typeOfSchmierung,
            out double? zulässigeFlankenpressung)
        {
            zulässigeFlankenpressung = null;
            FormStoff? formstoff = _werkStoff as FormStoff;
            var abhaengigeValues = _listOfPropertyChanges?.SingleOrDefault(
                m =>
                    m.TypeOfAbhaengigkeit == PropertyChanges.ETypeOfAbhaengigkeit.FlankenPressung
                    && m.FormStoff.Id == formstoff.Id);
            if (abhaengigeValues == null)
            {
                return;
            }
            // XWert holds "temperature;load cycles;lubrication text".
            var listAbh =
                abhaengigeValues.AbhaengigkeitsWerte
                    .Select(
                        m => new
                                 {
                                     temp = Convert.ToInt32(m.XWert.Split(new[] { ';' })[0]),
                                     lastWechsel = Convert.ToInt32(m.XWert.Split(new[] { ';' })[1]),
                                     schmierung = m.XWert.Split(new[] { ';' })[2],
                                     abhWerte = m
                                 })
                    .ToList();

            // Keeps the three points with the nearest load-cycle counts within the nearest
            // temperature group. Example: group 40 holds 1e6;Fett, 1e6;Oel, 1e6;TrockenLauf and
            // 1e7;Fett, and the request is for 2e6 cycles. The three 1e6 points are kept, because
            // they are 1e6 away instead of 8e6.
            var naechsteTempLastwechselPunkte =
                listAbh
                    .OrderBy(m => Math.Abs(m.temp - temperatur))
                    .GroupBy(m => m.temp)
                    .First()
                    .ToList()
                    .OrderBy(m => Math.Abs((double)m.lastWechsel - lastwechsel))
                    .Take(3)
                    .ToList();

            var schmierungTextInDatabase = MapToSchmierungText(typeOfSchmierung);
            // A lubrication type absent from those three points gives no result. Two matching
            // points make SingleOrDefault throw.
            var r = naechsteTempLastwechselPunkte.SingleOrDefault(m => m.schmierung == schmierungTextInDatabase);
            if (r == null)
            {
                return;
            }

            zulässigeFlankenpressung = Convert.ToDouble(r.abhWerte.YWertVon, cultureInfoDbValues);
        }

        /// <summary>
        /// True only for a FormStoff that came without any PropertyChanges, i.e. one whose values
        /// come from its own properties.
        /// </summary>
        public bool IsOwnFormstoff()
        {
            return _werkStoff is FormStoff && !_listOfPropertyChanges.Any();
        }

        /// <summary>
        /// TemperaturBeiwert and TemperaturFaktor are not cleared here.
        /// </summary>
        public void ResetMembers()
        {
            DeformationsBeiwert = null;
            FormFaktor = null;
            LinearitaetsFaktor = null;
            RechnerischerEModul = null;
            SchaedigungsFaktor = null;
            SicherheitZahnfussFestigkeit = null;
            Teilueberdeckung = null;
            WaermeUebergangsFlaeche = null;
            WaermeUebergangsZahl = null;
            ZaehigkeitsFaktor = null;
            ZahnflankenTemperaturKorrektur = null;
            ZahnfussSpannung = null;
            ZulaessigeFlankenPressung = null;
            ZulaessigeRandfaserDehnung = null;
            ZulässigeZahnfussFestigkeit = null;
        }

        private static void GetMetallEigenschaftsWerte(Metall metall, out double? daempfungsFaktor, out double? querKontraktionsZahl, out double? eModul)
        {
            daempfungsFaktor = metall.GetStoffeigenschaftswertVon_De("Daempfungsfaktor");
            querKontraktionsZahl = metall.GetStoffeigenschaftswertVon_De("QuerKontraktionsZahl");
            eModul = metall.GetStoffeigenschaftswertVon_De("E-Modul (sonstige)");
        }

        /// <summary>
        /// Both oil lubrications map to the same stored text. Any other value gives null, which then
        /// matches no table point.
        /// </summary>
        private static string? MapToSchmierungText(BetriebsdatenZahnrad.ETypeOfSchmierung? typeOfSchmierung)
        {
            if (typeOfSchmierung != null)
            {
                switch (typeOfSchmierung)
                {
                    case BetriebsdatenZahnrad.ETypeOfSchmierung.Einmalfettschmierung:
                        return "Fett";
                    case BetriebsdatenZahnrad.ETypeOfSchmierung.Tauchölschmierung:
                    case BetriebsdatenZahnrad.ETypeOfSchmierung.Ölnebelschmierung:
                        return "Oel";
                    case BetriebsdatenZahnrad.ETypeOfSchmierung.Trockenlauf:
                        return "TrockenLauf";

                    default:
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// With tables present, onGet decides the result; without them, onCalculation decides it. A
        /// material that is not a FormStoff always gives null.
        /// </summary>
        private void GetOrCalcZulaessigeFlankenpressung(
            out double? zulässigeFlankenpressung,
            Func<FormStoff, double?>? onGet,
            Func<FormStoff, double?>? onCalculation)
        {
            zulässigeFlankenpressung = null;
            FormStoff? formstoff = _werkStoff as FormStoff;
            if (formstoff == null)
            {
                return;
            }
            if (_listOfPropertyChanges != null && _listOfPropertyChanges.Any())
            {
                zulässigeFlankenpressung = onGet?.Invoke(formstoff);
                return;
            }
            zulässigeFlankenpressung = onCalculation?.Invoke(formstoff);
        }

        #endregion Methods

        #region Field

        /// <summary>
        /// Chooses State 1 or State 2 in GetAnwendungseigenschaftswerte.
        /// </summary>
        private bool _isRitzel;
        private ILoggingService? _loggingService;
        /// <summary>
        /// Starts as an empty list so that the constructor can clear and refill it. The provider
        /// thus owns its list, while the PropertyChanges objects in it are shared with the caller.
        /// </summary>
        private List<PropertyChanges>? _listOfPropertyChanges = new List<PropertyChanges>();
        /// <summary>
        /// Either a Metall or a FormStoff; the type decides which lookup path is taken.
        /// </summary>
        private ObjBase? _werkStoff;
        /// <summary>
        /// Used for every Y value parsed from the tables.
        /// </summary>
        private static CultureInfo cultureInfoDbValues = new CultureInfo("de-DE");

        #endregion Field

        #region Ctor

        public WerkstoffWerteProvider(List<PropertyChanges>? listOfPropertyChanges, ObjBase werkStoff, bool isRitzel)
        {
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            // Clearing first means only the given entries are held; a null argument leaves the
            // list empty.
            _listOfPropertyChanges?.Clear();
            if (listOfPropertyChanges != null)
            {
                _listOfPropertyChanges?.AddRange(listOfPropertyChanges);
            }
            _werkStoff = werkStoff;
            _isRitzel = isRitzel;
        }

        #endregion Ctor
    }
}
