/*
 * Computes snap-fit joint quantities for several spring and cylinder/ball variants, one static
 * Calc_ method per variant. Each Calc_ method first checks that its required inputs are present,
 * then derives intermediate values, publishes each one to the event log under a variant-specific
 * prefix, and writes the final values into the shared results list by name. The helpers
 * ReibkraftÜbersetzungsFaktor, CalcAuslenkwinkel, CalcFügeUndLöseKräfte_Torsionsfeder,
 * GetAnpassungsBeiwert and Calc_Q are shared by several variants. CreateOrUpdateResult is the only
 * writer to the results list, so repeated runs overwrite entries rather than append duplicates.
 */
using Telvibex.Common.Logics;
using Telvibex.EventLogging;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Rastelemente;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvibex.VelvaTra.Logic.Snap
{
    /// <summary>
    /// Holds only static members; every calculation takes its input object and the results list as
    /// parameters, so no state is kept between calls. Each Calc_ method returns true when it
    /// produced results and false when required inputs were missing.
    /// </summary>
    public abstract class LogicSchnappverbindung
    {
        /// <summary>
        /// Runs the calculation for the project's spring element type and writes its values into
        /// results. False when the project has no spring element of that type or the calculation
        /// lacks inputs.
        /// </summary>
        public static bool SnapCalculation(SnapProject project, List<Result> results)
        {
            FederElementBase federElement = project?.FederElement;
            switch (project?.TypeOfFederElement)
            {
                case ETypeOfFederElement.ZweiseitigeTorsionsfeder:
                    return federElement is TorsionZweiseitig torsionZweiseitig && Calc_ZweiseitigeTorionsfeder(torsionZweiseitig, ref results);
                case ETypeOfFederElement.EinseitigeTorsionsfeder:
                    return federElement is TorsionEinseitig torsionEinseitig && Calc_EinseitigeTorionsfeder(torsionEinseitig, ref results);
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
                    return federElement is GeradeBiegeFeder geradeBiegeFeder && Calc_FürGeradeBiegefeder(geradeBiegeFeder, ref results);
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
                    return federElement is GekrümmteBiegeFeder gekrümmteBiegeFeder && Calc_FürGekrümmteBiegefeder(gekrümmteBiegeFeder, ref results);
                case ETypeOfFederElement.KugelGeschlossen:
                    return federElement is KugelGeschlossen kugelGeschlossen && Calc_KugelGeschlossen(kugelGeschlossen, ref results);
                case ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt:
                    return federElement is ZylinderGeschlitzt zylinderGeschlitzt && Calc_ZylinderGeschlitzt(zylinderGeschlitzt, ref results);
                case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
                case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
                    return federElement is ZylinderGeschlossen zylinderGeschlossen && Calc_ZylinderGeschlossen(zylinderGeschlossen, ref results);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Closed cylinder snap: pairs an inner and an outer part, turns each into a stiffness
        /// parameter, and combines them like springs in series to get assembly force, release force
        /// and the split of undercut into circumferential strain and compression. Returns false
        /// when friction, either angle or the governing deformation type is missing, or when either
        /// fictive joint length comes back null.
        /// </summary>
        static bool Calc_ZylinderGeschlossen(ZylinderGeschlossen zylinderGeschlossen, ref List<Result> results)
        {
            Deformationskennwerte.ETypeOfDeformationsTyp? bestimmenderDeformationsTyp = zylinderGeschlossen.GetBestimmendenDeformationsTyp();
            // The negated OR guard means the body runs only when every listed value is present.
            if (!(zylinderGeschlossen.ReibungsKoeffizient == null || zylinderGeschlossen.RastElement?.FügeWinkel == null || zylinderGeschlossen.RastElement?.LöseWinkel == null || !bestimmenderDeformationsTyp.HasValue))
            {
                string contextInfo = "geschlossene Zylinderschnappverb.:";
                // Deflection angle is 0 here, so each factor depends only on friction and the
                // joining or release angle of the catch element.
                double ηF = LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(0, zylinderGeschlossen.ReibungsKoeffizient.Value, zylinderGeschlossen.RastElement.FügeWinkel.Value);
                double ηL = LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(0, zylinderGeschlossen.ReibungsKoeffizient.Value, zylinderGeschlossen.RastElement.LöseWinkel.Value);
                EventLog.PublishIt(contextInfo + " ReibkraftÜbersetzungsFaktor ηF (fügen)", ηF, typeof(LogicSchnappverbindung).Namespace);
                EventLog.PublishIt(contextInfo + " ReibkraftÜbersetzungsFaktor ηL (lösen)", ηL, typeof(LogicSchnappverbindung).Namespace);
                // The correction factor is looked up from the governing deformation type and
                // multiplies both the assembly and the release force below.
                double? korrekturbeiwert = Deformationskennwerte.Korrekturbeiwert(bestimmenderDeformationsTyp.Value);
                EventLog.PublishIt(contextInfo + " Korrekturbeiwert", korrekturbeiwert, typeof(LogicSchnappverbindung).Namespace);
                // The boolean argument selects the part: true for the inner part and false for the
                // outer part, matching the result names.
                double? fugenlängeInnenteil = zylinderGeschlossen.CalcFiktiveFugenlänge(true);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "fiktive Fugenlänge (Innenteil)", fugenlängeInnenteil);
                EventLog.PublishIt(contextInfo + " fiktive Fugenlänge (Innenteil)", fugenlängeInnenteil, typeof(LogicSchnappverbindung).Namespace);
                double? fugenlängeAußenteil = zylinderGeschlossen.CalcFiktiveFugenlänge(false);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "fiktive Fugenlänge (Außenteil)", fugenlängeAußenteil);
                EventLog.PublishIt(contextInfo + " fiktive Fugenlänge (Außenteil)", fugenlängeAußenteil, typeof(LogicSchnappverbindung).Namespace);
                if (fugenlängeInnenteil.HasValue && fugenlängeAußenteil.HasValue)
                {
                    int? innenTeilEModul = zylinderGeschlossen.InnenTeil.GetOrCalcEModul();
                    EventLog.PublishIt(contextInfo + " für Berechnung verwendeter E-Modul (Innenteil)", innenTeilEModul, typeof(LogicSchnappverbindung).Namespace);
                    int? außenTeilEModul = zylinderGeschlossen.AussenTeil.GetOrCalcEModul();
                    EventLog.PublishIt(contextInfo + " für Berechnung verwendeter E-Modul (Außenteil)", außenTeilEModul, typeof(LogicSchnappverbindung).Namespace);
                    // The fictive joint diameter is the mean of the outer part's bore and the
                    // inner part's outside diameter; e.g. 20.2 and 19.8 give 20.
                    double? d = (zylinderGeschlossen.AussenTeil.InnenDurchmesser + zylinderGeschlossen.InnenTeil.AussenDurchmesser) / 2;
                    EventLog.PublishIt(contextInfo + " fiktiver Fugendurchmesser", d, typeof(LogicSchnappverbindung).Namespace);
                    double? geometrieParameter_Innenteil = zylinderGeschlossen.InnenTeil.CalcGeometrieParameter(true, d);
                    EventLog.PublishIt(contextInfo + " Geometrieparameter (Innenteil)", geometrieParameter_Innenteil, typeof(LogicSchnappverbindung).Namespace);
                    double? geometrieParameter_Außenteil = zylinderGeschlossen.AussenTeil.CalcGeometrieParameter(false, d);
                    EventLog.PublishIt(contextInfo + " Geometrieparameter (Außenteil)", geometrieParameter_Außenteil, typeof(LogicSchnappverbindung).Namespace);
                    double? steifigkeitsparameter_Außenteil = zylinderGeschlossen.AussenTeil.CalcSteifigkeitsparameter(false, fugenlängeAußenteil.Value, d.Value);
                    EventLog.PublishIt(contextInfo + " Steifigkeits-Parameter (Außenteil)", steifigkeitsparameter_Außenteil, typeof(LogicSchnappverbindung).Namespace);
                    double? steifigkeitsparameter_Innenteil = zylinderGeschlossen.InnenTeil.CalcSteifigkeitsparameter(true, fugenlängeInnenteil.Value, d.Value);
                    EventLog.PublishIt(contextInfo + " Steifigkeits-Parameter (Innenteil)", steifigkeitsparameter_Innenteil, typeof(LogicSchnappverbindung).Namespace);
                    double? hinterschnitt = zylinderGeschlossen.GetHinterschnitt();
                    double? geom = Math.PI * hinterschnitt.Value * ηF;
                    double? f_ = geom * korrekturbeiwert;
                    // Summing the reciprocal stiffnesses combines both parts in series, so the
                    // softer part dominates; with both parameters equal to K the sum is 2/K and
                    // the force is π·H·η·k·K/2.
                    double? parameterSumme = (1 / steifigkeitsparameter_Außenteil.Value) + (1 / steifigkeitsparameter_Innenteil.Value);
                    double? fügeKraft = f_ / parameterSumme;
                    EventLog.PublishIt(contextInfo + " Fügekraft", fügeKraft, typeof(LogicSchnappverbindung).Namespace);
                    LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Fügekraft", Math.Abs(fügeKraft.Value));

                    // A RastHaken gets no release force; any earlier "Lösekraft" entry stays in
                    // the list unchanged.
                    if (!(zylinderGeschlossen.RastElement is RastHaken))
                    {
                        geom = Math.PI * hinterschnitt.Value * ηL;
                        double? z_ = geom * korrekturbeiwert;
                        double? lösekraft = z_ / parameterSumme;
                        EventLog.PublishIt(contextInfo + " Lösekraft", lösekraft, typeof(LogicSchnappverbindung).Namespace);
                        LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Lösekraft", Math.Abs(lösekraft.Value));
                    }

                    // The undercut is split between the parts in inverse proportion to their
                    // stiffness, and the strain and compression always add up to 100·H/d. Example:
                    // H = 0.5, d = 20 and equal stiffnesses give 1.25 % for each.
                    double? umfangsDehnung = (100 * hinterschnitt.Value / d.Value / (1 + steifigkeitsparameter_Außenteil.Value / steifigkeitsparameter_Innenteil.Value));
                    double? umfangsStauchung = (100 * hinterschnitt.Value / d.Value / (1 + steifigkeitsparameter_Innenteil.Value / steifigkeitsparameter_Außenteil.Value));
                    LogicSchnappverbindung.CreateOrUpdateResult(ref results, "UmfangsDehnung %", umfangsDehnung);
                    EventLog.PublishIt(contextInfo + " Umfangsdehnung [%]", umfangsDehnung, typeof(LogicSchnappverbindung).Namespace);
                    LogicSchnappverbindung.CreateOrUpdateResult(ref results, "UmfangsStauchung %", umfangsStauchung);
                    EventLog.PublishIt(contextInfo + " Umfangsstauchung [%]", umfangsStauchung, typeof(LogicSchnappverbindung).Namespace);

                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Curved bending spring: assembly and release forces come from a closed formula in moment
        /// of inertia, snap height, number of spring elements, secant modulus, radius and arc
        /// angle. Returns false when any required input is missing or the geometry check fails.
        /// </summary>
        static bool Calc_FürGekrümmteBiegefeder(GekrümmteBiegeFeder gekrümmteBiegeFeder, ref List<Result> results)
        {
            if (!(gekrümmteBiegeFeder == null || gekrümmteBiegeFeder.ReibungsKoeffizient == null || gekrümmteBiegeFeder.SekantenEModul == null || !gekrümmteBiegeFeder.GeometrieInputsAreValid(out string meldung) || gekrümmteBiegeFeder.RastElement == null || gekrümmteBiegeFeder.Querschnitt == null))
            {
                string contextInfo = GetContextInfo(gekrümmteBiegeFeder);
                // The maximum strain comes from the spring element itself; that call replaces
                // meldung with its own message.
                double? maxRandfaserDehnungProzent = gekrümmteBiegeFeder.GetMaxDehnungProzent(out meldung);
                double? biegeTrägheitsmoment = null, randfaserAbstand = null, fläche = null, kennwert = null;
                FederElementBase.CalcBiegeTrägheitsmoment_Randfaserabstand_Fläche(gekrümmteBiegeFeder.Querschnitt, out biegeTrägheitsmoment, out randfaserAbstand, out kennwert, out fläche);
                EventLog.PublishIt(contextInfo + " Biegeträgheitsmoment", biegeTrägheitsmoment, typeof(LogicSchnappverbindung).Namespace);

                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "MaxRandfaserDehnung %", maxRandfaserDehnungProzent);
                EventLog.PublishIt(contextInfo + " max. Randfaserdehnung/-stauchnung [%]", maxRandfaserDehnungProzent, typeof(LogicSchnappverbindung).Namespace);

                // CalcAuslenkwinkel always yields 0 for a GekrümmteBiegeFeder, so the effective
                // angles logged below equal the plain joining and release angles.
                LogicSchnappverbindung.CalcAuslenkwinkel(gekrümmteBiegeFeder, contextInfo, out double auslenkWinkelGrad, out double auslenkWinkelRad);

                RasteBase rastElement = gekrümmteBiegeFeder.RastElement;
                double? reibkraftÜbersetzungsFaktorAuslegen = LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(auslenkWinkelGrad, gekrümmteBiegeFeder.ReibungsKoeffizient.Value, rastElement.FügeWinkel.Value);
                EventLog.PublishIt(contextInfo + " Wirkwinkel (Fügen)", auslenkWinkelGrad + rastElement.FügeWinkel.Value, typeof(LogicSchnappverbindung).Namespace);
                EventLog.PublishIt(contextInfo + " Reibkraftübersetzungsfaktor (Fügen)", reibkraftÜbersetzungsFaktorAuslegen, typeof(LogicSchnappverbindung).Namespace);
                // The deflection angle enters with the opposite sign for release than for joining;
                // with a zero deflection angle both calls use only their own angle.
                double? reibkraftÜbersetzungsFaktorLösen = LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(-auslenkWinkelGrad, gekrümmteBiegeFeder.ReibungsKoeffizient.Value, rastElement.LöseWinkel.Value);
                EventLog.PublishIt(contextInfo + " Wirkwinkel (Lösen)", -auslenkWinkelGrad + rastElement.LöseWinkel.Value, typeof(LogicSchnappverbindung).Namespace);
                EventLog.PublishIt(contextInfo + " Reibkraftübersetzungsfaktor (Lösen)", reibkraftÜbersetzungsFaktorLösen, typeof(LogicSchnappverbindung).Namespace);

                // The arc angle is stored in degrees and converted here; e.g. 90° gives π/2 ≈
                // 1.5708, and since cos(π/2) = 0 the last divisor is 1.5708.
                double? bogenWinkelRad = gekrümmteBiegeFeder.BogenWinkel * Math.PI / 180;
                // Force = 2·I·h·n·η·E / R³ / (α − sign(α)·cos α); the assembly and release forces
                // differ only in their friction factor.
                double? fügeKraft = (2 * biegeTrägheitsmoment * gekrümmteBiegeFeder.SchnappHöhe * gekrümmteBiegeFeder.AnzahlFederelemente * reibkraftÜbersetzungsFaktorAuslegen * gekrümmteBiegeFeder.SekantenEModul)
                                      / Math.Pow(gekrümmteBiegeFeder.Radius.Value, 3) / (bogenWinkelRad.Value - Math.Sign(bogenWinkelRad.Value) * Math.Cos(bogenWinkelRad.Value));
                EventLog.PublishIt(contextInfo + " Fügekraft", fügeKraft, typeof(LogicSchnappverbindung).Namespace);

                double? löseKraft = (2 * biegeTrägheitsmoment * gekrümmteBiegeFeder.SchnappHöhe * gekrümmteBiegeFeder.AnzahlFederelemente * reibkraftÜbersetzungsFaktorLösen * gekrümmteBiegeFeder.SekantenEModul)
                                      / Math.Pow(gekrümmteBiegeFeder.Radius.Value, 3) / (bogenWinkelRad.Value - Math.Sign(bogenWinkelRad.Value) * Math.Cos(bogenWinkelRad.Value));
                EventLog.PublishIt(contextInfo + " Lösekraft", löseKraft, typeof(LogicSchnappverbindung).Namespace);

                // Only magnitudes are stored, because a negative friction factor gives a negative
                // force; a null force stays null.
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Fügekraft", fügeKraft.HasValue ? Math.Abs(fügeKraft.Value) : (double?)null);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Lösekraft", löseKraft.HasValue ? Math.Abs(löseKraft.Value) : (double?)null);

                return true;
            }

            return false;
        }
        /// <summary>
        /// Straight bending spring: uses the cantilever formula 3·I·h·n·η·E / ((1+ψ)·L³) with L the
        /// catch lever length, and takes a non-zero deflection angle into account for both friction
        /// factors. Returns false when any required input is missing or the geometry check fails.
        /// </summary>
        static bool Calc_FürGeradeBiegefeder(GeradeBiegeFeder geradeBiegeFeder, ref List<Result> results)
        {
            if (!(geradeBiegeFeder == null || geradeBiegeFeder.ReibungsKoeffizient == null || geradeBiegeFeder.SekantenEModul == null || !geradeBiegeFeder.GeometrieInputsAreValid(out string meldung) || geradeBiegeFeder.RastElement == null || geradeBiegeFeder.Querschnitt == null))
            {
                string contextInfo = GetContextInfo(geradeBiegeFeder);
                double? maxRandfaserDehnungProzent = geradeBiegeFeder.GetMaxDehnungProzent(out meldung);
                double? biegeTrägheitsmoment = null, randfaserAbstand = null, fläche = null, kennwert = null;
                FederElementBase.CalcBiegeTrägheitsmoment_Randfaserabstand_Fläche(geradeBiegeFeder.Querschnitt, out biegeTrägheitsmoment, out randfaserAbstand, out kennwert, out fläche);
                EventLog.PublishIt(contextInfo + " Biegeträgheitsmoment", biegeTrägheitsmoment, typeof(LogicSchnappverbindung).Namespace);

                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "MaxRandfaserDehnung %", maxRandfaserDehnungProzent);
                EventLog.PublishIt(contextInfo + " max. Randfaserdehnung/-stauchnung [%]", maxRandfaserDehnungProzent, typeof(LogicSchnappverbindung).Namespace);

                // This is the only spring type for which CalcAuslenkwinkel can return a non-zero
                // angle, unless its catch element is a WulstRaste.
                LogicSchnappverbindung.CalcAuslenkwinkel(geradeBiegeFeder, contextInfo, out double auslenkWinkelGrad, out double auslenkWinkelRad);

                RasteBase rastElement = geradeBiegeFeder.RastElement;
                double? reibkraftÜbersetzungsFaktorAuslegen = LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(auslenkWinkelGrad, geradeBiegeFeder.ReibungsKoeffizient.Value, rastElement.FügeWinkel.Value);
                EventLog.PublishIt(contextInfo + " Wirkwinkel (Fügen)", auslenkWinkelGrad + rastElement.FügeWinkel.Value, typeof(LogicSchnappverbindung).Namespace);
                EventLog.PublishIt(contextInfo + " Reibkraftübersetzungsfaktor (Fügen)", reibkraftÜbersetzungsFaktorAuslegen, typeof(LogicSchnappverbindung).Namespace);
                // Example: β = 8.53°, joining angle 30° and release angle 45° give effective
                // angles of 38.53° and 36.47°.
                double? reibkraftÜbersetzungsFaktorLösen = rastElement.LöseWinkel.HasValue ? LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(-auslenkWinkelGrad, geradeBiegeFeder.ReibungsKoeffizient.Value, rastElement.LöseWinkel.Value) : (double?)null;
                EventLog.PublishIt(contextInfo + " Wirkwinkel (Lösen)", -auslenkWinkelGrad + rastElement.LöseWinkel, typeof(LogicSchnappverbindung).Namespace);
                EventLog.PublishIt(contextInfo + " Reibkraftübersetzungsfaktor (Lösen)", reibkraftÜbersetzungsFaktorLösen, typeof(LogicSchnappverbindung).Namespace);

                // ψ enters as (1+ψ) in the denominator of both forces, so a larger ψ lowers them.
                double? ψ = FederElementBase.CalcPsi(geradeBiegeFeder);
                EventLog.PublishIt(contextInfo + " ψ", ψ, typeof(LogicSchnappverbindung).Namespace);
                double? fügeKraft = (3 * biegeTrägheitsmoment * geradeBiegeFeder.SchnappHöhe * geradeBiegeFeder.AnzahlFederelemente * reibkraftÜbersetzungsFaktorAuslegen * geradeBiegeFeder.SekantenEModul)
                                      / ((1 + ψ.Value) * Math.Pow(geradeBiegeFeder.RastWippLänge.Value, 3));
                EventLog.PublishIt(contextInfo + " Fügekraft", fügeKraft, typeof(LogicSchnappverbindung).Namespace);

                // Release goes through CalcLöseKraft_BiegeFeder, which yields null for a RastHaken
                // or missing inputs, so a null "Lösekraft" result can be written here.
                double? löseKraft = CalcLöseKraft_BiegeFeder(geradeBiegeFeder, biegeTrägheitsmoment, reibkraftÜbersetzungsFaktorLösen, ψ);
                EventLog.PublishIt(contextInfo + " Lösekraft", löseKraft, typeof(LogicSchnappverbindung).Namespace);

                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Fügekraft", fügeKraft.HasValue ? Math.Abs(fügeKraft.Value) : (double?)null);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Lösekraft", löseKraft.HasValue ? Math.Abs(löseKraft.Value) : (double?)null);


                return true;
            }

            return false;
        }
        /// <summary>
        /// Computes the spring's deflection angle β. It is non-zero only for a GeradeBiegeFeder
        /// whose catch element is not a WulstRaste; every other case, including null, leaves both
        /// outputs at 0.
        /// </summary>
        static void CalcAuslenkwinkel(FederElementBase federElement, string contextInfo, out double auslenkWinkelGrad, out double auslenkWinkelRad)
        {
            auslenkWinkelGrad = 0;
            auslenkWinkelRad = 0;

            try
            {
                if (federElement == null)
                {
                    return;
                }

                // Curved and torsion springs use 0, so their friction factors depend only on the
                // catch angle.
                if (federElement is GekrümmteBiegeFeder || federElement is TorsionEinseitig || federElement is TorsionZweiseitig)
                {
                    return;
                }

                if (federElement is GeradeBiegeFeder geradeBiegeFeder)
                {
                    if (geradeBiegeFeder.RastElement is WulstRaste)
                    {
                        return;
                    }

                    // β = atan(1.5·h / L); e.g. h = 2 and L = 20 give atan(0.15) ≈ 0.1489 rad ≈
                    // 8.53°.
                    auslenkWinkelRad = Math.Atan((3 * geradeBiegeFeder.SchnappHöhe.Value / 2) / geradeBiegeFeder.RastWippLänge.Value);
                    auslenkWinkelGrad = ((auslenkWinkelRad) * 180 / Math.PI);
                }
            }
            finally
            {
                // Running in finally means both angles are logged on every path, including the
                // early returns with their 0 values.
                EventLog.PublishIt(contextInfo + " Auslenk-Winkel (β) [rad]", auslenkWinkelRad, typeof(LogicSchnappverbindung).Namespace);
                EventLog.PublishIt(contextInfo + " Auslenk-Winkel (β) [°]", auslenkWinkelGrad, typeof(LogicSchnappverbindung).Namespace);
            }
        }
        /// <summary>
        /// One-sided torsion spring: derives the tilt angle from snap height and catch lever
        /// length, turns it into a torsional tilt moment, and from that gets the deflection force
        /// and the assembly and release forces. Returns false when any required input is missing or
        /// the geometry check fails.
        /// </summary>
        static bool Calc_EinseitigeTorionsfeder(TorsionEinseitig torsionEinseitig, ref List<Result> results)
        {
            if (!(torsionEinseitig == null || torsionEinseitig.ReibungsKoeffizient == null || torsionEinseitig.SekantenEModul == null || torsionEinseitig.QuerkontraktionsZahl == null || !torsionEinseitig.GeometrieInputsAreValid(out string meldung) || torsionEinseitig.RastElement == null || torsionEinseitig.Querschnitt == null))
            {
                string contextInfo = "einseitige TF:";
                // φ = asin(h/L); e.g. h = 2 and L = 10 give asin(0.2) ≈ 0.2014 rad ≈ 11.54°.
                // Math.Asin returns NaN for a ratio outside −1 to 1.
                double? φ/*Kippwinkel*/ = Math.Asin(torsionEinseitig.SchnappHöhe.Value / torsionEinseitig.RastWippLänge.Value);

                EventLog.PublishIt(contextInfo + " Kippwinkel (rad)", φ, typeof(LogicSchnappverbindung).Namespace);
                EventLog.PublishIt(contextInfo + " Kippwinkel (°)", 180 * φ / Math.PI, typeof(LogicSchnappverbindung).Namespace);

                // For the one-sided spring ψ is fixed at 1, so dividing by it leaves the moment
                // unchanged.
                double ψ = 1;
                EventLog.PublishIt(contextInfo + " ψ", ψ, typeof(LogicSchnappverbindung).Namespace);

                double? maxRandfaserDehnung = torsionEinseitig.GetMaxDehnungProzent(out meldung);
                double? torsionsTrägheitsmoment = null, randfaserAbstand = null;
                TorsionBase.CalcTorsionsTrägheitsmoment_Randfaserabstand(torsionEinseitig.Querschnitt, out torsionsTrägheitsmoment, out randfaserAbstand);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "MaxRandfaserDehnung %", maxRandfaserDehnung);
                EventLog.PublishIt(contextInfo + " max. Randfaserdehnung [%]", maxRandfaserDehnung, typeof(LogicSchnappverbindung).Namespace);
                // E/(2·(1+ν)) is the shear modulus, so the moment is φ·It·G divided by the torsion
                // length and ψ; a null in any operand makes the whole result null.
                double? torsionsKippmoment = ((φ * torsionsTrägheitsmoment * torsionEinseitig.SekantenEModul) / (2 * (1 + torsionEinseitig.QuerkontraktionsZahl))) / torsionEinseitig.Torsionslänge / ψ;
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Torsions-Kippmoment", torsionsKippmoment);
                EventLog.PublishIt(contextInfo + " Kippmoment", torsionsKippmoment, typeof(LogicSchnappverbindung).Namespace);

                // The tilt moment divided by the load lever length gives the force needed to tilt
                // the spring.
                double? βkippKraft = (torsionsKippmoment / torsionEinseitig.LastWippLänge);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "AuslenkkraftFürKippbewegung", βkippKraft);
                EventLog.PublishIt(contextInfo + " Auslenkkraft für Kippbewegung", βkippKraft, typeof(LogicSchnappverbindung).Namespace);

                // For torsion springs the angle returned here is always 0, so both friction
                // factors later depend only on the catch angles.
                LogicSchnappverbindung.CalcAuslenkwinkel(torsionEinseitig, contextInfo, out double βgrad, out _);
                LogicSchnappverbindung.CalcFügeUndLöseKräfte_Torsionsfeder(βgrad, torsionsKippmoment.Value, torsionEinseitig.ReibungsKoeffizient.Value, torsionEinseitig.RastElement, torsionEinseitig.RastWippLänge.Value, contextInfo,
                     out double? fügeKraft_, out double? löseKraft_);
         
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Fügekraft", fügeKraft_.HasValue ? Math.Abs(fügeKraft_.Value) : (double?)null);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Lösekraft", löseKraft_.HasValue ? Math.Abs(löseKraft_.Value) : (double?)null);

                return true;
            }

            return false;
        }
        /// <summary>
        /// Closed ball snap: derives the joining/release angle from opening height and ball
        /// diameter, then a single force used for both assembly and release, scaled by an
        /// adaptation factor from Calc_Q. Returns false on invalid geometry or when friction,
        /// modulus or Poisson's ratio are missing.
        /// </summary>
        static bool Calc_KugelGeschlossen(KugelGeschlossen kugelGeschl, ref List<Result> results)
        {
            string contextInfo = "geschl. Kugelschnappverb.:";

            if (kugelGeschl == null || !kugelGeschl.GeometrieInputsAreValid(out string meldung))
            {
                return false;
            }

            // Example: opening height 8 and ball diameter 10 give acos(0.8) ≈ 36.87°.
            double? fügeBzwLösewinkel = Math.Acos(kugelGeschl.ÖffnungsHöhe.Value / kugelGeschl.KugelDurchmesser.Value) * 180 / Math.PI;
            EventLog.PublishIt(contextInfo + " Füge- Bzw. Lösewinkel", fügeBzwLösewinkel, typeof(LogicSchnappverbindung).Namespace);
            LogicSchnappverbindung.CreateOrUpdateResult(ref results, "FügeBzwLöseWinkel", fügeBzwLösewinkel);


            // This check comes after the angle has been stored, so a false return can still leave
            // "FügeBzwLöseWinkel" updated in the results.
            if (kugelGeschl.ReibungsKoeffizient == null || kugelGeschl.SekantenEModul == null || kugelGeschl.QuerkontraktionsZahl == null)
            {
                return false;
            }

            double? maxRandfaserDehnung = kugelGeschl.GetMaxDehnungProzent(out meldung);
            LogicSchnappverbindung.CreateOrUpdateResult(ref results, "MaxRandfaserDehnung %", maxRandfaserDehnung);
            EventLog.PublishIt(contextInfo + " max. Randfaser-Dehnung [%]", maxRandfaserDehnung, typeof(LogicSchnappverbindung).Namespace);

            double? wandDicke = null;
            // Calc_Q also returns the wall thickness through wandDicke, which the force formula
            // below uses; the adaptation factor is null whenever q is null.
            double? anpassungsBeiwert = LogicSchnappverbindung.GetAnpassungsBeiwert(LogicSchnappverbindung.Calc_Q(contextInfo, kugelGeschl,fügeBzwLösewinkel, out wandDicke));

            EventLog.PublishIt(contextInfo + " Anpassungsbeiwert", anpassungsBeiwert, typeof(LogicSchnappverbindung).Namespace);
            if (!anpassungsBeiwert.HasValue || !wandDicke.HasValue)
            {
                return false;
            }

            // One friction factor with zero deflection serves both directions, because joining and
            // release use the same angle here.
            double reibkraftÜbersetzungsFaktor = LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(0, kugelGeschl.ReibungsKoeffizient.Value, fügeBzwLösewinkel.Value);
            double geom = Math.PI * wandDicke.Value * (kugelGeschl.KugelDurchmesser.Value - kugelGeschl.ÖffnungsHöhe.Value) * Math.Sin(fügeBzwLösewinkel.Value * Math.PI / 180) * reibkraftÜbersetzungsFaktor;
            double parameter = 2 * (1 - kugelGeschl.QuerkontraktionsZahl.Value) * kugelGeschl.ÖffnungsHöhe.Value * anpassungsBeiwert.Value;
            double z_ = geom * kugelGeschl.SekantenEModul.Value / parameter;
            // The force is scaled by sqrt(s·(D+s) / sqrt(3·(1−ν²))), with s the wall thickness and
            // D the ball diameter.
            z_ = z_ * Math.Sqrt(wandDicke.Value * (kugelGeschl.KugelDurchmesser.Value + wandDicke.Value) / (Math.Sqrt(3 * (1 - Math.Pow(kugelGeschl.QuerkontraktionsZahl.Value, 2)))));
            EventLog.PublishIt(contextInfo + " Fügekraft/Lösekraft", z_, typeof(LogicSchnappverbindung).Namespace);
            // The same magnitude is stored as both assembly and release force.
            LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Fügekraft", Math.Abs(z_));
            LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Lösekraft", Math.Abs(z_));


            return true;
        }

        /// <summary>
        /// Computes the intermediate value q for GetAnpassungsBeiwert and hands out the wall
        /// thickness. Returns null when the angle, diameter or Poisson's ratio is missing, or when
        /// the wall thickness is null or within 0.00001 of 0.
        /// </summary>
        static double? Calc_Q(string contextInfo,  KugelGeschlossen kugelGeschl, double? fügeBzwLösewinkel, out double? wandDicke)
        {
            wandDicke = null; // sonst implizit definiert

            if (fügeBzwLösewinkel == null || kugelGeschl.KugelDurchmesser == null || kugelGeschl.QuerkontraktionsZahl == null )
            {
                return null;
            }

            double? q = null;
            // w1 is the complement of the joining angle in radians; for 36.87° it is 53.13° ≈
            // 0.9273 rad.
            double w1 = Math.PI / 2 - fügeBzwLösewinkel.Value * Math.PI / 180;
            wandDicke = kugelGeschl.GetWanddicke();

            if (wandDicke == null || Math.Abs(wandDicke.Value) < 0.00001)
            {
                return null;
            }

            // q = w1·sqrt((D/s + 1)·sqrt(12·(1−ν²))). Example: w1 = 0.9273, D = 10, s = 1, ν =
            // 0.35 give sqrt(11·3.245) ≈ 5.975 and q ≈ 5.54, which falls in the 0.9 band.
            q = w1 * Math.Sqrt((kugelGeschl.KugelDurchmesser.Value / wandDicke.Value + 1) * Math.Sqrt(12 * (1 - Math.Pow(kugelGeschl.QuerkontraktionsZahl.Value, 2))));
            EventLog.PublishIt(contextInfo + " Anpassungsbeiwert-Zwischenwert (q)", q, typeof(LogicSchnappverbindung).Namespace);

            return q;
        }

        /// <summary>
        /// Two-sided torsion spring: same procedure as the one-sided variant, except that the
        /// torsion length is the sum of both torsion lengths and ψ comes from the spring object.
        /// Returns false when any required input is missing or the geometry check fails.
        /// </summary>
        static bool Calc_ZweiseitigeTorionsfeder(TorsionZweiseitig torsionZweiseitig, ref List<Result> results)
        {
            if (!(torsionZweiseitig == null || torsionZweiseitig.ReibungsKoeffizient == null || torsionZweiseitig.SekantenEModul == null || torsionZweiseitig.QuerkontraktionsZahl == null || !torsionZweiseitig.GeometrieInputsAreValid(out string meldung) || torsionZweiseitig.RastElement == null || torsionZweiseitig.Querschnitt == null))
            {
                string contextInfo = "zweiseitige TF:";
                // Nullable addition: if either length is null the sum is null, and so is the tilt
                // moment.
                double? torsionsLänge = torsionZweiseitig.GrosseTorsionslänge + torsionZweiseitig.KleineTorsionslänge;

                EventLog.PublishIt(contextInfo + " resultierende Torsionslänge", torsionsLänge, typeof(LogicSchnappverbindung).Namespace);

                double? φ = Math.Asin(torsionZweiseitig.SchnappHöhe.Value / torsionZweiseitig.RastWippLänge.Value);
                EventLog.PublishIt(contextInfo + " Kippwinkel (rad)", φ, typeof(LogicSchnappverbindung).Namespace);
                EventLog.PublishIt(contextInfo + " Kippwinkel (°)", φ * 180 / Math.PI, typeof(LogicSchnappverbindung).Namespace);

                double? ψ = torsionZweiseitig.Getψ();
                EventLog.PublishIt(contextInfo + " ψ", ψ, typeof(LogicSchnappverbindung).Namespace);

                double? maxRandfaserDehnung = torsionZweiseitig.GetMaxDehnungProzent(out meldung);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "MaxRandfaserDehnung %", maxRandfaserDehnung);
                EventLog.PublishIt(contextInfo + " max. Randfaserdehnung [%]", maxRandfaserDehnung, typeof(LogicSchnappverbindung).Namespace);

                double? torsionsTrägheitsmoment = null, randfaserAbstand = null;
                TorsionBase.CalcTorsionsTrägheitsmoment_Randfaserabstand(torsionZweiseitig.Querschnitt, out torsionsTrägheitsmoment, out randfaserAbstand);
                EventLog.PublishIt(contextInfo + " Torsionsträgheitsmoment", torsionsTrägheitsmoment, typeof(LogicSchnappverbindung).Namespace);

                // Because the combined length is longer, the two-sided spring gives a lower tilt
                // moment than a single section would for the same angle.
                double? torsionsKippmoment = ((φ * torsionsTrägheitsmoment * torsionZweiseitig.SekantenEModul) / (2 * (1 + torsionZweiseitig.QuerkontraktionsZahl))) / torsionsLänge / ψ;
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Torsions-Kippmoment", torsionsKippmoment);
                EventLog.PublishIt(contextInfo + " Kippmoment", torsionsKippmoment, typeof(LogicSchnappverbindung).Namespace);

                double? βkippKraft = (torsionsKippmoment / torsionZweiseitig.LastWippLänge);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "AuslenkkraftFürKippbewegung", βkippKraft);
                EventLog.PublishIt(contextInfo + " Auslenkkraft für Kippbewegung", βkippKraft, typeof(LogicSchnappverbindung).Namespace);

                LogicSchnappverbindung.CalcAuslenkwinkel(torsionZweiseitig, contextInfo, out double βgrad, out _);
                LogicSchnappverbindung.CalcFügeUndLöseKräfte_Torsionsfeder(βgrad, torsionsKippmoment.Value, torsionZweiseitig.ReibungsKoeffizient.Value, torsionZweiseitig.RastElement, torsionZweiseitig.RastWippLänge.Value, contextInfo,
                    out double? fügeKraft_, out double? löseKraft_);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Fügekraft", fügeKraft_.HasValue ? Math.Abs(fügeKraft_.Value) : (double?)null);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Lösekraft", löseKraft_.HasValue ? Math.Abs(löseKraft_.Value) : (double?)null);

                return true;
            }

            return false;
        }
        /// <summary>
        /// Slotted cylinder snap: derives the joining/release angle and a single assembly/release
        /// force from wall thickness, inner radius, the factor C, the permitted strain and the
        /// friction factor, and also reports existing and allowable undercut. Returns false when
        /// any required input is missing or the geometry check fails.
        /// </summary>
        static bool Calc_ZylinderGeschlitzt(ZylinderGeschlitzt zylinderGeschlitzt, ref List<Result> results)
        {
            string contextInfo = "geschlitzte Zylinderschnappverb.:";

            if (!(zylinderGeschlitzt == null || zylinderGeschlitzt.SchaftHöhe == null || zylinderGeschlitzt.InnenRadius == null || zylinderGeschlitzt.AussenRadius == null || zylinderGeschlitzt.ZylinderDurchmesser == null || zylinderGeschlitzt.SekantenEModul == null || zylinderGeschlitzt.ÖffnungsHöhe == null || zylinderGeschlitzt.QuerkontraktionsZahl == null || zylinderGeschlitzt.Breite == null || zylinderGeschlitzt.ReibungsKoeffizient == null || !zylinderGeschlitzt.GeometrieInputsAreValid(out string meldung)))
            {

                // Same relation as for the ball: acos(opening height / cylinder diameter) in
                // degrees.
                double? fügeBzwLösewinkel = Math.Acos(zylinderGeschlitzt.ÖffnungsHöhe.Value / zylinderGeschlitzt.ZylinderDurchmesser.Value) * 180 / Math.PI;
                EventLog.PublishIt(contextInfo + " Füge- bzw. Lösewinkel", fügeBzwLösewinkel, typeof(LogicSchnappverbindung).Namespace);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "FügeBzwLöseWinkel", fügeBzwLösewinkel);

                double? maxRandfaserDehnung = zylinderGeschlitzt.GetMaxDehnungProzent(out meldung);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "MaxRandfaserDehnung %", maxRandfaserDehnung);
                EventLog.PublishIt(contextInfo + " max. Randfaser-Dehnung [%]", maxRandfaserDehnung, typeof(LogicSchnappverbindung).Namespace);

                double reibkraftÜbersetzungsFaktor = LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(0, zylinderGeschlitzt.ReibungsKoeffizient.Value, fügeBzwLösewinkel.Value);
                EventLog.PublishIt(contextInfo + " Reibkraftübersetzungsfaktor", reibkraftÜbersetzungsFaktor, typeof(LogicSchnappverbindung).Namespace);

                double? anteilDerHöheAmAußenradius = 0.5 * zylinderGeschlitzt.SchaftHöhe.Value / zylinderGeschlitzt.AussenRadius.Value;
                // φ = 180° − asin(0.5·h / Ra); e.g. shaft height 10 and outer radius 20 give
                // asin(0.25) ≈ 14.48°, so φ ≈ 165.52°.
                double? φ = 180 - 180 * Math.Asin(anteilDerHöheAmAußenradius.Value) / Math.PI;
                EventLog.PublishIt(contextInfo + " φ (°)", φ, typeof(LogicSchnappverbindung).Namespace);

                // φ is passed in degrees to CalcGrossC; C appears only as a divisor of the force.
                double? c = zylinderGeschlitzt.CalcGrossC(φ.Value);
                EventLog.PublishIt(contextInfo + " C", c.Value, typeof(LogicSchnappverbindung).Namespace);

                double z_ = zylinderGeschlitzt.GetWanddicke().Value * zylinderGeschlitzt.InnenRadius.Value / 2 / c.Value;
                // The factor 0.01 turns the percentage strain into a fraction before it is
                // multiplied by the friction factor and the secant modulus.
                z_ = z_ * (0.01 * maxRandfaserDehnung.Value * reibkraftÜbersetzungsFaktor) * zylinderGeschlitzt.SekantenEModul.Value;
                EventLog.PublishIt(contextInfo + " Fügekraft/Lösekraft", z_, typeof(LogicSchnappverbindung).Namespace);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Fügekraft", Math.Abs(z_));
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "Lösekraft", Math.Abs(z_));


                // The existing undercut is the cylinder diameter minus the opening height, in the
                // same unit as the inputs; it is logged but not stored in the results.
                double vorhaindeneHinterschneidung = zylinderGeschlitzt.ZylinderDurchmesser.Value - zylinderGeschlitzt.ÖffnungsHöhe.Value;
                EventLog.PublishIt(contextInfo + " vorhandene Hinterschneidung [mm]", vorhaindeneHinterschneidung, typeof(LogicSchnappverbindung).Namespace);

                // The allowable undercut is based on the permitted strain setting, not on the
                // computed maximum strain.
                double? zulässigeHinterschneidung = zylinderGeschlitzt.GetZulässigeHinterschneidung(zulDehungProzent: zylinderGeschlitzt.ZulässigeDehnung);
                EventLog.PublishIt(contextInfo + " zulässige Hinterschneidung [mm]", zulässigeHinterschneidung, typeof(LogicSchnappverbindung).Namespace);
                LogicSchnappverbindung.CreateOrUpdateResult(ref results, "zulässige Hinterschneidung", zulässigeHinterschneidung);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts a tilt moment into assembly and release forces at the catch using F = M·η / L,
        /// with L the catch lever length. Both outputs start as null and remain null on any early
        /// return.
        /// </summary>
        static void CalcFügeUndLöseKräfte_Torsionsfeder(double auslenkWinkel, double kippMoment, double reibungsKoeffizient, RasteBase rastElement, double rastWippLänge,
           string contextInfo, out double? fügeKraft, out double? löseKraft)
        {
            fügeKraft = löseKraft = null;

            // Without a catch element or joining angle neither force can be formed.
            if (rastElement == null || rastElement.FügeWinkel == null)
            {
                return;
            }

            double reibkraftÜbersetzungsFaktorAuslegen = LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(auslenkWinkel, reibungsKoeffizient, rastElement.FügeWinkel.Value);
            EventLog.PublishIt(contextInfo + " Reibkraftübersetzungsfaktor (Fügen)", reibkraftÜbersetzungsFaktorAuslegen, typeof(LogicSchnappverbindung).Namespace);

            fügeKraft = kippMoment * reibkraftÜbersetzungsFaktorAuslegen / rastWippLänge;
            EventLog.PublishIt(contextInfo + " Fügekraft", fügeKraft, typeof(LogicSchnappverbindung).Namespace);

            // A RastHaken, or a missing release angle, leaves the release force null; the callers
            // then store a null "Lösekraft".
            if (rastElement is RastHaken || rastElement.LöseWinkel == null)
            {
                return;
            }

            // The same auslenkWinkel is added to both catch angles here; the torsion callers
            // always pass 0.
            double reibkraftÜbersetzungsFaktorLösen = LogicSchnappverbindung.ReibkraftÜbersetzungsFaktor(auslenkWinkel, reibungsKoeffizient, rastElement.LöseWinkel.Value);
            EventLog.PublishIt(contextInfo + " Reibkraftübersetzungsfaktor (Lösen)", reibkraftÜbersetzungsFaktorLösen, typeof(LogicSchnappverbindung).Namespace);

            löseKraft = kippMoment * reibkraftÜbersetzungsFaktorLösen / rastWippLänge;
            EventLog.PublishIt(contextInfo + " Lösekraft", löseKraft, typeof(LogicSchnappverbindung).Namespace);

        }

        /// <summary>
        /// Release force for a straight bending spring, using the same cantilever formula as the
        /// assembly force but with the release friction factor. Returns null for a RastHaken or
        /// when any operand is missing.
        /// </summary>
        static double? CalcLöseKraft_BiegeFeder(GeradeBiegeFeder geradeBiegeFeder, double? biegeTrägheitsmoment, double? reibkraftÜbersetzungsFaktorLösen, double? ψ)
        {
            // biegeTrägheitsmoment is not checked here; if it is null the nullable arithmetic
            // below makes the result null.
            if (geradeBiegeFeder == null || geradeBiegeFeder.SchnappHöhe == null || geradeBiegeFeder.AnzahlFederelemente == null || geradeBiegeFeder.SekantenEModul == null || geradeBiegeFeder.RastWippLänge == null || reibkraftÜbersetzungsFaktorLösen == null || ψ == null || geradeBiegeFeder.RastElement is RastHaken)
            {
                return null;
            }

            double? löseKraft = (3 * biegeTrägheitsmoment * geradeBiegeFeder.SchnappHöhe.Value * geradeBiegeFeder.AnzahlFederelemente.Value * reibkraftÜbersetzungsFaktorLösen.Value * geradeBiegeFeder.SekantenEModul.Value)
                                  / ((1 + ψ.Value) * Math.Pow(geradeBiegeFeder.RastWippLänge.Value, 3));
            return löseKraft.HasValue ? (double?)löseKraft.Value : null;
        }

        /// <summary>
        /// Writes a value into the results list under a name, adding a Result if none exists yet. A
        /// null list is ignored. SingleOrDefault throws if two entries share the name, so each name
        /// must occur at most once in the list.
        /// </summary>
        private static void CreateOrUpdateResult(ref List<Result> results, string name, double? value)
        {
            if (results == null)
            {
                return;
            }

            var result = results?.SingleOrDefault(m => m.Name == name);
            if (result == null)
            {
                result = new Result { Name = name };
                results.Add(result);
            }

            // Overwrites any earlier value, so the last calculation to write a name decides the
            // stored value; null is stored as null.
            result.ValueVon = value;
        }

        /// <summary>
        /// Maps q to an adaptation factor in steps: below 1 it is 0.5·q, then 0.5, 0.7, 0.9 and
        /// 0.95 for the bands up to 14, and 1 above. Null q gives null.
        /// </summary>
        static double? GetAnpassungsBeiwert(double? q)
        {
            if (!q.HasValue)
            {
                return null;
            }

            // Anpassungsbeiwert = 1 wenn q>14
            if (q < 1 && q != null) { return (0.5 * q); }
            // Shared limits such as 2, 4 and 7 fall into the lower band because the checks run in
            // order; e.g. q = 2 gives 0.5 and q = 3 gives 0.7.
            if (q >= 1 && q <= 2) { return (0.5); }
            if (q >= 2 && q <= 4) { return (0.7); }
            if (q >= 4 && q <= 7) { return (0.9); }
            if (q >= 7 && q <= 14) { return (0.95); }
            // Reached for q above 14, and also for NaN because every comparison with NaN is false.
            return (1);
        }
        /// <summary>
        /// Picks the log prefix for a bending spring from its runtime type; the first matching
        /// check wins, and any other type gets the generic label.
        /// </summary>
        private static string GetContextInfo(FederElementBase federElement)
        {
            if (federElement is BfQuerschnittGleichbleibend)
                return "BF Querschn. gleichbl.:";
            if (federElement is BfQuerschnittGleichbleibend90GradAbgewinkelt)
                return "BF Querschn. gleichbl. (90°):";
            if (federElement is BfQuerschnittGleichbleibendGekrümmt)
                return "BF Querschn. gleichbl. (gekrümmt):";
            return "BF Querschn-Gestalt gleichbl.:";
        }
        /// <summary>
        /// Friction force transmission factor (μ + tan γ) / (1 − μ·tan γ), with γ the catch angle
        /// plus the deflection angle, both in degrees. Example: μ = 0.3, catch angle 30° and
        /// deflection 0 give 0.8774 / 0.8268 ≈ 1.061.
        /// </summary>
        private static double ReibkraftÜbersetzungsFaktor(double auslenkWinkelGrad, double reibungsKoeffizient, double fügeOderLöseWinkelGrad)
        {
            double fügeOderLöseAuslenkWinkelRad = (fügeOderLöseWinkelGrad + auslenkWinkelGrad) * Math.PI / 180;
            // As γ nears 90° or μ·tan γ nears 1 the denominator approaches zero and the factor
            // grows without bound; if μ·tan γ exceeds 1 the result is negative.
            return (reibungsKoeffizient + Math.Tan(fügeOderLöseAuslenkWinkelRad)) / (1 - reibungsKoeffizient * Math.Tan(fügeOderLöseAuslenkWinkelRad));
        }


    }
}
