/*
 * Holds the inputs of a gear pair design in nullable fields, each exposed through a property whose
 * setter raises a change notification, while tooth counts, pinion count and materials live in the
 * contained Zahnpaarung and are read through it. A few setters cascade: choosing a housing type or
 * a gear stage overwrites a dependent value. Four InputsOk properties tell per section whether the
 * required values are present. Validation walks the same checks in order, passing a running flag
 * and a localized resource text to CreateValidationInfo, then appends the pairing's own results.
 * The Set methods write fields without any notification.
 */
using Telvibex.Common.Logics;
using Telvibex.Datamodel.Common;
using Telvibex.Standard.VelvaTra;
using VelvaTra.Language.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using static Telvibex.Common.Logics.BetriebsdatenZahnrad;

namespace VelvaTra.Gear.Domain
{
    /// <summary>
    /// Derives from DataModelBase, which supplies the NotifyPropertyChanged, CreateValidationInfo,
    /// ValidationInfos and base Validation members used throughout.
    /// </summary>
    public class GearProject : DataModelBase
    {
        #region Fields

        private double? _anwendungsFaktor;

        private string _bearbeiter;

        private string _beschreibung;

        private bool _drehMomentIstBekannt;

        private double? _drehmomentRad;

        private double? _drehmomentRitzel;

        private double? _drehzahlRad;

        private double? _drehzahlRitzel;

        private int? _getriebeGesamtLaufzeit;

        private double? _getriebeNennLeistung;

        private long? _lastwechselzahlRitzel;

        private DateTime? _letzteBearbeitung;

        private string _name;


        private double? _normalModul;

        private double? _oberflaecheGetriebegehaeuse;

        private double? _reibwertEnteredValue;

        private int? _relativeEinschaltdauer;

        private double? _schraegungsWinkel;

        private ETypeOfArbeitsweiseAntriebAbtrieb? _typeOfArbeitsweiseAntriebAbtrieb;

        private ETypeOfGetriebeAbschirmung? _typeOfGetriebeAbschirmung;

        private ETypeOfGetriebeLaufzeit? _typeOfGetriebeLaufzeit;

        private ETypeOfGetriebeStufe? _typeOfGetriebeStufe;

        private ETypeOfSchmierung? _typeOfSchmierung;

        private ETypeOfVerzahnung? _typeOfVerzahnung;

        private int? _umgebungstemperaturGetriebe;

        /// <summary>
        /// Created together with the model, so the constructor has an instance to subscribe to and
        /// the pairing-backed properties work from the start.
        /// </summary>
        private Zahnpaarung _zahnPaarung = new Zahnpaarung();

        #endregion

        #region Constructor
        /// <summary>
        /// Subscribes to the pairing held at construction, so changes made inside the pairing are
        /// passed on through this model's own notification.
        /// </summary>
        public GearProject()
        {
            _zahnPaarung.PropertyChanged += _zahnPaarung_OnPropertyChanged;
        }
        #endregion

        #region Properties

        public double? AnwendungsFaktor
        {
            get { return _anwendungsFaktor; }
            set
            {
                _anwendungsFaktor = value;
                NotifyPropertyChanged(m => AnwendungsFaktor);
            }
        }

        /// <summary>
        /// True only when all six operating values are set. It mirrors the AnwendungsFaktor check
        /// and the speed, torque and power chain in Validation, which produce two separate
        /// messages.
        /// </summary>
        public bool Arbeitsweise_Drehzahl_Leistung_InputsOk
        {
            get
            {
                return _anwendungsFaktor.HasValue && _drehzahlRad.HasValue && _drehzahlRitzel.HasValue &&
                       _drehmomentRad.HasValue && _drehmomentRitzel.HasValue && _getriebeNennLeistung.HasValue;
            }
        }

        public string Bearbeiter
        {
            get { return _bearbeiter; }
            set
            {
                _bearbeiter = value;
                NotifyPropertyChanged(m => Bearbeiter);
            }
        }

        public string Beschreibung
        {
            get { return _beschreibung; }
            set
            {
                _beschreibung = value;
                NotifyPropertyChanged(m => Beschreibung);
            }
        }

        /// <summary>
        /// Unlike the neighbouring properties, assigning this flag raises no change notification.
        /// </summary>
        public bool DrehMomentIstBekannt
        {
            get { return _drehMomentIstBekannt; }
            set { _drehMomentIstBekannt = value; }
        }

        public double? DrehmomentRad
        {
            get { return _drehmomentRad; }
            set
            {
                _drehmomentRad = value;
                NotifyPropertyChanged(m => DrehmomentRad);
            }
        }
        public double? DrehmomentRitzel
        {
            get { return _drehmomentRitzel; }
            set
            {
                _drehmomentRitzel = value;
                NotifyPropertyChanged(m => DrehmomentRitzel);
            }
        }
        public double? DrehzahlRad
        {
            get { return _drehzahlRad; }
            set
            {
                _drehzahlRad = value;
                NotifyPropertyChanged(m => DrehzahlRad);
            }
        }

        public double? DrehzahlRitzel
        {
            get { return _drehzahlRitzel; }
            set
            {
                _drehzahlRitzel = value;
                NotifyPropertyChanged(m => DrehzahlRitzel);
            }
        }

        /// <summary>
        /// Requires the pinion count from the pairing, the gear stage and the normal module. A null
        /// pairing makes the first test false through the null-conditional access.
        /// </summary>
        public bool Geometriestufe_Normalmodul_InputsOk
        {
            get
            {
                return _zahnPaarung?.AnzahlRitzel != null && _typeOfGetriebeStufe.HasValue && _normalModul.HasValue;
            }
        }

        public int? GetriebeGesamtLaufzeit
        {
            get { return _getriebeGesamtLaufzeit; }
            set
            {
                _getriebeGesamtLaufzeit = value;
                NotifyPropertyChanged(m => GetriebeGesamtLaufzeit);
            }
        }

        public double? GetriebeNennLeistung
        {
            get { return _getriebeNennLeistung; }
            set
            {
                _getriebeNennLeistung = value;
                NotifyPropertyChanged(m => GetriebeNennLeistung);
            }
        }

        public long? LastwechselzahlRitzel
        {
            get { return _lastwechselzahlRitzel; }
            set
            {
                _lastwechselzahlRitzel = value;
                NotifyPropertyChanged(m => LastwechselzahlRitzel);
            }
        }
        public DateTime? LetzteBearbeitung
        {
            get { return _letzteBearbeitung; }
            set
            {
                _letzteBearbeitung = value;
                NotifyPropertyChanged(m => LetzteBearbeitung);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyPropertyChanged(m => Name);
            }
        }

        public double? NormalModul
        {
            get { return _normalModul; }
            set
            {
                _normalModul = value;
                NotifyPropertyChanged(m => NormalModul);
            }
        }

        public double? OberflaecheGetriebegehaeuse
        {
            get { return _oberflaecheGetriebegehaeuse; }
            set
            {
                _oberflaecheGetriebegehaeuse = value;
                NotifyPropertyChanged(m => OberflaecheGetriebegehaeuse);
            }
        }

        public double? ReibwertEnteredValue
        {
            get { return _reibwertEnteredValue; }
            set
            {
                _reibwertEnteredValue = value;
                NotifyPropertyChanged(m => ReibwertEnteredValue);
            }
        }

        public int? RelativeEinschaltdauer
        {
            get { return _relativeEinschaltdauer; }
            set
            {
                _relativeEinschaltdauer = value;
                NotifyPropertyChanged(m => RelativeEinschaltdauer);
            }
        }
        /// <summary>
        /// Reads and writes the count stored in the pairing. The getter returns null when the
        /// pairing is null, but the setter dereferences it and throws in that case.
        /// </summary>
        public int? RitzelAnzahl
        {
            get { return _zahnPaarung?.AnzahlRitzel; }
            set
            {
                _zahnPaarung.AnzahlRitzel = value;
                NotifyPropertyChanged(m => RitzelAnzahl);
            }
        }

        /// <summary>
        /// Lubrication, total runtime, runtime type, load cycle count and ambient temperature must
        /// all be set. RelativeEinschaltdauer is required only when the runtime type is UnterbrocheneGetriebelaufzeit;
        /// for any other type a missing value does not matter.
        /// </summary>
        public bool Schmierung_Temperatur_Laufzeit_InputsOk
        {
            get
            {
                var valid = _typeOfSchmierung.HasValue;
                valid = valid && _getriebeGesamtLaufzeit.HasValue;

                valid = valid && _typeOfGetriebeLaufzeit.HasValue;
                if (_typeOfGetriebeLaufzeit.HasValue && _typeOfGetriebeLaufzeit.Value == ETypeOfGetriebeLaufzeit.UnterbrocheneGetriebelaufzeit)
                    valid = valid && _relativeEinschaltdauer.HasValue;

                valid = valid && _lastwechselzahlRitzel.HasValue;
                valid = valid && _umgebungstemperaturGetriebe.HasValue;

                return valid;
            }
        }

        public double? SchraegungsWinkel
        {
            get { return _schraegungsWinkel; }
            set
            {
                _schraegungsWinkel = value;
                NotifyPropertyChanged(m => SchraegungsWinkel);
            }
        }
        public ETypeOfArbeitsweiseAntriebAbtrieb? TypeOfArbeitsweiseAntriebAbtrieb
        {
            get { return _typeOfArbeitsweiseAntriebAbtrieb; }
            set
            {
                _typeOfArbeitsweiseAntriebAbtrieb = value;
                NotifyPropertyChanged(m => TypeOfArbeitsweiseAntriebAbtrieb);
            }
        }
        public ETypeOfGetriebeAbschirmung? TypeOfGetriebeAbschirmung
        {
            get { return _typeOfGetriebeAbschirmung; }
            set
            {
                _typeOfGetriebeAbschirmung = value;
                NotifyPropertyChanged(m => TypeOfGetriebeAbschirmung);
                // With no shielding chosen, or with offenesGetriebe, the surface is forced to
                // 0 through its property, so a second notification follows. For example, switching
                // to offenesGetriebe after entering 0.5 leaves OberflaecheGetriebegehaeuse at
                // 0, while other housing types keep the previous value.
                if (!_typeOfGetriebeAbschirmung.HasValue || _typeOfGetriebeAbschirmung == ETypeOfGetriebeAbschirmung.offenesGetriebe)
                {
                    OberflaecheGetriebegehaeuse = 0;
                }
            }
        }

        public ETypeOfGetriebeLaufzeit? TypeOfGetriebeLaufzeit
        {
            get { return _typeOfGetriebeLaufzeit; }
            set
            {
                _typeOfGetriebeLaufzeit = value;
                NotifyPropertyChanged(m => TypeOfGetriebeLaufzeit);
            }
        }

        public ETypeOfGetriebeStufe? TypeOfGetriebeStufe
        {
            get { return _typeOfGetriebeStufe; }
            set
            {
                _typeOfGetriebeStufe = value;
                NotifyPropertyChanged(m => TypeOfGetriebeStufe);
                // Any stage other than Planetenrad_Stufe fixes the pinion count at 1. This
                // includes null, because a lifted comparison of null with an enum value is
                // unequal.
                if (_typeOfGetriebeStufe != ETypeOfGetriebeStufe.Planetenrad_Stufe)
                    RitzelAnzahl = 1;
                else
                {
                    // Switching to Planetenrad_Stufe clears a count of exactly 1 so that a real
                    // count must be entered; a count such as 3 that was already entered is kept.
                    if (RitzelAnzahl.HasValue && RitzelAnzahl == 1)
                        RitzelAnzahl = null;
                }
            }
        }
        public ETypeOfSchmierung? TypeOfSchmierung
        {
            get { return _typeOfSchmierung; }
            set
            {
                _typeOfSchmierung = value;
                NotifyPropertyChanged(m => TypeOfSchmierung);
            }
        }
        public ETypeOfVerzahnung? TypeOfVerzahnung
        {
            get { return _typeOfVerzahnung; }
            set
            {
                _typeOfVerzahnung = value;
                NotifyPropertyChanged(m => TypeOfVerzahnung);
            }
        }

        public int? UmgebungstemperaturGetriebe
        {
            get { return _umgebungstemperaturGetriebe; }
            set
            {
                _umgebungstemperaturGetriebe = value;
                NotifyPropertyChanged(m => UmgebungstemperaturGetriebe);
            }
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits, so the pairing's InputsOk_ZahnbreitenZaehnezahlen
        /// is read only after the null test has succeeded.
        /// </summary>
        public bool Verzahnung_Zähnezahl_Zahnbreite_Abschirmung_InputsOk
        {
            get
            {
                var valid = _typeOfVerzahnung.HasValue;
                valid = valid && _zahnPaarung != null;
                valid = valid && _zahnPaarung.InputsOk_ZahnbreitenZaehnezahlen;
                valid = valid && TypeOfGetriebeAbschirmung.HasValue;
                // For a housing type other than offenesGetriebe the surface must be positive.
                // A null surface compares as false, so it fails too.
                if (TypeOfGetriebeAbschirmung != null && TypeOfGetriebeAbschirmung != ETypeOfGetriebeAbschirmung.offenesGetriebe)
                    valid = valid && OberflaecheGetriebegehaeuse > 0;
                if (TypeOfVerzahnung.HasValue)
                {
                    if (TypeOfVerzahnung == ETypeOfVerzahnung.Schraegverzahnung)
                    {
                        valid = valid && _schraegungsWinkel.HasValue;
                        // Value is read only when the previous line left valid true, which implies
                        // the angle has a value. A Schraegverzahnung angle of 0 fails.
                        valid = valid && _schraegungsWinkel.Value > 0;
                    }
                }

                return valid;
            }
        }

        /// <summary>
        /// Plain auto-properties: they raise no change notification and are cleared by
        /// ResetForNewData.
        /// </summary>
        public string WerkstoffDateiRad { get; set; }

        public string WerkstoffDateiRitzel { get; set; }

        /// <summary>
        /// Both materials of the pairing must be chosen. The friction value that Validation checks
        /// right after the materials is not part of this test.
        /// </summary>
        public bool Werkstoffe_Werkstoffpaarung_InputsOk
        {
            get { return ZahnPaarung != null && ZahnPaarung.WerkstoffRad != null && ZahnPaarung.WerkstoffRitzel != null; }
        }

        /// <summary>
        /// Read-only alias of the pairing's WerkstoffRad; it is null when either the pairing or the
        /// material is null.
        /// </summary>
        public ObjBase WerkstoffGrossesRad
        {
            get { return _zahnPaarung?.WerkstoffRad; }
        }

        /// <summary>
        /// Read-only alias of the pairing's WerkstoffRitzel, with the same null behaviour.
        /// </summary>
        public ObjBase WerkstoffKleinesRad
        {
            get { return _zahnPaarung?.WerkstoffRitzel; }
        }

        /// <summary>
        /// The getter tolerates a missing pairing or Rad and returns null; the setter needs both
        /// and throws otherwise.
        /// </summary>
        public int? ZaehnezahlRad
        {
            get { return ZahnPaarung?.Rad?.Zaehnezahl; }
            set
            {
                ZahnPaarung.Rad.Zaehnezahl = value;
                NotifyPropertyChanged(m => ZaehnezahlRad);
            }
        }

        /// <summary>
        /// Same rule for the Ritzel: reading tolerates nulls, writing needs ZahnPaarung and its
        /// Ritzel to be present.
        /// </summary>
        public int? ZaehnezahlRitzel
        {
            get { return ZahnPaarung?.Ritzel?.Zaehnezahl; }
            set
            {
                ZahnPaarung.Ritzel.Zaehnezahl = value;
                NotifyPropertyChanged(m => ZaehnezahlRitzel);
            }
        }

        /// <summary>
        /// Replaces the whole pairing and notifies under ZahnPaarung. From then on, the dependent
        /// properties read through the new instance, and its changes are passed on instead of the
        /// old one's.
        /// </summary>
        public Zahnpaarung ZahnPaarung
        {
            get { return _zahnPaarung; }
            set
            {
                if (_zahnPaarung != null) _zahnPaarung.PropertyChanged -= _zahnPaarung_OnPropertyChanged;
                _zahnPaarung = value;
                if (_zahnPaarung != null) _zahnPaarung.PropertyChanged += _zahnPaarung_OnPropertyChanged;
                NotifyPropertyChanged(m => ZahnPaarung);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Resolves the helix angle from the tooth form. No type gives null with the out flag
        /// false, and GeradVerzahnung gives 0 with false. Schraegverzahnung gives the stored angle,
        /// possibly null, with the flag true so the caller knows a value is required.
        /// </summary>
        public double? GetSchraegungsWinkelDependsOnVerzahnungTyp(out bool haveToExistsWennSchraegVerzahnung)
        {
            haveToExistsWennSchraegVerzahnung = false;
            if (!TypeOfVerzahnung.HasValue)
                return null;
            if (TypeOfVerzahnung == ETypeOfVerzahnung.GeradVerzahnung)
                return 0;
            haveToExistsWennSchraegVerzahnung = true;
            return _schraegungsWinkel;
        }

        /// <summary>
        /// Clears only name, editor, description, last edit time and material file names; all
        /// technical inputs and the pairing stay as they are. The first four go through their
        /// setters and notify, the file names do not.
        /// </summary>
        public void ResetForNewData()
        {
            Bearbeiter = null;
            Beschreibung = null;
            Name = null;
            LetzteBearbeitung = null;
            WerkstoffDateiRitzel = null;
            WerkstoffDateiRad = null;
        }

        /// <summary>
        /// Writes the field directly, bypassing the property setter, so no change notification is
        /// raised. The same holds for every Set method below.
        /// </summary>
        public void SetAnwendungsFaktor(double? anwendungFaktor)
        {
            _anwendungsFaktor = anwendungFaktor;
        }

        public void SetDrehmomentRad(double? drehMoment)
        {
            _drehmomentRad = drehMoment;
        }
        public void SetDrehmomentRitzel(double? drehMoment)
        {
            _drehmomentRitzel = drehMoment;
        }
        public void SetDrehzahlRad(double? drehzahl)
        {
            _drehzahlRad = drehzahl;
        }

        public void SetDrehzahlRitzel(double? drehzahl)
        {
            _drehzahlRitzel = drehzahl;
        }

        public void SetGetriebeNennLeistung(double? getriebeNennLeistung)
        {
            _getriebeNennLeistung = getriebeNennLeistung;
        }
        public void SetLastwechselzahlRitzel(long? lastWechselzahlRitzel)
        {
            _lastwechselzahlRitzel = lastWechselzahlRitzel;
        }

        public void SetRelativeEinschaltdauer(int? relativeEinschaltdauer)
        {
            _relativeEinschaltdauer = relativeEinschaltdauer;
        }

        public void SetSchraegungsWinkel(double? schraegungsWinkel)
        {
            _schraegungsWinkel = schraegungsWinkel;
        }

        /// <summary>
        /// Maps the lubrication type to its localized resource text; a null type, or an enum value
        /// without a case, gives null.
        /// </summary>
        public string TypeOfSchmierungAsText()
        {
            if (!_typeOfSchmierung.HasValue)
                return null;

            switch (_typeOfSchmierung.Value)
            {
                case ETypeOfSchmierung.Einmalfettschmierung:
                    return Resources.Einmalfettschmierung;
                case ETypeOfSchmierung.Ölnebelschmierung:
                    return Resources.Ölnebelschmierung;
                case ETypeOfSchmierung.Tauchölschmierung:
                    return Resources.Tauchölschmierung;
                case ETypeOfSchmierung.Trockenlauf:
                    return Resources.Trockenlauf;
                default:
                    return null;
            }

        }
        /// <summary>
        /// Builds the message list by feeding CreateValidationInfo a running flag together with one
        /// resource text per check. Within a chain the flag only moves from true to false, so once
        /// an input is missing every later call in that chain also receives false. New chains start
        /// at the materials, the application factor and the pinion count.
        /// </summary>
        public override List<string> Validation()
        {
            // Runs the base validation first. The list returned at the end is the inherited
            // ValidationInfos.
            base.Validation();

            // Example: with no tooth form chosen, false reaches the tooth form and shielding
            // messages, and the helix angle check below is skipped entirely.
            var valid = _typeOfVerzahnung.HasValue;
            CreateValidationInfo(valid, Resources.Art_der_Verzahnung_auswählen);

            valid = valid && _zahnPaarung != null;
            valid = valid && _zahnPaarung.InputsOk_ZahnbreitenZaehnezahlen;
            valid = valid && TypeOfGetriebeAbschirmung.HasValue;
            CreateValidationInfo(valid, Resources.Art_der_Getriebeabschirmung_auswählen);

            // The surface check runs only for a housing type other than offenesGetriebe, which
            // matches the setter that zeroes the surface otherwise.
            if (TypeOfGetriebeAbschirmung != null && TypeOfGetriebeAbschirmung != ETypeOfGetriebeAbschirmung.offenesGetriebe)
            {
                valid = valid && OberflaecheGetriebegehaeuse > 0;
                CreateValidationInfo(valid, Resources.Oberfläche_des_Getriebegehäuses_muss_grgl_0_m2_sein);
            }
            if (TypeOfVerzahnung.HasValue)
            {
                if (TypeOfVerzahnung == ETypeOfVerzahnung.Schraegverzahnung)
                {
                    valid = valid && _schraegungsWinkel.HasValue;
                    valid = valid && _schraegungsWinkel.Value > 0;
                    CreateValidationInfo(valid, Resources.Schrägungswinkel_muss_grgl_0_grd_sein);
                }
            }
            // A new chain, independent of the geometry result. The friction value below continues
            // it, so missing materials also pass false for the Reibwert message.
            valid = ZahnPaarung != null && ZahnPaarung.WerkstoffRad != null;
            valid = valid && ZahnPaarung.WerkstoffRitzel != null;
            CreateValidationInfo(valid, Resources.Werkstoffe_der_Zahnpaarung_auswählen);

            valid = valid && _reibwertEnteredValue.HasValue;
            CreateValidationInfo(valid, Resources.Reibwert_angeben);

            // A new chain: the application factor starts it, and the speeds, torques and nominal
            // power continue it under one combined message.
            valid = _anwendungsFaktor.HasValue;
            CreateValidationInfo(valid, Resources.Anwendungsfaktor_angeben);

            valid = valid && _drehzahlRad.HasValue;
            valid = valid && _drehzahlRitzel.HasValue;
            valid = valid && _drehmomentRad.HasValue;
            valid = valid && _drehmomentRitzel.HasValue;
            valid = valid && _getriebeNennLeistung.HasValue;
            CreateValidationInfo(valid, Resources.Drehzahl___Drehmoment_bzw__Getriebe_Nennleistung_angeben);

            // A new chain for pinion count, gear stage and module. Its final flag is carried into
            // the lubrication, temperature and runtime checks.
            valid = _zahnPaarung?.AnzahlRitzel != null;
            CreateValidationInfo(valid, Resources.Anzahl_der_Ritzel_nicht_definiert);

            valid = valid && _typeOfGetriebeStufe.HasValue;
            CreateValidationInfo(valid, Resources.Getriebestufe_wählen);

            valid = valid && _normalModul.HasValue;
            CreateValidationInfo(valid, Resources.Normal_Modul_angeben);

            ValidationSchmierungTemperaturLaufzeit(valid);

            // Appends the pairing's own messages. This call needs a non-null pairing, since
            // calling Validation on null throws.
            ValidationInfos.AddRange(_zahnPaarung.Validation());

            return ValidationInfos;
        }


        /// <summary>
        /// Hands the sender and property name of each pairing change to this model's
        /// NotifyPropertyChanged overload.
        /// </summary>
        private void _zahnPaarung_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(sender,e.PropertyName);
        }
        /// <summary>
        /// Continues the flag it receives, so a failure in the pinion count, stage or module chain
        /// is passed to every message here as well.
        /// </summary>
        private void ValidationSchmierungTemperaturLaufzeit(bool valid)
        {
            valid = valid && _typeOfSchmierung.HasValue;
            CreateValidationInfo(valid, Resources.Art_der_Schmierung_angeben);
            valid = valid && _umgebungstemperaturGetriebe.HasValue;
            CreateValidationInfo(valid, Resources.Umgebungstemperatur__Getriebe__angeben);

            valid = valid && _typeOfGetriebeLaufzeit.HasValue;
            CreateValidationInfo(valid, Resources.Art_der_Getriebelaufzeit_angeben);
            // RelativeEinschaltdauer is reported only for UnterbrocheneGetriebelaufzeit runtime with no value entered.
            // The flag is left unchanged, so the later checks do not depend on it.
            if (_typeOfGetriebeLaufzeit.HasValue &&
                _typeOfGetriebeLaufzeit.Value == ETypeOfGetriebeLaufzeit.UnterbrocheneGetriebelaufzeit &&
                !_relativeEinschaltdauer.HasValue)
            {
                CreateValidationInfo(false, Resources.relative_Einschaltdauer_angeben);
            }
            valid = valid && _getriebeGesamtLaufzeit.HasValue;

            CreateValidationInfo(valid, Resources.Gesamtlaufzeit_des_Getriebes_angeben);

            valid = valid && _lastwechselzahlRitzel.HasValue;
            CreateValidationInfo(valid, Resources.Lastwechselzahl_des_Ritzels_angeben);
        }
        #endregion


        #region Enumerations
        /// <summary>
        /// Nested enum for the drive and output operating mode. It is stored in
        /// TypeOfArbeitsweiseAntriebAbtrieb, which none of the checks here read.
        /// </summary>
        public enum ETypeOfArbeitsweiseAntriebAbtrieb
        {
            Gleichmaessig,
            LeichteBisMaessigeStoesse,
            MaessigeBisMittlereStoesse,
            StarkeStoesse,
            EigenerAnwendungsfaktor
        }
        /// <summary>
        /// Tooth form. Schraegverzahnung makes a positive helix angle required in the checks and in
        /// GetSchraegungsWinkelDependsOnVerzahnungTyp.
        /// </summary>
        public enum ETypeOfVerzahnung
        {
            GeradVerzahnung,
            Schraegverzahnung
        }
        #endregion

        /// <summary>
        /// Selects the pinion or wheel material and asks the pairing for its German or English
        /// designation. Any language whose lower-cased form starts with de, such as de-DE, gets the
        /// German name; every other code, such as en-US or fr, gets the English one. A null
        /// language throws, and a null pairing gives null.
        /// </summary>
        public string GetWerkstoffbezeichnung(bool isRitzel, string language)
        {
            if (isRitzel)
            {
                if (language.ToLower().StartsWith("de"))
                {
                    return ZahnPaarung?.GetWerkstoffBezeichnung(ZahnPaarung?.WerkstoffRitzel);
                }
                else
                {
                    return ZahnPaarung?.GetWerkstoffBezeichnungEn(ZahnPaarung?.WerkstoffRitzel);
                }
            }
            else
            {
                if (language.ToLower().StartsWith("de"))
                {
                    return ZahnPaarung?.GetWerkstoffBezeichnung(ZahnPaarung?.WerkstoffRad);
                }
                else
                {
                    return ZahnPaarung?.GetWerkstoffBezeichnungEn(ZahnPaarung?.WerkstoffRad);
                }
            }

        }

    }
}
