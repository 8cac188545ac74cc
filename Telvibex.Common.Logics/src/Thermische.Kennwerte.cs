/*
 * Computes thermal characteristics for plastic gears from nullable inputs, and each method returns
 * null as soon as a required input is missing instead of throwing. A shared static dictionary
 * holds guide values for the heat penetration coefficient, keyed by lists of materials.
 * CalcWaermeeindringZahl derives the same coefficient from density, thermal conductivity and
 * specific heat capacity. CalcWaermeUebergangsFlaeche and CalcWaermeUebergangszahl work from the
 * same gear geometry, with the helix angle given in degrees. The methods share no state, so they
 * can be called in any order.
 */
using System.Collections.Generic;

namespace Telvibex.Common.Logics
{
    public abstract class ThermischeKennwerte
    {
        protected ThermischeKennwerte()
        {
        }

        /// <summary>
        /// Each key is a whole string listing materials separated by "; ", so a lookup hits only
        /// when the caller passes that exact text, not a single material such as "PA66". The field
        /// is public, static and not read-only, so any caller can change the shared table.
        /// </summary>
        public static Dictionary<string, double> OrientierungsWerteWaermeeindringzahl = new Dictionary<string, double>
        {
          // Kuststoff-Kunststoffpaarungen
          {"PA6; PA6G; PA66; PA610; PA612; TPU (Shore > 55D)", 0.7},
          {"PA12; PA11", 0.9},
          {"PBT; PET; PP", 0.6},
          {"POM-Cop.", 0.8},
          {"PEEK", 0.6},
          {"PTFE", 0.9},
          {"PVDF", 0.6},
          {"PE (Dichte ≥ 0,95 g/cm3); PE-UHMW", 0.8},
          {"HGW2081; HGW2082; PF71; PF74", 0.8},
        };

        /// <summary>
        /// Returns sqrt(dichte · waermeleitZahl · spezifischeWaermekapazitaet); for example 1000,
        /// 0.25 and 2000 give sqrt(500000) ≈ 707.1. A negative product makes Math.Sqrt return NaN,
        /// not null.
        /// </summary>
        public static double? CalcWaermeeindringZahl(
            double? dichte,
            double? waermeleitZahl,
            double? spezifischeWaermekapazitaet)
        {
            if (!dichte.HasValue || !waermeleitZahl.HasValue || !spezifischeWaermekapazitaet.HasValue)
            {
                return null;
            }
            return System.Math.Sqrt(dichte.Value * waermeleitZahl.Value * spezifischeWaermekapazitaet.Value);
        }

        public static double? CalcWaermeUebergangsFlaeche(
            double? normalModul,
            int? radZahl,
            int? zaehneZahl,
            double? zahnBreite,
            double? schraegungsWinkel)
        {
            double? result;
            // radZahl is the only optional input, and the other four are required.
            if (!normalModul.HasValue ||  !zaehneZahl.HasValue || ! zahnBreite.HasValue || !schraegungsWinkel.HasValue)
            {
                result = null;
                return result;
            }
            if (!radZahl.HasValue)
            {
                // A missing wheel count is treated as one wheel.
                radZahl = 1;
            }
            double num;
            // Example: modul 2, 20 teeth, width 10, helix 0° and one wheel give a circumference of
            // π·2·20 ≈ 125.66. Dividing by cos 0 = 1 and by 1e6 gives ≈ 1.2566e-4, and multiplying
            // by 2.25·2/1 + 2.43·10 = 28.8 yields ≈ 0.00362.
            double teilkreisUmfang = 3.1415926535897931 * normalModul.Value * zaehneZahl.Value;
            // Multiplying by the nullable radZahl keeps the value as double?, so the rest of the
            // arithmetic stays nullable.
            double? gesamtUmfang = teilkreisUmfang * radZahl;
            // The angle is converted from degrees to radians before Math.Cos, and the same
            // conversion is done again for the second factor below.
            double cosSchraegung = System.Math.Cos(schraegungsWinkel.Value * 3.1415926535897931 / 180.0);
            result = gesamtUmfang / cosSchraegung;
            num = 1000000.0;
            result = result / num;
            num = 2.25 * normalModul.Value / System.Math.Cos(schraegungsWinkel.Value * 3.1415926535897931 / 180.0) + 2.43 * zahnBreite.Value;
            return result * num;
        }

        public static double? CalcWaermeUebergangszahl(
            double? teilkreisGeschwindigkeit,
            int? zaehneZahl,
            double? normalModul,
            double? umgebungstempGetriebe,
            double? schraegungsWinkel)
        {
            // All five inputs are required, and any one that is missing gives null.
            if (!teilkreisGeschwindigkeit.HasValue || !zaehneZahl.HasValue || !normalModul.HasValue || !umgebungstempGetriebe.HasValue || !schraegungsWinkel.HasValue)
            {
                return null;
            }
            double geschwindigkeit = teilkreisGeschwindigkeit.Value;
            int zaehne = zaehneZahl.Value;
            // The ambient temperature is shifted by 273 into Kelvin, and this value feeds the
            // viscosity term, the regime number and all three correlations.
            double temperaturKelvin = umgebungstempGetriebe.Value + 273.0;
            double viskositaet = 4.2e-006 * System.Math.Pow(temperaturKelvin / 100.0, 2.5) / (1.1 + temperaturKelvin / 100.0);
            // The estimate is modul·v/cos β, scaled by 1/1000 and divided by the viscosity term,
            // then raised to the power 0.8.
            double zahnzahlSchaetzung = 0.003 * System.Math.Pow(normalModul.Value * geschwindigkeit / System.Math.Cos(schraegungsWinkel.Value * 3.1415926535897931 / 180.0) / 1000.0 / viskositaet, 0.8);
            double? wirksameZahnzahl;
            // Clamps the estimate to the range 1 to zaehne: 0.4 becomes 1, 7.3 with 20 teeth stays
            // 7.3, and 35 with 20 teeth becomes 20.
            if (zahnzahlSchaetzung < 1.0)
            {
                wirksameZahnzahl = new double?(1.0);
            }
            else if (zahnzahlSchaetzung < zaehne)
            {
                wirksameZahnzahl = new double?(zahnzahlSchaetzung);
            }
            else
            {
                wirksameZahnzahl = new double?(zaehne);
            }
            // The characteristic length is the pitch-circle arc over the effective teeth,
            // π·m·z_eff/cos β, scaled by 1/1000.
            double laenge = 3.1415926535897931 * normalModul.Value * wirksameZahnzahl.Value / System.Math.Cos(schraegungsWinkel.Value * 3.1415926535897931 / 180.0) / 1000.0;
            // kennzahl picks one of the three correlations below, split at 0.005 and 0.5. All
            // three have the form c·(T/100)^a·(v^n/laenge)^k and differ only in the constant and
            // the exponents.
            double kennzahl = laenge * geschwindigkeit * System.Math.Pow(0.01 * temperaturKelvin, -1.8);
            double? waermeUebergangszahl;
            if (kennzahl < 0.005)
            {
                waermeUebergangszahl = new double?(4.15 * System.Math.Pow(temperaturKelvin / 100.0, -0.06) * System.Math.Pow(System.Math.Pow(geschwindigkeit, 1.0) / laenge, 0.5));
            }
            else if (kennzahl < 0.5)
            {
                waermeUebergangszahl = new double?(10.0 * System.Math.Pow(temperaturKelvin / 100.0, -0.36) * System.Math.Pow(System.Math.Pow(geschwindigkeit, 2.0) / laenge, 0.33));
            }
            else
            {
                waermeUebergangszahl = new double?(11.0 * System.Math.Pow(temperaturKelvin / 100.0, -0.6) * System.Math.Pow(System.Math.Pow(geschwindigkeit, 4.0) / laenge, 0.2));
            }
            return waermeUebergangszahl;
        }
    }
}
