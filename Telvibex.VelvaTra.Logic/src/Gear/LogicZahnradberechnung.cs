/*
 * Computes the load capacity of a two-gear stage made of a pinion (Ritzel) and a wheel (Rad),
 * where each gear may be a polymer or a metal. Most instance methods are steps: each reads a
 * GearProject, writes intermediate values into InterimResults and into one WerkstoffWerteProvider
 * per gear, and logs them through EventLog.PublishIt. A step returns false or null when a required
 * input is missing. Later steps read what earlier steps stored using .Value, so they must run
 * after them; for example, the flank pressure needs the geometry, the partial contact ratios and
 * the calculated moduli. Polymers come either from database data or from own-material
 * (IsOwnFormstoff) properties, and the two paths take the same quantity from different sources.
 */
using Telvibex.Common.Logics;
using Telvibex.Datamodel.Metalle;
using Telvibex.Datamodel.Plastics;
using Telvibex.EventLogging;
using Telvibex.Standard.VelvaTra;
using VelvaTra.Gear.Domain;
using VelvaTra.Language.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using static Telvibex.Common.Logics.BetriebsdatenZahnrad;
using static Telvibex.Common.Logics.Deformationskennwerte;
using static Telvibex.Standard.VelvaTra.Zahnpaarung;

namespace Telvibex.VelvaTra.Logic.Gear
{

    #region LogicZahnradberechnung

    /// <summary>
    /// Has no fields. All state passed between steps lives in the GearProject, InterimResults and
    /// WerkstoffWerteProvider objects that callers hand in.
    /// </summary>
    public class LogicZahnradberechnung
    {

        #region public methods

        /// <summary>
        /// (299)
        /// </summary>
        /// <param name="zulTemperaturAbhVonWarmlagerungsZeit"></param>
        /// <param name="getriebelaufzeitStunden"></param>
        /// <param name="warmlagerungszeitStunden"></param>
        /// <returns></returns>
        public static double? CalcMaximalZulaessigeZahnflankenTemperatur(double? zulTemperaturAbhVonWarmlagerungsZeit, int getriebelaufzeitStunden, int? warmlagerungszeitStunden)
        {
            // Both the permissible temperature and the permissible warm-storage time are required;
            // without either there is no limit, so null is returned.
            if (!zulTemperaturAbhVonWarmlagerungsZeit.HasValue  || !warmlagerungszeitStunden.HasValue)
                return null;

            // The formula works on the temperature shifted by +273 and shifts the result back by
            // 273 at the end, so input and output share the same Celsius scale.
            double nn = zulTemperaturAbhVonWarmlagerungsZeit.Value + 273;
            // (T+273)/(T+283) is below 1 for any T above −283, so this bracket is negative.
            // Example: T = 100 and 50000 h running against 5000 h storage give
            // 1.443·(373/383−1)·ln 10 ≈ −0.0868, then dd ≈ 1.0868 and a limit of 373/1.0868 − 273
            // ≈ 70.2.
            double dd = 1.443 * (((zulTemperaturAbhVonWarmlagerungsZeit.Value + 273) / (zulTemperaturAbhVonWarmlagerungsZeit.Value + 283)) - 1);
            // The log of running time over storage time sets the direction: equal times give ln 1
            // = 0, dd = 1 and the input temperature back unchanged. A running time longer than the
            // storage time raises dd and lowers the limit; a shorter one raises the limit.
            dd *= Math.Log(1.0 * getriebelaufzeitStunden / warmlagerungszeitStunden.Value, Math.E);
            dd = 1.0 - dd;

            return nn / dd - 273;
        }

        /// <summary>
        /// (601)
        /// </summary>
        /// <param name="temperaturFaktor"></param>
        /// <param name="linearitaetsFaktor"></param>
        /// <param name="e0Modul"></param>
        /// <returns></returns>
        public static double CalcRechnerischerEModul(double temperaturFaktor, double linearitaetsFaktor, int e0Modul)
        {
            // Plain product with the int modulus widened to double: 0.8 · 0.9 · 3000 gives 2160.
            return temperaturFaktor * linearitaetsFaktor * e0Modul;
        }

        /// <summary>
        /// (309)
        /// </summary>
        /// <param name="temperaturBeiwert"></param>
        /// <param name="zahnflankenTemperatur"></param>
        /// <param name="zahnmasseTemperatur"></param>
        /// <returns></returns>
        public static double? CalcZahnflankenTemperaturKorrektur(double? temperaturBeiwert, double? zahnflankenTemperatur, double? zahnmasseTemperatur)
        {
            // Any missing input yields null rather than a default factor.
            if (!temperaturBeiwert.HasValue || !zahnflankenTemperatur.HasValue || !zahnmasseTemperatur.HasValue)
                return null;

            // exp(−0.001·tb·ΔT) equals 1 when flank and mass temperatures match and falls as the
            // flank gets hotter. For example, tb = 10 and ΔT = 20 give exp(−0.2) ≈ 0.819; a flank
            // cooler than the mass gives a factor above 1.
            return Math.Pow(Math.E, (-0.001 * temperaturBeiwert.Value * (zahnflankenTemperatur.Value - zahnmasseTemperatur.Value)));
        }

        /// <summary>
        /// (313)
        /// </summary>
        /// <param name="bruchOderStreckgrenzdehnung"></param>
        /// <param name="zaehigkeitsFaktor"></param>
        /// <param name="schaedigungsFaktor"></param>
        /// <returns></returns>
        public static double? CalcZulaessigeRandfaserDehnung(double? bruchOderStreckgrenzdehnung, double? zaehigkeitsFaktor, double? schaedigungsFaktor)
        {
            // A null in any factor yields null, so a missing elongation or factor never becomes a
            // zero permissible strain.
            if (!zaehigkeitsFaktor.HasValue || !schaedigungsFaktor.HasValue || !bruchOderStreckgrenzdehnung.HasValue)
                return null;

            // Lifted multiplication in the elongation's own percent unit: 5 % elongation,
            // toughness 0.8 and damage 0.6 give 2.4.
            return bruchOderStreckgrenzdehnung * zaehigkeitsFaktor * schaedigungsFaktor;
        }

        /// <summary>
        /// (314)
        /// </summary>
        /// <param name="zulZahnfussFestigkeit"></param>
        /// <param name="rechnEModulMin"></param>
        /// <param name="rechnEModulMax"></param>
        /// <param name="zahnflankenTemperaturKorrektur"></param>
        /// <param name="schmierstoffEinflussFaktor"></param>
        /// <returns></returns>
        public static double? CalcZulaessigeZahnflankenPressung(double zulZahnfussFestigkeit, double rechnEModulMin, double rechnEModulMax, double zahnflankenTemperaturKorrektur, double schmierstoffEinflussFaktor)
        {
            try
            {
                // Divides the root strength by sqrt(1 + Emin/Emax). With min and max from
                // GetMinMaxOfRechnEModul the ratio lies in (0, 1], so the divisor runs from just
                // above 1 up to sqrt(2) for equal moduli.
                double zuldZahnflankenPressung = zulZahnfussFestigkeit / Math.Sqrt((1.0) + 1.0 * (rechnEModulMin / rechnEModulMax));

                // Scales by the flank temperature correction, the lubricant factor and 1.4142.
                // Example: root strength 50, equal moduli, correction 0.9 and lubricant factor 1
                // give 50/1.4142·0.9·1.4142 ≈ 45.
                return (zuldZahnflankenPressung * zahnflankenTemperaturKorrektur * schmierstoffEinflussFaktor * 1.4142);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// (312_2)
        /// </summary>
        /// <param name="zulaessigeRandfaserDehnung"></param>
        /// <param name="rechnEModul"></param>
        /// <returns></returns>
        public static double CalcZulaessigeZahnFussfestigkeit(double zulaessigeRandfaserDehnung, int rechnEModul)
        {
            // The strain is in percent, hence the 0.01: 2.4 % at a modulus of 2000 gives
            // 0.01·2.4·2000 = 48. Callers pass the modulus truncated to int.
            return 0.01 * zulaessigeRandfaserDehnung * rechnEModul;
        }

        /// <summary>
        /// (307)
        /// </summary>
        /// <param name="typeOfSchmierung"></param>
        /// <param name="zahnpaarung"></param>
        /// <returns></returns>
        public static double? GetOrCalcReibwert(ETypeOfSchmierung? typeOfSchmierung, Zahnpaarung zahnpaarung)
        {
            // Without a lubrication type no friction coefficient can be chosen.
            if (!typeOfSchmierung.HasValue)
                return null;

            // Dry running is the only case that depends on the materials. The pairing type and
            // both gears' own friction values go to BetriebsdatenZahnrad.ReibWertTrockenlauf.
            if (typeOfSchmierung == ETypeOfSchmierung.Trockenlauf)
                return BetriebsdatenZahnrad.ReibWertTrockenlauf(zahnpaarung.GetTypeOfWerkstoffPaarung(), zahnpaarung.ReibWertRitzel(), zahnpaarung.ReibWertRad());

            if (typeOfSchmierung.HasValue)
            {
                // Lubricated cases use fixed coefficients that do not depend on the materials:
                // grease 0.09, oil 0.07, spray oil 0.04.
                switch (typeOfSchmierung)
                {
                    case ETypeOfSchmierung.Einmalfettschmierung:
                        return 0.09;
                    case ETypeOfSchmierung.Tauchölschmierung:
                        return 0.07;
                    case ETypeOfSchmierung.Ölnebelschmierung:
                        return 0.04;
                }
            }

            // Reached only for an enum value that none of the branches handles; the method throws
            // instead of returning a coefficient.
            throw new Exception("ungültiger Enum-Wert!");
        }
        #endregion public methods

        #region public interface methods
        /// <summary>
        /// (301)
        /// </summary>
        /// <param name="normalModul"></param>
        /// <param name="schraegungsWinkel"></param>
        /// <param name="zaehneZahRitzel"></param>
        /// <param name="zaehneZahlRad"></param>
        /// <returns></returns>
        public double? Achsabstand(
              double? normalModul
            , double? schraegungsWinkel
            , int? zaehneZahRitzel
            , int? zaehneZahlRad
            , ETypeOfGetriebeStufe? typeOfGetriebeStufe)
        {
            // All five inputs are required; without the stage type the sign could not be decided,
            // so null is returned.
            if (!normalModul.HasValue || !schraegungsWinkel.HasValue || !zaehneZahlRad.HasValue || !zaehneZahRitzel.HasValue || !typeOfGetriebeStufe.HasValue)
                return null;

            // Centre distance is mn/cos β · (z1 + z2)/2, with β converted from degrees. Example:
            // mn = 2, β = 0, z1 = 20 and z2 = 40 give 2 · 0.5 · 60 = 60.
            double retVal = normalModul.Value / Math.Cos(schraegungsWinkel.Value * Math.PI / 180.0) * 0.5 * (zaehneZahRitzel.Value + zaehneZahlRad.Value);
            // Internal and opposite-sense stages return the negated value, e.g. −60.
            // Zahnflankentemperatur takes Math.Abs of it, while CalcKruemmungsRadiusRad uses the
            // signed value.
            if (typeOfGetriebeStufe == ETypeOfGetriebeStufe.Innenrad_Stufe || typeOfGetriebeStufe == ETypeOfGetriebeStufe.Planetenrad_Stufe)
                retVal *= -1;
            return retVal;
        }

        /// <summary>
        /// (305)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="wwp"></param>
        /// <param name="zahnmasseTemperatur"></param>
        /// <returns></returns>
        public bool BeiwerteUndTemperaturFaktor(GearProject project, double? zahnmasseTemperatur, ref WerkstoffWerteProvider wwp, double? zahnflankenTemperatur, long? lastwechsel, ETypeOfSchmierung? typeOfSchmierung, int? umgebungsTemperatur)
        {
            if (!zahnflankenTemperatur.HasValue || !lastwechsel.HasValue || !typeOfSchmierung.HasValue || wwp?.WerkStoff == null)
                return false;

            // For a metal, the calculated modulus is read directly from the material property
            // 'E-Modul (sonstige)'; no temperature factor is derived.
            if (wwp.WerkStoff is Metall)
            {
                wwp.RechnerischerEModul = (wwp.WerkStoff as Metall).GetStoffeigenschaftswertVon_De("E-Modul (sonstige)");
            }
            else
            {
                // Polymers branch by data source. Own materials take the temperature factor at the
                // tooth mass temperature, database materials at the ambient temperature. Both
                // write TemperaturBeiwert, DeformationsBeiwert and TemperaturFaktor into wwp.
                if (wwp.IsOwnFormstoff())
                    // own polymer provider
                    BeiwerteUndTemperaturFaktor_OwnFormstoff(project, zahnmasseTemperatur, ref wwp);
                else
                    // database polymer provider
                    BeiwerteUndTemperaturFaktor_DatabaseFormstoff(project, ref wwp, umgebungsTemperatur);
            }
            // True only means the inputs were present. The private helpers return silently on
            // missing data or exceptions, so some wwp fields may still be unset.
            return true;
        }

        /// <summary>
        /// (311)
        /// </summary>
        /// <param name="drehzahl"></param>
        /// <param name="antreibendesRad"></param>
        /// <param name="angetriebenesRad"></param>
        /// <returns></returns>
        public double? CalcDrehzahl(double? drehzahl, Zahnrad antreibendesRad, Zahnrad angetriebenesRad)
        {
            // Refuses a missing or zero speed, gears whose width/tooth-count inputs are flagged
            // incomplete, and a driven gear with no teeth, which would make the division below
            // infinite.
            if (!drehzahl.HasValue || drehzahl.Value == 0.0 || !antreibendesRad.InputsOk_ZahnbreiteZaehnezahl || !angetriebenesRad.InputsOk_ZahnbreiteZaehnezahl || angetriebenesRad.Zaehnezahl <= 0)
                return null;

            // Speed scales with the tooth ratio driving/driven: 20 driving teeth, 40 driven teeth
            // and 1000 rpm give 500. The 1.0 factor forces floating-point division of the two
            // ints.
            return 1.0 * antreibendesRad.Zaehnezahl.Value / angetriebenesRad.Zaehnezahl.Value * drehzahl;
        }

        /// <summary>
        /// (643_2)
        /// </summary>
        /// <param name="achsAbstand"></param>
        /// <param name="stirnEingriffswinkel"></param>
        /// <param name="kruemmungsRadiusRitzel"></param>
        /// <returns></returns>
        public double? CalcKruemmungsRadiusRad(double? achsAbstand, double? stirnEingriffswinkel, double? kruemmungsRadiusRitzel)
        {
            // All three inputs must have values, since .Value throws otherwise. Example: a = 60,
            // αt ≈ 20.0° and a pinion radius of 12.28 give 60·0.342 − 12.28 ≈ 8.24; a negative
            // centre distance from an internal stage yields a negative radius.
            return (achsAbstand.Value * Math.Sin(stirnEingriffswinkel.Value * Math.PI / 180.0) - kruemmungsRadiusRitzel.Value);
        }
        /// <summary>
        /// (643_1)
        /// </summary>
        /// <param name="normalModul"></param>
        /// <param name="zaehnezahlRitzel"></param>
        /// <param name="schraegungsWinkel"></param>
        /// <returns></returns>
        public double? CalcKruemmungsRadiusRitzel(double? normalModul, int? zaehnezahlRitzel, double? schraegungsWinkel)
        {
            // There are no null checks, so all three arguments must have values. Example: mn = 2,
            // z = 20 and β = 0 give 20 · sqrt(1.1² − 0.833) = 20 · sqrt(0.377) ≈ 12.28.
            return normalModul.Value * zaehnezahlRitzel.Value / Math.Cos(schraegungsWinkel.Value * Math.PI / 180.0) / 2.0 * Math.Sqrt(Math.Pow(1.0 + 2.0 / zaehnezahlRitzel.Value, 2.0) - 0.833);
        }

        /// <summary>
        /// (510)
        /// </summary>
        /// <param name="zahnflankenPressung"></param>
        /// <param name="zulFlankenpressungRad"></param>
        /// <param name="zulFlankenPressungRitzel"></param>
        /// <returns></returns>
        public double? CalcSicherheitZahnflankenPressung(double? zahnflankenPressung, double? zulFlankenpressungRad, double? zulFlankenPressungRitzel)
        {
            // A safety factor needs the actual pressure and at least one permissible value. A
            // metal gear's permissible value is null (see ZulässigeFlankenpressungBerechnungen),
            // so a metal/polymer pair still gets a result.
            if (!zahnflankenPressung.HasValue || (!zulFlankenPressungRitzel.HasValue && !zulFlankenpressungRad.HasValue))
                return null;

            double zulZahnflankenPressung;

            // With only one permissible value, that value is used; with both, the smaller one
            // governs.
            if (zulFlankenPressungRitzel.HasValue && !zulFlankenpressungRad.HasValue)
                zulZahnflankenPressung = zulFlankenPressungRitzel.Value;

            else if (zulFlankenpressungRad.HasValue && !zulFlankenPressungRitzel.HasValue)
                zulZahnflankenPressung = zulFlankenpressungRad.Value;

            else
                zulZahnflankenPressung = Math.Min(zulFlankenpressungRad.Value, zulFlankenPressungRitzel.Value);

            // Permissible over actual pressure: permissible values 60 and 45 with an actual 30
            // give 45/30 = 1.5. Values above 1 mean the permissible pressure exceeds the actual
            // one.
            return (zulZahnflankenPressung / zahnflankenPressung);
        }

        /// <summary>
        /// (319)
        /// </summary>
        /// <param name="zaehneZahl"></param>
        /// <param name="normalModul"></param>
        /// <param name="typeOfVerzahnung"></param>
        /// <param name="schraegungsWinkel"></param>
        /// <returns></returns>
        public double? CalcTeilkreisDurchmesser(int? zaehneZahl, double? normalModul, GearProject.ETypeOfVerzahnung? typeOfVerzahnung, double? schraegungsWinkel)
        {
            // Without a tooth type it cannot be decided whether the helix angle is needed, so null
            // is returned before count and module are checked.
            if (!typeOfVerzahnung.HasValue) return null;
            if (!zaehneZahl.HasValue || !normalModul.HasValue)
                return null;

            // Helical teeth need the helix angle and divide by cos β: 20 teeth, mn = 2 and β = 20°
            // give 40/0.9397 ≈ 42.57. Spur teeth return z · mn = 40 and ignore any helix angle.
            if (typeOfVerzahnung.Value == GearProject.ETypeOfVerzahnung.Schraegverzahnung)
            {
                if (!schraegungsWinkel.HasValue)
                    return null;

                return zaehneZahl.Value * normalModul.Value / Math.Cos(schraegungsWinkel.Value * Math.PI / 180.0);
            }

            return zaehneZahl.Value * normalModul.Value;
        }

        /// <summary>
        /// (545_2 Formel vasp). 
        /// Formel (545_2) in Excel zugefuegt.
        /// </summary>
        /// <param name="ritzelZahl"></param>
        /// <param name="schraegungsWinkel"></param>
        /// <param name="normalModul"></param>
        /// <param name="wwpRad"></param>
        /// <param name="wwpRitzel"></param>
        /// <param name="teilkreisGeschwindigkeit"></param>
        /// <param name="zahnPaarung"></param>
        /// <param name="umgebungsTemperatur"></param>
        /// <param name="daempfungsverluste"></param>
        /// <returns></returns>
        public bool CalculateDaempfungsverluste(int? ritzelZahl, double? schraegungsWinkel, double? normalModul, WerkstoffWerteProvider wwpRitzel, WerkstoffWerteProvider wwpRad, double? teilkreisGeschwindigkeit, Zahnpaarung zahnPaarung, int umgebungsTemperatur, out double? daempfungsverluste, out double? daempfungsFaktor)
        {
            // Both outputs start null, so every failure path returns nulls together with false.
            daempfungsverluste = null;
            daempfungsFaktor = null;
            try
            {
                // Base term 13500 · mn · v / cos β. The nullable arguments are read with .Value,
                // so a missing one throws, lands in the catch below and gives false.
                daempfungsverluste = 13500.0 * normalModul.Value * teilkreisGeschwindigkeit.Value / Math.Cos(schraegungsWinkel.Value * Math.PI / 180.0);

                // The pinion's damping and linearity factors are read at the ambient temperature;
                // if the provider cannot supply them, the method fails with nulls.
                if (!wwpRitzel.GetTemperaturWerteOderOwnPolymerWerte(umgebungsTemperatur, out daempfungsFaktor, out _, out double? linearitaetsFaktorRitzel))
                {
                    daempfungsverluste = null;
                    daempfungsFaktor = null;
                    return false;
                }

                // Pinion contribution: ritzelZahl times the squared pinion root stress times the
                // damping factor, divided by the pinion tooth count and the linearity factor.
                // ZahnfussSpannung must already be set on the provider, e.g. by the
                // ZahnfussSpannung step.
                double x = ritzelZahl.Value * 1.0 * Math.Pow(wwpRitzel.ZahnfussSpannung.Value, 2.0) * daempfungsFaktor.Value / zahnPaarung.Ritzel.Zaehnezahl.Value / linearitaetsFaktorRitzel.Value;

                // The same out variable is reused for the wheel, so after success daempfungsFaktor
                // holds the wheel's damping factor, not the pinion's.
                if (!wwpRad.GetTemperaturWerteOderOwnPolymerWerte(umgebungsTemperatur, out daempfungsFaktor, out _, out double? linearitaetsFaktorRad))
                {
                    daempfungsverluste = null;
                    daempfungsFaktor = null;
                    return false;
                }

                // The wheel contribution has the same form but without the ritzelZahl factor.
                double y = Math.Pow(wwpRad.ZahnfussSpannung.Value, 2.0) * daempfungsFaktor.Value / zahnPaarung.Rad.Zaehnezahl.Value / linearitaetsFaktorRad.Value;

                // Final losses are the base term times the sum of the pinion and wheel
                // contributions.
                daempfungsverluste *= (x + y);
                return true;
            }
            catch (Exception)
            {
            }
            daempfungsverluste = null;
            daempfungsFaktor = null;
            return false;
        }

        /// <summary>
        /// (415)
        /// </summary>
        /// <param name="umgebungsTemperatur"></param>
        /// <param name="zahnpaarung"></param>
        /// <param name="waermeUebergangsWiderstandGehaeuse"></param>
        /// <param name="wwpRitzel"></param>
        /// <param name="wwpRad"></param>
        /// <param name="daempfungsVerluste"></param>
        /// <param name="reibungsVerluste"></param>
        /// <param name="laufzeitFaktor"></param>
        /// <param name="masseTemperatur"></param>
        /// <returns></returns>
        public int CalculateZahnMasseTemperatur(double? umgebungsTemperatur, Zahnpaarung zahnpaarung, double? waermeUebergangsWiderstandGehaeuse, WerkstoffWerteProvider wwpRitzel, WerkstoffWerteProvider wwpRad, double? daempfungsVerluste, double? reibungsVerluste, double? laufzeitFaktor, out double? masseTemperatur)
        {
            // Starts null so that a failure never leaves a stale temperature behind.
            masseTemperatur = null;

            try
            {
                // The total heat source is damping plus friction losses. A missing one makes the
                // sum null, the following .Value throws, and the catch returns −1.
                double? verlustLeistung = daempfungsVerluste + reibungsVerluste;
                // Temperature rise = loss · running-time factor · (1 / (A1·α1 + A2·α2) + housing
                // resistance). Example: loss 10, factor 1, the two area-coefficient products
                // summing to 0.5, and housing resistance 1 give 10 · (2 + 1) = 30.
                double? temperaturDifferenz = verlustLeistung.Value * laufzeitFaktor.Value * (1.0 / (wwpRitzel.WaermeUebergangsFlaeche.Value * wwpRitzel.WaermeUebergangsZahl.Value + wwpRad.WaermeUebergangsFlaeche.Value * wwpRad.WaermeUebergangsZahl.Value) + waermeUebergangsWiderstandGehaeuse);

                // Ambient 20 plus a rise of 30 gives a mass temperature of 50. The return value 0
                // signals success.
                masseTemperatur = umgebungsTemperatur + temperaturDifferenz;

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// (508, 509)
        /// </summary>
        /// <param name="querkontraktionsZahlRitzel"></param>
        /// <param name="querkontraktionsZahlRad"></param>
        /// <param name="rechnEModulRitzel"></param>
        /// <param name="rechnEModulRad"></param>
        /// <param name="schraegungsWinkel"></param>
        /// <param name="getriebeNennleistung"></param>
        /// <param name="ritzel"></param>
        /// <param name="anwendungsFaktor"></param>
        /// <param name="normalModul"></param>
        /// <param name="ritzelAnzahl"></param>
        /// <param name="wwpRitzel"></param>
        /// <param name="wwpRad"></param>
        /// <param name="interimResults"></param>
        /// <param name="zahnflankenPressung"></param>
        /// <returns></returns>
        public void CalcZahnflankenPressung(
              double? querkontraktionsZahlRitzel
            , double? querkontraktionsZahlRad
            , double? rechnEModulRitzel
            , double? rechnEModulRad
            , double? schraegungsWinkel
            , double? getriebeNennleistung
            , Zahnrad ritzel
            , double? anwendungsFaktor
            , double? normalModul
            , int? ritzelAnzahl
            , WerkstoffWerteProvider wwpRitzel
            , WerkstoffWerteProvider wwpRad
            , ref InterimResults interimResults
            , out double? zahnflankenPressung)
        {
            // The out value stays null unless all scalar inputs are present. The InterimResults
            // fields and the providers' Teilueberdeckung values are not checked here and are read
            // with .Value.
            zahnflankenPressung = null;
            if (!querkontraktionsZahlRad.HasValue || !querkontraktionsZahlRitzel.HasValue || !rechnEModulRad.HasValue || !rechnEModulRitzel.HasValue || !schraegungsWinkel.HasValue
                || !getriebeNennleistung.HasValue || !anwendungsFaktor.HasValue || !normalModul.HasValue || !ritzelAnzahl.HasValue)
                return;
    
            string s = nameof(LogicZahnradberechnung);

            double zahnelastizitaetsFaktor = 1.76;
            
            // Elasticity factor 1/sqrt(π·((1−ν1²)/E1 + (1−ν2²)/E2)); stiffer gears shrink the sum
            // and raise the factor. Example: ν = 0.4 and E = 3000 for both gears give
            // 1/sqrt(π·2·0.84/3000) ≈ 23.8.
            double elastizitaetsFaktor = 1.0 / Math.Sqrt(Math.PI * ((1.0 - Math.Pow(querkontraktionsZahlRitzel.Value, 2.0)) / rechnEModulRitzel.Value + (1.0 - Math.Pow(querkontraktionsZahlRad.Value, 2.0)) / rechnEModulRad.Value));
            interimResults.ElastizitaetsFaktorFlankenpressung = elastizitaetsFaktor;
            EventLog.PublishIt($"Elastizitäts-Faktor {s}", elastizitaetsFaktor, typeof(LogicZahnradberechnung).Namespace);
            
            // Branches on the overlap ratio εβ: below 1 the transverse term is blended with the
            // overlap term, otherwise only 1/(ε1+ε2) counts. Example: a spur gear with εβ = 0 and
            // ε1+ε2 = 1.6 gives sqrt((4−1.6)/3) ≈ 0.894; with εβ ≥ 1 and the same sum, sqrt(1/1.6)
            // ≈ 0.791.
            double uDFZF;
            if (interimResults.SprungUeberdeckung.Value < 1.0)
                uDFZF = Math.Sqrt((4.0 - (wwpRitzel.Teilueberdeckung.Value + wwpRad.Teilueberdeckung.Value)) / 3.0 * (1.0 - interimResults.SprungUeberdeckung.Value) + interimResults.SprungUeberdeckung.Value / (wwpRitzel.Teilueberdeckung.Value + wwpRad.Teilueberdeckung.Value));
            else
                uDFZF = Math.Sqrt(1.0 / (wwpRitzel.Teilueberdeckung.Value + wwpRad.Teilueberdeckung.Value));

            interimResults.UeberdeckungsFaktorZahnflankenPressung = uDFZF;
            EventLog.PublishIt($"Überdeckungs-Faktor (Zahnflankenpressung) {s}", uDFZF, typeof(LogicZahnradberechnung).Namespace);

            // Helix factor sqrt(cos β), which is 1 for spur gears.
            double schraegungsFaktor = Math.Sqrt(Math.Cos(schraegungsWinkel.Value * Math.PI / 180.0));
            interimResults.SchraegenFaktorFlankenpressung = schraegungsFaktor;
            EventLog.PublishIt($"Schrägenfaktor-Flankenpressung {s}", schraegungsFaktor, typeof(LogicZahnradberechnung).Namespace);


            // Pressure = sqrt(P·KA·(u+1)/u / pinion count / v / mn / z1 / b) times the four
            // factors. The tooth ratio u, the velocity v and the width b come from
            // GeometrieUndBetriebsdaten, which must have run first; a larger u brings (u+1)/u
            // toward 1.
            zahnflankenPressung =
                Math.Sqrt
                (
                    getriebeNennleistung.Value
                    * anwendungsFaktor.Value
                    * ((interimResults.ZaehneZahlVerhaeltnis.Value + 1.0) / interimResults.ZaehneZahlVerhaeltnis.Value)
                    / ritzelAnzahl.Value
                    / interimResults.TeilkreisGeschwindigkeit.Value
                    / normalModul.Value
                    / ritzel.Zaehnezahl.Value
                    / interimResults.MindestZahnbreite.Value
                )
                * zahnelastizitaetsFaktor
                * elastizitaetsFaktor
                * uDFZF
                * schraegungsFaktor;
        }

        /// <summary>
        /// (520, 521)
        /// </summary>
        /// <param name="zahnpaarung"></param>
        /// <param name="anwendungsfaktor"></param>
        /// <param name="getriebeNennleistung"></param>
        /// <param name="ritzelZahl"></param>
        /// <param name="mindestZahnbreite"></param>
        /// <param name="teilkreisGeschwindigkeit"></param>
        /// <param name="stirneingriffsWinkel"></param>
        /// <param name="rechnEModulRitzel"></param>
        /// <param name="rechnEModulRad"></param>
        /// <param name="normalModul"></param>
        /// <param name="zulässigeZahnverformung"></param>
        /// <param name="rechnerischeZahnverformung"></param>
        public void CalcZahnverformung(Zahnpaarung zahnpaarung
            , double? anwendungsfaktor
            , double? getriebeNennleistung
            , int? ritzelZahl
            , double? mindestZahnbreite
            , double? teilkreisGeschwindigkeit
            , double? stirneingriffsWinkel
            , double? rechnEModulRitzel
            , double? rechnEModulRad
            , double? normalModul
            , out double? zulässigeZahnverformung
            , out double? rechnerischeZahnverformung)
        {
            // Both outputs stay null unless the pairing is complete and every input is present.
            zulässigeZahnverformung = null;
            rechnerischeZahnverformung = null;

            if (zahnpaarung == null || !zahnpaarung.AllDataForCalculationComplete() || !anwendungsfaktor.HasValue || !getriebeNennleistung.HasValue || !ritzelZahl.HasValue || !mindestZahnbreite.HasValue || !teilkreisGeschwindigkeit.HasValue || !stirneingriffsWinkel.HasValue || !rechnEModulRad.HasValue || !rechnEModulRitzel.HasValue || !normalModul.HasValue)
                return;

            // Deformation coefficient from the tooth counts. Example: z1 = 20 and z2 = 40 give
            // 2.9·0.5 + 8.63 − ln 20·(0.545·0.5 + 0.616) ≈ 10.08 − 2.996·0.8885 ≈ 7.42.
            double verformungsbeiwert = 2.9 * zahnpaarung.Ritzel.Zaehnezahl.Value / zahnpaarung.Rad.Zaehnezahl.Value + 8.63 - Math.Log(zahnpaarung.Ritzel.Zaehnezahl.Value, Math.E) * (0.545 * zahnpaarung.Ritzel.Zaehnezahl.Value / zahnpaarung.Rad.Zaehnezahl.Value + 0.616);
            EventLog.PublishIt($"Verformungsbeiwert {"LogicZahnradberechnung"}", verformungsbeiwert, typeof(LogicZahnradberechnung).Namespace);

            // The calculated deformation rises with the application factor, power and coefficient.
            // It falls with pinion count, minimum width, pitch-line velocity and cos αt, and
            // scales with the summed compliances 1/E1 + 1/E2.
            rechnerischeZahnverformung = 1.5 * anwendungsfaktor.Value * getriebeNennleistung.Value * verformungsbeiwert / ritzelZahl.Value / mindestZahnbreite.Value / teilkreisGeschwindigkeit.Value / Math.Cos(stirneingriffsWinkel.Value * Math.PI / 180.0) * (1.0 / rechnEModulRitzel.Value + 1.0 / rechnEModulRad.Value);
            // Permissible deformation is a tenth of the module, capped at 0.4: mn = 2 gives 0.2
            // and mn = 5 gives 0.4.
            zulässigeZahnverformung = Math.Min(0.1 * normalModul.Value, 0.4);
        }

        /// <summary>
        /// (602)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="wwpRitzel"></param>
        /// <param name="wwpRad"></param>
        /// <param name="zahnMasseTemperatur"></param>
        public bool Faktoren(GearProject project, WerkstoffWerteProvider wwpRitzel, WerkstoffWerteProvider wwpRad, double? zahnMasseTemperatur)
        {
            // Both providers and the mass temperature are required. Metal gears are then skipped,
            // so their factors stay null.
            if (wwpRitzel == null || wwpRad == null || !zahnMasseTemperatur.HasValue)
                return false;

            string s = nameof(LogicZahnradberechnung);

            // These outputs are shared. zt is written by both gears' calls, so when both gears are
            // polymers the logged toughness factor is the wheel's.
            double? zt = null, zrRitzel = null, zrRad = null, rfeRitzel = null, rfeRad = null, lfRad = null, lfRitzel = null;

            // Each polymer branch also stores toughness, damage, permissible edge strain and
            // linearity factor on its provider. RechnEModul_* and
            // GetOrCalcZulässigeZahnfussFestigkeit read these values later.
            if (wwpRitzel.IsOwnFormstoff())
                Faktoren_OwnPolymer(project, zahnMasseTemperatur, ref wwpRitzel, true, out zt, out zrRitzel, out rfeRitzel, out lfRitzel);
            else if (!(wwpRitzel.WerkStoff is Metall))
                Faktoren_DatabaseFormstoff(project, zahnMasseTemperatur, ref wwpRitzel, true, out zt, out zrRitzel, out rfeRitzel, out lfRitzel);

            if (wwpRad.IsOwnFormstoff())
                Faktoren_OwnPolymer(project, zahnMasseTemperatur, ref wwpRad, false, out zt, out zrRad, out rfeRad, out lfRad);
            else if (!(wwpRad.WerkStoff is Metall))
                Faktoren_DatabaseFormstoff(project, zahnMasseTemperatur, ref wwpRad, false, out zt, out zrRad, out rfeRad, out lfRad);

            // Logs every value, including the nulls left for a metal gear.
            EventLog.PublishIt($"zaehigkeitsFaktor {s}", zt, typeof(LogicZahnradberechnung).Namespace);
            EventLog.PublishIt($"schaedigungsFaktor (Ritzel) {s}", zrRitzel, typeof(LogicZahnradberechnung).Namespace);
            EventLog.PublishIt($"schaedigungsFaktor (Rad) {s}", zrRad, typeof(LogicZahnradberechnung).Namespace);
            EventLog.PublishIt($"zulaessigeRandfaserDehnung (Ritzel) {s}", rfeRitzel, typeof(LogicZahnradberechnung).Namespace);
            EventLog.PublishIt($"zulaessigeRandfaserDehnung (Rad) {s}", rfeRad, typeof(LogicZahnradberechnung).Namespace);
            EventLog.PublishIt($"linearitaetsFaktor (Rad) {s}", lfRad, typeof(LogicZahnradberechnung).Namespace);
            EventLog.PublishIt($"linearitaetsFaktor (Ritzel) {s}", lfRitzel, typeof(LogicZahnradberechnung).Namespace);
            // True only means the inputs were present; exceptions thrown by the helpers are not
            // caught here.
            return true;
        }

        /// <summary>
        /// (517)
        /// </summary>
        /// <param name="typeOfGetriebeStufe"></param>
        /// <param name="zaehneZahl"></param>
        /// <returns></returns>
        public double? Formfaktor(ETypeOfGetriebeStufe? typeOfGetriebeStufe, int? zaehneZahl)
        {
            // Non-positive tooth counts are rejected before the power is taken.
            if (!typeOfGetriebeStufe.HasValue || !zaehneZahl.HasValue || zaehneZahl <= 0)
                return null;

            // External gears get 2.06 + 35.59/z^1.238, which falls toward 2.06 as z grows; z = 20
            // gives about 2.06 + 35.59/40.8 ≈ 2.93. All other stage types get the constant 2.06.
            return typeOfGetriebeStufe == ETypeOfGetriebeStufe.Aussenrad_Stufe
                ? 2.06 + 35.59 / (Math.Pow(zaehneZahl.Value, 1.238))
                : 2.06;
        }

        /// <summary>
        /// (543)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="interimResults"></param>
        public bool GeometrieUndBetriebsdaten(GearProject project, InterimResults interimResults)
        {
            // Requires module, pinion speed, both gears, stage type, lubrication and total running
            // time.
            if (!project.NormalModul.HasValue || !project.DrehzahlRitzel.HasValue || project.ZahnPaarung?.Ritzel==null || project.ZahnPaarung.Rad==null || 
                !project.TypeOfGetriebeStufe.HasValue || !project.TypeOfSchmierung.HasValue || !project.GetriebeGesamtLaufzeit.HasValue)
                return false;

            string s = nameof(LogicZahnradberechnung);

            // needsSW tells whether the tooth type requires a helix angle; only then is a missing
            // angle fatal. Otherwise a null angle is passed on and the angle-dependent results
            // become null.
            double? sw = project.GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool needsSW);
            EventLog.PublishIt($"Schrägungswinkel {s}", sw, typeof(LogicZahnradberechnung).Namespace);
            if (needsSW && !sw.HasValue)
                return false;

            // Pitch-line velocity uses the pinion's tooth count and speed. It feeds the pressure,
            // root stress and flank temperature steps.
            interimResults.TeilkreisGeschwindigkeit = BetriebsdatenZahnrad.TeilkreisGeschwindigkeit(project.NormalModul, project.ZahnPaarung.Ritzel.Zaehnezahl, project.DrehzahlRitzel, sw);
            EventLog.PublishIt($"Teilkreis-Geschwindigkeit {s}", interimResults.TeilkreisGeschwindigkeit, typeof(LogicZahnradberechnung).Namespace);
            
            interimResults.StirnEingriffsWinkel = StirnEingriffsWinkel(sw);
            EventLog.PublishIt($"Stirneingriffs-Winkel {s}", interimResults.StirnEingriffsWinkel, typeof(LogicZahnradberechnung).Namespace);
            
            interimResults.Achsabstand = Achsabstand(project.NormalModul, sw, project.ZahnPaarung.Ritzel.Zaehnezahl, project.ZahnPaarung.Rad.Zaehnezahl, project.TypeOfGetriebeStufe);
            EventLog.PublishIt($"Achsabstand {s}", interimResults.Achsabstand, typeof(LogicZahnradberechnung).Namespace);
            
            interimResults.LaufzeitFaktor = BetriebsdatenZahnrad.CalcLaufzeitFaktor(project.TypeOfGetriebeLaufzeit, project.RelativeEinschaltdauer);
            EventLog.PublishIt($"Laufzeit-Faktor {s}", interimResults.LaufzeitFaktor, typeof(LogicZahnradberechnung).Namespace);
 
            // The minimum width must be computed before the overlap ratio, because
            // SprungUeberdeckung takes it as input.
            interimResults.MindestZahnbreite = MindestZahnbreite(project.ZahnPaarung);
            EventLog.PublishIt($"Mindest-Zahnbreite {s}", interimResults.MindestZahnbreite, typeof(LogicZahnradberechnung).Namespace);
            
            interimResults.SprungUeberdeckung = SprungUeberdeckung(interimResults.MindestZahnbreite, sw, project.NormalModul);
            EventLog.PublishIt($"Sprung-Überdeckung {s}", interimResults.SprungUeberdeckung, typeof(LogicZahnradberechnung).Namespace);
            
            interimResults.ZaehneZahlVerhaeltnis = BetriebsdatenZahnrad.ZaehneZahlVerhaeltnis(project.ZahnPaarung?.Rad?.Zaehnezahl, project.ZahnPaarung?.Ritzel?.Zaehnezahl, project.TypeOfGetriebeStufe);
            EventLog.PublishIt($"Zaehnezahl-Verhaeltnis {s}", interimResults.ZaehneZahlVerhaeltnis, typeof(LogicZahnradberechnung).Namespace);
            
            interimResults.SchmierstoffEinflussFaktor = BetriebsdatenZahnrad.GetSchmierstoffEinflussFaktor(project.TypeOfSchmierung);
            EventLog.PublishIt($"Schmierstoff-Einflussfaktor {s}", interimResults.SchmierstoffEinflussFaktor, typeof(LogicZahnradberechnung).Namespace);

            // Wheel load cycles come from total running time and wheel speed;
            // GetBestimmendeLastwechselZahlen reads this value.
            interimResults.LastwechselZahlRad = BetriebsdatenZahnrad.CalcLastwechselzahl(project.GetriebeGesamtLaufzeit, project.DrehzahlRad);
            EventLog.PublishIt($"Lastwechselzahl (Rad) {s}", interimResults.LastwechselZahlRad, typeof(LogicZahnradberechnung).Namespace);

            // Returns true even if individual results are null; later steps that read them with
            // .Value then throw.
            return true;
        }

        /// <summary>
        /// (308)
        /// </summary>
        /// <param name="typeOfArbeitsweiseAntriebAbtrieb"></param>
        /// <returns></returns>
        public double? GetAnwendungsFaktor(GearProject.ETypeOfArbeitsweiseAntriebAbtrieb? typeOfArbeitsweiseAntriebAbtrieb)
        {
            if (!typeOfArbeitsweiseAntriebAbtrieb.HasValue)
                return null;

            if (typeOfArbeitsweiseAntriebAbtrieb.HasValue)
            {
                // Maps the operating mode of drive and load to an application factor: uniform 1.0,
                // moderate shocks 1.35, medium shocks 1.75, heavy shocks 2.25. No mode or an
                // unlisted one gives null.
                switch (typeOfArbeitsweiseAntriebAbtrieb)
                {
                    case GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.Gleichmaessig:
                        return 1.0;
                    case GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.LeichteBisMaessigeStoesse:
                        return 1.35;
                    case GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.MaessigeBisMittlereStoesse:
                        return 1.75;
                    case GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.StarkeStoesse:
                        return 2.25;
                }
            }
            return null;
        }

        /// <summary>
        /// (542)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="interimResults"></param>
        /// <param name="lastWechselZahlRitzel"></param>
        /// <param name="lastWechselZahlRad"></param>
        /// <returns></returns>
        public bool GetBestimmendeLastwechselZahlen(GearProject project, ref InterimResults interimResults, out long? lastWechselZahlRitzel, out long? lastWechselZahlRad)
        {
            // Both outputs default to null, so a false return leaves no values behind.
            lastWechselZahlRitzel = lastWechselZahlRad = null;

            // Needs the pinion cycles from the project and the wheel cycles stored by
            // GeometrieUndBetriebsdaten.
            if (!project.LastwechselzahlRitzel.HasValue || !interimResults.LastwechselZahlRad.HasValue)
                return false;

            // With two polymers each gear keeps its own count and the larger one governs; for
            // example, 1e7 for the pinion and 5e6 for the wheel give 1e7. Two metals return false.
            if (project.ZahnPaarung.BeidesKunststoffe == true)
            {
                lastWechselZahlRitzel = project.LastwechselzahlRitzel;
                lastWechselZahlRad = interimResults.LastwechselZahlRad;

                interimResults.BestimmendeLastwechselzahl = Math.Max(lastWechselZahlRitzel.Value, lastWechselZahlRad.Value);
                return true;
            }
            else if (project.ZahnPaarung.BeidesMetalle == true)
                return false;

            else if ((project.ZahnPaarung.WerkstoffRad is FormStoff) && (project.ZahnPaarung.WerkstoffRitzel is Metall))
            {
                // Polymer wheel with a metal pinion: both outputs and the governing count take the
                // wheel's cycles.
                lastWechselZahlRad = lastWechselZahlRitzel = interimResults.LastwechselZahlRad;
                interimResults.BestimmendeLastwechselzahl = interimResults.LastwechselZahlRad;
                return true;
            }

            else if ((project.ZahnPaarung.WerkstoffRitzel is FormStoff) && (project.ZahnPaarung.WerkstoffRad is Metall))
            {
                // Polymer pinion with a metal wheel: the pinion's cycles govern.
                lastWechselZahlRad = lastWechselZahlRitzel = project.LastwechselzahlRitzel;
                interimResults.BestimmendeLastwechselzahl = project.LastwechselzahlRitzel;
                return true;
            }

            // Any other material combination returns false.
            return false;
        }

        /// <summary>
        /// (512)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="zahnmasseTemperatur"></param>
        /// <param name="wwp"></param>
        /// <param name="lastWechsleZahl"></param>
        /// <returns></returns>
        public bool GetOrCalcZulässigeZahnfussFestigkeit(GearProject project, double? zahnmasseTemperatur, ref WerkstoffWerteProvider wwp, long? lastWechsleZahl)
        {
            // Returns false only for a missing provider, pairing or cycle count. Otherwise it
            // stores the result, which may be null, and returns true.
            if (wwp == null || project?.ZahnPaarung == null || !lastWechsleZahl.HasValue)
                return false;

            // Uses the provider's own root stress and calculated modulus; the damage and toughness
            // outputs are discarded.
            wwp.ZulässigeZahnfussFestigkeit = GetOrCalcZulässigeZahnfussFestigkeit(wwp, project.ZahnPaarung, lastWechsleZahl, zahnmasseTemperatur, wwp.ZahnfussSpannung, wwp.RechnerischerEModul, out double? schaedigungsFaktor, out double? zaehigkeitsFaktor);
            return true;
        }

        /// <summary>
        /// (
        /// </summary>
        /// <param name="wwp"></param>
        /// <param name="zahnpaarung"></param>
        /// <param name="lastWechselZahl"></param>
        /// <param name="zahnMasseTemperatur"></param>
        /// <param name="zahnfussSpannung"></param>
        /// <returns></returns>
        public double? GetOrCalcZulässigeZahnfussFestigkeit(WerkstoffWerteProvider wwp, Zahnpaarung zahnpaarung, long? lastWechselZahl, double? zahnMasseTemperatur, double? zahnfussSpannung, double? rechnEModul, out double? schaedigungsFaktor, out double? zaehigkeitsFaktor)
        {
            // The outputs are filled only on the own-material path.
            schaedigungsFaktor = null;
            zaehigkeitsFaktor = null;

            // Metals, a missing or non-positive root stress and a missing modulus all give null,
            // so a metal provider never gets a permissible root strength here.
            if (wwp?.WerkStoff == null || wwp.WerkStoff is Metall || zahnpaarung == null || !lastWechselZahl.HasValue || !zahnMasseTemperatur.HasValue || !zahnfussSpannung.HasValue || zahnfussSpannung <= 0.0 || !rechnEModul.HasValue)
                return null;

            FormStoff formStoff = wwp.WerkStoff as FormStoff;
            // Own-material path: permissible edge strain = elongation at break · toughness ·
            // damage, then strength = strain % · modulus. The toughness and damage factors must
            // already be on wwp (set by Faktoren), and BruchDehnung must exist, since all are read
            // with .Value.
            if (IsOwnFormstoff(formStoff))
            {
                var bruchDehnung = formStoff.GetStoffeigenschaftswertVon_De("BruchDehnung"); // as given
                zaehigkeitsFaktor = wwp.ZaehigkeitsFaktor; // calculated during temp-calculation 
                schaedigungsFaktor = wwp.SchaedigungsFaktor; // calculated during temp-calculation 

                double? zulaessigeRandfaserDehnungProzent = CalcZulaessigeRandfaserDehnung(bruchDehnung.Value, zaehigkeitsFaktor.Value, schaedigungsFaktor.Value); // 312_1
                // The modulus is truncated to int before the product: a strain of 2.4 % and a
                // modulus of 2160.7 give 0.01·2.4·2160 = 51.84.
                return CalcZulaessigeZahnFussfestigkeit(zulaessigeRandfaserDehnungProzent.Value, (int)rechnEModul.Value); //312_2
            }

            // Database path: the provider supplies a root strength that depends on cycles and mass
            // temperature; the root stress is used only in the guard above.
            wwp.GetTemperaturUndLastwechselAbhängigeZahnfussSpannung(lastWechselZahl, zahnMasseTemperatur, out double? zfs);
            return zfs;
        }

        /// <summary>
        /// (306)
        /// </summary>
        /// <param name="zahnpaarung"></param>
        /// <returns></returns>
        public int? GetZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit(Zahnpaarung zahnpaarung)
        {
            // A null pairing, or neither gear being a polymer, yields null.
            if (zahnpaarung == null)
                return null;

            int? zAT1 = null;
            // The wheel comes first. An own material gives its 'zul. Alterungs-Temperatur'
            // property truncated to int; a database material gives the highest mass temperature in
            // its dependency list.
            var formStoffRad = zahnpaarung.WerkstoffRad as FormStoff;
            if (formStoffRad != null)
            {
                if (IsOwnFormstoff(formStoffRad))
                    zAT1 = (int?)formStoffRad?.GetStoffeigenschaftswertVon_De("zul. Alterungs-Temperatur");
                else
                    zAT1 = MaximaleZahnMasseTemperatur(zahnpaarung.GetPropertyChangesList(false));
            }

            var formStoffRitzel = zahnpaarung.WerkstoffRitzel as FormStoff;
            if (formStoffRitzel != null)
            {
                // The pinion follows the same rule, reading its dependency list through
                // GetPropertyChangesList(true).
                int? zAT2;
                if (IsOwnFormstoff(formStoffRitzel))
                    zAT2 = (int?)formStoffRitzel?.GetStoffeigenschaftswertVon_De("zul. Alterungs-Temperatur");
                else
                    zAT2 = MaximaleZahnMasseTemperatur(zahnpaarung.GetPropertyChangesList(true));

                // With both values the lower one wins, e.g. 120 and 100 give 100. Otherwise the
                // pinion's value replaces the wheel's, so a null pinion value yields null even
                // when the wheel had a value.
                if (zAT1.HasValue && zAT2.HasValue)
                    zAT1 = Math.Min(zAT1.Value, zAT2.Value);
                else
                    zAT1 = zAT2;
            }

            return zAT1;
        }

        /// <summary>
        /// (603) 
        /// </summary>
        /// <param name="project"></param>
        /// <param name="werkstoffWerteProviderRitzel"></param>
        /// <param name="werkstoffWerteProviderRad"></param>
        /// <param name="interimResults"></param>
        /// <param name="reibungsverluste"></param>
        /// <param name="daempfungsverluste"></param>
        /// <param name="daempfungsFaktor"></param>
        public bool LeistungsverlusteWaermequellen(GearProject project, WerkstoffWerteProvider werkstoffWerteProviderRitzel, WerkstoffWerteProvider werkstoffWerteProviderRad, InterimResults interimResults, out double? reibungsverluste, out double? daempfungsverluste, out double? daempfungsFaktor)
        {
            // All three outputs start null and stay null on early exit.
            reibungsverluste = null;
            daempfungsverluste = null;
            daempfungsFaktor = null;

            // Providers, pinion count, lubrication, stage type, rated power and ambient
            // temperature are all required.
            if (werkstoffWerteProviderRitzel == null || werkstoffWerteProviderRad == null || (project == null || !project.RitzelAnzahl.HasValue || !project.TypeOfSchmierung.HasValue || !project.TypeOfGetriebeStufe.HasValue || !project.GetriebeNennLeistung.HasValue || !project.UmgebungstemperaturGetriebe.HasValue))
                return false;

            string s = nameof(LogicZahnradberechnung);

            double? sw = project.GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool needsSW);
            if (needsSW && !sw.HasValue)
                return false;

            Zahnpaarung zp = project.ZahnPaarung;
            // The call below passes the pinion value first.
            double? reibWertRad = zp?.ReibWertRad(), reibWertRitzel = zp?.ReibWertRitzel();
            if (zp == null || zp.Ritzel?.Zaehnezahl == null || zp.Rad?.Zaehnezahl == null || zp.WerkstoffRad == null || zp.WerkstoffRitzel == null)
                return false;

            var typeOfZahnPaarung = zp.GetTypeOfWerkstoffPaarung();
            EventLog.PublishIt($"typeOfZahnPaarung {s}", typeOfZahnPaarung, typeof(LogicZahnradberechnung).Namespace);
            // Friction losses take the lubrication, stage type, power, material pairing, both
            // friction values and any coefficient entered in the project, all handed to
            // BetriebsdatenZahnrad.CalculateReibungsverluste.
            reibungsverluste = BetriebsdatenZahnrad.CalculateReibungsverluste(project.TypeOfSchmierung, project.TypeOfGetriebeStufe, project.GetriebeNennLeistung, typeOfZahnPaarung, reibWertRitzel, reibWertRad
                                , project.ReibwertEnteredValue, zp?.Ritzel?.Zaehnezahl, zp?.Rad?.Zaehnezahl, project.RitzelAnzahl, sw);

            // The velocity is recomputed here from the project instead of being read from
            // InterimResults.
            double? teilkreisGeschwindigkeit = BetriebsdatenZahnrad.TeilkreisGeschwindigkeit(project.NormalModul, project.ZahnPaarung.Ritzel.Zaehnezahl, project.DrehzahlRitzel, sw);
            // The ambient temperature is truncated to int for the damping lookup. A damping
            // failure does not stop the friction losses from being stored and logged below.
            bool ok = CalculateDaempfungsverluste(project.RitzelAnzahl, sw, project.NormalModul, werkstoffWerteProviderRitzel, werkstoffWerteProviderRad, teilkreisGeschwindigkeit, project.ZahnPaarung, (int)project.UmgebungstemperaturGetriebe, out daempfungsverluste, out daempfungsFaktor);

            interimResults.Reibungsverluste = reibungsverluste;
            EventLog.PublishIt($"Reibungsverluste {s}", interimResults.Reibungsverluste, typeof(LogicZahnradberechnung).Namespace);
            interimResults.Daempfungsverluste = daempfungsverluste;
            EventLog.PublishIt($"Dämpfungsverluste {s}", interimResults.Daempfungsverluste, typeof(LogicZahnradberechnung).Namespace);
            interimResults.DaempfungsFaktor = daempfungsFaktor;
            EventLog.PublishIt($"DämpfungsFaktor {s}", interimResults.DaempfungsFaktor, typeof(LogicZahnradberechnung).Namespace);
            // The result reflects only the damping calculation.
            return ok;
        }

        /// <summary>
        /// (501)
        /// </summary>
        /// <param name="zahnpaarung"></param>
        public double? MindestZahnbreite(Zahnpaarung zahnpaarung)
        {
            // The narrower of the two face widths: 10 and 12 give 10. A missing gear or width
            // gives null.
            return (zahnpaarung == null || zahnpaarung.Ritzel == null || zahnpaarung.Rad == null || !zahnpaarung.Ritzel.Zahnbreite.HasValue || !zahnpaarung.Rad.Zahnbreite.HasValue) ? (double?)null : (Math.Min(zahnpaarung.Ritzel.Zahnbreite.Value, zahnpaarung.Rad.Zahnbreite.Value));
        }

        /// <summary>
        /// (601)
        /// </summary>
        /// <param name="wwpRitzel"></param>
        /// <param name="wwpRad"></param>
        /// <param name="zahnMasseTemperatur"></param>
        /// <param name="info"></param>
        public bool RechnerischeEModule(WerkstoffWerteProvider wwpRitzel, WerkstoffWerteProvider wwpRad, double? zahnMasseTemperatur, out string info)
        {
            info = null;

            if (wwpRitzel == null || wwpRad == null || !zahnMasseTemperatur.HasValue)
                return false;

            // The pinion comes first. Both polymer kinds compute tf · lf · E0, which needs
            // LinearitaetsFaktor already set by Faktoren. A metal stores the last out value of
            // GetTemperaturWerteOderOwnPolymerWerte at the mass temperature.
            if (wwpRitzel.IsOwnFormstoff())
                wwpRitzel.RechnerischerEModul = RechnEModul_OwnPolymer(zahnMasseTemperatur, wwpRitzel);
            else if (!(wwpRitzel.WerkStoff is Metall))
                wwpRitzel.RechnerischerEModul = RechnEModul_DatabaseFormstoff(wwpRitzel, zahnMasseTemperatur);
            else
            {
                wwpRitzel.GetTemperaturWerteOderOwnPolymerWerte(zahnMasseTemperatur.Value, out _, out _, out double? linearitaetsFaktor);
                wwpRitzel.RechnerischerEModul = linearitaetsFaktor;
            }
            // A pinion modulus below 300 stops the whole method: info gets a formatted message
            // naming the small gear, and the wheel is not processed. A null modulus compares false
            // and passes.
            if (wwpRitzel.RechnerischerEModul < 300)
            {
                info = string.Format(Resources.Aufgrund_Ihrer_Eingaben_Entscheidungen_ergibt_sich_ein_rechnerischer_E_Modul_von__0__N_mm2_, Resources.kleines_Rad, wwpRitzel.RechnerischerEModul);
                return false;
            }

            if (wwpRad.IsOwnFormstoff())
                wwpRad.RechnerischerEModul = RechnEModul_OwnPolymer(zahnMasseTemperatur, wwpRad);
            else if (!(wwpRad.WerkStoff is Metall))
                wwpRad.RechnerischerEModul = RechnEModul_DatabaseFormstoff(wwpRad, zahnMasseTemperatur);
            else
            {
                wwpRad.GetTemperaturWerteOderOwnPolymerWerte(zahnMasseTemperatur.Value, out _, out _, out double? linearitaetsFaktor);
                wwpRad.RechnerischerEModul = linearitaetsFaktor;
            }
            // The same floor of 300 applies to the wheel, which is reported as the large gear.
            if (wwpRad.RechnerischerEModul < 300)
            {
                info = string.Format(Resources.Aufgrund_Ihrer_Eingaben_Entscheidungen_ergibt_sich_ein_rechnerischer_E_Modul_von__0__N_mm2_, Resources.großes_Rad, wwpRad.RechnerischerEModul);
                return false;
            }

            string s = nameof(LogicZahnradberechnung);
            EventLog.PublishIt($"RechnerischerEModul {s}.Ritzel", wwpRitzel.RechnerischerEModul, typeof(LogicZahnradberechnung).Namespace);
            EventLog.PublishIt($"RechnerischerEModul {s}.Rad", wwpRad.RechnerischerEModul, typeof(LogicZahnradberechnung).Namespace);
            // Logging happens only when both moduli pass.
            return true;
        }

        /// <summary>
        /// (613_2, 513_5)
        /// </summary>
        /// <param name="wwp"></param>
        /// <param name="zahnfussSpannung"></param>
        /// <returns></returns>
        public double? SicherheitZahnfussFestigkeit(WerkstoffWerteProvider wwp, double? zahnfussSpannung)
        {
            // No safety factor for metals, a missing material, or a missing or non-positive root
            // stress.
            if (wwp?.WerkStoff == null || (wwp.WerkStoff is Metall) || !zahnfussSpannung.HasValue || zahnfussSpannung.Value <= 0.0)
                return null;

            // Permissible root strength over actual root stress, e.g. 48/20 = 2.4; a null
            // permissible strength gives null.
            return (IsOwnFormstoff(wwp.WerkStoff as FormStoff)) ? wwp.ZulässigeZahnfussFestigkeit / zahnfussSpannung : wwp.ZulässigeZahnfussFestigkeit / zahnfussSpannung;
        }

        /// <summary>
        /// (516)
        /// </summary>
        /// <param name="mindestZahnbreite"></param>
        /// <param name="schraegungsWinkel"></param>
        /// <param name="normalModul"></param>
        /// <returns></returns>
        public double? SprungUeberdeckung(double? mindestZahnbreite, double? schraegungsWinkel, double? normalModul)
        {
            // A zero or negative module, or any missing value, gives null.
            if (!mindestZahnbreite.HasValue || !schraegungsWinkel.HasValue || (!normalModul.HasValue || normalModul <= 0.0))
                return null;

            // εβ = b · sin β / (π · mn): b = 10, β = 20° and mn = 2 give 10·0.342/π/2 ≈ 0.544.
            // Spur gears give 0, which selects the first branch in CalcZahnflankenPressung.
            return mindestZahnbreite.Value * Math.Sin(schraegungsWinkel.Value * Math.PI / 180.0) / Math.PI / normalModul;
        }

        /// <summary>
        /// (303)
        /// </summary>
        /// <param name="schreagungsWinkel"></param>
        /// <returns></returns>
        public double? StirnEingriffsWinkel(double? schreagungsWinkel)
        {
            // αt = atan(0.364 / cos β), returned in degrees. β = 0 gives about 20.0°, and β = 20°
            // gives atan(0.3874) ≈ 21.2°.
            return schreagungsWinkel == null ? (double?)null : Math.Atan(0.364 / Math.Cos(schreagungsWinkel.Value * Math.PI / 180.0)) * 180.0 / Math.PI;
        }

        /// <summary>
        /// (302)
        /// </summary>
        /// <param name="zaehneZahl"></param>
        /// <returns></returns>
        public double? Teilueberdeckung(int? zaehneZahl)
        {
            // Non-positive counts give null, which avoids a division by zero in 2/z.
            if (!zaehneZahl.HasValue || zaehneZahl <= 0)
                return null;

            // (z/2π)·(sqrt(1.1325·(1+2/z)² − 1) − 0.364): z = 20 gives 3.183 · (0.6085 − 0.364) ≈
            // 0.778, and z = 40 about 0.857. The pair's sum feeds both contact-ratio factors.
            return (zaehneZahl.Value / 2.0 / Math.PI) * (Math.Sqrt(1.1325 * Math.Pow(1.0 + 2.0 / zaehneZahl.Value, 2.0) - 1.0) - 0.364);
        }

        /// <summary>
        /// (514)
        /// </summary>
        /// <param name="schraegungsWinkel"></param>
        /// <param name="teilUeberdeckungRitzel"></param>
        /// <param name="teilUeberdeckungRad"></param>
        /// <returns></returns>
        public double? UeberdeckungsFaktorZahnfussSpannung(double? schraegungsWinkel, double? teilUeberdeckungRitzel, double? teilUeberdeckungRad)
        {
            if (!schraegungsWinkel.HasValue || !teilUeberdeckungRad.HasValue || (!teilUeberdeckungRitzel.HasValue))
                return null;

            // Yε = 0.25 + 0.75·(1 − (0.94·sin β)²)/(ε1+ε2): spur gears with ε1+ε2 = 1.6 give 0.25
            // + 0.75/1.6 ≈ 0.719. A helix angle lowers the value.
            return 0.25 + 0.75 * (1.0 - Math.Pow(0.94 * Math.Sin(schraegungsWinkel.Value * Math.PI / 180.0), 2.0)) / (teilUeberdeckungRitzel.Value + teilUeberdeckungRad.Value);
        }

        /// <summary>
        /// (401)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="werkstoffWerteProviderRitzel"></param>
        /// <param name="werkstoffWerteProviderRad"></param>
        public bool WaermeUebergangsdaten(GearProject project, WerkstoffWerteProvider werkstoffWerteProviderRitzel, WerkstoffWerteProvider werkstoffWerteProviderRad)
        {
            // There are no null checks on project or its gears, so a missing ZahnPaarung throws.
            // Only a required but missing helix angle gives false.
            double? sw = project.GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool needsSW);
            if (needsSW && !sw.HasValue)
                return false;

            // Each gear's surface uses the shared module, pinion count and helix angle plus its
            // own tooth count and width; CalculateZahnMasseTemperatur needs both surfaces.
            werkstoffWerteProviderRitzel.WaermeUebergangsFlaeche = ThermischeKennwerte.CalcWaermeUebergangsFlaeche(project.NormalModul, project.RitzelAnzahl, project.ZahnPaarung.Ritzel.Zaehnezahl, project.ZahnPaarung.Ritzel.Zahnbreite, sw);
            werkstoffWerteProviderRad.WaermeUebergangsFlaeche = ThermischeKennwerte.CalcWaermeUebergangsFlaeche(project.NormalModul, project.RitzelAnzahl, project.ZahnPaarung.Rad.Zaehnezahl, project.ZahnPaarung.Rad.Zahnbreite, sw);
            return true;
        }

        /// <summary>
        /// (414)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="teilkreisGeschwindigkeit"></param>
        /// <param name="werkstoffWerteProviderRitzel"></param>
        /// <param name="werkstoffWerteProviderRad"></param>
        public bool WaermeUebergangsZahlen(GearProject project, double? teilkreisGeschwindigkeit, WerkstoffWerteProvider werkstoffWerteProviderRitzel, WerkstoffWerteProvider werkstoffWerteProviderRad)
        {
            // Requires both providers and a pitch-line velocity.
            if (werkstoffWerteProviderRitzel == null || werkstoffWerteProviderRad == null || !teilkreisGeschwindigkeit.HasValue)
                return false;

            double? sw = project.GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool needsSW);
            if (needsSW && !sw.HasValue)
                return false;

            // Each gear's heat-transfer coefficient uses its own tooth count from the project with
            // the common speed, module, ambient temperature and helix angle.
            werkstoffWerteProviderRitzel.WaermeUebergangsZahl = ThermischeKennwerte.CalcWaermeUebergangszahl(teilkreisGeschwindigkeit, project.ZaehnezahlRitzel, project.NormalModul, project.UmgebungstemperaturGetriebe, sw);
            werkstoffWerteProviderRad.WaermeUebergangsZahl = ThermischeKennwerte.CalcWaermeUebergangszahl(teilkreisGeschwindigkeit, project.ZaehnezahlRad, project.NormalModul, project.UmgebungstemperaturGetriebe, sw);
            return true;
        }

        /// <summary>
        /// (512)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="werkstoffWerteProviderRitzel"></param>
        /// <param name="werkstoffWerteProviderRad"></param>
        /// <param name="interimResults"></param>
        /// <param name="zahnflankenPressung"></param>
        public bool ZahnflankenPressungBerechnung(
              GearProject project
            , WerkstoffWerteProvider werkstoffWerteProviderRitzel
            , WerkstoffWerteProvider werkstoffWerteProviderRad
            , InterimResults interimResults
            , out double? zahnflankenPressung)
        {
            zahnflankenPressung = null;
            double? sw = project.GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool needsSW);
            if (needsSW && !sw.HasValue)
                return false;

            string s = nameof(LogicZahnradberechnung);

            // Poisson's ratios are read at the ambient gearbox temperature, which must have a
            // value. Zahnflankentemperatur reads them at the mass temperature instead.
            werkstoffWerteProviderRitzel.GetTemperaturWerteOderOwnPolymerWerte(project.UmgebungstemperaturGetriebe.Value, out _, out double? querkontraktionsZahlRitzel, out _);
            werkstoffWerteProviderRad.GetTemperaturWerteOderOwnPolymerWerte(project.UmgebungstemperaturGetriebe.Value, out _, out double? querkontraktionsZahlRad, out _);
            EventLog.PublishIt($"querkontraktionsZahl (Ritzel) {s}", querkontraktionsZahlRitzel, typeof(LogicZahnradberechnung).Namespace);
            EventLog.PublishIt($"querkontraktionsZahl (Rad) {s}", querkontraktionsZahlRad, typeof(LogicZahnradberechnung).Namespace);

            // Needs the calculated moduli (RechnerischeEModule), Teilueberdeckung on both
            // providers (ZahnfussSpannung step) and the InterimResults geometry to be set
            // beforehand.
            CalcZahnflankenPressung(
            querkontraktionsZahlRitzel,
            querkontraktionsZahlRad,
            werkstoffWerteProviderRitzel.RechnerischerEModul,
            werkstoffWerteProviderRad.RechnerischerEModul,
            sw,
            project.GetriebeNennLeistung,
            project.ZahnPaarung.Ritzel,
            project.AnwendungsFaktor,
            project.NormalModul,
            project.RitzelAnzahl,
            werkstoffWerteProviderRitzel,
            werkstoffWerteProviderRad,
            ref interimResults,
            out zahnflankenPressung);

            // Stored even when null; true is returned whenever the helix-angle check passed.
            interimResults.ZahnflankenPressung = zahnflankenPressung;
            return true; 
        }

        /// <summary>
        /// (514,515)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="werkstoffWerteProviderRitzel"></param>
        /// <param name="werkstoffWerteProviderRad"></param>
        /// <param name="interimResults"></param>
        /// <param name="zahnMasseTemperatur"></param>
        /// <param name="zahnFlankenTemperatur"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool ZahnflankenTemperaturBerechnung(
              GearProject project
            , WerkstoffWerteProvider werkstoffWerteProviderRitzel
            , WerkstoffWerteProvider werkstoffWerteProviderRad
            , InterimResults interimResults
            , ref double? zahnMasseTemperatur
            , out double? zahnFlankenTemperatur
            , out string info)
        {
            zahnFlankenTemperatur = null;
            info = null;

            double? sw = project.GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool needsSW);
            if (needsSW && !sw.HasValue)
                return false;

            string s = nameof(LogicZahnradberechnung);

            // A friction coefficient entered in the project takes precedence. GetOrCalcReibwert is
            // called only when none is entered, and it throws for an unhandled lubrication type.
            double? reibWert = project.ReibwertEnteredValue != null ? project.ReibwertEnteredValue : GetOrCalcReibwert(project.TypeOfSchmierung, project.ZahnPaarung);
            reibWert = project.ReibwertEnteredValue != null ? project.ReibwertEnteredValue : reibWert;
            EventLog.PublishIt($"Reibwert {s}", reibWert, typeof(LogicZahnradberechnung).Namespace);

            // Curvature radii need the centre distance and transverse angle from
            // GeometrieUndBetriebsdaten; the wheel's radius is derived from the pinion's.
            double? kruemmungsRadiusRitzel = CalcKruemmungsRadiusRitzel(project.NormalModul, project.ZahnPaarung.Ritzel.Zaehnezahl, sw);
            double? kruemmungsRadiusRad = CalcKruemmungsRadiusRad(interimResults.Achsabstand, interimResults.StirnEingriffsWinkel, kruemmungsRadiusRitzel);

            interimResults.KruemmungsRadiusRitzel = kruemmungsRadiusRitzel;
            EventLog.PublishIt($"Krümmungs-Radius {s}.Ritzel", interimResults.KruemmungsRadiusRitzel, typeof(LogicZahnradberechnung).Namespace);
            interimResults.KruemmungsRadiusRad = kruemmungsRadiusRad;
            EventLog.PublishIt($"Krümmungs-Radius {s}.Rad", interimResults.KruemmungsRadiusRad, typeof(LogicZahnradberechnung).Namespace);

            // Computes the flank temperature from the mass temperature. Its nullable result
            // becomes the return value, with null counting as false.
            bool? vergleichsFlankenTemperaturOk = Zahnflankentemperatur(
            achsAbstand: interimResults.Achsabstand,
            zahnpaarung: project.ZahnPaarung,
            stirnEingriffswinkel: interimResults.StirnEingriffsWinkel,
            typeOfGetriebeStufe: project.TypeOfGetriebeStufe,
            anwendungsFaktor: project.AnwendungsFaktor,
            reibwert: reibWert,
            getriebeNennleistung: project.GetriebeNennLeistung,
            ritzelAnzahl: project.RitzelAnzahl,
            teilkreisGeschwindigkeit: interimResults.TeilkreisGeschwindigkeit,
            zahnMasseTemperatur: ref zahnMasseTemperatur,
            kruemmungsRadiusRitzel: kruemmungsRadiusRitzel,
            kruemmungsRadiusRad: kruemmungsRadiusRad,
            wwpRitzel: werkstoffWerteProviderRitzel,
            wwpRad: werkstoffWerteProviderRad,
            interimResults: interimResults,
            zahnFlankenTemperatur: out zahnFlankenTemperatur,
            blitzFaktor: out double? blitzFaktor,
            info: out info);

            // The ageing temperature limit and the warm-storage time each take the stricter value
            // of the two polymer gears.
            int? zulATAZWZ = // (306)
                GetZulaessigeAlterungsTemperaturAbhVonWarmlagerungszeit(project.ZahnPaarung);
            EventLog.PublishIt($"zul.TemperaturAbhVonWarmlagerungsZeit {s}", zulATAZWZ, typeof(LogicZahnradberechnung).Namespace);
            
            int? zulWarmlagerungsZeit = // (117)
                GetZulaessigeWarmlagerungszeit(project.ZahnPaarung);
            EventLog.PublishIt($"zul.WarmlagerungsZeit {s}", zulWarmlagerungsZeit, typeof(LogicZahnradberechnung).Namespace);

            // Stores the permissible flank temperature in interimResults and replaces info with a
            // message when that limit is exceeded. Its boolean result does not enter this method's
            // return value.
            VergleichZahnflankenTemperatur(zulATAZWZ, project.GetriebeGesamtLaufzeit, zulWarmlagerungsZeit, zahnFlankenTemperatur, interimResults, out info);
            return vergleichsFlankenTemperaturOk.GetValueOrDefault(); 
        }

        /// <summary>
        /// (515)
        /// </summary>
        /// <param name="anwendungsFaktor"></param>
        /// <param name="getriebeNennleistung"></param>
        /// <param name="formfaktor"></param>
        /// <param name="ueberDeckungsfaktor"></param>
        /// <param name="schraegungsWinkel"></param>
        /// <param name="normalModul"></param>
        /// <param name="teilkreisGeschwindigkeit"></param>
        /// <param name="zahnbreite"></param>
        /// <param name="ritzelAnzahl"></param>
        /// <returns></returns>
        public double? ZahnfussSpannung(double? anwendungsFaktor, double? getriebeNennleistung, double? formfaktor, double? ueberDeckungsfaktor, double? schraegungsWinkel, double? normalModul, double? teilkreisGeschwindigkeit, double? zahnbreite, int? ritzelAnzahl)
        {
            // Rejects missing factors and a non-positive module, velocity or width; the pinion
            // count is optional.
            if (!anwendungsFaktor.HasValue || !getriebeNennleistung.HasValue || !formfaktor.HasValue || !ueberDeckungsfaktor.HasValue || !schraegungsWinkel.HasValue || normalModul == null || normalModul.Value <= 0.0 || normalModul == 0.0 || teilkreisGeschwindigkeit == null || teilkreisGeschwindigkeit.Value <= 0.0 || !zahnbreite.HasValue || zahnbreite.Value <= 0.0)
                return null;

            // A missing count means one pinion; the wheel's call passes null here.
            if (!ritzelAnzahl.HasValue)
                ritzelAnzahl = 1;

            // σF = KA·P·YF·Yε·cos β / (mn·v·b·n). Example: KA = 1, P = 100, YF = 2.93, Yε = 0.72,
            // β = 0, mn = 2, v = 5, b = 10 and n = 1 give 210.96/100 ≈ 2.11.
            return anwendungsFaktor.Value * getriebeNennleistung.Value * formfaktor.Value * ueberDeckungsfaktor.Value * (Math.Cos(schraegungsWinkel.Value * Math.PI / 180.0) / normalModul / teilkreisGeschwindigkeit / zahnbreite.Value / ritzelAnzahl.Value);
        }

        /// <summary>
        /// (515)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="teilkreisGeschwindigkeit"></param>
        /// <param name="wwProviderRitzel"></param>
        /// <param name="wwProviderRad"></param>
        /// <param name="ueberdeckungsFaktorZahnfussSpannung"></param>
        public bool ZahnfussSpannung(GearProject project, double? teilkreisGeschwindigkeit, ref WerkstoffWerteProvider wwProviderRitzel, ref WerkstoffWerteProvider wwProviderRad, out double? ueberdeckungsFaktorZahnfussSpannung)
        {
            ueberdeckungsFaktorZahnfussSpannung = null;
            if (wwProviderRitzel == null || wwProviderRad == null)
                return false;

            string s = nameof(LogicZahnradberechnung);

            double? sw = project.GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool needsSW);
            if (needsSW && !sw.HasValue)
                return false;

            // Form factor and partial contact ratio are stored on each provider;
            // CalcZahnflankenPressung later reads the Teilueberdeckung values from there.
            wwProviderRitzel.FormFaktor = Formfaktor(project.TypeOfGetriebeStufe, project.ZaehnezahlRitzel);
            EventLog.PublishIt("Formfaktor WerkstoffWerteProvider.Ritzel", wwProviderRitzel.FormFaktor, typeof(LogicZahnradberechnung).Namespace);

            wwProviderRitzel.Teilueberdeckung = Teilueberdeckung(project.ZaehnezahlRitzel);
            EventLog.PublishIt("Teilüberdeckung WerkstoffWerteProvider.Ritzel", wwProviderRitzel.Teilueberdeckung, typeof(LogicZahnradberechnung).Namespace);

            wwProviderRad.FormFaktor = Formfaktor(project.TypeOfGetriebeStufe, project.ZaehnezahlRad);
            EventLog.PublishIt("Formfaktor WerkstoffWerteProvider.Rad", wwProviderRad.FormFaktor, typeof(LogicZahnradberechnung).Namespace);
            
            wwProviderRad.Teilueberdeckung = Teilueberdeckung(project.ZaehnezahlRad);
            EventLog.PublishIt("Teilüberdeckung WerkstoffWerteProvider.Rad", wwProviderRad.Teilueberdeckung, typeof(LogicZahnradberechnung).Namespace);

            // A single contact-ratio factor, built from both partial ratios, serves both gears.
            ueberdeckungsFaktorZahnfussSpannung = UeberdeckungsFaktorZahnfussSpannung(sw, wwProviderRitzel.Teilueberdeckung, wwProviderRad.Teilueberdeckung);
            EventLog.PublishIt($"Überdeckungs-Faktor (Zahnfuß-Spannung)  {s}", ueberdeckungsFaktorZahnfussSpannung, typeof(LogicZahnradberechnung).Namespace);

            // The pinion's root stress is divided by the pinion count; the wheel's call passes
            // null, which counts as one.
            wwProviderRitzel.ZahnfussSpannung = ZahnfussSpannung(
                project.AnwendungsFaktor,
                project.GetriebeNennLeistung,
                wwProviderRitzel.FormFaktor,
                ueberdeckungsFaktorZahnfussSpannung,
                sw,
                project.NormalModul,
                teilkreisGeschwindigkeit,
                project.ZahnPaarung.Ritzel.Zahnbreite,
                project.RitzelAnzahl);

            EventLog.PublishIt("Zahnfuß-Spannung WerkstoffWerteProvider.Ritzel", wwProviderRitzel.ZahnfussSpannung, typeof(LogicZahnradberechnung).Namespace);

            wwProviderRad.ZahnfussSpannung = ZahnfussSpannung(
                project.AnwendungsFaktor,
                project.GetriebeNennLeistung,
                wwProviderRad.FormFaktor,
                ueberdeckungsFaktorZahnfussSpannung,
                sw,
                project.NormalModul,
                teilkreisGeschwindigkeit,
                project.ZahnPaarung.Rad.Zahnbreite,
                null);

            EventLog.PublishIt("Zahnfuß-Spannung WerkstoffWerteProvider.Rad", wwProviderRad.ZahnfussSpannung, typeof(LogicZahnradberechnung).Namespace);
            // Returns true even when a stress came out null.
            return true;
        }

        /// <summary>
        /// (401)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="werkstoffWerteProviderRitzel"></param>
        /// <param name="werkstoffWerteProviderRad"></param>
        /// <param name="interimResults"></param>
        /// <param name="zahnMasseTemperatur"></param>
        public bool ZahnmasseTemperaturBerechnung(GearProject project, WerkstoffWerteProvider werkstoffWerteProviderRitzel, WerkstoffWerteProvider werkstoffWerteProviderRad, InterimResults interimResults, out double? zahnMasseTemperatur)
        {
            zahnMasseTemperatur = null;
            // Needs the housing surface, friction losses and running-time factor from earlier
            // steps; a null damping loss makes the inner calculation fail.
            if (project == null || !project.OberflaecheGetriebegehaeuse.HasValue || !interimResults.Reibungsverluste.HasValue || !interimResults.LaufzeitFaktor.HasValue)
                return false;

            string s = nameof(LogicZahnradberechnung);

            // The housing resistance depends on the shielding type and the housing surface.
            interimResults.WaermeUebergangsWiderstandGehaeuse = BetriebsdatenZahnrad.GetWaermeUbergangsWiderstandGehaeuse(project.TypeOfGetriebeAbschirmung, project.OberflaecheGetriebegehaeuse.Value);
            EventLog.PublishIt($"WaermeUebergangsWiderstandGehaeuse {s}", interimResults.WaermeUebergangsWiderstandGehaeuse, typeof(LogicZahnradberechnung).Namespace);

            // The integer status of CalculateZahnMasseTemperatur is not read. A failure shows up
            // only as a null temperature, while true is still returned.
            CalculateZahnMasseTemperatur(project.UmgebungstemperaturGetriebe, project.ZahnPaarung, interimResults.WaermeUebergangsWiderstandGehaeuse, werkstoffWerteProviderRitzel, werkstoffWerteProviderRad,
                interimResults.Daempfungsverluste, interimResults.Reibungsverluste, interimResults.LaufzeitFaktor, out zahnMasseTemperatur);
            EventLog.PublishIt($"zahnMasseTemperatur {s}", zahnMasseTemperatur, typeof(LogicZahnradberechnung).Namespace);

            return true;
        }

        /// <summary>
        /// (312_2)
        /// </summary>
        /// <param name="zulaessigeRandfaserDehnungProzent"></param>
        /// <param name="rechnEModul"></param>
        /// <returns></returns>
        public double? ZulaessigeZahnfussFestigkeit(double? zulaessigeRandfaserDehnungProzent, int? rechnEModul)
        {
            if (!zulaessigeRandfaserDehnungProzent.HasValue || !rechnEModul.HasValue)
                return null;

            // Nullable form of the same rule: 2.4 % and 2000 give 48.
            return 0.01 * zulaessigeRandfaserDehnungProzent.Value * rechnEModul.Value;
        }

        /// <summary>
        /// (604)
        /// </summary>
        /// <param name="werkstoffWerteProviderRitzel"></param>
        /// <param name="werkstoffWerteProviderRad"></param>
        /// <param name="interimResults"></param>
        /// <param name="zahnmasseTemperatur"></param>
        public bool ZulässigeFlankenpressungBerechnungen(WerkstoffWerteProvider werkstoffWerteProviderRitzel, WerkstoffWerteProvider werkstoffWerteProviderRad, InterimResults interimResults, double? zahnmasseTemperatur, double? zahnflankenTemperatur, long? lastwechsel, ETypeOfSchmierung? typeOfSchmierung, Zahnpaarung zahnpaarung)
        {
            // Requires flank temperature, pairing, cycles, lubrication and both materials.
            if (!zahnflankenTemperatur.HasValue || zahnpaarung == null || !lastwechsel.HasValue || !typeOfSchmierung.HasValue || werkstoffWerteProviderRitzel?.WerkStoff == null || werkstoffWerteProviderRad?.WerkStoff == null)
                return false;

            // Metals get no permissible flank pressure, and CalcSicherheitZahnflankenPressung
            // treats that as absent.
            if (werkstoffWerteProviderRad.WerkStoff is Metall)
                werkstoffWerteProviderRad.ZulaessigeFlankenPressung = null;

            else if (werkstoffWerteProviderRad.IsOwnFormstoff())
            {
                // Own material: the correction uses the provider's TemperaturBeiwert (set by
                // BeiwerteUndTemperaturFaktor) and the flank-minus-mass temperature. The pressure
                // then comes from both gears' min/max modulus; ZulässigeZahnfussFestigkeit must
                // already be set, otherwise the result is null.
                werkstoffWerteProviderRad.ZahnflankenTemperaturKorrektur = CalcZahnflankenTemperaturKorrektur(werkstoffWerteProviderRad.TemperaturBeiwert, zahnflankenTemperatur, zahnmasseTemperatur);

                GetMinMaxOfRechnEModul(werkstoffWerteProviderRitzel, werkstoffWerteProviderRad, out double? minMinmax, out double? maxMinmax);

                werkstoffWerteProviderRad.ZulaessigeFlankenPressung = CalcZulZahnflankenPressungOwnPolymer(werkstoffWerteProviderRad, minMinmax, maxMinmax, werkstoffWerteProviderRad.ZahnflankenTemperaturKorrektur, interimResults.SchmierstoffEinflussFaktor);
            }
            else
            {
                // Database material: the provider looks the value up from flank temperature,
                // cycles and lubrication. The guard ensures the casts have values.
                werkstoffWerteProviderRad.GetZulässigeFlankenpressungOfDatabaseData((double)zahnflankenTemperatur, (long)lastwechsel,(ETypeOfSchmierung) typeOfSchmierung, out double? zfp);
                werkstoffWerteProviderRad.ZulaessigeFlankenPressung = zfp;
            }

            // The pinion follows the same three-way rule. The min/max moduli come from the same
            // two providers, so both gears see the same pair.
            if (werkstoffWerteProviderRitzel.WerkStoff is Metall)
                werkstoffWerteProviderRitzel.ZulaessigeFlankenPressung = null;

            else if (werkstoffWerteProviderRitzel.IsOwnFormstoff())
            {
                werkstoffWerteProviderRitzel.ZahnflankenTemperaturKorrektur = CalcZahnflankenTemperaturKorrektur(werkstoffWerteProviderRitzel.TemperaturBeiwert, zahnflankenTemperatur, zahnmasseTemperatur);

                GetMinMaxOfRechnEModul(werkstoffWerteProviderRitzel, werkstoffWerteProviderRad, out double? minMinmax, out double? maxMinmax);

                werkstoffWerteProviderRitzel.ZulaessigeFlankenPressung = CalcZulZahnflankenPressungOwnPolymer(werkstoffWerteProviderRitzel, minMinmax, maxMinmax, werkstoffWerteProviderRitzel.ZahnflankenTemperaturKorrektur, interimResults.SchmierstoffEinflussFaktor);
            }
            else
            {
                werkstoffWerteProviderRitzel.GetZulässigeFlankenpressungOfDatabaseData((double)zahnflankenTemperatur, (long)lastwechsel, (ETypeOfSchmierung) typeOfSchmierung, out double? zfp);
                werkstoffWerteProviderRitzel.ZulaessigeFlankenPressung = zfp;
            }
            return true;
        }

        #endregion public interface methods

        #region private methods
        /// <summary>
        /// (605 ff)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="werkstoffWerteProvider"></param>
        /// <param name="umgebungsTempGetriebe"></param>
        private void BeiwerteUndTemperaturFaktor_DatabaseFormstoff(GearProject project, ref WerkstoffWerteProvider werkstoffWerteProvider, int? umgebungsTempGetriebe)
        {
            // Returns silently, leaving the provider unchanged, when any input is missing.
            if (werkstoffWerteProvider == null || !umgebungsTempGetriebe.HasValue || !project.DrehzahlRitzel.HasValue || !project.DrehzahlRad.HasValue)
                return;

            bool isRitzel = werkstoffWerteProvider.IsRitzel;
            // Load cycles come from total running time and this gear's own speed, chosen by
            // IsRitzel.
            var ll = CalcLastwechselzahl(project.GetriebeGesamtLaufzeit, isRitzel ? project.DrehzahlRitzel : project.DrehzahlRad);

            var formStoff = (FormStoff)werkstoffWerteProvider.WerkStoff;
            var WaermeFormbestTemperatur = formStoff?.GetStoffeigenschaftswertVon_De("WaermeFormbestTemperatur");
            if (!WaermeFormbestTemperatur.HasValue || !ll.HasValue)
                return;

            // The heat deflection temperature is truncated to int before the coefficient lookup.
            double wft = (int)WaermeFormbestTemperatur.Value;

            #region berechnen o. lesen von tb, db, (lf, zt, zr1, zr2)

            // The temperature and deformation coefficients derived from it are stored on the
            // provider.
            CalcOrGetTemperaturUndDeformationsBeiwert((int)wft, out double tb, out double db);
            werkstoffWerteProvider.TemperaturBeiwert = tb;
            werkstoffWerteProvider.DeformationsBeiwert = db;

            double? reduktionsFaktor1 = null;
            double reduktionsFaktor2 = 0.0, reduktionsFaktor3 = 0.0;
            CalcOrGetReduktionsFaktorenZVA_Zuegig(db, ll.Value, ref reduktionsFaktor1, ref reduktionsFaktor2, ref reduktionsFaktor3, "");

            #endregion berechnen o. lesen von tb, db, (lf, zt, zr1, zr2)

           // (609) (604)
            double tf = Calc_Temperaturfaktor(tb, umgebungsTempGetriebe.Value);
            // The temperature factor is taken at the ambient gearbox temperature here, while the
            // own-material path uses the mass temperature.
            werkstoffWerteProvider.TemperaturFaktor = tf;
        }

        /// <summary>
        /// (605 ff)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="zahnmasseTemperatur"></param>
        /// <param name="werkstoffWerteProvider"></param>
        private void BeiwerteUndTemperaturFaktor_OwnFormstoff(GearProject project, double? zahnmasseTemperatur, ref WerkstoffWerteProvider werkstoffWerteProvider)
        {
            try
            {
                // Exceptions, e.g. a missing heat deflection temperature or running time read with
                // .Value, are swallowed, and the provider may be left partly updated.
                if (werkstoffWerteProvider == null || !werkstoffWerteProvider.IsOwnFormstoff())
                    return;

                var isRitzel = werkstoffWerteProvider.IsRitzel;

                #region get a, b, WaermeFormbestTemperatur

                // Same coefficients as the database path, but the temperature factor below is
                // taken at the tooth mass temperature.
                var wft = (int?) ((werkstoffWerteProvider.WerkStoff as FormStoff)?.GetStoffeigenschaftswertVon_De("WaermeFormbestTemperatur"));
                CalcOrGetTemperaturUndDeformationsBeiwert(wft.Value, out double tb, out double db);
                werkstoffWerteProvider.TemperaturBeiwert = tb;
                werkstoffWerteProvider.DeformationsBeiwert = db;

                #endregion get a, b, WaermeFormbestTemperatur

                #region calc lfZvaZr1Zr2

                var ll = CalcLastwechselzahl(project.GetriebeGesamtLaufzeit, isRitzel ? project.DrehzahlRitzel : project.DrehzahlRad);
                double? reduktionsFaktor1 = null;
                double reduktionsFaktor2 = 0.0, reduktionsFaktor3 = 0.0;
                CalcOrGetReduktionsFaktorenZVA_Zuegig(db, ll.Value, ref reduktionsFaktor1, ref reduktionsFaktor2, ref reduktionsFaktor3, "");

                #endregion calc lfZvaZr1Zr2

                #region calc tf

                werkstoffWerteProvider.TemperaturFaktor = Calc_Temperaturfaktor(tb, zahnmasseTemperatur.Value);

                #endregion calc tf
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// (613, 613_1) Zaehigkeits- und Schaedigungs-Faktor
        /// </summary>
        /// <param name="project"></param>
        /// <param name="zahnmasseTemperatur"></param>
        /// <param name="formStoff"></param>
        /// <param name="drehzahl"></param>
        /// <param name="zaehigkeitsFaktor"></param>
        /// <param name="schaedigungsFaktor"></param>
        private void CalcZaehigkeitsUndSchaedigungsFaktor(GearProject project, double? zahnmasseTemperatur, FormStoff formStoff, double drehzahl, out double? zaehigkeitsFaktor, out double? schaedigungsFaktor)
        {
            zaehigkeitsFaktor = null;
            schaedigungsFaktor = null;

            // Exceptions are swallowed: a factor set before the failure keeps its value, and the
            // rest stay null.
            try
            {
                // (608)
                if (!project.GetriebeGesamtLaufzeit.HasValue)
                    return;

                var getriebeLaufzeitStunden = project.GetriebeGesamtLaufzeit.Value;
                // Load cycles come from running time and the speed passed in.
                var lw = CalcLastwechselzahl(getriebeLaufzeitStunden, drehzahl);
                var weFormbestTemperatur = formStoff.GetStoffeigenschaftswertVon_De("WaermeFormbestTemperatur");
                CalcOrGetTemperaturUndDeformationsBeiwert((int)weFormbestTemperatur.Value, out double _, out double db);

                #region (611, 612)

                double reduktionsFaktor2 = 0.0, reduktionsFaktor3 = 0.0;
                // The first reduction factor is written straight into schaedigungsFaktor by ref;
                // the other two are discarded.
                CalcOrGetReduktionsFaktorenZVA_Zuegig(db, lw.Value, ref schaedigungsFaktor, ref reduktionsFaktor2, ref reduktionsFaktor3, "");

                #endregion (611, 612)

                // The toughness factor depends only on the material's deformation characteristic,
                // read as an enum.
                var deformationsTyp = formStoff.GetAnwendungseigenschaftswertVon<ETypeOfDeformationsTyp>("Deformations-Charakteristik"); // (612)
                zaehigkeitsFaktor = GetZaehigkeitsfaktor(deformationsTyp); // (612)
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// (314)
        /// </summary>
        /// <param name="wp"></param>
        /// <param name="rechnEModulMin"></param>
        /// <param name="rechnEModulMax"></param>
        /// <param name="zahnflankenTempKorrektur"></param>
        /// <param name="schmierstoffEinflussFaktor"></param>
        /// <returns></returns>
        private double? CalcZulZahnflankenPressungOwnPolymer(WerkstoffWerteProvider wp, double? rechnEModulMin, double? rechnEModulMax, double? zahnflankenTempKorrektur, double? schmierstoffEinflussFaktor)
        {
            // Any missing input gives null; otherwise the method delegates to
            // CalcZulaessigeZahnflankenPressung with the provider's permissible root strength.
            return wp.ZulässigeZahnfussFestigkeit == null || !rechnEModulMax.HasValue || !rechnEModulMin.HasValue || !zahnflankenTempKorrektur.HasValue || !schmierstoffEinflussFaktor.HasValue
                ? (null)
                : CalcZulaessigeZahnflankenPressung(wp.ZulässigeZahnfussFestigkeit.Value, rechnEModulMin.Value, rechnEModulMax.Value, zahnflankenTempKorrektur.Value, schmierstoffEinflussFaktor.Value);
        }

        /// <summary>
        /// (605 ff) (500/51)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="werkstoffWerteProvider"></param>
        /// <param name="isRitzel"></param>
        private void Faktoren_DatabaseFormstoff(GearProject project,  double? zahnmasseTemperatur, ref WerkstoffWerteProvider werkstoffWerteProvider, bool isRitzel, out double? zaehigkeitsFaktor, out double? schaedigungsFaktor, out double? zulaessigeRandfaserDehnung, out double? linearitaetsFaktor)
        {
            zaehigkeitsFaktor = null;
            schaedigungsFaktor = null;
            zulaessigeRandfaserDehnung = null;
            linearitaetsFaktor = null;

            // 1. (613, 613_1)
            CalcZaehigkeitsUndSchaedigungsFaktor(project, zahnmasseTemperatur, werkstoffWerteProvider.WerkStoff as FormStoff, (double)(isRitzel ? project.DrehzahlRitzel : project.DrehzahlRad), out zaehigkeitsFaktor, out schaedigungsFaktor);
            werkstoffWerteProvider.SchaedigungsFaktor = schaedigungsFaktor;
            werkstoffWerteProvider.ZaehigkeitsFaktor = zaehigkeitsFaktor;

            // 2.
            double linFaktorModulBasis = GetModulBasisWert(ETypeOfDeformationsModul.DIN11);
            // Database materials take elongation at break or at yield from the database, while own
            // materials use the BruchDehnung property.
            var bruchOderStreckgrenzDehnung = werkstoffWerteProvider.GetBruchOderStreckgrenzDehnungOfDatabase(); // aus datenbank
            zulaessigeRandfaserDehnung = CalcZulaessigeRandfaserDehnung(bruchOderStreckgrenzDehnung, zaehigkeitsFaktor, schaedigungsFaktor);
            werkstoffWerteProvider.ZulaessigeRandfaserDehnung = zulaessigeRandfaserDehnung;
            // Linearity factor from the DIN11 base modulus and the permissible edge strain. The
            // cast needs a non-null strain, so a missing toughness or damage factor throws here.
            linearitaetsFaktor = CalcLinearitaetsFaktor(linFaktorModulBasis, (double)zulaessigeRandfaserDehnung);
            werkstoffWerteProvider.LinearitaetsFaktor = linearitaetsFaktor;
        }

        /// <summary>
        /// (605 ff) (500/51)
        /// </summary>
        /// <param name="project"></param>
        /// <param name="werkstoffWerteProvider"></param>
        /// <param name="isRitzel"></param>
        private void Faktoren_OwnPolymer(GearProject project, double? zahnmasseTemperatur, ref WerkstoffWerteProvider werkstoffWerteProvider, bool isRitzel, out double? zaehigkeitsFaktor, out double? schaedigungsFaktor, out double? zulaessigeRandfaserDehnung, out double? linearitaetsFaktor)
        {
            zaehigkeitsFaktor = null;
            schaedigungsFaktor = null;
            zulaessigeRandfaserDehnung = null;
            linearitaetsFaktor = null;

            var formStoff = werkstoffWerteProvider.WerkStoff as FormStoff;

            // Same sequence as Faktoren_DatabaseFormstoff, with the same requirement that this
            // gear's speed has a value.
            CalcZaehigkeitsUndSchaedigungsFaktor(project, zahnmasseTemperatur, formStoff, (double)(isRitzel ? project.DrehzahlRitzel : project.DrehzahlRad), out zaehigkeitsFaktor, out schaedigungsFaktor);
            werkstoffWerteProvider.ZaehigkeitsFaktor = zaehigkeitsFaktor;
            werkstoffWerteProvider.SchaedigungsFaktor = schaedigungsFaktor;

            // 1.
            double linFaktorModulBasis = GetModulBasisWert(Deformationskennwerte.ETypeOfDeformationsModul.DIN11);
            double? bruchDehnung = formStoff?.GetStoffeigenschaftswertVon_De("BruchDehnung");

            #region berechnen

            zulaessigeRandfaserDehnung = CalcZulaessigeRandfaserDehnung(bruchDehnung, zaehigkeitsFaktor, schaedigungsFaktor);
            werkstoffWerteProvider.ZulaessigeRandfaserDehnung = zulaessigeRandfaserDehnung;
            // A null strain, from a missing BruchDehnung or factor, throws at this cast.
            linearitaetsFaktor = CalcLinearitaetsFaktor(linFaktorModulBasis, (double)zulaessigeRandfaserDehnung);
            werkstoffWerteProvider.LinearitaetsFaktor = linearitaetsFaktor;

            #endregion berechnen
        }

        /// <param name="werkstoffWerteProviderRitzel"></param>
        /// <param name="werkstoffWerteProviderRad"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        private void GetMinMaxOfRechnEModul(WerkstoffWerteProvider werkstoffWerteProviderRitzel, WerkstoffWerteProvider werkstoffWerteProviderRad, out double? min, out double? max)
        {
            min = null;
            max = null;
            // With neither modulus present, both outputs stay null.
            if ((werkstoffWerteProviderRad == null || !werkstoffWerteProviderRad.RechnerischerEModul.HasValue) && (werkstoffWerteProviderRitzel == null || !werkstoffWerteProviderRitzel.RechnerischerEModul.HasValue))
                return;

            // With only one modulus, it becomes both min and max, so the ratio in
            // CalcZulaessigeZahnflankenPressung is 1.
            if ((werkstoffWerteProviderRad == null || !werkstoffWerteProviderRad.RechnerischerEModul.HasValue) && (werkstoffWerteProviderRitzel != null && werkstoffWerteProviderRitzel.RechnerischerEModul.HasValue))
                max = min = werkstoffWerteProviderRitzel.RechnerischerEModul;

            else if ((werkstoffWerteProviderRad != null && werkstoffWerteProviderRad.RechnerischerEModul.HasValue) && (werkstoffWerteProviderRitzel == null || !werkstoffWerteProviderRitzel.RechnerischerEModul.HasValue))
                max = min = werkstoffWerteProviderRad.RechnerischerEModul;
            else
            {
                // With both present, 1500 and 3000 give min 1500, max 3000 and a ratio of 0.5.
                min = Math.Min(werkstoffWerteProviderRitzel.RechnerischerEModul.Value, werkstoffWerteProviderRad.RechnerischerEModul.Value);
                max = Math.Max(werkstoffWerteProviderRitzel.RechnerischerEModul.Value, werkstoffWerteProviderRad.RechnerischerEModul.Value);
            }
        }

        /// <summary>
        /// (306)
        /// </summary>
        /// <param name="zahnpaarung"></param>
        /// <returns></returns>
        private int? GetZulaessigeWarmlagerungszeit(Zahnpaarung zahnpaarung)
        {
            if (zahnpaarung == null)
                return null;

            // Same pattern as the ageing temperature: the wheel first, then the pinion combined
            // with Math.Min.
            int? zWLZ1 = null;
            var formStoffRad = zahnpaarung.WerkstoffRad as FormStoff;
            if (formStoffRad != null)
            {
                // Own materials read 'zul. Warmlagerungszeit'; database materials get a fixed
                // 5000.
                if (IsOwnFormstoff(formStoffRad))
                    zWLZ1 = (int?)formStoffRad?.GetStoffeigenschaftswertVon_De("zul. Warmlagerungszeit");
                else
                    zWLZ1 = 5000;
            }

            var formStoffRitzel = zahnpaarung.WerkstoffRitzel as FormStoff;
            if (formStoffRitzel != null)
            {
                int? zWLZ2 = null;
                if (IsOwnFormstoff(formStoffRitzel))
                    zWLZ2 = (int?)formStoffRitzel?.GetStoffeigenschaftswertVon_De("zul. Warmlagerungszeit");
                else
                    zWLZ2 = 5000;

                // With both values the shorter time wins; otherwise the pinion's value, even null,
                // replaces the wheel's.
                if (zWLZ1.HasValue && zWLZ2.HasValue)
                    zWLZ1 = Math.Min(zWLZ1.Value, zWLZ2.Value);
                else
                    zWLZ1 = zWLZ2;
            }

            return zWLZ1;
        }

        private int? MaximaleZahnMasseTemperatur(List<PropertyChanges> listOfPropertyChanges)
        {
            // Single throws unless exactly one Zahnmassetemp entry exists. Each XWert is split at
            // ';' and its first part parsed as int, and the largest is returned: '80;…' and
            // '120;…' give 120. Max throws on an empty list.
            return listOfPropertyChanges.Single(m => m.TypeOfAbhaengigkeit == PropertyChanges.ETypeOfAbhaengigkeit.Zahnmassetemp).AbhaengigkeitsWerte.Select(m => Convert.ToInt32(m.XWert.Split(';')[0])).ToList().Max();
        }

        private double? RechnEModul_DatabaseFormstoff(WerkstoffWerteProvider werkstoffWerteProvider, double? zahnmasseTemperatur)
        {
            // E0 is read at 20.0 from the temperature-dependent data. It is then multiplied by the
            // temperature factor at the mass temperature and the provider's linearity factor; the
            // casts need all values present.
            double e0Modul = (double)werkstoffWerteProvider.GetTemperaturAbhaengigerWert(20.0, "E0-Modul");
            double wft = (int)((FormStoff)werkstoffWerteProvider.WerkStoff)?.GetStoffeigenschaftswertVon_De("WaermeFormbestTemperatur");
            CalcOrGetTemperaturUndDeformationsBeiwert((int)wft, out double tb, out double db);
            double tf = Calc_Temperaturfaktor(tb, (double)zahnmasseTemperatur);
            // E0 is truncated to int: tf 0.8, lf 0.9 and E0 3000 give 2160.
            return CalcRechnerischerEModul(tf, (double)werkstoffWerteProvider.LinearitaetsFaktor, (int)e0Modul);
        }

        private double? RechnEModul_OwnPolymer(double? zahnmasseTemperatur, WerkstoffWerteProvider werkstoffWerteProvider)
        {
            var formStoff = werkstoffWerteProvider.WerkStoff as FormStoff;
            // Own-material variant: E0 comes from the material property 'E0-Modul' instead of
            // temperature-dependent data; the other steps match.
            double wft = (int)(formStoff?.GetStoffeigenschaftswertVon_De("WaermeFormbestTemperatur"));
            CalcOrGetTemperaturUndDeformationsBeiwert((int)wft, out double tb, out double db);
            double tf = Calc_Temperaturfaktor(tb, (double)zahnmasseTemperatur);
            double e0Modul = (double)(formStoff?.GetStoffeigenschaftswertVon_De("E0-Modul"));
            return CalcRechnerischerEModul(tf, (double)werkstoffWerteProvider.LinearitaetsFaktor, (int)e0Modul);
        }

        /// <summary>
        /// (307, noch nicht vasp)
        /// </summary>
        /// <param name="zulTemperaturAbhVonWarmlagerungsZeit"></param>
        /// <param name="getriebeGesamtlaufzeitStunden"></param>
        /// <param name="zulWarmlagerungsZeit"></param>
        /// <param name="vorhZahnFlankenTemperatur"></param>
        /// <returns></returns>
        private bool VergleichZahnflankenTemperatur(double? zulTemperaturAbhVonWarmlagerungsZeit, int? getriebeGesamtlaufzeitStunden, int? zulWarmlagerungsZeit, double? vorhZahnFlankenTemperatur, InterimResults interimResults, out string info)
        {
            info = null;

            // Any missing input means no comparison: false is returned and no limit is stored.
            if (!getriebeGesamtlaufzeitStunden.HasValue || !zulTemperaturAbhVonWarmlagerungsZeit.HasValue || !vorhZahnFlankenTemperatur.HasValue || !zulWarmlagerungsZeit.HasValue)
                return false;

            // Converts the ageing limit into a flank-temperature limit for the gearbox's total
            // running time.
            double? maxTemp = CalcMaximalZulaessigeZahnflankenTemperatur(zulTemperaturAbhVonWarmlagerungsZeit, getriebeGesamtlaufzeitStunden.Value, zulWarmlagerungsZeit);
            if (!maxTemp.HasValue)
                return false;

            interimResults.ZulaessigeZahnflankenTemperatur = maxTemp;

            // The actual temperature is compared without rounding, so 70.9 against a limit of
            // 70.2 exceeds it.
            if (vorhZahnFlankenTemperatur.Value > maxTemp)
            {
                // An actual temperature more than five times the limit selects a message asking
                // the user to check the inputs. Otherwise the message quotes both temperatures to
                // one decimal.
                if (((vorhZahnFlankenTemperatur.Value / maxTemp.Value) > 5.0))
                    info = string.Format("Mit Ihren aktuellen Eingaben/Entscheidungen übersteigt die Zahnflanken-Temperatur erheblich die zulässige Zahnflanken-Temperatur von {0}°C. ", maxTemp) +
                                                "Bitte prüfen und korrigieren Sie ggf. Ihre Eingaben/Entscheidungen.";
                else
                    info = $"die Zahnflanken-Temperatur {vorhZahnFlankenTemperatur:N1}°C übersteigt die zulässige Zahnflanken-Temperatur von {maxTemp:N1}°C";

                return false;
            }
            return true;
        }

        /// <summary>
        /// (414) 
        /// </summary>
        /// <param name="achsAbstand"></param>
        /// <param name="typeOfGetriebeStufe"></param>
        /// <param name="stirnEingriffswinkel"></param>
        /// <param name="anwendungsFaktor"></param>
        /// <param name="reibwert"></param>
        /// <param name="getriebeNennleistung"></param>
        /// <param name="ritzelAnzahl"></param>
        /// <param name="teilkreisGeschwindigkeit"></param>
        /// <param name="zahnMasseTemperatur"></param>
        /// <param name="kruemmungsRadiusRitzel"></param>
        /// <param name="kruemmungsRadiusRad"></param>
        /// <param name="wwpRitzel"></param>
        /// <param name="wwpRad"></param>
        /// <param name="zahnpaarung"></param>
        /// <param name="zahnFlankenTemperatur"></param>
        /// <param name="blitzFaktor"></param>
        /// <returns></returns>
        private bool? Zahnflankentemperatur(
          double? achsAbstand
        , Zahnpaarung zahnpaarung
        , double? stirnEingriffswinkel
        , ETypeOfGetriebeStufe? typeOfGetriebeStufe
        , double? anwendungsFaktor
        , double? reibwert
        , double? getriebeNennleistung
        , int? ritzelAnzahl
        , double? teilkreisGeschwindigkeit
        , ref double? zahnMasseTemperatur
        , double? kruemmungsRadiusRitzel
        , double? kruemmungsRadiusRad
        , WerkstoffWerteProvider wwpRitzel
        , WerkstoffWerteProvider wwpRad
        , InterimResults interimResults
        , out double? zahnFlankenTemperatur
        , out double? blitzFaktor
        , out string info)
        {
            zahnFlankenTemperatur = null;
            blitzFaktor = null;
            info = null;

            try
            {
                // Every input and a complete pairing are required; any exception inside also
                // yields null.
                if (!achsAbstand.HasValue || !stirnEingriffswinkel.HasValue || !kruemmungsRadiusRad.HasValue || !kruemmungsRadiusRitzel.HasValue || !typeOfGetriebeStufe.HasValue || !anwendungsFaktor.HasValue
                    || !typeOfGetriebeStufe.HasValue || !getriebeNennleistung.HasValue || !reibwert.HasValue || !ritzelAnzahl.HasValue || !teilkreisGeschwindigkeit.HasValue || !zahnMasseTemperatur.HasValue || !zahnpaarung.AllDataForCalculationComplete())
                    return null;

                // The tooth ratio is recomputed from the tooth counts and stage type. External
                // stages use sqrt(|u| + 1), others sqrt(|u| − 1).
                double? zahnzahlverhaeltnis = ZaehneZahlVerhaeltnis(zahnpaarung?.Rad?.Zaehnezahl, zahnpaarung?.Ritzel.Zaehnezahl, typeOfGetriebeStufe);
                var ersetzesUndForm = typeOfGetriebeStufe == ETypeOfGetriebeStufe.Aussenrad_Stufe ? 0.51 * Math.Sqrt(Math.Abs(zahnzahlverhaeltnis.Value) + 1.0) : 0.51 * Math.Sqrt(Math.Abs(zahnzahlverhaeltnis.Value) - 1.0);
                // Multiplies by the difference of the square roots of the pinion radius and the
                // wheel radius over u, then divides by the fourth root of both radii's product.
                // Example: radii 12.28 and 8.24 with u = 2 give 0.51·sqrt(3)·(3.504 − 2.030)/3.172
                // ≈ 0.41.
                ersetzesUndForm *= (Math.Sqrt(kruemmungsRadiusRitzel.Value) - Math.Sqrt(kruemmungsRadiusRad.Value / zahnzahlverhaeltnis.Value));
                ersetzesUndForm /= Math.Pow(kruemmungsRadiusRitzel.Value * Math.Abs(kruemmungsRadiusRad.Value), 0.25);

                // Poisson's ratios are read at the mass temperature and stored in interimResults.
                wwpRitzel.GetTemperaturWerteOderOwnPolymerWerte(zahnMasseTemperatur.Value, out _, out double? querkontrationszahlRitzel, out _);
                wwpRad.GetTemperaturWerteOderOwnPolymerWerte(zahnMasseTemperatur.Value, out _, out double? querkontrationszahlRad, out _);
                interimResults.QuerkontrationszahlRitzel = querkontrationszahlRitzel;
                interimResults.QuerkontrationszahlRad = querkontrationszahlRad;

                // alpha comes from the pinion tooth count and the transverse angle; it enters the
                // flash factor through sqrt((1 − alpha/u)/(1 + alpha)).
                double alpha = Math.Sqrt(1.1325 * Math.Pow(1.0 + 2.0 / zahnpaarung.Ritzel.Zaehnezahl.Value, 2.0) - 1.0) / Math.Tan(stirnEingriffswinkel.Value * Math.PI / 180.0) - 1.0;
                double bb = 1.0 - Math.Pow(querkontrationszahlRitzel.Value, 2.0), cc = 1.0 - Math.Pow(querkontrationszahlRad.Value, 2.0);
                // The flash factor starts as the fourth root of 2 / ((1−ν1²)/E1 + (1−ν2²)/E2), so
                // it rises with stiffer gears. It is then scaled by 31.60·(1 + s) over hei1 +
                // hei2·s, where s is the square-root term.
                blitzFaktor = (bb / wwpRitzel.RechnerischerEModul.Value + cc / wwpRad.RechnerischerEModul.Value);
                blitzFaktor = 2.0 / blitzFaktor;
                blitzFaktor = Math.Pow(blitzFaktor.Value, 0.25);

                double? hei1 = zahnpaarung.WaermeEindringzahlRitzel(), hei2 = zahnpaarung.WaermeEindringzahlRad();
                blitzFaktor *= (31.60 * (1.0 + Math.Sqrt((1.0 - (alpha / zahnzahlverhaeltnis.Value)) / (1.0 + alpha))));
                blitzFaktor /= (hei1.Value + hei2.Value * Math.Sqrt((1.0 - (alpha / zahnzahlverhaeltnis.Value)) / (1.0 + alpha)));
                interimResults.Blitzfaktor = blitzFaktor;

                double? teueRitzel = Teilueberdeckung(zahnpaarung.Ritzel.Zaehnezahl), teueRad = Teilueberdeckung(zahnpaarung.Rad.Zaehnezahl);
                double uDFZT;

                // Contact-ratio factor for flank temperature from both partial ratios. Example: ε1
                // ≈ 0.778 and ε2 ≈ 0.857 give 1/(2·0.778·1.635) · (0.938 − 0.327 − 0.400 + 0.52) ≈
                // 0.393 · 0.731 ≈ 0.287.
                uDFZT = 1.0 / (2.0 * teueRitzel.Value * (teueRitzel.Value + teueRad.Value));
                uDFZT *= (0.7 * (Math.Pow(teueRitzel.Value, 2.0) + Math.Pow(teueRad.Value, 2.0)) - 0.2 * (teueRitzel.Value + teueRad.Value) - 0.6 * teueRitzel.Value * teueRad.Value + 0.52);
                interimResults.UeberDeckungsFaktorZahnflankenTemperatur = uDFZT;
                EventLog.PublishIt("Überdeckungs-Faktor (Zahnflankentemp.)", uDFZT, typeof(LogicZahnradberechnung).Namespace);

                var minZahnbr = MindestZahnbreite(zahnpaarung);
                // Flash rise = 1.5·μ·flash factor·|geometry term|·uDFZT·(KA·P/b/n)^0.75 /
                // (|a|·v)^0.25. It grows with friction and load and falls with centre distance and
                // velocity; the flank temperature is the mass temperature plus this rise.
                var  zft = 1.5 * reibwert.Value * blitzFaktor * Math.Abs(ersetzesUndForm) * uDFZT * Math.Pow(anwendungsFaktor.Value * getriebeNennleistung.Value / minZahnbr.Value / ritzelAnzahl.Value, 0.75) / Math.Pow(Math.Abs(achsAbstand.Value) * teilkreisGeschwindigkeit.Value, 0.25);
                zahnFlankenTemperatur = zahnMasseTemperatur + zft;
                return true;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion private methods
    }
    #endregion LogicZahnradberechnung
}
