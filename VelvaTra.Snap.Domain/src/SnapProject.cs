/*
 * Holds one snap-joint project: descriptive text, two timestamps, the selected spring-element type
 * and the spring element itself. Besides plain properties, it maps a spring-element type to a
 * localized title and makes deep copies through a JSON round trip with the domain settings. It can
 * also reach into the current spring element to replace its cross-section or its snap element.
 * Those last two act on whatever FederElement holds at the time, so it has to be assigned first.
 * TypeOfFederElement is stored separately and is never checked against FederElement here.
 */
using System;
using Newtonsoft.Json;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Language.Properties;

namespace VelvaTra.Snap.Domain
{
    public class SnapProject
    {
        public SnapProject()
        {
            // Both timestamps come from one DateTime.Now reading in local time, so they are equal
            // at creation. Newtonsoft runs this constructor when deserializing and then overwrites
            // both with the stored values, so a clone keeps the source's timestamps.
            Created = Updated = DateTime.Now;
        }

        #region members

        private string? _bearbeiter;
        private string? _beschreibung;
        private DateTime? _created;
        /// <summary>
        /// The constructor does not set this field, so it stays null until assigned, even though it
        /// is not declared nullable.
        /// </summary>
        private FederElementBase _federElement;
        private string? _name;
        private Definitions.ETypeOfFederElement? _typeOfFederElement;
        private DateTime? _updated;

        #endregion

        #region public properties

        public string? Bearbeiter
        {
            get => _bearbeiter;
            set => _bearbeiter = value;
        }

        public string? Beschreibung
        {
            get => _beschreibung;
            set => _beschreibung = value;
        }

        public DateTime? Created
        {
            get => _created;
            set => _created = value;
        }

        public FederElementBase FederElement
        {
            get => _federElement;
            set => _federElement = value;
        }

        public string? Name
        {
            get => _name;
            set => _name = value;
        }

        public Definitions.ETypeOfFederElement? TypeOfFederElement
        {
            get => _typeOfFederElement;
            set => _typeOfFederElement = value;
        }

        public DateTime? Updated
        {
            get => _updated;
            set => _updated = value;
        }

        #endregion

        #region methods

        public static string? GetFederElementTitleText(
            Definitions.ETypeOfFederElement? typeOfFederElement)
        {
            // Null returns null. Every member has a case, so any other null result comes only from
            // an integer value that matches no member.
            if (!typeOfFederElement.HasValue) return null;


            switch (typeOfFederElement)
            {
                case Definitions.ETypeOfFederElement.KugelGeschlossen:
                    return Resources.geschlossene_Kugelschnappverbindung;
                case Definitions.ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
                    return Resources
                        .Biegefeder__gleichbleibende_Querschnittsgestalt__linear_abnehmende_Höhe_;
                case Definitions.ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
                    return Resources
                        .Biegefeder__gleichbleibende_Querschnittsgestalt__linear_abnehmende_Breite_;
                case Definitions.ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
                    return Resources
                        .Biegefeder__gleichbleibende_Querschnittsgestalt_mit_gleich_langen__breiten_und_hohen_Absätzen_;
                case Definitions.ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
                    return Resources.Biegefeder__gleichbleibende_Querschnittsmaße_;
                case Definitions.ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
                    return Resources.Biegefeder__gleichbleibende_Querschnittsmaße_90Grad;
                case Definitions.ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
                    return Resources.Biegefeder__gleichbleibende_Querschnittsmaße__gekrümmt_;
                case Definitions.ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt:
                    return Resources.Zylinderschnappverbindung__geschlitzt_;
                case Definitions.ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
                    return Resources.geschlossene_Zylinderschnappverbindung__Rastelement_am_Innenteil_;
                case Definitions.ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
                    return Resources.geschlossene_Zylinderschnappverbindung__Rastelement_am_Außenteil_;
                case Definitions.ETypeOfFederElement.EinseitigeTorsionsfeder:
                    return Resources.Torsionsschnappverbindung_mit_einseitiger_Wippe;
                case Definitions.ETypeOfFederElement.ZweiseitigeTorsionsfeder:
                    return Resources.Torsionsschnappverbindung_mit_beidseitiger_Wippe;
            }

            return null;
        }

        /// <summary>
        /// Makes a deep copy by serializing and deserializing with the shared domain settings. The
        /// copy's objects are new instances, so editing the copy does not touch the original.
        /// </summary>
        public SnapProject Clone()
        {
            var settings = Definitions.DomainJsonSerializerSettings;
            var project =
                JsonConvert.DeserializeObject<SnapProject>(
                    JsonConvert.SerializeObject(this, settings), settings);

            // A material held in both WerkstoffKombination slots is written to JSON twice and read
            // back as two separate objects. When the original reports GleicheKunststoffe, the
            // copy's Werkstoff2 is pointed back at the copy's Werkstoff1AsKunststoff, so both
            // slots share one instance again and the copy classifies the same way. When the test
            // passes, the copy's FederElement and WerkstoffKombination are dereferenced without
            // null checks.
            if (FederElement?.GetTypeOfWerkstoffKombination() ==
                Definitions.ETypeOfWerkstoffKombination.GleicheKunststoffe)
                project.FederElement.WerkstoffKombination.Werkstoff2 =
                    project.FederElement.WerkstoffKombination.Werkstoff1AsKunststoff;
            return project;
        }

        /// <summary>
        /// Tests FederElement against eight concrete types in order and hands the cross-section to
        /// the first match. Because `is` also matches subclasses, a type derived from an
        /// earlier-listed one is handled by that earlier branch. If FederElement is null or of none
        /// of these types, the call does nothing. The cross-section is stored by reference and not
        /// checked against the element.
        /// </summary>
        public void SetTheQuerschnittMemberOfFederElement(QuerschnittBase querschnitt)
        {
            if (FederElement is TorsionZweiseitig)
                ((TorsionZweiseitig)FederElement).Querschnitt = querschnitt;
            else if (FederElement is TorsionEinseitig)
                ((TorsionEinseitig)FederElement).Querschnitt = querschnitt;
            else if (FederElement is BfQuerschnittGleichbleibend)
                ((BfQuerschnittGleichbleibend)FederElement).Querschnitt = querschnitt;
            else if (FederElement is BfQuerschnittGleichbleibend90GradAbgewinkelt)
                ((BfQuerschnittGleichbleibend90GradAbgewinkelt)FederElement).Querschnitt = querschnitt;
            else if (FederElement is BfQuerschnittGleichbleibendGekrümmt)
                ((BfQuerschnittGleichbleibendGekrümmt)FederElement).Querschnitt = querschnitt;
            else if (FederElement is BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme)
                ((BfQSchnittGestaltGleichbleibend_LineareHöhenabnahme)FederElement).Querschnitt = querschnitt;
            else if (FederElement is BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme)
                ((BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme)FederElement).Querschnitt = querschnitt;
            else if (FederElement is BfQSchnittGestaltGleichbleibend_GleicheAbsätze)
                ((BfQSchnittGestaltGleichbleibend_GleicheAbsätze)FederElement).Querschnitt = querschnitt;
        }

        /// <summary>
        /// Replaces the current FederElement's snap element with a new instance of the chosen kind,
        /// dropping the old one along with its angles. The new element starts from its constructor
        /// defaults, for example a RastHaken with LöseWinkel 90 and no FügeWinkel. Values without a
        /// case, such as ZylinderUndKugelraste, leave the current element unchanged. _federElement
        /// is used without a null check, so FederElement must be set.
        /// </summary>
        public void UpdateRastElement(Definitions.ETypeOfRastelement newTypeOfRastElement)
        {
            switch (newTypeOfRastElement)
            {
                case Definitions.ETypeOfRastelement.Rasthaken:
                    _federElement.RastElement = new Rastelemente.RastHaken();
                    break;
                case Definitions.ETypeOfRastelement.Dreiecksraste:
                    _federElement.RastElement = new Rastelemente.DreiecksRaste();
                    break;
                case Definitions.ETypeOfRastelement.Trapezraste:
                    _federElement.RastElement = new Rastelemente.TrapezRaste();
                    break;
                case Definitions.ETypeOfRastelement.Wulstraste:
                    _federElement.RastElement = new Rastelemente.WulstRaste();
                    break;
            }
        }

        #endregion
    }
}
