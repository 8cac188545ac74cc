/*
 * Operating data of a plastic spur gear stage: pitch-line speed, tooth ratio, load cycles,
 * power and torque, the running-time factor of the temperature rise, the lubricant factor of the
 * permissible flank pressure, the dry-running friction coefficient, the meshing friction losses
 * and the heat resistance of the housing. Units: module and widths in mm, speeds in 1/min, power
 * in W, torque in N·m, pitch-line speed in m/s, housing surface in m², resistance in K/W. Methods
 * with nullable inputs return null when a required one is missing.
 */
using System;

namespace Telvibex.Common.Logics
{
    public abstract class BetriebsdatenZahnrad
    {
        protected BetriebsdatenZahnrad()
        {
        }

        /// <summary>
        /// Kind of stage. Internal and planetary stages mesh a pinion with an internal gear, so
        /// their tooth ratio and centre distance are negative.
        /// </summary>
        public enum ETypeOfGetriebeStufe
        {
            Aussenrad_Stufe,
            Innenrad_Stufe,
            Planetenrad_Stufe,
        }

        public enum ETypeOfSchmierung
        {
            Trockenlauf,
            Einmalfettschmierung,
            Ölnebelschmierung,
            Tauchölschmierung,
        }

        public enum ETypeOfGetriebeAbschirmung
        {
            offenesGetriebe,
            teilgeschlossenesGetriebe,
            geschlossenesGetriebe,
        }

        /// <summary>
        /// Continuous running over 80 min (Dauerbetrieb) or interrupted running up to 80 min
        /// (Aussetzbetrieb) with a relative duty cycle.
        /// </summary>
        public enum ETypeOfGetriebeLaufzeit
        {
            durchgaengige_Getriebelaufzeit,
            UnterbrocheneGetriebelaufzeit,
        }

        /// <summary>
        /// Materials of pinion and wheel, pinion first.
        /// </summary>
        public enum ETypeOfZahnPaarung
        {
            KunststoffKunststoff,
            KunststoffMetall,
            MetallKunststoff,
        }

        /// <summary>
        /// Heat transfer coefficient of a gear housing to still air, convection and radiation
        /// [W/(m²·K)].
        /// </summary>
        private const double WaermeUebergangsZahlGehaeuse = 15.0;

        /// <summary>
        /// v = π · d1 · n1 / 60000 with d1 = mn · z1 / cos β. Example: mn 1, z1 20, 3000 1/min,
        /// β 0 give π · 20 · 3000 / 60000 ≈ 3.1416 m/s.
        /// </summary>
        public static double? TeilkreisGeschwindigkeit(double? normalModul, int? zaehneZahl, double? drehzahl, double? schraegungsWinkel)
        {
            if (!normalModul.HasValue || !zaehneZahl.HasValue || !drehzahl.HasValue || !schraegungsWinkel.HasValue)
                return null;
            double teilkreisDurchmesser = normalModul.Value * zaehneZahl.Value / Math.Cos(schraegungsWinkel.Value * Math.PI / 180.0);
            return Math.PI * teilkreisDurchmesser * drehzahl.Value / 60000.0;
        }

        /// <summary>
        /// u = z2 / z1, negative for stages with an internal gear (DIN 3960 sign).
        /// </summary>
        public static double? ZaehneZahlVerhaeltnis(int? zaehneZahlRad, int? zaehneZahlRitzel, ETypeOfGetriebeStufe? typeOfGetriebeStufe)
        {
            if (!zaehneZahlRad.HasValue || !zaehneZahlRitzel.HasValue || !typeOfGetriebeStufe.HasValue || zaehneZahlRitzel.Value == 0)
                return null;
            double u = 1.0 * zaehneZahlRad.Value / zaehneZahlRitzel.Value;
            return typeOfGetriebeStufe.Value == ETypeOfGetriebeStufe.Aussenrad_Stufe ? u : -u;
        }

        /// <summary>
        /// Factor of the temperature rise for the running time (VDI 2736): 1 for continuous
        /// running, (ED / 100)^0.64 for interrupted running with relative duty cycle ED [%].
        /// </summary>
        public static double? CalcLaufzeitFaktor(ETypeOfGetriebeLaufzeit? typeOfGetriebeLaufzeit, int? relativeEinschaltdauer)
        {
            if (!typeOfGetriebeLaufzeit.HasValue)
                return null;
            if (typeOfGetriebeLaufzeit.Value == ETypeOfGetriebeLaufzeit.durchgaengige_Getriebelaufzeit)
                return 1.0;
            if (!relativeEinschaltdauer.HasValue)
                return null;
            return Math.Pow(relativeEinschaltdauer.Value / 100.0, 0.64);
        }

        /// <summary>
        /// Factor of the permissible flank pressure for the lubrication; the guide values refer
        /// to dip oil lubrication.
        /// </summary>
        public static double? GetSchmierstoffEinflussFaktor(ETypeOfSchmierung? typeOfSchmierung)
        {
            switch (typeOfSchmierung)
            {
                case ETypeOfSchmierung.Tauchölschmierung:
                    return 1.0;
                case ETypeOfSchmierung.Ölnebelschmierung:
                    return 0.9;
                case ETypeOfSchmierung.Einmalfettschmierung:
                    return 0.8;
                case ETypeOfSchmierung.Trockenlauf:
                    return 0.6;
            }
            return null;
        }

        /// <summary>
        /// Load cycles of a gear = running time [h] · 60 · speed [1/min]. Example: 1000 h at
        /// 100 1/min give 6 000 000.
        /// </summary>
        public static long? CalcLastwechselzahl(int? getriebeLaufzeitStunden, double? drehzahl)
        {
            if (!getriebeLaufzeitStunden.HasValue || !drehzahl.HasValue)
                return null;
            return (long)Math.Round(getriebeLaufzeitStunden.Value * 60.0 * drehzahl.Value);
        }

        /// <summary>
        /// Friction coefficient of dry running: a plastic against metal takes the plastic's
        /// polymer/steel value; two plastics take the higher of both values.
        /// </summary>
        public static double? ReibWertTrockenlauf(ETypeOfZahnPaarung? typeOfZahnPaarung, double? reibWertRitzel, double? reibWertRad)
        {
            switch (typeOfZahnPaarung)
            {
                case ETypeOfZahnPaarung.KunststoffKunststoff:
                    if (!reibWertRitzel.HasValue || !reibWertRad.HasValue)
                        return null;
                    return Math.Max(reibWertRitzel.Value, reibWertRad.Value);
                case ETypeOfZahnPaarung.KunststoffMetall:
                    return reibWertRitzel;
                case ETypeOfZahnPaarung.MetallKunststoff:
                    return reibWertRad;
            }
            return null;
        }

        /// <summary>
        /// Friction losses of the meshing [W] after Niemann: P_V = P · μ · H_V with the tooth loss
        /// factor H_V = π · (u + 1) / (z1 · u · cos β) · (1 − ε_α + ε_1² + ε_2²), where ε_1 and
        /// ε_2 are the addendum contact ratios of standard teeth (α = 20°, x = 0). Each of the
        /// pinions carries its share of P, so the losses of all meshes add up to P · μ · H_V. μ is
        /// the entered value, else dry running from the pairing, else the lubricant's value.
        /// </summary>
        public static double? CalculateReibungsverluste(ETypeOfSchmierung? typeOfSchmierung, ETypeOfGetriebeStufe? typeOfGetriebeStufe, double? getriebeNennleistung, ETypeOfZahnPaarung? typeOfZahnPaarung,
            double? reibWertRitzel, double? reibWertRad, double? reibwertEntered, int? zaehneZahlRitzel, int? zaehneZahlRad, int? ritzelAnzahl, double? schraegungsWinkel)
        {
            if (!typeOfSchmierung.HasValue || !typeOfGetriebeStufe.HasValue || !getriebeNennleistung.HasValue || !zaehneZahlRitzel.HasValue || !zaehneZahlRad.HasValue
                || !ritzelAnzahl.HasValue || ritzelAnzahl.Value < 1 || !schraegungsWinkel.HasValue)
                return null;

            double? reibwert = reibwertEntered;
            if (!reibwert.HasValue)
            {
                switch (typeOfSchmierung.Value)
                {
                    case ETypeOfSchmierung.Trockenlauf:
                        reibwert = ReibWertTrockenlauf(typeOfZahnPaarung, reibWertRitzel, reibWertRad);
                        break;
                    case ETypeOfSchmierung.Einmalfettschmierung:
                        reibwert = 0.09;
                        break;
                    case ETypeOfSchmierung.Tauchölschmierung:
                        reibwert = 0.07;
                        break;
                    case ETypeOfSchmierung.Ölnebelschmierung:
                        reibwert = 0.04;
                        break;
                }
            }
            if (!reibwert.HasValue)
                return null;

            bool innenVerzahnt = typeOfGetriebeStufe.Value != ETypeOfGetriebeStufe.Aussenrad_Stufe;
            double u = ZaehneZahlVerhaeltnis(zaehneZahlRad, zaehneZahlRitzel, typeOfGetriebeStufe).Value;
            double beta = schraegungsWinkel.Value * Math.PI / 180.0;
            // Transverse pressure angle of the 20° standard profile.
            double alphaT = Math.Atan(Math.Tan(20.0 * Math.PI / 180.0) / Math.Cos(beta));
            double z1 = zaehneZahlRitzel.Value / Math.Cos(beta), z2 = zaehneZahlRad.Value / Math.Cos(beta);
            // Addendum contact ratios z/(2π)·|tan αa − tan αt| with cos αa = z·cos αt/(z ± 2).
            double eps1 = z1 / (2.0 * Math.PI) * (Math.Tan(Math.Acos(z1 * Math.Cos(alphaT) / (z1 + 2.0))) - Math.Tan(alphaT));
            double eps2 = innenVerzahnt
                ? z2 / (2.0 * Math.PI) * (Math.Tan(alphaT) - Math.Tan(Math.Acos(z2 * Math.Cos(alphaT) / (z2 - 2.0))))
                : z2 / (2.0 * Math.PI) * (Math.Tan(Math.Acos(z2 * Math.Cos(alphaT) / (z2 + 2.0))) - Math.Tan(alphaT));
            double epsAlpha = eps1 + eps2;
            double betaB = Math.Asin(Math.Sin(beta) * Math.Cos(20.0 * Math.PI / 180.0));
            double hv = Math.PI * (u + 1.0) / (zaehneZahlRitzel.Value * u * Math.Cos(betaB)) * (1.0 - epsAlpha + eps1 * eps1 + eps2 * eps2);

            double leistungJeEingriff = getriebeNennleistung.Value / ritzelAnzahl.Value;
            return ritzelAnzahl.Value * leistungJeEingriff * reibwert.Value * hv;
        }

        /// <summary>
        /// Heat resistance of the housing [K/W] that adds to the resistance of the gears: none for
        /// an open gear, 1 / (α · A) for a closed housing with surface A [m²] and α = 15 W/(m²·K),
        /// half of it for a partly closed one whose openings exchange air.
        /// </summary>
        public static double? GetWaermeUbergangsWiderstandGehaeuse(ETypeOfGetriebeAbschirmung? typeOfGetriebeAbschirmung, double oberflaecheGehaeuse)
        {
            switch (typeOfGetriebeAbschirmung)
            {
                case ETypeOfGetriebeAbschirmung.offenesGetriebe:
                    return 0.0;
                case ETypeOfGetriebeAbschirmung.teilgeschlossenesGetriebe:
                    return 0.5 / (WaermeUebergangsZahlGehaeuse * oberflaecheGehaeuse);
                case ETypeOfGetriebeAbschirmung.geschlossenesGetriebe:
                    return 1.0 / (WaermeUebergangsZahlGehaeuse * oberflaecheGehaeuse);
            }
            return null;
        }

        /// <summary>
        /// Nominal power P = M · 2π · n / 60 [W] from speed and torque of one gear; the torque of
        /// the other gear follows from the same power, M2 = M1 · n1 / n2.
        /// </summary>
        public static double? CalcGetriebeNennLeistung(double? drehzahl, double? drehmoment, double? drehzahlGegenrad, out double? drehmomentGegenrad)
        {
            drehmomentGegenrad = CalcDrehmoment(drehmoment, drehzahl, drehzahlGegenrad);
            if (!drehzahl.HasValue || !drehmoment.HasValue)
                return null;
            return drehmoment.Value * 2.0 * Math.PI * drehzahl.Value / 60.0;
        }

        /// <summary>
        /// Torques of pinion and wheel from the power: M = P · 60 / (2π · n).
        /// </summary>
        public static void CalcDrehmoment(double? getriebeNennleistung, double? drehzahlRitzel, double? drehzahlRad, out double? drehmomentRitzel, out double? drehmomentRad)
        {
            drehmomentRitzel = !getriebeNennleistung.HasValue || !drehzahlRitzel.HasValue || drehzahlRitzel.Value == 0 ? (double?)null : getriebeNennleistung.Value * 60.0 / (2.0 * Math.PI * drehzahlRitzel.Value);
            drehmomentRad = !getriebeNennleistung.HasValue || !drehzahlRad.HasValue || drehzahlRad.Value == 0 ? (double?)null : getriebeNennleistung.Value * 60.0 / (2.0 * Math.PI * drehzahlRad.Value);
        }

        /// <summary>
        /// Torque at the other speed for the same power: M2 = M1 · n1 / n2. Example: 2 N·m at
        /// 1000 1/min give 4 N·m at 500 1/min.
        /// </summary>
        public static double? CalcDrehmoment(double? drehmoment, double? drehzahl, double? drehzahlNeu)
        {
            if (!drehmoment.HasValue || !drehzahl.HasValue || !drehzahlNeu.HasValue || drehzahlNeu.Value == 0)
                return null;
            return drehmoment.Value * drehzahl.Value / drehzahlNeu.Value;
        }
    }
}
