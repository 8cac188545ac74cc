/*
 * Snap-fit jobs through SnapInteractor and the view models as MainViewSnap joins them: a project
 * made like the new-project wizard makes it, inputs entered, the cross-section chosen, validated,
 * calculated, saved and opened (also from a 1.0 file), the dependency chart's values, and the
 * friction and strain dialogs' calculations as SnapUiHelper fills them.
 * Expected values are worked by hand from the textbook formulas of the snap-fit design rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using Newtonsoft.Json.Linq;
using Prism.Events;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.PrismServices;
using VelvaTra.Shared.Common;
using VelvaTra.Shared.Wpf.Deformation.ViewModels;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Prism;
using VelvaTra.Snap.Ui;
using VelvaTra.Snap.Ui.Provider;
using VelvaTra.Snap.Ui.ViewModels;
using VelvaTra.Snap.Ui.ViewModels.Calculations;
using VelvaTra.Snap.Ui.ViewModels.Graphics;
using VelvaTra.Snap.Validation;
using Xunit;
using static Telvibex.Common.Logics.Deformationskennwerte;
using static Telvibex.Common.Logics.LogicDefinitions;
using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Tests.Snap
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another. These tests share
    /// PrismServiceManager.Instance, ProjectViewModel.Instance and the event aggregator.
    /// </summary>
    [Collection("Snap")]
    public class SnapInteractorTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so a new demo provider is registered before
        /// every test.
        /// </summary>
        public SnapInteractorTests()
        {
            // as Bootstrapper.RegisterTypes does
            PrismServiceManager.Instance.RegisterInstance(new SnapDemoVersionProvider());
        }

        // bending spring: b = 5, h = 2, snap height f = 1.5, lever l = 20, E = 1200, μ = 0.3,
        // joining angle 30°, release angle 45°
        private static double Eta(double mu, double winkelGrad)
        {
            // Math.Tan takes radians, so the angle in degrees is converted first.
            double tan = Math.Tan(winkelGrad * Math.PI / 180);
            // η = (μ + tan α) / (1 − μ · tan α). Example: μ 0.3 at 30° gives 0.87735 / 0.82679 =
            // 1.0611.
            return (mu + tan) / (1 - mu * tan);
        }

        // deflection angle β = atan(1.5·f / l)
        private static readonly double Beta = Math.Atan(1.5 * 1.5 / 20) * 180 / Math.PI;

        /// <summary>
        /// Single throws if no result, or more than one, has the name. That makes a missing or
        /// duplicated result fail the test.
        /// </summary>
        private static double Value(List<Result> results, string name) =>
            (double)results.Single(m => m.Name == name).ValueVon;

        /// <summary>
        /// As MainViewSnap.NewProject: the wizard's project (spring type, latch, material pairing,
        /// name) is cloned and handed to the interactor; the inputs are then entered as the views do.
        /// </summary>
        private static SnapProject NewProject(SnapInteractor interactor, ETypeOfFederElement type, ETypeOfRastelement rastElement)
        {
            interactor.SetAsDemoVersion(false);
            var wizard = new NewProjectWizardViewModel();
            wizard.SnapProject.TypeOfFederElement = type;
            // The spring-element instance must match the chosen type, because the tests cast
            // FederElement to the concrete class.
            wizard.SnapProject.FederElement = SnapUiHelper.CreateFederElementInstance(type);
            wizard.TypeOfWstKombination = ETypeOfWerkstoffKombination.GleicheKunststoffe;
            wizard.SnapProject.UpdateRastElement(rastElement);
            wizard.ProjektBezeichnung = "Schnapphaken";

            var project = wizard.SnapProject.Clone();
            project.FederElement.CheckAndUpdateWerkstoffReferences(false);
            interactor.CreateNewProject(project);
            // The tests edit this returned instance in place. SetTheQuerschnitt_ExecuteCalculation
            // gets no project, yet it calculates with those edits, so this is the interactor's own
            // project.
            return interactor.GetProjectInstance();
        }

        private static SnapProject NewBiegefeder(SnapInteractor interactor, out List<Result> results)
        {
            var project = NewProject(interactor, ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße, ETypeOfRastelement.Trapezraste);
            var bf = (BfQuerschnittGleichbleibend)project.FederElement;
            bf.SekantenEModul = 1200;
            bf.SchnappHöhe = 1.5;
            bf.RastWippLänge = 20;
            bf.ReibungsKoeffizient = 0.3;
            bf.ZulässigeDehnung = 3;
            bf.RastElement.FügeWinkel = 30;
            bf.RastElement.LöseWinkel = 45;
            // Choosing the cross-section also runs the calculation and returns the result list.
            // With b 5 and h 2, I = 5 · 8 / 12 = 3.333, and 3 · I · f · E / l³ = 3 · 3.333 · 1.5 ·
            // 1200 / 8000 = 2.25 N before friction.
            results = interactor.SetTheQuerschnitt_ExecuteCalculation(new QRechteck { A = 5, H = 2 });
            return project;
        }

        [Fact]
        public void NewStraightBendingSpring_WithinDemoLimits_CalculatesStrainAndForces()
        {
            var interactor = new SnapInteractor();
            var project = NewBiegefeder(interactor, out var results);

            var demo = PrismServiceManager.Instance.Resolve<SnapDemoVersionProvider>();
            Assert.True(demo.IsDemoVersion);
            // The callback ignores the messages. Only the returned true, meaning all inputs are
            // within the demo limits, is checked.
            Assert.True(demo.CheckAllProjectValuesAgainstDemoVersion(project, ETypeOfQuerschnitt.Rechteck, (info, q) => { }));

            // ε = 1.5·h·f / l² = 1.125 %; F = 3·I·f·η·E / l³ with I = b·h³/12
            Assert.Equal(1.125, Value(results, RESULT_MaxRandfaserDehnungProzent), 6);
            // Example of the strain: 1.5 · 2 · 1.5 / 400 = 1.125 %. β = atan(0.1125) ≈ 6.42° is
            // added to the 30° joining angle and taken from the 45° release angle before η is
            // formed.
            Assert.Equal(2.25 * Eta(0.3, 30 + Beta), Value(results, RESULT_Fügekraft), 6);
            Assert.Equal(2.25 * Eta(0.3, 45 - Beta), Value(results, RESULT_Lösekraft), 6);
        }

        [Fact]
        public void TorsionSpring_Calculates()
        {
            var interactor = new SnapInteractor();
            var project = NewProject(interactor, ETypeOfFederElement.EinseitigeTorsionsfeder, ETypeOfRastelement.Trapezraste);
            var tf = (TorsionEinseitig)project.FederElement;
            tf.SekantenEModul = 1200;
            tf.QuerkontraktionsZahl = 0.35;
            tf.SchnappHöhe = 1.5;
            tf.RastWippLänge = 10;
            tf.LastWippLänge = 10;
            tf.Torsionslänge = 15;
            tf.ReibungsKoeffizient = 0.3;
            tf.ZulässigeDehnung = 3;
            tf.RastElement.FügeWinkel = 30;
            tf.RastElement.LöseWinkel = 45;

            var results = interactor.SetTheQuerschnitt_ExecuteCalculation(new QKreis { Radius = 2 });

            // φ = asin(f / l), It = π·r⁴/2, G = E / (2·(1 + ν)), M = φ·It·G / lt
            double moment = Math.Asin(0.15) * Math.PI * 16 / 2 * 1200 / 2.7 / 15;
            Assert.Equal(moment, Value(results, RESULT_TorsionsKippmoment), 6);
            // The tipping moment divided by the lever length 10 gives the deflection force.
            Assert.Equal(moment / 10, Value(results, RESULT_AuslenkkraftFürKippbewegung), 6);
            // Unlike the bending spring, the torsion spring's friction factor uses the plain 30°
            // and 45° angles, with no deflection angle added.
            Assert.Equal(moment * Eta(0.3, 30) / 10, Value(results, RESULT_Fügekraft), 6);
            Assert.Equal(moment * Eta(0.3, 45) / 10, Value(results, RESULT_Lösekraft), 6);
            // The strain is only required to be positive here.
            Assert.True(Value(results, RESULT_MaxRandfaserDehnungProzent) > 0);
        }

        [Fact]
        public void ClosedCylinder_Calculates()
        {
            var interactor = new SnapInteractor();
            var project = NewProject(interactor, ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil, ETypeOfRastelement.Trapezraste);
            var zylinder = (ZylinderGeschlossenRastelementAmInnenteil)project.FederElement;
            var kunststoff = (IsotroperKunststoff)zylinder.InnenTeil.Werkstoff;
            // The inner part gets E0 1400 and a calculation modulus of 1200. Its plastic's Poisson
            // ratio is set on the material object itself.
            zylinder.InnenTeil.SetE0Modul_oder_EModul(null, 1400);
            zylinder.InnenTeil.SetRechnEModul(1200);
            kunststoff.QuerkontraktionsZahlE0Modul = 0.35;
            zylinder.InnenTeil.InnenDurchmesser = 10;
            zylinder.InnenTeil.AussenDurchmesser = 20;
            zylinder.InnenTeil.TypeOfDeformationsTyp = ETypeOfDeformationsTyp.Zähhart_BegrenzteVerformbarkeit;
            zylinder.AussenTeil.InnenDurchmesser = 20;
            zylinder.AussenTeil.AussenDurchmesser = 30;
            zylinder.SchnappHöhe = 0.5;
            zylinder.RastWippLänge = 10;
            zylinder.ReibungsKoeffizient = 0.3;
            zylinder.RastElement.FügeWinkel = 30;
            zylinder.RastElement.LöseWinkel = 45;

            // Here the project is passed in, not a cross-section. This is the calculation entry
            // point for elements whose geometry sits on their parts.
            var results = interactor.SetProject_ExecuteCalculation(project);

            // the undercut 2·f = 1 on the joint diameter 20 is shared between stretching the
            // outer and compressing the inner part: 100·1/20 = 5 %
            Assert.Equal(5, Value(results, RESULT_UmfangsdehnungProzent) + Value(results, RESULT_UmfangsstauchungProzent), 9);
            // same plastic on both sides: the outer part (smaller wall ratio) stretches more
            Assert.True(Value(results, RESULT_UmfangsdehnungProzent) > Value(results, RESULT_UmfangsstauchungProzent));
            // joining and release force differ only by their friction factors
            Assert.Equal(Eta(0.3, 30) / Eta(0.3, 45), Value(results, RESULT_Fügekraft) / Value(results, RESULT_Lösekraft), 9);
        }

        [Fact]
        public void ClosedBall_Calculates()
        {
            var interactor = new SnapInteractor();
            var kugel = (KugelGeschlossen)NewProject(interactor, ETypeOfFederElement.KugelGeschlossen, ETypeOfRastelement.ZylinderUndKugelraste).FederElement;
            kugel.AussenRadius = 12;
            kugel.InnenRadius = 10;
            kugel.KugelDurchmesser = 20;
            kugel.ÖffnungsHöhe = 16;
            kugel.ReibungsKoeffizient = 0.3;
            kugel.SekantenEModul = 1200;
            kugel.QuerkontraktionsZahl = 0.4;

            // The ball's angle comes from its geometry, not from latch angles, which is why no
            // joining or release angle is set.
            var results = interactor.SetProject_ExecuteCalculation(interactor.GetProjectInstance());

            // cos α = h/D = 0.8, ε = 1 − cos α; wall s = 2: q = (π/2 − α)·sqrt((D/s + 1)·sqrt(12·(1 − ν²)))
            // ≈ 5.48 gives the adaptation factor 0.9, and
            // F = π·s·(D − h)·sin α·η·E / (2·(1 − ν)·h·0.9) · sqrt(s·(D + s) / sqrt(3·(1 − ν²)))
            double alpha = Math.Acos(0.8) * 180 / Math.PI;
            // The worked numbers: wall s = 12 − 10 = 2, D − h = 20 − 16 = 4, sin α = 0.6, 1 − ν =
            // 0.6, 1 − ν² = 0.84, s · (D + s) = 2 · 22. The angle is α = acos 0.8 ≈ 36.87°.
            double kraft = Math.PI * 2 * 4 * 0.6 * Eta(0.3, alpha) * 1200 / (2 * 0.6 * 16 * 0.9) * Math.Sqrt(2 * 22 / Math.Sqrt(3 * 0.84));
            // This result is looked up by a string literal, not by a RESULT_ constant.
            Assert.Equal(alpha, Value(results, "FügeBzwLöseWinkel"), 9);
            // Strain 1 − 0.8 = 0.2, which is 20 %.
            Assert.Equal(20, Value(results, RESULT_MaxRandfaserDehnungProzent), 9);
            Assert.Equal(kraft, Value(results, RESULT_Fügekraft), 6);
            // Joining and release use the same angle, so the two forces are equal.
            Assert.Equal(kraft, Value(results, RESULT_Lösekraft), 6);
        }

        [Fact]
        public void SlottedCylinder_Calculates()
        {
            var interactor = new SnapInteractor();
            var zylinder = (ZylinderGeschlitzt)NewProject(interactor, ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt, ETypeOfRastelement.ZylinderUndKugelraste).FederElement;
            zylinder.AussenRadius = 6;
            zylinder.InnenRadius = 4;
            zylinder.ZylinderDurchmesser = 10;
            zylinder.ÖffnungsHöhe = 8;
            zylinder.SchaftHöhe = 6;
            zylinder.Breite = 5;
            zylinder.ReibungsKoeffizient = 0.3;
            zylinder.SekantenEModul = 1200;
            zylinder.QuerkontraktionsZahl = 0.4;
            zylinder.ZulässigeDehnung = 2;

            var results = interactor.SetProject_ExecuteCalculation(interactor.GetProjectInstance());

            // curved beam of the slotted ring: φ0 = 180° − asin(H/2 / ra) = 150°,
            // F = 2·b·t³·(D − h)·η·E / (3·(ra + ri)³·(3φ0 − sin φ0·(4 − cos φ0)))
            double alpha = Math.Acos(0.8) * 180 / Math.PI, phi = 5 * Math.PI / 6;
            // The worked numbers: t = 6 − 4 = 2, so t³ = 8. D − h = 10 − 8 = 2. (ra + ri)³ = 10³ =
            // 1000. φ0 = 180° − asin(3 / 6) = 150° = 5π/6. cos α = 8 / 10 = 0.8 gives the same
            // angle as for the ball.
            double kraft = 2 * 5 * 8 * 2 * Eta(0.3, alpha) * 1200 / (3 * 1000 * (3 * phi - Math.Sin(phi) * (4 - Math.Cos(phi))));
            Assert.Equal(alpha, Value(results, "FügeBzwLöseWinkel"), 9);
            Assert.Equal(kraft, Value(results, RESULT_Fügekraft), 6);
            Assert.Equal(kraft, Value(results, RESULT_Lösekraft), 6);
            // the strain grows in proportion to the undercut D − h = 2: 2 % allowed strain allow 2·2/ε
            Assert.Equal(2 * 2 / Value(results, RESULT_MaxRandfaserDehnungProzent), Value(results, "zulässige Hinterschneidung"), 9);
        }

        [Fact]
        public void SlottedCylinder_OpeningAsHighAsTheOuterDiameter_NamesTheOpeningHeight()
        {
            var interactor = new SnapInteractor();
            var zylinder = (ZylinderGeschlitzt)NewProject(interactor, ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt, ETypeOfRastelement.ZylinderUndKugelraste).FederElement;
            zylinder.AussenRadius = 6;
            zylinder.InnenRadius = 4;
            // A cylinder diameter of 14 differs from the outer diameter 2 · 6 = 12. Only the
            // opening height 12, equal to that outer diameter, is expected to be named.
            zylinder.ZylinderDurchmesser = 14;
            zylinder.ÖffnungsHöhe = 12;
            zylinder.SchaftHöhe = 6;
            zylinder.Breite = 5;

            // Validation runs on its own, without a calculation, and returns the message text, or
            // null when the inputs are valid.
            string invalidInfo = BaseFederElementInputValidation.CreateInputValidationInstance(zylinder).InputsValidation();

            // The expected text is the resource format filled with 12.0, so the message must match
            // exactly.
            Assert.Equal(string.Format(VelvaTra.Language.Properties.Resources.die_Öffnungshöhe__H1__muss_kl_dem_Außen_Durchm__0_0____mm__sein, 12.0), invalidInfo);
        }

        [Fact]
        public void LinearWidthSpring_HalfRingSection_IsAsWideAsItsDiameter()
        {
            var interactor = new SnapInteractor();
            var project = NewProject(interactor, ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme, ETypeOfRastelement.Trapezraste);
            var bf = (BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme)project.FederElement;
            bf.SekantenEModul = 1200;
            bf.SchnappHöhe = 1.5;
            bf.RastWippLänge = 40;
            bf.ReibungsKoeffizient = 0.3;
            bf.RastElement.FügeWinkel = 30;
            bf.RastElement.LöseWinkel = 45;
            bf.BreiteAmHaken = 10;
            var results = interactor.SetTheQuerschnitt_ExecuteCalculation(new QKreisRingSegment { RadiusAußen = 10, RadiusInnen = 5, Winkel = 180 });

            // the half ring's chord at the clamp is its outer diameter 20, so the hook width 10 gives
            // v = 0.5 and ψ = 3/(1 − v)³·(0.5 − 2v + v²·(1.5 − ln v)) − 1; the flat side lies
            // p·R = 10·4·(1 − 1/8) / (3π·(1 − 1/4)) from the centroid
            double v = 0.5, ψ = 3 / Math.Pow(1 - v, 3) * (0.5 - 2 * v + v * v * (1.5 - Math.Log(v))) - 1;
            // The centroid distance: 10 · 4 · 0.875 / (3π · 0.75) = 10 · 3.5 / (2.25π) ≈ 4.95.
            double e = 10 * 3.5 / (2.25 * Math.PI);
            Assert.Null(BaseFederElementInputValidation.CreateInputValidationInstance(bf).InputsValidation());
            // 1600 is l² = 40², and 300 is 3 · 100 for percent. With ψ ≈ 0.159, the strain is
            // about 450 · 4.95 / (1.159 · 1600) ≈ 1.20 %.
            Assert.Equal(300 * 1.5 * e / ((1 + ψ) * 1600), Value(results, RESULT_MaxRandfaserDehnungProzent), 9);
        }

        [Fact]
        public void Wulstraste_AngleFromItsInputs_GivesTheForces()
        {
            var interactor = new SnapInteractor();
            NewBiegefeder(interactor, out _);
            // as the latch menu: another latch element, then the popup's angle calculation
            interactor.SetRastElement_ExecuteCalculation(ETypeOfRastelement.Wulstraste);
            var wulst = (WulstRaste)interactor.GetProjectInstance().FederElement.RastElement;
            wulst.Rastbreite = 8;

            var result = interactor.GetFügeBzwLösewinkel(wulst);

            // arc through width 8 and height 1.5: R = b²/(8·f) + f/2, angle = 90° − acos(b/2/R)
            double r = 64 / 12.0 + 0.75;
            // r = 64 / 12 + 0.75 = 6.083 and acos(4 / 6.083) ≈ 48.9°, so the angle is about 41.1°.
            double winkel = 90 - Math.Acos(4 / r) * 180 / Math.PI;
            Assert.Equal(winkel, (double)result.ValueVon, 9);
            // A null Info means the angle was calculated without a message.
            Assert.Null(result.Info);

            // the popup hands the angle to joining and release; a bead latch adds no deflection angle
            wulst.FügeWinkel = wulst.LöseWinkel = winkel;
            var results = interactor.SetProject_ExecuteCalculation(interactor.GetProjectInstance());
            // The base force 2.25 is unchanged, and the friction factor uses the bead angle with
            // no β added.
            Assert.Equal(2.25 * Eta(0.3, winkel), Value(results, RESULT_Fügekraft), 6);
        }

        [Fact]
        public void FrictionDialogInputs_AreStoredForTheNextStart()
        {
            var interactor = new SnapInteractor();
            // as ProjectEditView forwards the friction dialog's inputs to the main UI
            interactor.SaveCalculationsInputsChanges(new ReibwertInputs
            {
                ReibwertTrockgleitreibungStahlWerstoff1 = 0.27,
                TypeOfAnwendungsBedingungFügenLösen = Telvibex.Common.Logics.LogicDefinitions.ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe.Reibkraftmindernde_Zusatzstoffe
            });

            // A new interactor reads back what the first one saved, so the inputs outlive the
            // instance that stored them.
            var reibwert = new SnapInteractor().GetCalculationParametersInstance().ReibwertInputs;

            Assert.Equal(0.27, reibwert.ReibwertTrockgleitreibungStahlWerstoff1);
            Assert.Equal(Telvibex.Common.Logics.LogicDefinitions.ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe.Reibkraftmindernde_Zusatzstoffe, reibwert.TypeOfAnwendungsBedingungFügenLösen);
        }

        // dry steel values 0.3 and 0.5, dry: 1.0, moist: 0.3, friction-reducing additives: 0.5;
        // same plastics 1.3·μ1, plastic/metal μ1, two plastics the mean of both
        [Theory]
        [InlineData(ETypeOfWerkstoffKombination.GleicheKunststoffe, ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe.Trockengleitreibung_bzw_Werkstoff_PTFE, 1.3 * 0.3)]
        [InlineData(ETypeOfWerkstoffKombination.KunststoffMetall, ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe.Feuchte_bzw_fettverunreinigte_Reibflächen, 0.3 * 0.3)]
        [InlineData(ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe, ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe.Reibkraftmindernde_Zusatzstoffe, 0.4 * 0.5)]
        public void FrictionDialog_CalculatesTheCoefficientOfThePairing(ETypeOfWerkstoffKombination kombination, ETypeOfAnwendungsBedingungOhneAktiveSchmierstoffe bedingung, double erwartet)
        {
            // as SnapUiHelper.ShowWindowReibwert fills the dialog's view model (made by reflection:
            // its owner window's type is the test host's stand-in)
            var viewModel = (CalcReibwertViewModel)typeof(CalcReibwertViewModel).GetConstructors()[0].Invoke(new object[] { null, "POM", "PA6", kombination });
            viewModel.ReibwertTrockgleitreibungStahlWerstoff1 = 0.3;
            viewModel.ReibwertTrockgleitreibungStahlWerstoff2 = 0.5;
            viewModel.TypeOfAnwendungsBedingungFügenLösen = bedingung;

            // The worked values are: same plastics, dry, 1.3 · 0.3 · 1.0 = 0.39; plastic/metal,
            // moist, 0.3 · 0.3 = 0.09; two plastics, additives, (0.3 + 0.5) / 2 · 0.5 = 0.2.
            Assert.Equal(erwartet, viewModel.Result.Value, 9);
        }

        [Fact]
        public void StrainDialog_GivesTheAllowedCompression()
        {
            // as SnapUiHelper.ShowWindowZulässigeDehnungStauchung: tough plastic, 10 % at break,
            // heat deflection 75 °C, 1000 joinings, ν 0.4
            var viewModel = (CalcZulässigeDehnungStauchungUndEModulViewModel)typeof(CalcZulässigeDehnungStauchungUndEModulViewModel).GetConstructors()[0]
                .Invoke(new object[] { null, false, ETypeOfVerformung.Stauchung, null, ETypeOfDeformationsModul.Elastizitätsmodul, ETypeOfZeitverlaufsArt.zügig_kurzzeitig, null, false });
            viewModel.TypeOfDeformationsTyp = ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit;
            viewModel.BruchOderStreckgrenzDehnung = 10;
            viewModel.WärmeformbeständigkeitsTemperatur = 75;
            viewModel.LastWechselzahl = 1000;
            viewModel.Querkontraktionszahl = 0.4;

            // strain 10 %·0.8·(1000·10)^−d with d = 0.004·1000·ln 3 / (75 − 20); compression = strain / ν
            double d = 0.004 * 1000 * Math.Log(3) / 55;
            // d = 4 · ln 3 / 55 ≈ 0.0799 and 10⁴ ^ −0.0799 ≈ 0.479, so the allowed compression is
            // 10 · 0.8 · 0.479 / 0.4 ≈ 9.58 %.
            Assert.Equal(10 * 0.8 * Math.Pow(1e4, -d) / 0.4, viewModel.ResultZulässigeDehnungStauchungProzent.Value, 9);
        }

        [Fact]
        public void InvalidInput_GivesItsMessageAndNoResult()
        {
            var interactor = new SnapInteractor();
            var project = NewBiegefeder(interactor, out _);
            string published = null;
            // The handler keeps the message that the interactor publishes with the updated project
            // data.
            PrismServiceManager.Instance.Resolve<IEventAggregator>().GetEvent<ProjectDataUpdated>()
                .Subscribe(p => published = p.inputsInvalidInfo);

            project.FederElement.SchnappHöhe = null;
            // as ProjectEditView: validate, then hand project and message to the main UI
            string invalidInfo = BaseFederElementInputValidation.CreateInputValidationInstance(project.FederElement).InputsValidation();
            // When a message is passed in, the calculation gives no result list, yet it still
            // publishes the message to subscribers.
            var results = interactor.SetProject_ExecuteCalculation(project, invalidInfo);

            Assert.False(string.IsNullOrWhiteSpace(invalidInfo));
            Assert.Null(results);
            Assert.Equal(invalidInfo, published);
        }

        [Fact]
        public void SavedProject_OpensWithTheSameResults()
        {
            var interactor = new SnapInteractor();
            NewBiegefeder(interactor, out var results);
            string file = Path.Combine(Path.GetTempPath(), $"snap-{Guid.NewGuid():N}.json");
            try
            {
                // Saving writes the interactor's current project to FilePath with the given
                // management data.
                interactor.SaveUpdatedProjectManagementData(new ProjectManagementBaseData { Name = "Haken", Bearbeiter = "B", FilePath = file });

                var opened = new SnapInteractor();
                // The error callback throws, so a failed load fails the test instead of passing
                // silently.
                var project = opened.LoadProject(file, out string dataVersion, () => throw new InvalidOperationException());
                var reopenedResults = opened.SetProject_ExecuteCalculation(project);

                // Freshly saved files carry the data version 1.1.
                Assert.Equal("1.1", dataVersion);
                Assert.Equal("Haken", project.Name);
                foreach (var name in new[] { RESULT_MaxRandfaserDehnungProzent, RESULT_Fügekraft, RESULT_Lösekraft })
                    Assert.Equal(Value(results, name), Value(reopenedResults, name), 9);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // A 1.0 file kept the pairing and the plastics' names on the spring element; a blank second
        // material gets the placeholder of its kind.
        [Theory]
        [InlineData(ETypeOfWerkstoffKombination.GleicheKunststoffe, "PA6", "PA6-GF30")]
        [InlineData(ETypeOfWerkstoffKombination.KunststoffMetall, "C45", "C45")]
        [InlineData(ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe, "PA6", "PA6")]
        [InlineData(ETypeOfWerkstoffKombination.KunststoffMetall, "", "[Metall]")]
        [InlineData(ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe, "", "[Kunststoff]")]
        public void Version10File_OpensThroughTheMigration(ETypeOfWerkstoffKombination kombination, string werkstoff2, string erwartet)
        {
            var interactor = new SnapInteractor();
            NewBiegefeder(interactor, out var results);
            string file = Path.Combine(Path.GetTempPath(), $"snap-{Guid.NewGuid():N}.json");
            try
            {
                interactor.SaveUpdatedProjectManagementData(new ProjectManagementBaseData { Name = "Alt", FilePath = file });
                // a 1.0 file names its plastics on the spring element itself
                var json = JObject.Parse(File.ReadAllText(file));
                json["DataVersion"] = "1.0";
                var federElement = (JObject)json["Project"]["FederElement"];
                federElement.Remove("WerkstoffKombination");
                federElement["TypeOfWerkstoffKombination"] = (int)kombination;
                federElement["FormmasseBezeichnung1"] = "PA6-GF30";
                federElement["FormmasseBezeichnung2"] = werkstoff2;
                File.WriteAllText(file, json.ToString());

                var opened = new SnapInteractor();
                var project = opened.LoadProject(file, out string dataVersion, () => throw new InvalidOperationException());

                Assert.Equal("1.0", dataVersion);
                Assert.Equal(kombination, project.FederElement.WerkstoffKombination.GetTypeOfWerkstoffKombination());
                Assert.Equal("PA6-GF30", project.FederElement.WerkstoffKombination.Werkstoff1AsKunststoff.Werkstoffbezeichnung);
                // With same plastics, the second material takes the first one's name, so PA6
                // becomes PA6-GF30. Other pairings keep the given name, and a blank name becomes
                // the placeholder of its kind.
                Assert.Equal(erwartet, project.FederElement.WerkstoffKombination.Werkstoff2.Werkstoffbezeichnung);
                // The migration leaves the calculation inputs unchanged, so the joining force
                // matches the one from before saving.
                Assert.Equal(Value(results, RESULT_Fügekraft), Value(opened.SetProject_ExecuteCalculation(project), RESULT_Fügekraft), 9);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavingIntoAMissingFolder_IsNotPassedOffAsSaved()
        {
            var interactor = new SnapInteractor();
            NewBiegefeder(interactor, out _);
            // The GUID folder is never created, so the save must throw DirectoryNotFoundException
            // rather than report success.
            string file = Path.Combine(Path.GetTempPath(), $"fehlt-{Guid.NewGuid():N}", "snap.json");

            Assert.Throws<DirectoryNotFoundException>(() => interactor.SaveUpdatedProjectManagementData(new ProjectManagementBaseData { Name = "Haken", FilePath = file }));
        }

        [Fact]
        public void InvalidFile_CallsBackAndKeepsTheProject()
        {
            var interactor = new SnapInteractor();
            var project = NewBiegefeder(interactor, out _);
            string file = Path.Combine(Path.GetTempPath(), $"snap-{Guid.NewGuid():N}.json");
            File.WriteAllText(file, "{ kein Projekt");
            bool called = false;
            try
            {
                // The broken JSON makes LoadProject return null and call the callback. The current
                // project stays the interactor's project.
                Assert.Null(interactor.LoadProject(file, out _, () => called = true));
            }
            finally
            {
                File.Delete(file);
            }
            Assert.True(called);
            Assert.Same(project, interactor.GetProjectInstance());
        }

        [Fact]
        public void CrossSectionPictures_AreResourcesUnderTheirPackUris()
        {
            var assembly = typeof(SnapUiHelper).Assembly;
            // WPF compiles the assembly's resources into this resource set, keyed by their
            // relative paths.
            using var reader = new ResourceReader(assembly.GetManifestResourceStream("VelvaTra.Snap.Ui.g.resources"));
            var names = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToHashSet();

            var fileNames = (from ETypeOfFederElement type in Enum.GetValues(typeof(ETypeOfFederElement))
                             from ETypeOfQuerschnitt querschnitt in Enum.GetValues(typeof(ETypeOfQuerschnitt))
                             select SnapUiHelper.GetImageResourceFileName(type, querschnitt)).Where(n => n != null).ToList();
            Assert.NotEmpty(fileNames);
            // "/VelvaTra.Snap.Ui;component/resources/<name>" is looked up by its path, escaped and lower-cased
            foreach (var fileName in fileNames)
                Assert.Contains(new Uri("http://localhost/resources/" + fileName).AbsolutePath.TrimStart('/').ToLowerInvariant(), names);
        }

        [Fact]
        public void DependencyChart_FollowsTheFrictionCoefficient()
        {
            var interactor = new SnapInteractor();
            var project = NewBiegefeder(interactor, out _);
            // The chart view model works through the shared ProjectViewModel.Instance, so the
            // project is set there first.
            ProjectViewModel.Instance.SetTheProjectReference(project);

            var chart = new AbhängigkeitsChartsViewModel();
            var points = new Dictionary<string, List<(double X, double Y)>>();
            // Each y value is calculated on a clone, so sweeping the parameter leaves the test's
            // project unchanged.
            chart.OnGetYValue += (param, result, x) => chart.GetYValue(project.Clone(), result, param, x);
            chart.OnDataPointsChanged += (dataPoints, param, result) =>
                points[result.Name] = dataPoints.Select(p => (p.X, p.Y)).ToList();
            chart.Init(project.Clone());

            // Selecting the x parameter calculates the points and raises OnDataPointsChanged,
            // which fills the dictionary per result name.
            chart.SelectedXItem = chart.PossibleXItems.Single(m => m.XParameterItem.NameOf == "ReibungsKoeffizient");

            var fügekraft = points[RESULT_Fügekraft];
            Assert.True(fügekraft.Count > 2);
            foreach (var (x, y) in fügekraft)
                Assert.Equal(2.25 * Eta(x, 30 + Beta), y, 6);
        }

        [Fact]
        public void DependencyChart_FollowsThePoissonRatioOfTheClosedBall()
        {
            var interactor = new SnapInteractor();
            var project = NewProject(interactor, ETypeOfFederElement.KugelGeschlossen, ETypeOfRastelement.ZylinderUndKugelraste);
            var kugel = (KugelGeschlossen)project.FederElement;
            kugel.AussenRadius = 12;
            kugel.InnenRadius = 10;
            kugel.KugelDurchmesser = 20;
            kugel.ÖffnungsHöhe = 16;
            kugel.ReibungsKoeffizient = 0.3;
            kugel.SekantenEModul = 1200;
            kugel.QuerkontraktionsZahl = 0.4;
            ProjectViewModel.Instance.SetTheProjectReference(project);

            var chart = new AbhängigkeitsChartsViewModel();
            var points = new Dictionary<string, List<(double X, double Y)>>();
            chart.OnGetYValue += (param, result, x) => chart.GetYValue(project.Clone(), result, param, x);
            chart.OnDataPointsChanged += (dataPoints, param, result) =>
                points[result.Name] = dataPoints.Select(p => (p.X, p.Y)).ToList();
            chart.Init(project.Clone());

            chart.SelectedXItem = chart.PossibleXItems.Single(m => m.XParameterItem.NameOf == "QuerkontraktionsZahl");

            // ν from 0.3 to 0.5 keeps q within the band of the adaptation factor 0.9
            double alpha = Math.Acos(0.8) * 180 / Math.PI;
            var fügekraft = points[RESULT_Fügekraft];
            Assert.True(fügekraft.Count > 2);
            foreach (var (x, y) in fügekraft)
                Assert.Equal(Math.PI * 2 * 4 * 0.6 * Eta(0.3, alpha) * 1200 / (2 * (1 - x) * 16 * 0.9) * Math.Sqrt(2 * 22 / Math.Sqrt(3 * (1 - x * x))), y, 6);
        }
    }
}
