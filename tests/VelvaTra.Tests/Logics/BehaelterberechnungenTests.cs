using System;
using Telvibex.Common.Logics;
using Xunit;

namespace VelvaTra.Tests.Logics
{
    public class BehaelterberechnungenTests
    {
        // Water 1.0 g/cm³, 2000 mm: p = 9.81 · 2000 = 19 620 N/m²; 0.5 % at 1000 N/mm² allow
        // 5 N/mm²; D 2000 mm: s = 0.01962 · 2000 / (2 · 5) = 3.924 mm, where the hoop stress is 5.
        [Fact]
        public void Mindestwanddicke_AusDurchmesserDichteFuellhoehe()
        {
            double? druck = Behälterberechnungen.MaxWanddruck_Npm2(1.0, 2000);
            Assert.Equal(19620.0, druck.Value, 6);
            double zulSpannung = Deformationskennwerte.CalcZulaessigeSpannung_Zug(0.5, 1000);
            Behälterberechnungen.BerechnungMindestwanddicke(2000, druck.Value, 1.0, zulSpannung, out double? wanddicke);
            Assert.Equal(3.924, wanddicke.Value, 6);
            Assert.Equal(5.0, Behälterberechnungen.Calculation_MaximaleSpannung("", druck, 2000, 1.0, wanddicke).Value, 6);
        }

        // Ω = H · (3 · (1 − 0.16))^¼ / sqrt(1000 · 10) = 2000 · 1.25994 / 100 = 25.199.
        [Fact]
        public void Schlankheitsgrad()
        {
            Assert.Equal(25.1988, Behälterberechnungen.CalcSchlankheitsGrad_Atomar(2000, 0.4, 2000, 10).Value, 4);
        }

        // Ω 8.4: the bracket Ω − ξ − e^−ξ (Ω cos ξ + (Ω − 1) sin ξ) peaks at ξ = 2.3524, so for
        // H 840 the highest stress lies 2.3524 · 840 / 8.4 = 235.24 mm above the bottom.
        [Fact]
        public void OrdinateDerMaximalspannung()
        {
            Assert.Equal(235.24, Behälterberechnungen.CalculationOrdinateDerMaximalSpannung(840, 8.4).Value, 1);
        }

        // The iteration ends in a fixed point: k = f(ξ_max) / Ω for the Ω of the thickness k · s,
        // at ξ_max the derivative −1 + e^−ξ (cos ξ + (2Ω − 1) sin ξ) vanishes, and k < 1.
        [Fact]
        public void Iteration_KorrekturfaktorIstFixpunkt()
        {
            double? druck = Behälterberechnungen.MaxWanddruck_Npm2(1.0, 2000);
            Behälterberechnungen.BerechnungMindestwanddicke(2000, druck.Value, 1.0, 1.0, out double? wanddicke);
            double? schlankheit = Behälterberechnungen.CalculationSchlankheitsGrad(2000, 0.4, druck, 2000, wanddicke, out double? x, "");
            double k = 1.0;
            Behälterberechnungen.Iteration_Schlankheitsgrad(2000, ref schlankheit, ref k, 2000, druck, 0.4, wanddicke, ref x, "");

            Assert.InRange(k, 0.8, 0.99);
            Assert.Equal(Behälterberechnungen.CalcSchlankheitsGrad_Atomar(2000, 0.4, 2000, k * wanddicke.Value).Value, schlankheit.Value, 6);
            double omega = schlankheit.Value, xi = x.Value * omega / 2000;
            Assert.Equal(0.0, -1 + Math.Exp(-xi) * (Math.Cos(xi) + (2 * omega - 1) * Math.Sin(xi)), 4);
            double f = omega - xi - Math.Exp(-xi) * (omega * Math.Cos(xi) + (omega - 1) * Math.Sin(xi));
            Assert.Equal(f / omega, k, 5);
        }
    }
}
