/*
 * Holds the state shared by every spring element in a snap-fit joint: snap group, count, catch
 * element, friction, snap height, allowed strain and the material pairing. Static helpers turn a
 * cross section into bending inertia, outer-fibre distances and area, and turn a bending spring's
 * shape into the taper factor Psi. Material methods create or rebind the WerkstoffKombination. For
 * closed cylinders they also keep the inner and outer parts pointing at its instances. Chart
 * support builds the list of XParameterItem entries that derived types can extend, and
 * ChangeListItemsBeiWulstRaste merges the two angle parameters for a WulstRaste. Virtual members
 * return neutral defaults (false, null or no action) until a derived type overrides them.
 */
using VelvaTra.Snap.Domain.Graphics;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Domain.Rastelemente;
using System.Collections.Generic;
using System.Linq;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Language.Properties;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.Interfaces;
using System;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class FederElementBase
    {
        #region Felder
        private int? _anzahlFederelemente;
        private RasteBase _rastElement;
        private double? _reibungsKoeffizient;
        private double? _schnappHöhe;
        private ETypeOfSnapGroup _typeOfSnapGroup;
        /// <summary>
        /// Starts as an empty pairing, so the material methods can be used right after
        /// construction. The setter still accepts null.
        /// </summary>
        private WerkstoffKombination _werkstoffKombination = new WerkstoffKombination();
        private double? _zulässigeDehnung;
        #endregion Felder

        #region Konstruktoren

        protected FederElementBase(ETypeOfSnapGroup typeOfSnapGroup)
        {
            this._typeOfSnapGroup = typeOfSnapGroup;
            // Every element starts with a count of one.
            this._anzahlFederelemente = 1;
        }

        #endregion Konstruktoren

        #region Eigenschaften
        public int? AnzahlFederelemente
        {
            get { return this._anzahlFederelemente; }
            set { this._anzahlFederelemente = value; }
        }
        /// <summary>
        /// Rastelement
        /// </summary>
        public RasteBase RastElement
        {
            get { return this._rastElement; }
            set { this._rastElement = value; }
        }
        public double? ReibungsKoeffizient
        {
            get { return this._reibungsKoeffizient; }
            set { this._reibungsKoeffizient = value; }
        }

        /// <summary>
        /// Parameter: Schnapphöhe
        /// </summary>
        public double? SchnappHöhe
        {
            get { return this._schnappHöhe; }
            set { this._schnappHöhe = value; }
        }

        /// <summary>
        /// Typ der Schnappgruppe als Aufzählung
        /// </summary>
        public ETypeOfSnapGroup TypeOfSnapGroup
        {
            get { return this._typeOfSnapGroup; }
            set { this._typeOfSnapGroup = value; }
        }

        public WerkstoffKombination WerkstoffKombination
        {
            get { return _werkstoffKombination; }
            set { _werkstoffKombination = value; }
        }
        /// <summary>
        /// Parameter Dehnung in Prozent
        /// </summary>
        public double? ZulässigeDehnung
        {
            get { return this._zulässigeDehnung; }
            set { this._zulässigeDehnung = value; }
        }
        #endregion Eigenschaften

        #region Methoden
        /// <summary>
        /// All four outputs are nulled up front and stay null when the method returns false. Only
        /// the listed cross-section types are handled, and any other type returns false. For
        /// asymmetric shapes, randfaserAbstandMin is the distance from one edge to the centroid and
        /// randfaserAbstandMax is the rest of the height.
        /// </summary>
        public static bool CalcBiegeTrägheitsmoment_Randfaserabstand_Fläche(QuerschnittBase querschnitt
                                                              , out double? biegeTrägheitsmoment
                                                              , out double? randfaserAbstandMin
                                                              , out double? randfaserAbstandMax
                                                              , out double? fläche
                                                              )
        {
            biegeTrägheitsmoment = null;
            randfaserAbstandMin = null;
            randfaserAbstandMax = null;
            fläche = null;

            if ((querschnitt == null) || !querschnitt.InputsAreValid())
            {
                return false;
            }
            if (querschnitt is QHalbkreis)
            {
                QHalbkreis myQHalbkreis = querschnitt as QHalbkreis;
                biegeTrägheitsmoment = myQHalbkreis.Biegeträgheitsmoment();
                // With Radius 10 the distances are 4.24 and 5.76, which always sum to the radius.
                randfaserAbstandMin = 0.424 * myQHalbkreis.Radius.Value;
                randfaserAbstandMax = myQHalbkreis.Radius.Value - randfaserAbstandMin.Value;
                fläche = myQHalbkreis.Fläche();
                return true;
            }
            if (querschnitt is QKreisRingSegment)
            {
                var myQKreisRingSegment = querschnitt as QKreisRingSegment;
                // The segment angle in radians and the centroid ratio p are computed first, since
                // RandfaserAbstände needs both together with the two radii.
                myQKreisRingSegment.Calc_p(out double? φBogen, out double? p);
                QKreisRingSegment.RandfaserAbstände(myQKreisRingSegment.RadiusAußen, myQKreisRingSegment.RadiusInnen, p.Value, φBogen.Value,
                    out randfaserAbstandMin, out randfaserAbstandMax);
                biegeTrägheitsmoment = myQKreisRingSegment.Biegeträgheitsmoment();
                fläche = myQKreisRingSegment.Fläche();
                return true;
            }
            if (querschnitt is QRechteck)
            {
                var myQRechteck = querschnitt as QRechteck;
                // A rectangle is symmetric, so both distances are half of H.
                randfaserAbstandMin = 0.5*myQRechteck.H.Value;
                randfaserAbstandMax = 0.5*myQRechteck.H.Value;
                biegeTrägheitsmoment = myQRechteck.Biegeträgheitsmoment();
                fläche = myQRechteck.Fläche();
                return true;
            }
            if (querschnitt is QTrapez)
            {
                var myQTrapez = querschnitt as QTrapez;
                // Example with H = 6, A = 4 and B = 2: (6/3)·(2·2 + 4)/(4 + 2) ≈ 2.667 is the
                // smaller distance, and 6 − 2.667 ≈ 3.333 is the larger.
                randfaserAbstandMin = (myQTrapez.H.Value/3)*(2*myQTrapez.B.Value+myQTrapez.A.Value)/(myQTrapez.A.Value+myQTrapez.B.Value);
                randfaserAbstandMax = myQTrapez.H.Value - randfaserAbstandMin.Value;

                biegeTrägheitsmoment = myQTrapez.Biegeträgheitsmoment();
                fläche = myQTrapez.Fläche();
                return true;
            }
            if (querschnitt is QGleichschenkligesDreieck)
            {
                var myQGleichschenkligesDreieck = querschnitt as QGleichschenkligesDreieck;
                randfaserAbstandMin = myQGleichschenkligesDreieck.H.Value/3;
                randfaserAbstandMax=myQGleichschenkligesDreieck.H.Value-randfaserAbstandMin.Value;
                // Unlike the other branches, the triangle's inertia and area are computed inline.
                // With H = 6 and A = 4 this gives 216·4/36 = 24, an area of 12 and distances of 2
                // and 4.
                biegeTrägheitsmoment=Math.Pow(myQGleichschenkligesDreieck.H.Value,3)*myQGleichschenkligesDreieck.A.Value/36;
                fläche=myQGleichschenkligesDreieck.A.Value* 0.5*myQGleichschenkligesDreieck.H.Value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Berechnung des Psi;
        /// siehe auch:
        /// Gebräuchliche Formenelemente in BauweiseBaustegen , Richtlinie SPVSC 1916;
        /// Richtlinie ( PP (117)), Richtlinie Schnappverbindungen SPS (105)
        /// </summary>
        public static double? CalcPsi(GeradeBiegeFeder geradeBiegeFeder)
        {
            // A spring with a constant cross section gets 0, the reference value. Every other
            // branch subtracts 1 at the end, so its result is measured against this case.
            if (geradeBiegeFeder is BfQuerschnittGleichbleibend)
            { return 0; }
            else if (geradeBiegeFeder is BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme)
            {
                var bemessungsGruppe2 = geradeBiegeFeder as BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme;
                if (!bemessungsGruppe2.HöheAmHaken.HasValue || !bemessungsGruppe2.HöheAnEinspannstelle.HasValue)
                { return null; }
                // The ratio is hook height over root height. With 0.5 the bracket is 1 + 0.693 −
                // 1.5 − 0.125 ≈ 0.068, times 3/0.125 = 24 gives ≈ 1.636, and subtracting 1 gives
                // Psi ≈ 0.636.
                double veränderungsFaktor = bemessungsGruppe2.HöheAmHaken.Value / bemessungsGruppe2.HöheAnEinspannstelle.Value;
                return 3 / Math.Pow((1 - veränderungsFaktor), 3) * (2 * veränderungsFaktor - Math.Log(veränderungsFaktor) - 1.5 - 0.5 * Math.Pow(veränderungsFaktor, 2)) - 1;
            }

            else if (geradeBiegeFeder is BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme)
            {
                var bemessungsGruppe3 = geradeBiegeFeder as BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme;
                if (!bemessungsGruppe3.BreiteAmHaken.HasValue || !bemessungsGruppe3.BreitAnEinspannstelle.HasValue)
                { return null; }
                // The same ratio is used, but of widths. With 0.5 the bracket is 0.5 − 1 +
                // 0.25·(1.5 + 0.693) ≈ 0.048, and 24·0.048 − 1 gives Psi ≈ 0.159.
                double veränderungsFaktor = bemessungsGruppe3.BreiteAmHaken.Value / bemessungsGruppe3.BreitAnEinspannstelle.Value;
                return 3 / Math.Pow((1 - veränderungsFaktor), 3) * (0.5 - 2 * veränderungsFaktor + Math.Pow(veränderungsFaktor, 2) * (1.5 - Math.Log(veränderungsFaktor))) - 1;
            }
            else if (geradeBiegeFeder is BfQSchnittGestaltGleichbleibend_GleicheAbsätze)
            {
                var bemessungsGruppe4 = geradeBiegeFeder as BfQSchnittGestaltGleichbleibend_GleicheAbsätze;
                if (!bemessungsGruppe4.AnzahlAbsätze.HasValue) { return null; }
                // AnzahlAbsätze is an int. Because 3·n is divided by a double, the division is
                // done in floating point. With n = 2: 6/1·(2 − 4 + 0.693 + 1.5) ≈ 1.159, so Psi ≈
                // 0.159.
                return 3 * bemessungsGruppe4.AnzahlAbsätze / Math.Pow((bemessungsGruppe4.AnzahlAbsätze.Value - 1), 3) * (0.5 * Math.Pow(bemessungsGruppe4.AnzahlAbsätze.Value, 2) - 2 * bemessungsGruppe4.AnzahlAbsätze.Value + Math.Log(bemessungsGruppe4.AnzahlAbsätze.Value) + 1.5) - 1;
            }
            else if (geradeBiegeFeder is BfQuerschnittGleichbleibend90GradAbgewinkelt)
            {
                var bemessungsGruppe5 = geradeBiegeFeder as BfQuerschnittGleichbleibend90GradAbgewinkelt;
                if (!bemessungsGruppe5.Schenkellänge.HasValue || !bemessungsGruppe5.RastWippLänge.HasValue)
                { return null; }
                // For the angled spring Psi is simply 3·Schenkellänge/RastWippLänge, with no
                // subtraction. For example, 5 and 15 give 1.
                return (3 * bemessungsGruppe5.Schenkellänge.Value) / (bemessungsGruppe5.RastWippLänge.Value);
            }
            // Spring types not listed above, like any missing input, give null rather than a
            // number.
            return null;
        }

        /// <summary>
        /// Werkstoffübernahme beim Laden
        /// </summary>
        public void CheckAndUpdateWerkstoffReferences(bool initial)
        {
            // The pairing resolves its own material references first, because the branch below
            // reads Werkstoff1AsKunststoff, Werkstoff2 and the name lookup from it.
            this._werkstoffKombination.CheckAndUpdateWerkstoffReferences();
            if (this is ZylinderGeschlossen.ZylinderGeschlossen zylinderGeschlossen)
            {
                if (initial)                                // based on deserilized instances
                {
                    // On the first pass the cylinder parts are bound to the pairing's instances.
                    // On later passes each part is re-resolved by its current
                    // Werkstoffbezeichnung, and a part without a material passes a null name to
                    // the lookup.
                    zylinderGeschlossen.InnenTeil.Werkstoff = this._werkstoffKombination.Werkstoff1AsKunststoff;
                    zylinderGeschlossen.AussenTeil.Werkstoff = this._werkstoffKombination.Werkstoff2;
                }
                else                                        // based on references
                {
                    zylinderGeschlossen.InnenTeil.Werkstoff = this._werkstoffKombination.GetWerkstofReferencefByName(zylinderGeschlossen.InnenTeil.Werkstoff?.Werkstoffbezeichnung);
                    zylinderGeschlossen.AussenTeil.Werkstoff = this._werkstoffKombination.GetWerkstofReferencefByName(zylinderGeschlossen.AussenTeil.Werkstoff?.Werkstoffbezeichnung);
                }
            }
        }

        public void CreateNewWerkstoffKombinationData(ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
        {
            // Does nothing when the pairing has been set to null or when the requested type is
            // null or not listed.
            if (this._werkstoffKombination == null)
            { return; }
            if (typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.GleicheKunststoffe)
            {
                this._werkstoffKombination.Werkstoff1AsKunststoff = new IsotroperKunststoff();
                // For equal plastics both sides share one IsotroperKunststoff instance, so a
                // change to one side appears on the other.
                this._werkstoffKombination.Werkstoff2 = this._werkstoffKombination.Werkstoff1AsKunststoff;
            }
            else if (typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.KunststoffMetall)
            {
                this._werkstoffKombination.Werkstoff1AsKunststoff = new IsotroperKunststoff();
                this._werkstoffKombination.Werkstoff2 = new MetallWerkstoff();
            }
            else if (typeOfWerkstoffKombination == ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe)
            {
                this._werkstoffKombination.Werkstoff1AsKunststoff = new IsotroperKunststoff();
                // Each plastic gets a bracketed placeholder name with suffix -1 or -2, built from
                // the localized Kunststoff text, so the two sides can be told apart before real
                // names are entered.
                this._werkstoffKombination.Werkstoff1AsKunststoff.Werkstoffbezeichnung = "[" + Resources.Kunststoff + "-1]";
                this._werkstoffKombination.Werkstoff2 = new IsotroperKunststoff();
                this._werkstoffKombination.Werkstoff2.Werkstoffbezeichnung = "[" + Resources.Kunststoff + "-2]";
            }
        }

        /// <summary>
        /// Prüft, ob alle Eingabeparameter des Geometrieeingabeteils vollständig und korrekt sind
        /// </summary>
        public virtual bool GeometrieInputsAreValid(out string info)
        {
            // In this base, geometry is always reported invalid with no message. Each spring type
            // supplies its own check.
            info = null;
            return false;
        }

        public virtual QuerschnittBase GetAssignedQuerschnitt()
        {
            return null;
        }

        /// <summary>
        /// liefert die maximale zulässige Dehnung in Prozent abhängig vom FederElementtyp;
        /// </summary>
        public virtual double? GetMaxDehnungProzent(out string info)
        {
            info = null;
            return null;
        }



        public ETypeOfWerkstoffKombination? GetTypeOfWerkstoffKombination()
        {
            // Unlike CreateNewWerkstoffKombinationData, this has no null guard on the pairing.
            return this._werkstoffKombination.GetTypeOfWerkstoffKombination();
        }

        /// <summary>
        /// gibt den entsprechend des Rastelementtyps die enstsprechende Beschreibung für den Füge bzw. Lösewinkel aus.
        /// </summary>
        public string GetÜblicherFügeBzwLösewinkelAsText()
        {
            // No catch element, or a type not listed below, yields null. Triangle and trapezoid
            // catches share one text, and Rasthaken has its own.
            ETypeOfRastelement? typeOfRastElement = this._rastElement?.TypeOfRastelement;
            if (!typeOfRastElement.HasValue)
            { return null; }

            if (typeOfRastElement == ETypeOfRastelement.Dreiecksraste || typeOfRastElement == ETypeOfRastelement.Trapezraste)
            { return Resources.übliche_Füge__bzw__Lösewinkel_im_Bereich_von; }
            else if (typeOfRastElement == ETypeOfRastelement.Rasthaken)
            { return Resources.üblicher_Fügewinkel_im_Bereich_von; }

            return null;
        }

        /// <summary>
        /// erzeugt eine Liste mit XParameterItem-Elementen für die gemeinsame Berechnung der Zugkraft
        /// </summary>
        public virtual List<XParameterItem> GetXParameterList()
        {
            // Friction is always the first entry. SekantenEModul is added only for types
            // implementing ISekantenModul, and its NameOf strings match the property names of
            // these two inputs. Overrides can append more entries to this list.
            List<XParameterItem> xParameterItems = new List<XParameterItem>();
            xParameterItems.Add(new XParameterItem()
            {
                NameOf = "ReibungsKoeffizient",
                KlarText = Resources.Reibungs_Koeffizient,
                Unit = string.Empty,
                TypeOfParameterValue = ETypeOfParameterValue.Double,
                ValueFormat = "N3"
            });

            if (this is ISekantenModul)
            {
                xParameterItems.Add(new XParameterItem()
                {
                    NameOf = "SekantenEModul",
                    KlarText = Resources.Sekanten_E_Modul,
                    Unit = "N/mm²",
                    TypeOfParameterValue = ETypeOfParameterValue.Int,
                    ValueFormat = "N0"
                });
            }

            return xParameterItems;
        }

        /// <summary>
        /// prüft ob überhaupt ein Querschnitt zugewiesen ist bzw. Querschnitt einer bestimmten Typus entspricht
        /// eTypeOfQuerschnitt = null : prüft ob überhaupt ein Querschnitt angehängt ist
        /// eTypeOfQuerschnitt != null : prüft ob angehängter Querschnitt Typus eTypeOfQuerschnitt entspricht.
        /// </summary>
        public virtual bool IsAssignedQuerschnitt(ETypeOfQuerschnitt? eTypeOfQuerschnitt)
        {
            return false;
        }

        /// <summary>
        /// Setzt Inputwert auf "Neutral"
        /// </summary>
        public virtual void ResetOtherInputValues()
        {
            // Only friction and allowed strain are cleared here. Geometry, count and materials are
            // kept, and overrides clear their own extra inputs after calling this.
            this._zulässigeDehnung = null;
            this._reibungsKoeffizient = null;
        }

        /// <summary>
        /// entfernt einen bestehenden Querschnitt
        /// </summary>
        public virtual void UnAssignQuerschnitt()
        { }

        /// <summary>
        /// prüft, ob die kunststoffbezeichnungen boz der beiden Werkstoffe vorhanden sind.
        /// </summary>
        public bool WerkstoffbezeichnungenSindVorhanden()
        {
            // Returns false when there is no pairing.
            return this._werkstoffKombination?.WerkstoffbezeichnungenSindVorhanden() ?? false;
        }

        /// <summary>
        /// ersetzt in einer vorhandene Liste an XParameterItem das XParameterItem (SingleOrDefault) LöseWinkel, FügeWinkel durch das  XParameterItem = Füge- und Lösewinkel
        /// Anwendung: WulstRaste, nur hier existieren Füge und Lösewinkel
        /// </summary>
        protected void ChangeListItemsBeiWulstRaste(ref List<XParameterItem> xParameterItems, RasteBase rastElement)
        {
            // For any other catch element the list is left untouched.
            if (rastElement is WulstRaste)
            {
                // SingleOrDefault throws if the list holds more than one item with the same
                // NameOf, so each name may occur at most once. The list is changed in place. The
                // combined angle item is appended even when neither single-angle item was present.
                XParameterItem löseWinkelitem = xParameterItems.SingleOrDefault(m => m.NameOf == "LöseWinkel");
                if (löseWinkelitem != null)
                {
                    xParameterItems.Remove(löseWinkelitem);
                }
                XParameterItem fügeWinkelitem = xParameterItems.SingleOrDefault(m => m.NameOf == "FügeWinkel");
                if (fügeWinkelitem != null)
                {
                    xParameterItems.Remove(fügeWinkelitem);
                }
                xParameterItems.Add(new XParameterItem()
                {
                    NameOf = CHART_X_PARAM_WULSTRASTE_WINKEL,
                    KlarText = Resources.Füge__und_Lösewinkel,
                    Unit = "°",
                    TypeOfParameterValue=ETypeOfParameterValue.Double,
                    ValueFormat="N2"
                });
            }
        }

        #endregion Methoden
    }
}
