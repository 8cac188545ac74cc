/*
 * Deformation characteristics of plastics: permissible strain and compression, estimated
 * secant or creep moduli and the factors behind them, for each load-time profile (zügig,
 * statisch, intermittierend, schwingend schwellend and schwingend wechselnd).
 * The model: the heat deflection temperature HDT (ISO 75-A, where the flexural modulus has fallen
 * to about a third of its 20 °C value) gives the temperature coefficient tb, so that
 * E(T) = E20 · exp(−0.001 · tb · (T − 20)). By time-temperature shift (about 4 K per decade of
 * load time) it also gives the deformation coefficient db = 0.004 · tb, the exponent of the
 * power laws in load time t and load cycles N: creep (t / 1 min)^−db and damage N^−db.
 * Permissible strain = elongation at break or yield · toughness factor of the deformation type
 * · damage factor · time factor. Methods with nullable inputs return null when one is missing.
 */
using System;

namespace Telvibex.Common.Logics
{
    public abstract class Deformationskennwerte
    {
        protected Deformationskennwerte()
        {
        }

        /// <summary>
        /// Deformation characteristic of a plastic; a lower value is the more critical (brittler)
        /// one, so the minimum of two types governs.
        /// </summary>
        public enum ETypeOfDeformationsTyp
        {
            /// <summary>Sprödharte Kunststoffe mit Trennbruchversagen, Bruchdehnung ≤ 4 %.</summary>
            Sprödhart_Trennbruchversagen = 1,
            /// <summary>Zähharte Kunststoffe mit begrenzter Verformbarkeit oder Craze-Verformung mit Riss-Stopper, Streckgrenzdehnung ≤ 4 %.</summary>
            Zähhart_BegrenzteVerformbarkeit = 2,
            /// <summary>Zähharte Kunststoffe mit ausgeprägter Verstreckbarkeit, Streckgrenzdehnung &gt; 4 % bis 20 %.</summary>
            Zähhart_AusgeprägteVerstreckbarkeit = 3,
            /// <summary>Flexible oder weichelastische Kunststoffe (Shore ≤ 60 D) mit Ersatzstreckgrenzen.</summary>
            Flexibel_Weichelastisch = 4,
        }

        /// <summary>
        /// Kind of modulus to estimate; it selects the strain-linearity base value of
        /// GetModulBasisWert. Schubmodul makes the estimates return the shear modulus.
        /// </summary>
        public enum ETypeOfDeformationsModul
        {
            original,
            StartTangentenModul,
            ZugDruck,
            Biegung,
            Elastizitätsmodul,
            Schubmodul,
            DIN11,
        }

        /// <summary>
        /// Load-time profile (Zeitverlaufsart).
        /// </summary>
        public enum ETypeOfZeitverlaufsArt
        {
            zügig_kurzzeitig,
            statisch_ruhend,
            intermittierend_unterbrochen,
            schwingend__schwellend,
            schwingend__wechselnd,
        }

        public enum ETypeOfVerformung
        {
            Dehnung,
            Stauchung,
        }

        #region Beiwerte und Faktoren

        /// <summary>
        /// Temperature coefficient tb [1/1000 K] and deformation coefficient db from the heat
        /// deflection temperature [°C]: at the HDT the modulus is taken as a third of its 20 °C
        /// value, so tb = 1000 · ln 3 / (HDT − 20); db = 0.004 · tb. Example: HDT 75 gives
        /// tb ≈ 19.97 and db ≈ 0.0799.
        /// </summary>
        public static void CalcOrGetTemperaturUndDeformationsBeiwert(int waermeFormbestTemperatur, out double temperaturBeiwert, out double deformationsBeiwert)
        {
            temperaturBeiwert = 1000.0 * Math.Log(3.0) / (waermeFormbestTemperatur - 20.0);
            deformationsBeiwert = 0.004 * temperaturBeiwert;
        }

        /// <summary>
        /// Reduction factors of the zügig profile for N short loads: reduktionsFaktor1 is the
        /// damage factor N^−db, reduktionsFaktor2 the time factor of one short load lasting one
        /// decade longer than the tensile test, 10^−db, and reduktionsFaktor3 their product. A
        /// missing N leaves the factors unchanged.
        /// </summary>
        public static void CalcOrGetReduktionsFaktorenZVA_Zuegig(double deformationsBeiwert, double? lastwechselzahl, ref double? reduktionsFaktor1, ref double reduktionsFaktor2, ref double reduktionsFaktor3, string logContextInfo)
        {
            if (!lastwechselzahl.HasValue)
                return;
            reduktionsFaktor1 = CalcSchaedigungsFaktor(deformationsBeiwert, lastwechselzahl.Value);
            reduktionsFaktor2 = Math.Pow(10.0, -deformationsBeiwert);
            reduktionsFaktor3 = reduktionsFaktor1.Value * reduktionsFaktor2;
        }

        /// <summary>
        /// Temperature factor of the modulus relative to 20 °C: exp(−0.001 · tb · (T − 20)).
        /// Example: tb 10 at 40 °C gives exp(−0.2) ≈ 0.819.
        /// </summary>
        public static double Calc_Temperaturfaktor(double temperaturBeiwert, double temperatur)
        {
            return Math.Exp(-0.001 * temperaturBeiwert * (temperatur - 20.0));
        }

        /// <summary>
        /// Share of the elongation at break or yield that the deformation type may use once.
        /// </summary>
        public static double GetZaehigkeitsfaktor(ETypeOfDeformationsTyp deformationsTyp)
        {
            switch (deformationsTyp)
            {
                case ETypeOfDeformationsTyp.Sprödhart_Trennbruchversagen:
                    return 0.5;
                case ETypeOfDeformationsTyp.Zähhart_BegrenzteVerformbarkeit:
                    return 0.65;
                case ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit:
                    return 0.8;
                default:
                    return 0.9;
            }
        }

        /// <summary>
        /// Correction of snap-fit forces computed with linear elasticity: the further the material
        /// yields before failure, the more the real force stays below the elastic one.
        /// </summary>
        public static double? Korrekturbeiwert(ETypeOfDeformationsTyp deformationsTyp)
        {
            switch (deformationsTyp)
            {
                case ETypeOfDeformationsTyp.Sprödhart_Trennbruchversagen:
                    return 1.0;
                case ETypeOfDeformationsTyp.Zähhart_BegrenzteVerformbarkeit:
                    return 0.9;
                case ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit:
                    return 0.8;
                case ETypeOfDeformationsTyp.Flexibel_Weichelastisch:
                    return 0.7;
            }
            return null;
        }

        /// <summary>
        /// Load correction coefficient β of an intermittent load: the share of the cycle in which
        /// the strain can recover, (1 − mittleres Lastverhältnis), shrinking with the cycles by
        /// N^−db as residual strain accumulates. Mean load ratio = (tlv + Φ · tla) / d. Example:
        /// N 1, d 10, Φ 0.25, tlv 6, tla 4 gives 1 − 7/10 = 0.3. 1 − β is the share acting as
        /// constant strain.
        /// </summary>
        public static double? CalcLastKorrekturbeiwert(double? lastZyklenzahl, double? lastZykluszeit, double? lastVerhaeltnis, double? lastzeitBeiMaxLast, double? lastzeitBeiMinLast, double? waermeFormbestTemperatur)
        {
            if (!lastZyklenzahl.HasValue || !lastZykluszeit.HasValue || !lastVerhaeltnis.HasValue || !lastzeitBeiMaxLast.HasValue || !lastzeitBeiMinLast.HasValue || !waermeFormbestTemperatur.HasValue || lastZykluszeit.Value <= 0)
                return null;
            CalcOrGetTemperaturUndDeformationsBeiwert((int)waermeFormbestTemperatur.Value, out double _, out double db);
            double mittleresLastverhaeltnis = (lastzeitBeiMaxLast.Value + lastVerhaeltnis.Value * lastzeitBeiMinLast.Value) / lastZykluszeit.Value;
            return (1.0 - mittleresLastverhaeltnis) * CalcSchaedigungsFaktor(db, lastZyklenzahl.Value);
        }

        /// <summary>
        /// Base value c [1/%] of the strain linearity of each modulus kind: the secant modulus at
        /// strain ε [%] is E0 / (1 + c · ε). Tension/compression about 0.1; bending, with its
        /// stress gradient, two thirds of that; shear strain half of it; the start tangent none.
        /// </summary>
        public static double GetModulBasisWert(ETypeOfDeformationsModul typeOfDeformationsModul)
        {
            switch (typeOfDeformationsModul)
            {
                case ETypeOfDeformationsModul.StartTangentenModul:
                    return 0.0;
                case ETypeOfDeformationsModul.Biegung:
                case ETypeOfDeformationsModul.DIN11:
                    return 0.1 * 2.0 / 3.0;
                case ETypeOfDeformationsModul.Schubmodul:
                    return 0.05;
                default:
                    return 0.1;
            }
        }

        /// <summary>
        /// Ratio of the secant modulus at strain ε [%] to the start modulus: 1 / (1 + c · ε).
        /// Example: c 0.1 and 2 % give 1/1.2 ≈ 0.833.
        /// </summary>
        public static double CalcLinearitaetsFaktor(double modulBasisWert, double dehnungProzent)
        {
            return 1.0 / (1.0 + modulBasisWert * dehnungProzent);
        }

        /// <summary>
        /// Guide value of Poisson's ratio from the modulus [N/mm²], in the steps of the program's
        /// guide texts: &lt; 300 → 0.50, 300 … &lt; 1200 → 0.45, 1200 … &lt; 2000 → 0.40,
        /// 2000 … 3300 → 0.35, &gt; 3300 → 0.30. The steps hold for short- and long-term load alike.
        /// </summary>
        public static double? GetQuerkontrationsZahlKunststoffe(double? modul, bool langzeitBelastung)
        {
            if (!modul.HasValue || modul.Value <= 0)
                return null;
            double e = modul.Value;
            return e < 300 ? 0.5 : e < 1200 ? 0.45 : e < 2000 ? 0.4 : e <= 3300 ? 0.35 : 0.3;
        }

        /// <summary>
        /// Guide value of the mechanical loss factor (tan δ) from the modulus [N/mm²]: stiffer
        /// plastics damp less, tan δ ≈ 80 / E (PE 800 → 0.1, PA/POM 3000 → 0.027).
        /// </summary>
        public static double? GetDaempfungsfaktorKunststoffe(double? modul)
        {
            if (!modul.HasValue || modul.Value <= 0)
                return null;
            return Math.Round(80.0 / modul.Value, 4);
        }

        #endregion

        #region zulässige Dehnung, Stauchung, Spannung

        /// <summary>
        /// ε_zul = ε_B/S · k_V · k_K · ψ_t [%]. Example: 10 %, 0.8, 0.5 and 0.9 give 3.6.
        /// </summary>
        public static double CalcZulaessigeDehnung(double bruchOderStreckgrenzDehnung, double zaehigkeitsFaktor, double schaedigungsFaktor, double zeitFaktor)
        {
            return bruchOderStreckgrenzDehnung * zaehigkeitsFaktor * schaedigungsFaktor * zeitFaktor;
        }

        /// <summary>
        /// Permissible compression [%]: compression ε_c stretches the material across by ν · ε_c,
        /// which must stay within the permissible strain, so ε_c = ε_zul / ν.
        /// </summary>
        public static double CalcZulaessigeStauchung(double zulaessigeDehnungProzent, double querkontraktionsZahl)
        {
            return zulaessigeDehnungProzent / querkontraktionsZahl;
        }

        /// <summary>
        /// Permissible tensile stress [N/mm²] = ε [%] / 100 · E. Example: 0.5 % at 1000 gives 5.
        /// </summary>
        public static double CalcZulaessigeSpannung_Zug(double zulaessigeDehnungProzent, double modul)
        {
            return 0.01 * zulaessigeDehnungProzent * modul;
        }

        public static double? CalcZulässigeDehnungProzent_ZVA_Zügig(ETypeOfDeformationsTyp? deformationsTyp, double? bruchOderStreckgrenzDehnung, double? waermeFormbestTemperatur, double? lastwechselzahl, string logContextInfo)
        {
            if (!deformationsTyp.HasValue || !bruchOderStreckgrenzDehnung.HasValue || !waermeFormbestTemperatur.HasValue || !lastwechselzahl.HasValue)
                return null;
            CalcOrGetTemperaturUndDeformationsBeiwert((int)waermeFormbestTemperatur.Value, out double tb, out double db);
            double? k_K = null;
            double psi_t = 0, gesamt = tb;
            CalcOrGetReduktionsFaktorenZVA_Zuegig(db, lastwechselzahl, ref k_K, ref psi_t, ref gesamt, logContextInfo);
            return CalcZulaessigeDehnung(bruchOderStreckgrenzDehnung.Value, GetZaehigkeitsfaktor(deformationsTyp.Value), k_K.Value, psi_t);
        }

        /// <summary>
        /// Static load for belastungszeit hours: ε_B/S · k_V · (60 · t)^−db, the creep time
        /// factor relative to the one-minute tensile test.
        /// </summary>
        public static double? CalcZulässigeDehnungProzent_ZVA_Statisch(double? bruchOderStreckgrenzDehnung, ETypeOfDeformationsTyp? deformationsTyp, double? waermeFormbestTemperatur, double? belastungszeitStunden)
        {
            if (!deformationsTyp.HasValue || !bruchOderStreckgrenzDehnung.HasValue || !waermeFormbestTemperatur.HasValue || !belastungszeitStunden.HasValue)
                return null;
            CalcOrGetTemperaturUndDeformationsBeiwert((int)waermeFormbestTemperatur.Value, out double _, out double db);
            return CalcZulaessigeDehnung(bruchOderStreckgrenzDehnung.Value, GetZaehigkeitsfaktor(deformationsTyp.Value), 1.0, CalcZeitFaktor(db, belastungszeitStunden.Value));
        }

        /// <summary>
        /// Intermittent load of N cycles of lastZykluszeit hours: the strain creeps during the
        /// constant share (1 − β) of the total time and is damaged by the N cycles:
        /// ε_B/S · k_V · N^−db · (60 · (1 − β) · N · t_Zyklus)^−db.
        /// </summary>
        public static double? CalcZulässigeDehnungProzent_ZVA_Intermittierend(ETypeOfDeformationsTyp? deformationsTyp, double? bruchOderStreckgrenzDehnung, double? waermeFormbestTemperatur, double? lastKorrekturBeiwert, double? lastZyklenzahl, double? lastZykluszeit, string logContextInfo)
        {
            if (!deformationsTyp.HasValue || !bruchOderStreckgrenzDehnung.HasValue || !waermeFormbestTemperatur.HasValue || !lastKorrekturBeiwert.HasValue || !lastZyklenzahl.HasValue || !lastZykluszeit.HasValue)
                return null;
            CalcOrGetTemperaturUndDeformationsBeiwert((int)waermeFormbestTemperatur.Value, out double _, out double db);
            double kriechzeit = (1.0 - lastKorrekturBeiwert.Value) * lastZyklenzahl.Value * lastZykluszeit.Value;
            return CalcZulaessigeDehnung(bruchOderStreckgrenzDehnung.Value, GetZaehigkeitsfaktor(deformationsTyp.Value),
                CalcSchaedigungsFaktor(db, lastZyklenzahl.Value), CalcZeitFaktor(db, kriechzeit));
        }

        /// <summary>
        /// Pulsating load 0 … ε_max, N cycles at f Hz: the strain range is damaged by N^−db, and
        /// the mean strain, half of the maximum, creeps over N / f seconds, so half the creep
        /// exponent applies: ε_B/S · k_V · N^−db · (60 · t)^−db/2.
        /// </summary>
        public static double? CalcZulässigeDehnungProzent_ZVA_Schwellend(ETypeOfDeformationsTyp? deformationsTyp, double? bruchOderStreckgrenzDehnung, double? waermeFormbestTemperatur, double? lastwechselzahl, double? lastwechselFrequenz, string logContextInfo)
        {
            if (!deformationsTyp.HasValue || !bruchOderStreckgrenzDehnung.HasValue || !waermeFormbestTemperatur.HasValue || !lastwechselzahl.HasValue || !lastwechselFrequenz.HasValue || lastwechselFrequenz.Value <= 0)
                return null;
            CalcOrGetTemperaturUndDeformationsBeiwert((int)waermeFormbestTemperatur.Value, out double _, out double db);
            double belastungszeitStunden = lastwechselzahl.Value / lastwechselFrequenz.Value / 3600.0;
            return CalcZulaessigeDehnung(bruchOderStreckgrenzDehnung.Value, GetZaehigkeitsfaktor(deformationsTyp.Value),
                CalcSchaedigungsFaktor(db, lastwechselzahl.Value), CalcZeitFaktor(0.5 * db, belastungszeitStunden));
        }

        /// <summary>
        /// Alternating load ±ε_a, N cycles at f Hz: the range is twice the amplitude, so the
        /// amplitude gets half the permissible range; there is no mean strain to creep, and the
        /// hysteresis heating above 1 Hz lowers it by f^−db/2:
        /// 0.5 · ε_B/S · k_V · N^−db · f^−db/2.
        /// </summary>
        public static double? CalcZulässigeDehnungProzent_ZVA_Wechselnd(ETypeOfDeformationsTyp? deformationsTyp, double? bruchOderStreckgrenzDehnung, double? waermeFormbestTemperatur, double? lastwechselzahl, double? lastwechselFrequenz, string logContextInfo)
        {
            if (!deformationsTyp.HasValue || !bruchOderStreckgrenzDehnung.HasValue || !waermeFormbestTemperatur.HasValue || !lastwechselzahl.HasValue || !lastwechselFrequenz.HasValue || lastwechselFrequenz.Value <= 0)
                return null;
            CalcOrGetTemperaturUndDeformationsBeiwert((int)waermeFormbestTemperatur.Value, out double _, out double db);
            return 0.5 * CalcZulaessigeDehnung(bruchOderStreckgrenzDehnung.Value, GetZaehigkeitsfaktor(deformationsTyp.Value),
                CalcSchaedigungsFaktor(db, lastwechselzahl.Value), Math.Pow(Math.Max(lastwechselFrequenz.Value, 1.0), -0.5 * db));
        }

        #endregion

        #region E-Modul Abschätzung

        /// <summary>
        /// Short-term secant modulus at the application temperature and the maximum strain:
        /// E0 · exp(−0.001 · tb · (T − 20)) / (1 + c · ε).
        /// </summary>
        public static double? EModulBerechnung_Abschätzung_ZVA_Zügig(int? e0Modul, int? waermeFormbestTemperatur, double? maxDehnungProzent, double? anwendungsTemperatur, ETypeOfDeformationsModul typeOfDeformationsModul)
        {
            if (!e0Modul.HasValue || !waermeFormbestTemperatur.HasValue || !maxDehnungProzent.HasValue || !anwendungsTemperatur.HasValue)
                return null;
            return EModulAbschaetzung(e0Modul.Value, waermeFormbestTemperatur.Value, maxDehnungProzent.Value, anwendungsTemperatur.Value, typeOfDeformationsModul, db => 1.0);
        }

        /// <summary>
        /// Creep modulus after belastungszeit hours: the short-term secant modulus times
        /// (60 · t)^−db.
        /// </summary>
        public static double? EModulBerechnung_Abschätzung_ZVA_Statisch(int? e0Modul, int? waermeFormbestTemperatur, double? maxDehnungProzent, double? anwendungsTemperatur, double? belastungszeitStunden, ETypeOfDeformationsModul typeOfDeformationsModul)
        {
            if (!e0Modul.HasValue || !waermeFormbestTemperatur.HasValue || !maxDehnungProzent.HasValue || !anwendungsTemperatur.HasValue || !belastungszeitStunden.HasValue)
                return null;
            return EModulAbschaetzung(e0Modul.Value, waermeFormbestTemperatur.Value, maxDehnungProzent.Value, anwendungsTemperatur.Value, typeOfDeformationsModul,
                db => CalcZeitFaktor(db, belastungszeitStunden.Value));
        }

        /// <summary>
        /// Intermittent load: creep over the constant-strain share of the total load time,
        /// (60 · konstanteDehnung · t)^−db, and cyclic softening N^−db/2. The callers pass
        /// gesamtBelastungszeit as 100 × the total load time in hours, so t = gesamtBelastungszeit / 100.
        /// </summary>
        public static double? EModulBerechnung_Abschätzung_ZVA_Intermittierend(int? e0Modul, int? waermeFormbestTemperatur, double? maxDehnungProzent, double? anwendungsTemperatur, double? gesamtBelastungszeit, double? konstanteDehnung, ETypeOfDeformationsModul typeOfDeformationsModul, double? lastZyklenzahl, string logContextInfo)
        {
            if (!e0Modul.HasValue || !waermeFormbestTemperatur.HasValue || !maxDehnungProzent.HasValue || !anwendungsTemperatur.HasValue || !gesamtBelastungszeit.HasValue || !konstanteDehnung.HasValue || !lastZyklenzahl.HasValue)
                return null;
            return EModulAbschaetzung(e0Modul.Value, waermeFormbestTemperatur.Value, maxDehnungProzent.Value, anwendungsTemperatur.Value, typeOfDeformationsModul,
                db => CalcZeitFaktor(db, konstanteDehnung.Value * gesamtBelastungszeit.Value / 100.0) * CalcSchaedigungsFaktor(0.5 * db, lastZyklenzahl.Value));
        }

        /// <summary>
        /// Pulsating load: the mean strain, half of the maximum, creeps over N / f seconds,
        /// (60 · t)^−db/2.
        /// </summary>
        public static double? EModulBerechnung_Abschätzung_ZVA_Schwellend(int? e0Modul, int? waermeFormbestTemperatur, double? maxDehnungProzent, double? anwendungsTemperatur, ETypeOfDeformationsModul typeOfDeformationsModul, double? lastwechselzahl, double? lastwechselFrequenz, string logContextInfo)
        {
            if (!e0Modul.HasValue || !waermeFormbestTemperatur.HasValue || !maxDehnungProzent.HasValue || !anwendungsTemperatur.HasValue || !lastwechselzahl.HasValue || !lastwechselFrequenz.HasValue || lastwechselFrequenz.Value <= 0)
                return null;
            double stunden = lastwechselzahl.Value / lastwechselFrequenz.Value / 3600.0;
            return EModulAbschaetzung(e0Modul.Value, waermeFormbestTemperatur.Value, maxDehnungProzent.Value, anwendungsTemperatur.Value, typeOfDeformationsModul,
                db => CalcZeitFaktor(0.5 * db, stunden));
        }

        /// <summary>
        /// Alternating load: no mean strain, only cyclic softening N^−db/2 and hysteresis heating
        /// above 1 Hz, f^−db/2.
        /// </summary>
        public static double? EModulBerechnung_Abschätzung_ZVA_Wechselnd(int? e0Modul, int? waermeFormbestTemperatur, double? maxDehnungProzent, double? anwendungsTemperatur, ETypeOfDeformationsModul typeOfDeformationsModul, double? lastwechselzahl, double? lastwechselFrequenz, string logContextInfo)
        {
            if (!e0Modul.HasValue || !waermeFormbestTemperatur.HasValue || !maxDehnungProzent.HasValue || !anwendungsTemperatur.HasValue || !lastwechselzahl.HasValue || !lastwechselFrequenz.HasValue || lastwechselFrequenz.Value <= 0)
                return null;
            return EModulAbschaetzung(e0Modul.Value, waermeFormbestTemperatur.Value, maxDehnungProzent.Value, anwendungsTemperatur.Value, typeOfDeformationsModul,
                db => CalcSchaedigungsFaktor(0.5 * db, lastwechselzahl.Value) * Math.Pow(Math.Max(lastwechselFrequenz.Value, 1.0), -0.5 * db));
        }

        #endregion

        #region private

        /// <summary>
        /// Damage factor N^−db; fewer than one cycle counts as one.
        /// </summary>
        private static double CalcSchaedigungsFaktor(double deformationsBeiwert, double lastwechselzahl)
        {
            return Math.Pow(Math.Max(lastwechselzahl, 1.0), -deformationsBeiwert);
        }

        /// <summary>
        /// Creep time factor (t / 1 min)^−db for t hours; loads up to one minute count as the
        /// tensile test itself.
        /// </summary>
        private static double CalcZeitFaktor(double deformationsBeiwert, double belastungszeitStunden)
        {
            return Math.Pow(Math.Max(60.0 * belastungszeitStunden, 1.0), -deformationsBeiwert);
        }

        /// <summary>
        /// E0 · temperature factor · linearity factor · time-dependent factor; the shear modulus
        /// follows with G = E / (2 · (1 + ν)).
        /// </summary>
        private static double EModulAbschaetzung(int e0Modul, int waermeFormbestTemperatur, double maxDehnungProzent, double anwendungsTemperatur, ETypeOfDeformationsModul typeOfDeformationsModul, Func<double, double> zeitabhaengigerFaktor)
        {
            CalcOrGetTemperaturUndDeformationsBeiwert(waermeFormbestTemperatur, out double tb, out double db);
            double modul = e0Modul * Calc_Temperaturfaktor(tb, anwendungsTemperatur)
                * CalcLinearitaetsFaktor(GetModulBasisWert(typeOfDeformationsModul), maxDehnungProzent)
                * zeitabhaengigerFaktor(db);
            if (typeOfDeformationsModul == ETypeOfDeformationsModul.Schubmodul)
                modul /= 2.0 * (1.0 + GetQuerkontrationsZahlKunststoffe(modul, false).Value);
            return modul;
        }

        #endregion
    }
}
