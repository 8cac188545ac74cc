/*
 * Sizing of a standing cylindrical plastic tank under the hydrostatic pressure of its liquid.
 * The hoop stress of the free wall is the boiler formula σ = p · D / (2 · s). Where the wall is
 * built into the bottom, the bottom holds the wall back and the highest hoop stress lies at the
 * ordinate x above the bottom (shell theory of the cylindrical tank with built-in edge,
 * Timoshenko): σ(x) = γ · R / s · [H − x − e^(−βx) · (H · cos βx + (H − 1/β) · sin βx)],
 * β⁴ = 3 · (1 − ν²) / (R² · s²). The slenderness Ω = β · H decides how much the bottom helps; the
 * stress correction factor k = σ_max / σ(bottom, free wall) ≤ 1 scales the wall thickness, which
 * in turn changes Ω, so the callers iterate. Units: density g/cm³, heights, diameter and wall
 * thickness mm, pressure N/m², stresses N/mm².
 */
using System;

namespace Telvibex.Common.Logics
{
    public abstract class Behälterberechnungen
    {
        protected Behälterberechnungen()
        {
        }

        /// <summary>
        /// Hydrostatic pressure at the bottom p = ρ · g · h [N/m²]: ρ [g/cm³] · 1000 kg/m³ ·
        /// 9.81 m/s² · h [mm] / 1000. Example: water 1.0 and 2000 mm give 19 620 N/m².
        /// </summary>
        public static double? MaxWanddruck_Npm2(double? dichteFlüssigkeit, int? füllHöhe)
        {
            if (!dichteFlüssigkeit.HasValue || !füllHöhe.HasValue)
                return null;
            return dichteFlüssigkeit.Value * 9.81 * füllHöhe.Value;
        }

        /// <summary>
        /// Minimum wall thickness s = k · p · D / (2 · σ_zul) [mm] with p converted to N/mm².
        /// Example: D 2000, 19 620 N/m², k 1 and 5 N/mm² give 3.924 mm.
        /// </summary>
        public static void BerechnungMindestwanddicke(double durchmesser, double innenDruck_Npm2, double korrekturFaktor, double zulässigeSpannung, out double? mindestWanddicke)
        {
            mindestWanddicke = korrekturFaktor * innenDruck_Npm2 * 1.0e-6 * durchmesser / (2.0 * zulässigeSpannung);
        }

        /// <summary>
        /// Highest hoop stress σ = k · p · D / (2 · s) [N/mm²].
        /// </summary>
        public static double? Calculation_MaximaleSpannung(string contextInfo, double? wanddruck_Npm2, double? durchmesser, double? korrekturFaktor, double? wanddicke)
        {
            if (!wanddruck_Npm2.HasValue || !durchmesser.HasValue || !korrekturFaktor.HasValue || !wanddicke.HasValue)
                return null;
            return korrekturFaktor.Value * wanddruck_Npm2.Value * 1.0e-6 * durchmesser.Value / (2.0 * wanddicke.Value);
        }

        /// <summary>
        /// Slenderness Ω = β · H = H · (3 · (1 − ν²))^¼ / sqrt(R · s). Example: H 2000, ν 0.4,
        /// D 2000, s 10 give 2000 · 1.2599 / 100 ≈ 25.2.
        /// </summary>
        public static double? CalcSchlankheitsGrad_Atomar(int? füllHöhe, double? querkontraktionsZahl, double? durchmesser, double? wanddicke)
        {
            if (!füllHöhe.HasValue || !querkontraktionsZahl.HasValue || !durchmesser.HasValue || !wanddicke.HasValue)
                return null;
            double beta = Math.Pow(3.0 * (1.0 - querkontraktionsZahl.Value * querkontraktionsZahl.Value), 0.25) / Math.Sqrt(0.5 * durchmesser.Value * wanddicke.Value);
            return beta * füllHöhe.Value;
        }

        /// <summary>
        /// Ordinate x [mm] above the bottom where the hoop stress is highest: x = ξ_max · H / Ω,
        /// where ξ_max = β · x maximises the bracket of the shell solution.
        /// </summary>
        public static double? CalculationOrdinateDerMaximalSpannung(int? füllHöhe, double? schlankheitsGrad)
        {
            if (!füllHöhe.HasValue || !schlankheitsGrad.HasValue || schlankheitsGrad.Value <= 0)
                return null;
            return SucheMaximum(schlankheitsGrad.Value, out double _) * füllHöhe.Value / schlankheitsGrad.Value;
        }

        /// <summary>
        /// Slenderness of the wall thickness and, in x, the ordinate of the highest stress. The
        /// pressure is not needed: both depend on the geometry alone.
        /// </summary>
        public static double? CalculationSchlankheitsGrad(double? durchmesser, double? querkontraktionsZahl, double? wanddruck_Npm2, int? füllHöhe, double? wanddicke, out double? ordinateMaxSpannung, string logContextInfo)
        {
            double? schlankheitsGrad = CalcSchlankheitsGrad_Atomar(füllHöhe, querkontraktionsZahl, durchmesser, wanddicke);
            ordinateMaxSpannung = CalculationOrdinateDerMaximalSpannung(füllHöhe, schlankheitsGrad);
            return schlankheitsGrad;
        }

        /// <summary>
        /// Fixed-point iteration of the stress correction factor: k = σ_max / σ_bottom from Ω, the
        /// thickness k · s (s being the thickness for k = 1), Ω and x of that thickness, until k
        /// changes by less than 1e−6 (at most 100 steps). Without the inputs nothing changes.
        /// </summary>
        public static void Iteration_Schlankheitsgrad(double? durchmesser, ref double? schlankheitsGrad, ref double korrekturFaktor, int? füllHöhe, double? wanddruck_Npm2, double? querkontraktionsZahl, double? mindestWanddicke, ref double? ordinateMaxSpannung, string logContextInfo)
        {
            if (!durchmesser.HasValue || !schlankheitsGrad.HasValue || !füllHöhe.HasValue || !querkontraktionsZahl.HasValue || !mindestWanddicke.HasValue)
                return;
            for (int i = 0; i < 100; i++)
            {
                SucheMaximum(schlankheitsGrad.Value, out double bezogeneSpannung);
                double neuerFaktor = bezogeneSpannung / schlankheitsGrad.Value;
                schlankheitsGrad = CalcSchlankheitsGrad_Atomar(füllHöhe, querkontraktionsZahl, durchmesser, neuerFaktor * mindestWanddicke.Value);
                ordinateMaxSpannung = CalculationOrdinateDerMaximalSpannung(füllHöhe, schlankheitsGrad);
                bool konvergiert = Math.Abs(neuerFaktor - korrekturFaktor) < 1.0e-6;
                korrekturFaktor = neuerFaktor;
                if (konvergiert)
                    break;
            }
        }

        /// <summary>
        /// Hoop stress bracket in units of 1/β: f(ξ) = Ω − ξ − e^(−ξ) · (Ω · cos ξ + (Ω − 1) · sin ξ).
        /// </summary>
        private static double BezogeneRingspannung(double schlankheitsGrad, double xi)
        {
            return schlankheitsGrad - xi - Math.Exp(-xi) * (schlankheitsGrad * Math.Cos(xi) + (schlankheitsGrad - 1.0) * Math.Sin(xi));
        }

        /// <summary>
        /// ξ in [0, Ω] with the largest f(ξ): a grid of 1000 steps, then golden-section search in
        /// the steps around the best grid point. fMax returns f there.
        /// </summary>
        private static double SucheMaximum(double schlankheitsGrad, out double fMax)
        {
            const int schritte = 1000;
            double h = schlankheitsGrad / schritte;
            int besterSchritt = 0;
            for (int i = 1; i <= schritte; i++)
            {
                if (BezogeneRingspannung(schlankheitsGrad, i * h) > BezogeneRingspannung(schlankheitsGrad, besterSchritt * h))
                    besterSchritt = i;
            }
            double a = Math.Max(0.0, (besterSchritt - 1) * h), b = Math.Min(schlankheitsGrad, (besterSchritt + 1) * h);
            double g = (Math.Sqrt(5.0) - 1.0) / 2.0;
            while (b - a > 1.0e-10 * Math.Max(1.0, schlankheitsGrad))
            {
                double c = b - g * (b - a), d = a + g * (b - a);
                if (BezogeneRingspannung(schlankheitsGrad, c) > BezogeneRingspannung(schlankheitsGrad, d))
                    b = d;
                else
                    a = c;
            }
            double xi = 0.5 * (a + b);
            fMax = BezogeneRingspannung(schlankheitsGrad, xi);
            return xi;
        }
    }
}
