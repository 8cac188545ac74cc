/*
 * Models a closed cylindrical snap or press joint made of an inner part and an outer part, each
 * holding its own geometry and material. CalcFiktiveFugenlängenMinMax turns one part's diameters,
 * moduli and Poisson ratio into a lower and upper length bound, and CalcFiktiveFugenlänge clamps
 * RastWippLänge into that range. IterationMaxDehnung uses this length, the mean joint diameter and
 * the undercut from GetHinterschnitt to compute a percentage circumferential strain. It repeats
 * with a lower modulus until two passes agree. The validation methods check the inner part, then
 * the outer part, then the joint values, and return the first message found.
 */
using static Telvibex.Common.Logics.Deformationskennwerte;
using Telvibex.EventLogging;
using VelvaTra.Language.Properties;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen
{
    /// <summary>
    /// Facadenklasse für Ring-, Kegel und Rastelemente
    /// </summary>
    public abstract class ZylinderGeschlossen : FederElementBase
    {
        #region members

        /// <summary>
        /// Both part fields are filled by the constructor, so members reach them directly; the
        /// setters can still replace or null them.
        /// </summary>
        private InnenAußenTeil _aussenTeil;
        private InnenAußenTeil _innenTeil;

        /// <summary>
        /// Candidate length that CalcFiktiveFugenlänge clamps; ValidateGeometrieData reports
        /// missing input while it is null.
        /// </summary>
        private double? _rastWippLänge;

        #endregion members

        #region ctors

        /// <summary>
        /// The flag passed to InnenAußenTeil is true only for the inner part;
        /// CalcSteifigkeitsparameter is later called with the same true/false split.
        /// </summary>
        protected ZylinderGeschlossen( Definitions.ETypeOfSnapGroup typeOfSnapGroup ) : base( typeOfSnapGroup )
        {
            _innenTeil = new InnenAußenTeil( true );
            _aussenTeil = new InnenAußenTeil( false );
        }

        #endregion ctors

        #region properties

        /// <summary>
        /// Geometrie- und Werkstoffeingabewerte des AussenTeils .
        /// </summary>
        public InnenAußenTeil AussenTeil
        {
            get { return _aussenTeil; }
            set { _aussenTeil = value; }
        }

        /// <summary>
        /// Geometrie- und Werkstoffeingabewerte des InnenTeils.
        /// </summary>
        public InnenAußenTeil InnenTeil
        {
            get { return _innenTeil; }
            set { _innenTeil = value; }
        }

        public double? RastWippLänge
        {
            get { return _rastWippLänge; }
            set { _rastWippLänge = value; }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// berechnet die fiktive Fugenlänge
        /// </summary>
        /// <param name="berechnungFürInnenteil">berechnungFürInnenteil= True, wird die Fiktive Fugenlänge mit dem Innenteil berechnet. false=wird mit dem Außenteil berechnet.</param>
        /// <returns></returns>
        public double? CalcFiktiveFugenlänge( bool berechnungFürInnenteil )
        {
            if ( !CalcFiktiveFugenlängenMinMax( berechnungFürInnenteil, out var lfMin, out var lfMax ) )
            {
                return null;
            }
            var infoPraefix = MethodBase.GetCurrentMethod()?.Name + ": ";
            if ( berechnungFürInnenteil )
                infoPraefix += "Innenteil";
            else
                infoPraefix += "Außenteil";

            EventLog.PublishIt( infoPraefix + " fiktive Fugenlänge (Min)", lfMin, typeof( ZylinderGeschlossen ).Namespace );
            EventLog.PublishIt( infoPraefix + " fiktive Fugenlänge (Max)", lfMax, typeof( ZylinderGeschlossen ).Namespace );
            double? lf = null;
            // Lifted comparisons with a null RastWippLänge are all false, so lf stays null and
            // null is returned; otherwise the value is clamped, e.g. with bounds 2 and 7 an input
            // of 1 gives 2, 5 gives 5 and 9 gives 7.
            if ( RastWippLänge <= lfMin )
            {
                lf = lfMin;
            }
            else if ( RastWippLänge < lfMax )
            {
                lf = RastWippLänge;
            }
            else if ( RastWippLänge >= lfMax )
            {
                lf = lfMax;
            }
            EventLog.PublishIt( infoPraefix + " fiktive Fugenlänge (Result)", lf, typeof( ZylinderGeschlossen ).Namespace );
            return lf;
        }

        /// <summary>
        /// The &amp;&amp; stops at the inner part, so info holds the inner part's message when it
        /// fails and the outer part's otherwise.
        /// </summary>
        public override bool GeometrieInputsAreValid( out string info )
        {
            info = null;
            return (
                    _innenTeil.ValidateGeometrieData( out info )
                    && _aussenTeil.ValidateGeometrieData( out info )
                 );
        }

        /// <summary>
        ///
        /// Der bestimmende Deformationstyp kann Folgende Werte enthalten::
        ///  Bruchdehnung, Streckgrenzendehnung, zulässige Stauchung.
        ///  Erwartet werden aber nur die Deformationstypen für Kunststoffwerkstoffe: <see cref="ETypeOfDeformationsTyp"/>
        /// </summary>
        /// <returns></returns>
        public ETypeOfDeformationsTyp? GetBestimmendenDeformationsTyp()
        {
            var deformationsTypenListe = new List<ETypeOfDeformationsTyp>();
            // Only parts whose material check yields true contribute, so metal parts never
            // influence the governing type.
            if ( InnenTeil.WerkstoffIsKunststoff() == true )
            {
                if ( InnenTeil.TypeOfDeformationsTyp != null )
                    deformationsTypenListe.Add( (ETypeOfDeformationsTyp)InnenTeil.TypeOfDeformationsTyp );
            }
            if ( AussenTeil.WerkstoffIsKunststoff() == true )
            {
                if ( AussenTeil.TypeOfDeformationsTyp != null )
                    deformationsTypenListe.Add( (ETypeOfDeformationsTyp)AussenTeil.TypeOfDeformationsTyp );
            }

            // Null when neither part is plastic or no plastic part has a type set.
            if ( !deformationsTypenListe.Any() )
            {
                return null;
            }
            else
            {
                // Min compares the enum's underlying values, so the type with the lowest numeric
                // value governs when both parts contribute.
                return deformationsTypenListe.Min();
            }
        }

        /// <summary>
        /// Hinterschnitt zum Gegenkörper D1+D2
        /// </summary>
        /// <returns></returns>
        public virtual double? GetHinterschnitt()
        {
            // With this base value IterationMaxDehnung always returns null, so a usable strain
            // needs an override that supplies the undercut.
            return null;
        }

        /// <summary>
        /// Max Dehnung einstellbar über e0ModulForIteration.
        /// </summary>
        /// <param name="e0ModulForIteration">ausgewählter E0 Modul über den der SEModul iteriert wird. E0Modul.Min + SEModul.Steps.
        /// In der Snap-App wird dieser noch über den Arbeitsbereich geleg</param>
        /// <param name="haveToCalculateItFürInnenteil">haveToCalculateItFürInnenteil= True, wird die Fiktive Fugenlänge mit dem Innenteil berechnet. false=wird mit dem Außenteil berechnet.</param>
        /// <param name="info"></param>
        /// <returns></returns>
        public virtual double? GetMaxDehnungProzent( int? e0ModulForIteration, bool haveToCalculateItFürInnenteil, out string info )
        {
            info = "aktuell keine Berechnung der max. Dehung vorhanden!";
            return null;
        }

        /// <summary>
        /// Extends the base list with the two diameters, the snap height and a secant modulus entry
        /// per non-metal part. The "Innenteil" and "Außenteil" prefixes are literal text, so
        /// renaming the properties does not update them.
        /// </summary>
        public override List<XParameterItem> GetXParameterList()
        {
            var list = base.GetXParameterList();
            list.Add( new XParameterItem()
                               { KlarText = Resources.Innen_Durchm__Innenteil_, NameOf = "Innenteil" + "." + nameof( InnenAußenTeil.InnenDurchmesser ), TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double, Unit = "mm", ValueFormat = "N2" } );
            list.Add( new XParameterItem()
                               { KlarText = Resources.Außen_Durchm__Außenteil_, NameOf = "Außenteil" + "." + nameof( InnenAußenTeil.AussenDurchmesser ), TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double, Unit = "mm", ValueFormat = "N2" } );
            list.Add( new XParameterItem()
                               { KlarText = Resources.Schnapphöhe, NameOf = nameof( ZylinderGeschlossen.SchnappHöhe ), TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double, Unit = "mm", ValueFormat = "N2" } );

            if ( !InnenTeil.IsMetallWerkstoff() )
            {
                // An isotropic plastic gets one secant modulus entry, a non-isotropic one gets
                // axial and circumferential entries, and a null result adds nothing.
                if ( InnenTeil.IsIsotroperKunststoff() == true )
                {
                    list.Add( new XParameterItem()
                    { NameOf = "Innenteil.SekantenEModul", KlarText = Resources.Sekanten_E_Modul + " (" + Resources.Innenteil + ")", Unit = "N/mm²", TypeOfParameterValue = Definitions.ETypeOfParameterValue.Int, ValueFormat = "N0" } );
                }
                else if ( InnenTeil.IsIsotroperKunststoff() == false )
                {
                    list.Add( new XParameterItem()
                    { NameOf = "Innenteil.SekantenEModul_Achsrichtung", KlarText = Resources.Sekanten_E_Modul__Achsrichtung_ + " (" + Resources.Innenteil + ")", Unit = "N/mm²", TypeOfParameterValue = Definitions.ETypeOfParameterValue.Int, ValueFormat = "N0" } );
                    list.Add( new XParameterItem()
                    { NameOf = "Innenteil.SekantenEModul_Umfangsrichtung", KlarText = Resources.Sekanten_E_Modul__Umfangsrichtung_ + " (" + Resources.Innenteil + ")", Unit = "N/mm²", TypeOfParameterValue = Definitions.ETypeOfParameterValue.Int, ValueFormat = "N0" } );
                }
            }
            if ( !AussenTeil.IsMetallWerkstoff() )
            {
                if ( AussenTeil.IsIsotroperKunststoff() == true )
                {
                    list.Add( new XParameterItem()
                    {
                        NameOf = "Außenteil.SekantenEModul",
                        KlarText = Resources.Sekanten_E_Modul + " (" + Resources.Außenteil + ")",
                        Unit = "N/mm²",
                        TypeOfParameterValue = Definitions.ETypeOfParameterValue.Int,
                        ValueFormat = "N0"
                    } );
                }
                else if ( AussenTeil.IsIsotroperKunststoff() == false )
                {
                    list.Add( new XParameterItem()
                    {
                        NameOf = "Außenteil.SekantenEModul_Achsrichtung",
                        KlarText = Resources.Sekanten_E_Modul__Achsrichtung_ + " (" + Resources.Außenteil + ")",
                        Unit = "N/mm²",
                        TypeOfParameterValue = Definitions.ETypeOfParameterValue.Int,
                        ValueFormat = "N0"
                    } );
                    list.Add( new XParameterItem()
                    {
                        NameOf = "Außenteil.SekantenEModul_Umfangsrichtung",
                        KlarText = Resources.Sekanten_E_Modul__Umfangsrichtung_ + " (" + Resources.Außenteil + ")",
                        Unit = "N/mm²",
                        TypeOfParameterValue = Definitions.ETypeOfParameterValue.Int,
                        ValueFormat = "N0"
                    } );
                }
            }

            return list;
        }

        public override void ResetOtherInputValues()
        {
            base.ResetOtherInputValues();

            // The null-conditional calls skip a part that a caller replaced with null through the
            // setter.
            _innenTeil?.ResetOtherInputValues();
            _aussenTeil?.ResetOtherInputValues();
        }

        public void UpdateWerkstoffInstanceRelationsByName( string werkstoffbezeichnung, WerkstoffBase updatedWerkstoff )
        {
            // The material combination is updated first, then any part whose material carries the
            // same designation.
            this.WerkstoffKombination.UpdateWerkstoffInstanceMemberByName( werkstoffbezeichnung, updatedWerkstoff );
            UpdateInnenAussenteilWerkstoffInstanceMember( werkstoffbezeichnung, updatedWerkstoff );
        }

        /// <summary>
        /// Returns null when every check passes, otherwise the first message in order: inner part,
        /// outer part, missing SchnappHöhe or RastWippLänge, then RastElement.
        /// </summary>
        public virtual string ValidateGeometrieData()
        {
            string info;
            // The short-circuit means the outer part is only checked once the inner part has
            // passed.
            if ( !InnenTeil.ValidateGeometrieData( out info ) || !AussenTeil.ValidateGeometrieData( out info ) )
            {
                return info;
            }
            if ( (SchnappHöhe == null) || (RastWippLänge == null) )
            {
                info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;
                return info;
            }

            // The boolean result is not used; only the message RastElement writes to info is
            // returned.
            RastElement.ValidateGeometrieData( out info );

            return info;
        }

        /// <summary>
        /// Checks stop at the first failure in this order: inner part, outer part, friction
        /// coefficient; on success the outer part's info is returned.
        /// </summary>
        public string ValidateOtherData()
        {
            string info;
            if ( !InnenTeil.ValidateOtherData( out info ) )
            {
                return info;
            }
            if ( !AussenTeil.ValidateOtherData( out info ) )
            {
                return info;
            }
            if ( ReibungsKoeffizient == null )
            {
                return Resources.es_fehlt_der_Reibungskoeffizient;
            }

            return info;
        }

        /// <summary>
        /// Returns false without throwing when a modulus or Poisson ratio is missing or any step
        /// throws; lfMin and lfMax then stay null.
        /// </summary>
        protected bool CalcFiktiveFugenlängenMinMax( bool berechnungFürInnenteil, out double? lfMin, out double? lfMax )
        {
            lfMin = lfMax = null;
            try
            {
                double? aussenDurchmesser, innenDurchmesser;
                double e_Modul_Axial, e_Modul_Umfang, querkontraktionszahl_Nu, D;
                if ( berechnungFürInnenteil )
                {
                    if ( ( InnenTeil?.GetEModul_or_E0ModulAxial() == null )
                     || ( InnenTeil?.GetEModul_or_E0ModulUmfang() == null )
                     || ( InnenTeil.Werkstoff?.QuerkontraktionsZahlE0Modul == null )
                       )
                    {
                        return false;
                    }
                    aussenDurchmesser = InnenTeil.AussenDurchmesser;
                    innenDurchmesser = InnenTeil.InnenDurchmesser;
                    // D is the wall thickness; a null diameter makes the cast throw, which the
                    // catch turns into false.
                    D = (double)( ( aussenDurchmesser - innenDurchmesser ) / 2 );

                    // The int casts take the moduli as whole numbers before the double arithmetic.
                    e_Modul_Axial = (int)InnenTeil.GetEModul_or_E0ModulAxial();
                    e_Modul_Umfang = (int)InnenTeil.GetEModul_or_E0ModulUmfang();
                    querkontraktionszahl_Nu = (double)InnenTeil.Werkstoff.QuerkontraktionsZahlE0Modul;
                }
                else
                {
                    if ( ( AussenTeil?.GetEModul_or_E0ModulAxial() == null )
                      || ( AussenTeil?.GetEModul_or_E0ModulUmfang() == null )
                      || ( AussenTeil.Werkstoff?.QuerkontraktionsZahlE0Modul == null )
                       )
                    {
                        return false;
                    }
                    aussenDurchmesser = AussenTeil.AussenDurchmesser;
                    innenDurchmesser = AussenTeil.InnenDurchmesser;
                    D = (double)( ( aussenDurchmesser - innenDurchmesser ) / 2 );

                    e_Modul_Axial = (int)AussenTeil.GetEModul_or_E0ModulAxial();
                    e_Modul_Umfang = (int)AussenTeil.GetEModul_or_E0ModulUmfang();
                    querkontraktionszahl_Nu = (double)AussenTeil.Werkstoff.QuerkontraktionsZahlE0Modul;
                }

                // lfMin = 0.2·√((Da+Di)·D·Ea / (2·√(1−ν²)·Eu)); e.g. Da=20, Di=16, D=2,
                // Ea=Eu=2000, ν=0.6 gives √(144000/3200)=√45≈6.71, so lfMin≈1.34 and lfMax≈4.70.
                lfMin = 0.2 * Math.Sqrt( ( (double)aussenDurchmesser + (double)innenDurchmesser ) * D * e_Modul_Axial
                    / ( 2.0 * Math.Sqrt( 1.0 - Math.Pow( querkontraktionszahl_Nu, 2.0 ) ) * e_Modul_Umfang ) );

                // The upper bound is always 3.5 times the lower one, so the clamp range scales
                // with the same geometry.
                lfMax = 3.5 * lfMin;
                return true;
            }
            catch ( Exception )
            {
                return false;
            }
        }
        #endregion methods

        #region private

        /// <summary>
        /// Recursive: each pass computes the strain at the current modulus, and the call with
        /// lastUmfangsDehnungStauchung null never stops at the convergence check, so at least two
        /// passes run.
        /// </summary>
        protected double? IterationMaxDehnung( int e0ModulForIteration, bool haveToCalculateItFürInnenteil, double? lastUmfangsDehnungStauchung )
        {
            var eModul = e0ModulForIteration;
            double? hinterschnitt, axialeSteifigkeitFacheAngebauterAusenteil
                , axialeSteifigkeitFacheAngebauterInnenteil
                , umfangsDehnungStauchung;

            // Mean joint diameter from the outer part's bore and the inner part's outside, e.g.
            // 20.2 and 19.8 give 20.
            var dmKegel = (AussenTeil.InnenDurchmesser + InnenTeil.AussenDurchmesser) / 2;
            hinterschnitt = GetHinterschnitt();

            if ( dmKegel == null || hinterschnitt == null )
            {
                return null;
            }

            double? fiktiveFugenlänge;
            if ( haveToCalculateItFürInnenteil )
            {
                fiktiveFugenlänge = CalcFiktiveFugenlänge( true );
                if ( fiktiveFugenlänge == null )
                {
                    return null;
                }

                axialeSteifigkeitFacheAngebauterInnenteil = InnenTeil.CalcSteifigkeitsparameter( true, (double)fiktiveFugenlänge, (double)dmKegel, eModul );
                axialeSteifigkeitFacheAngebauterAusenteil = AussenTeil.CalcSteifigkeitsparameter( false, (double)fiktiveFugenlänge, (double)dmKegel, eModul );

                // Strain in percent is 100·undercut / (dm·(1 + stiffness of the computed part /
                // stiffness of the other part)); e.g. undercut 0.5, dm 20 and equal stiffness give
                // 50/40 = 1.25.
                var uDkGesp = 100.0 * (double)hinterschnitt;
                var terme1 = 1.0;
                var terme2 = axialeSteifigkeitFacheAngebauterInnenteil / axialeSteifigkeitFacheAngebauterAusenteil;
                var nenner = dmKegel * ( terme1 + terme2 );
                umfangsDehnungStauchung = uDkGesp / nenner;
            }
            else
            {
                fiktiveFugenlänge = CalcFiktiveFugenlänge( false );
                if ( fiktiveFugenlänge == null )
                {
                    return null;
                }

                axialeSteifigkeitFacheAngebauterInnenteil = InnenTeil.CalcSteifigkeitsparameter( true, (double)fiktiveFugenlänge, (double)dmKegel, eModul );
                axialeSteifigkeitFacheAngebauterAusenteil = AussenTeil.CalcSteifigkeitsparameter( false, (double)fiktiveFugenlänge, (double)dmKegel, eModul );

                var uDkGesp = 100.0 * (double)hinterschnitt;
                var terme1 = 1.0;
                // The ratio is inverted compared with the inner-part branch, so the part being
                // computed always stands in the numerator.
                var terme2 = axialeSteifigkeitFacheAngebauterAusenteil / axialeSteifigkeitFacheAngebauterInnenteil;
                var nenner = dmKegel * ( terme1 + terme2 );
                umfangsDehnungStauchung = uDkGesp / nenner;
            }

            if ( umfangsDehnungStauchung == null )
            {
                return null;
            }
            //prüfen, ob auf 0.1 genau
            if ( lastUmfangsDehnungStauchung != null && Math.Abs( (double)( lastUmfangsDehnungStauchung - umfangsDehnungStauchung ) ) < 0.1 )
            {
                return umfangsDehnungStauchung;
            }
            // The current strain is handed to the next call as its comparison value, and the
            // modulus drops by 10 per pass.
            lastUmfangsDehnungStauchung = umfangsDehnungStauchung;
            e0ModulForIteration -= 10;
            return IterationMaxDehnung( e0ModulForIteration, haveToCalculateItFürInnenteil, lastUmfangsDehnungStauchung );
        }

        /// <summary>
        /// wenn in der der lokalen Datenbasis der Werkstoff UPDATED wird,  wird  dieser auch dem betroffenen SNAP(-Bauteil) in der Select - List zugewiesen.<br/>
        /// Wird z.B. der Querkontraktionszahl geändert, wird diese mit der DataBase updated und der Wert im HolderFenster (Innenteil und Außenteil) auch geändert
        /// </summary>
        /// <param name="werkstoffBezeichnung"></param>
        /// <param name="newWerkstoffInstance"></param>
        private void UpdateInnenAussenteilWerkstoffInstanceMember( string werkstoffBezeichnung, WerkstoffBase newWerkstoffInstance )
        {
            // Matching is by designation text, so both parts receive the same new instance when
            // they share a material name.
            if ( InnenTeil.Werkstoff != null && InnenTeil.Werkstoff.Werkstoffbezeichnung == werkstoffBezeichnung )
            {
                InnenTeil.Werkstoff = newWerkstoffInstance;
            }
            if ( AussenTeil.Werkstoff != null && AussenTeil.Werkstoff.Werkstoffbezeichnung == werkstoffBezeichnung )
            {
                AussenTeil.Werkstoff = newWerkstoffInstance;
            }
        }
        #endregion private
    }
}
