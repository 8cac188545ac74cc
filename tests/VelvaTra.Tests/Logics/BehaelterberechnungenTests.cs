using System;
using Telvibex.Common.Logics;
using Xunit;

namespace VelvaTra.Tests.Logics
{
    public class BehaelterberechnungenTests
    {
        // Ω = H · (3 · (1 − 0.16))^¼ / sqrt(1000 · 10) = 2000 · 1.25994 / 100 = 25.199.
        [Fact]
        public void Schlankheitsgrad()
        {
            Assert.Equal(25.1988, Behälterberechnungen.CalcSchlankheitsGrad_Atomar(2000, 0.4, 2000, 10).Value, 4);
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
