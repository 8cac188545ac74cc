/*
 * Builds snap-fit springs by hand, runs LogicSchnappverbindung.SnapCalculation on them through
 * Calc and checks named results against closed-form expectations. Biegefeder fills the shared
 * inputs of bending springs, and Querschnittsvarianten feeds four cross-section variants with
 * their correction factor ψ into one theory. Eta gives the friction factor from which the force
 * checks are built. Further tests cover a curved spring, a two-sided torsion spring, a closed
 * cylinder with the latch on the outer part, one input validation and the bead latch's joining
 * angle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvibex.VelvaTra.Logic.Snap;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Validation.GeradeBiegefeder;
using Xunit;
using static Telvibex.Common.Logics.Deformationskennwerte;
using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Tests.Domain
{
    public class SnapCalculationTests
    {
        // (μ + tan γ) / (1 − μ·tan γ)
        private static double Eta(double μ, double winkelGrad)
        {
            // Example: μ 0.3 at 30° gives tan 0.5774 and 0.8774/0.8268 ≈ 1.061, at 45° it gives
            // 1.3/0.7 ≈ 1.857, so the Lösekraft over Fügekraft checks below expect about 1.750.
            var t = Math.Tan(winkelGrad * Math.PI / 180);
            return (μ + t) / (1 - μ * t);
        }

        /// <summary>
        /// Throws unless exactly one result has the name, and the cast needs ValueVon to hold a
        /// double.
        /// </summary>
        private static double Wert(List<Result> results, string name) => (double)results.Single(m => m.Name == name).ValueVon;

        private static List<Result> Calc(ETypeOfFederElement type, FederElementBase federElement)
        {
            // Every calculation check goes through here, and the calculation must report success
            // before its results are read.
            var project = new SnapProject { TypeOfFederElement = type, FederElement = federElement };
            var results = new List<Result>();
            Assert.True(LogicSchnappverbindung.SnapCalculation(project, results));
            return results;
        }

        private static T Biegefeder<T>(T feder, double rastWippLänge = 20) where T : BiegeFeder
        {
            // A 4 and H 2, a trapezoid latch of 30° joining and 45° release, snap height 2,
            // friction 0.3 and secant modulus 2000 are the constants used in the expected formulas
            // of the theory below.
            feder.Querschnitt = new QRechteck { A = 4, H = 2 };
            feder.RastElement = new TrapezRaste { FügeWinkel = 30, LöseWinkel = 45 };
            feder.SchnappHöhe = 2;
            feder.ReibungsKoeffizient = 0.3;
            feder.SekantenEModul = 2000;
            // Only straight springs have RastWippLänge; the theory passes the same value again as
            // l, and the 90° variant uses 15.
            if (feder is GeradeBiegeFeder gerade) gerade.RastWippLänge = rastWippLänge;
            return feder;
        }

        public static IEnumerable<object[]> Querschnittsvarianten()
        {
            // ψ per variant: height or width ratio 0.5 at the hook, two equal steps, 90° with leg 5 at lever 15
            double v = 0.5;
            // With v 0.5 the linear height decrease gives 24·(1 + 0.6931 − 1.5 − 0.125) − 1 ≈
            // 0.635.
            yield return new object[] { ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme,
                Biegefeder(new BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme { HöheAmHaken = 1 }), 20.0,
                3 / Math.Pow(1 - v, 3) * (2 * v - Math.Log(v) - 1.5 - 0.5 * v * v) - 1 };
            yield return new object[] { ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme,
                Biegefeder(new BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme { BreiteAmHaken = 2 }), 20.0,
                3 / Math.Pow(1 - v, 3) * (0.5 - 2 * v + v * v * (1.5 - Math.Log(v))) - 1 };
            // Two equal steps give 6·(2 − 4 + ln 2 + 1.5) − 1 ≈ 0.159.
            yield return new object[] { ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen,
                Biegefeder(new BfQSchnittGestaltGleichbleibend_GleicheAbsätze { AnzahlAbsätze = 2 }), 20.0,
                6.0 * (2 - 4 + Math.Log(2) + 1.5) - 1 };
            // For the angled spring ψ is 1, so with l 15 the expected strain is 600/(2·225) ≈
            // 1.333 %.
            yield return new object[] { ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt,
                Biegefeder(new BfQuerschnittGleichbleibend90GradAbgewinkelt { Schenkellänge = 5 }, 15), 15.0, 1.0 };
        }

        [Theory]
        [MemberData(nameof(Querschnittsvarianten))]
        public void Querschnittsvarianten_teilen_durch_1_plus_psi(ETypeOfFederElement type, GeradeBiegeFeder feder, double l, double ψ)
        {
            var results = Calc(type, feder);

            // i is 4·2³/12 from the values set for A and H; β is atan(3/l) in degrees, about 8.53°
            // at l 20, and is added to the 30° joining angle in the force formula.
            double i = 32.0 / 12, β = Math.Atan(3.0 / l) * 180 / Math.PI;
            // The factor 1/(1 + ψ) scales both the strain and the joining force, and both are
            // compared to six decimals.
            Assert.Equal(300.0 * 2 / ((1 + ψ) * l * l), Wert(results, "MaxRandfaserDehnung %"), 6);
            Assert.Equal(3 * i * 2 * Eta(0.3, 30 + β) * 2000 / ((1 + ψ) * l * l * l), Wert(results, "Fügekraft"), 6);
        }

        [Fact]
        public void GekruemmteBiegefeder_ohne_Auslenkwinkel()
        {
            var feder = Biegefeder(new BfQuerschnittGleichbleibendGekrümmt { BogenWinkel = 90, Radius = 20 });
            feder.AnzahlFederelemente = 1;

            var results = Calc(ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt, feder);

            Assert.True(Wert(results, "MaxRandfaserDehnung %") > 0);
            // β = 0 for the curved spring: the forces differ only by the friction factors.
            Assert.Equal(Eta(0.3, 45) / Eta(0.3, 30), Wert(results, "Lösekraft") / Wert(results, "Fügekraft"), 6);
        }

        [Fact]
        public void Torsionsfeder_zweiseitig()
        {
            var feder = new TorsionZweiseitig
            {
                Querschnitt = new QKreis { Radius = 1 },
                RastElement = new TrapezRaste { FügeWinkel = 30, LöseWinkel = 45 },
                GrosseTorsionslänge = 6, KleineTorsionslänge = 4, RastWippLänge = 10, LastWippLänge = 8, SchnappHöhe = 2,
                ReibungsKoeffizient = 0.3, SekantenEModul = 2000, QuerkontraktionsZahl = 0.4
            };

            var results = Calc(ETypeOfFederElement.ZweiseitigeTorsionsfeder, feder);

            Assert.True(Wert(results, "MaxRandfaserDehnung %") > 0);
            Assert.True(Wert(results, "Torsions-Kippmoment") > 0);
            // Only the force ratio is pinned down exactly; for the strain and the tilting moment
            // the test checks just that they are positive.
            Assert.Equal(Eta(0.3, 45) / Eta(0.3, 30), Wert(results, "Lösekraft") / Wert(results, "Fügekraft"), 6);
        }

        private static IsotroperKunststoff Kunststoff()
        {
            // A new instance per call, so inner and outer part never share one material object;
            // SetRechnEModul sets the calculation modulus 1500 next to E0 2500.
            var kunststoff = new IsotroperKunststoff { E0Modul = 2500, QuerkontraktionsZahlE0Modul = 0.4 };
            kunststoff.SetRechnEModul(1500);
            return kunststoff;
        }

        // The latch at the inner part: SnapInteractorTests.ClosedCylinder_Calculates.
        [Fact]
        public void Zylinder_geschlossen_Rastelement_am_Aussenteil()
        {
            // The variable has the base type; the parts meet at diameter 20, the inner part's
            // outer and the outer part's inner diameter.
            ZylinderGeschlossen zylinder = new ZylinderGeschlossenRastelementAmAussenteil();
            zylinder.InnenTeil.InnenDurchmesser = 10;
            zylinder.InnenTeil.AussenDurchmesser = 20;
            zylinder.InnenTeil.Werkstoff = Kunststoff();
            zylinder.InnenTeil.TypeOfDeformationsTyp = ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit;
            zylinder.AussenTeil.InnenDurchmesser = 20;
            zylinder.AussenTeil.AussenDurchmesser = 30;
            zylinder.AussenTeil.Werkstoff = Kunststoff();
            zylinder.AussenTeil.TypeOfDeformationsTyp = ETypeOfDeformationsTyp.Zähhart_BegrenzteVerformbarkeit;
            zylinder.RastElement = new TrapezRaste { FügeWinkel = 30, LöseWinkel = 45 };
            zylinder.SchnappHöhe = 0.25;
            zylinder.RastWippLänge = 5;
            zylinder.ReibungsKoeffizient = 0.3;

            var results = Calc(ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil, zylinder);

            // The undercut 2·0.25 on the joint diameter 20 is shared out between strain and compression.
            Assert.Equal(100 * 0.5 / 20, Wert(results, "UmfangsDehnung %") + Wert(results, "UmfangsStauchung %"), 6);
            Assert.True(Wert(results, "Fügekraft") > 0);
            Assert.Equal(Eta(0.3, 45) / Eta(0.3, 30), Wert(results, "Lösekraft") / Wert(results, "Fügekraft"), 6);
        }

        [Fact]
        public void Validierung_meldet_Rastwipplaenge_null()
        {
            // RastWippLänge 0 is the rule being broken; the validation must both return the
            // message and hand it to OnInvalidInfo.
            var feder = Biegefeder(new BfQuerschnittGleichbleibend(), rastWippLänge: 0);
            string gemeldet = null;
            var validation = new BfQuerschnittGleichbleibendInputValidation(feder) { OnInvalidInfo = m => gemeldet = m };

            var info = validation.InputsValidation();

            Assert.Equal(VelvaTra.Language.Properties.Resources.l__Rast_Wipplänge__muss_gr_0_mm_sein, info);
            Assert.Equal(info, gemeldet);
        }

        // The angle itself comes through SnapInteractorTests.Wulstraste_AngleFromItsInputs_GivesTheForces.
        [Fact]
        public void Wulstraste_Fuegewinkel_zu_hohe_Schnapphoehe()
        {
            // Both inputs 2 give no angle, only an info text that names 1,250.
            var result = LogicRastElemente.CalcFügeWinkelWulstraste(2, 2, out string info);

            Assert.Null(result);
            // The decimal point is turned into a comma first, so the check holds under either
            // decimal separator.
            Assert.Contains("1,250", info.Replace('.', ','));
        }
    }
}
