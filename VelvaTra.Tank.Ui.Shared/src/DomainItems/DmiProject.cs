/*
 * Wraps a TankProject for binding, passing most properties straight to the project and adding
 * suggestions that depend on the material and the load. The constructor and UpdateProjectMember
 * both run ProjectPreparations. It builds a fresh DmiWerkstoff, relays its property changes to
 * every intermittent cycle item and rebuilds the cycle collection from the project. The cycle
 * collection mirrors the project's cycle list: removals are written back automatically, while
 * other edits need the explicit sync methods. The static suggestions for secant modulus and
 * permissible strain are recomputed on each read from the current material, temperature and
 * service time.
 */
using Telvibex.Common.Logics;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Shared.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using VelvaTra.Language.Properties;

namespace VelvaTra.Tank.Ui.Shared.DomainItems
{
    public class DmiProject : BaseDmi
    {
        private DmiWerkstoff _dmiWerkstoff;
        private TankProject _project;
        /// <summary>
        /// This instance lives as long as the object and is only cleared and refilled, so bindings
        /// to it stay valid when the project is swapped.
        /// </summary>
        private readonly ObservableCollection<DmiIntermittBelastungsZyklus> _dmiBelastungsZyklen = new ObservableCollection<DmiIntermittBelastungsZyklus>();

        public DmiProject(TankProject project)
        {
            _project = project;
            ProjectPreparations();
        }

        public IntermittierendeBelastung BelastungIntermittierend
        {
            get => _project.BelastungIntermittierend;
            set => _project.BelastungIntermittierend = value;
        }

        public StatischeBelastung BelastungStatisch
        {
            get => _project.BelastungStatisch;
            set => _project.BelastungStatisch = value;
        }

        public string BezeichnungDerFlüssigkeit
        {
            get => _project.BezeichnungDerFlüssigkeit;
            set => _project.BezeichnungDerFlüssigkeit = value;
        }

        /// <summary>
        /// Yields 0 when there is no static load or no data list.
        /// </summary>
        public int CountOfBelastungsDatenStatisch => BelastungStatisch?.BelastungsDaten?.Count ?? 0;

        public double? DichteDerFlüssigkeit
        {
            get => _project.DichteDerFlüssigkeit;
            set => _project.DichteDerFlüssigkeit = value;
        }

        public ObservableCollection<DmiIntermittBelastungsZyklus> DmiBelastungsZyklen => _dmiBelastungsZyklen;

        public DmiWerkstoff DmiWerkstoff => _dmiWerkstoff;

        public double? Durchmesser
        {
            get => _project.Durchmesser;
            set => _project.Durchmesser = value;
        }

        /// <summary>
        /// Takes the fill height of the first static data entry only, and is null when there is no
        /// static load or no entry.
        /// </summary>
        public int? Füllhöhe_StatischBelastung =>
            BelastungStatisch?.GetFirstBelastungsData()?.Füllhöhe ?? null;

        public double? GewählteWanddicke
        {
            get => _project.GewählteWanddicke;
            set
            {
                _project.GewählteWanddicke = value;
            }
        }

        /// <summary>
        /// Null when the material is orthotropic, and the isotropic setter below dereferences it,
        /// so that setter expects isotropic material.
        /// </summary>
        public IsotroperWerkstoff IsotroperWerkstoff => _dmiWerkstoff.Werkstoff as IsotroperWerkstoff;

        public OrthotroperWerkstoff OrthotroperWerkstoff => _dmiWerkstoff.Werkstoff as OrthotroperWerkstoff;

        public TankProject Project
        {
            get => _project;
            private set => _project = value;
        }

        public double? Querkontraktionszahl_Statisch
        {
            get => DmiWerkstoff?.Werkstoff?.QuerkontraktionsZahl_Statisch;
            set => SetQuerkontraktionsZahl_Statisch(value);
        }

        public bool? SchweißKlebeKonstruktion
        {
            get => _project.SchweißKlebeKonstruktion;
            set => _project.SchweißKlebeKonstruktion = value;
        }

        /// <summary>
        /// For IsotroperWerkstoff, E0Modul is passed directly. For OrthotroperWerkstoff, the
        /// geometric mean of E0ModulAxial and E0ModulUmfang is truncated to int: 4000 and 9000 give
        /// sqrt(36,000,000) = 6000. Any other material type yields null.
        /// </summary>
        public double? Sekantenmodul_Vorschlag_Statisch
        {
            get
            {
                WerkstoffBase werkstoffBase = _project.Werkstoff;

                var werkstoff = werkstoffBase as IsotroperWerkstoff;
                if (werkstoff != null)
                    return Deformationskennwerte.EModulBerechnung_Abschätzung_ZVA_Statisch(
                        werkstoff.E0Modul, (int?)werkstoff.WärmeformbeständigkeitsTemperaturHDTA, _project?.ZulässigeDehnung,
                        GetFlüssigkeitsBzwAnwendungsTemperatur_Statisch(), BelastungStatisch?.GetAnwendungszeit(), Deformationskennwerte.ETypeOfDeformationsModul.original);

                var werkstoffOrtho = werkstoffBase as OrthotroperWerkstoff;
                if (werkstoffOrtho != null)
                {
                    // A new wrapper is built around the project's material so that its
                    // GetE0ModulFürBerechnung rule can be reused.
                    var dmiWerkstoff = new DmiWerkstoff(werkstoffOrtho);

                    return Deformationskennwerte.EModulBerechnung_Abschätzung_ZVA_Statisch(
                        (int?)dmiWerkstoff.GetE0ModulFürBerechnung(), (int?)werkstoffOrtho.WärmeformbeständigkeitsTemperaturHDTA, _project?.ZulässigeDehnung,
                        GetFlüssigkeitsBzwAnwendungsTemperatur_Statisch(), BelastungStatisch?.GetAnwendungszeit(), Deformationskennwerte.ETypeOfDeformationsModul.original);
                }

                return null;
            }
        }

        /// <summary>
        /// Reports static whenever a static load exists and intermittent otherwise, even when no
        /// intermittent load is set either.
        /// </summary>
        public string TypeOfBelastungAsText => _project == null ? null : 
            _project.BelastungStatisch != null ? 
                Resources.Statische_Belastung : 
                Resources.Intermittierende_Belastung;

        public string TypeOfDeformationsTypAsShortText => LanguageHelper.GetTypeOfDeformationsTypAsShortText(_project.Werkstoff.TypeOfDeformationsTyp);

        /// <summary>
        /// Null without a material, and any material that is not isotropic is labelled orthotropic.
        /// </summary>
        public string TypeOfKunststoffAsText => _project?.Werkstoff == null ? null :
            _project.Werkstoff is IsotroperWerkstoff ? $"({Resources.isotroper_Kunststoff})" : $"({Resources.orthotroper_Kunststoff})";

        public double? ZulässigeDehnung
        {
            get => _project.ZulässigeDehnung;
            set
            {
                _project.ZulässigeDehnung = value;
            }
        }

        /// <summary>
        /// Uses the material's BruchOderStreckgrenzDehnung, deformation type and
        /// WärmeformbeständigkeitsTemperaturHDTA plus the static service time. It never writes
        /// ZulässigeDehnung.
        /// </summary>
        public double? ZulässigeDehnung_Vorschlag_Statisch
        {
            get
            {
                var werkstoff = _project.Werkstoff;

                return Deformationskennwerte.CalcZulässigeDehnungProzent_ZVA_Statisch(
                    werkstoff.BruchOderStreckgrenzDehnung, werkstoff.TypeOfDeformationsTyp,
                    werkstoff.WärmeformbeständigkeitsTemperaturHDTA, BelastungStatisch?.GetAnwendungszeit());
            }
        }

        /// <summary>
        /// Both lists are copied into temporary StatischeBelastung objects so that the load's own
        /// temperature rule picks each value. Returns true only when both temperatures are known
        /// and differ by more than 0.0001: 20 against 20.00005 gives false, and a temperature that
        /// appears or disappears also gives false.
        /// </summary>
        public static bool AnwendungsTemperatur_Statisch_HasChanged(List<StatBelastungData> originalData, List<StatBelastungData> newBelastungsDaten)
        {
            var originalStatBelastung = new StatischeBelastung();
            var newStatBelastung = new StatischeBelastung();
            originalStatBelastung.BelastungsDaten.AddRange(originalData);
            newStatBelastung.BelastungsDaten.AddRange(newBelastungsDaten);

            var originalTemperatur = originalStatBelastung.GetAnwendungsBzwFlüssigkeitTemperatur();
            var newTemperatur = newStatBelastung.GetAnwendungsBzwFlüssigkeitTemperatur();

            if (newTemperatur != null && originalTemperatur != null && Math.Abs((double)originalTemperatur - (double)newTemperatur) > 0.0001)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clear raises Reset, not Remove, so the project's cycle list is left untouched.
        /// </summary>
        public void ClearDmiBelastungsZyklenIntermitt() => _dmiBelastungsZyklen.Clear();

        /// <summary>
        /// Appends without clearing. Each item's members are computed against the current project
        /// before Init, the same order the sync method below uses, and the adds are not written
        /// back to the project.
        /// </summary>
        public void CreateAndAddDmiBelastungsZyklenIntermitt(List<IntermittBelastungsZyklus> belastungsZyklen)
        {
            if (belastungsZyklen == null) return;

            foreach (var pBelastungsZyklus in belastungsZyklen)
            {
                var dmiItemBelastungsZyklus  = new DmiIntermittBelastungsZyklus(pBelastungsZyklus);
                dmiItemBelastungsZyklus.CalcAndSetZyklusMembers(_project, null, out _);
                dmiItemBelastungsZyklus.Init();
                _dmiBelastungsZyklen.Add(dmiItemBelastungsZyklus);
            }
        }

        /// <summary>
        /// False when there is no static load, since null never equals 1.
        /// </summary>
        public bool ExistNurEinTemperaturZeitZyklus() => Project.BelastungStatisch?.GetCountOfBelastungsDaten() == 1;

        /// <summary>
        /// Falls back to the intermittent load whenever the static load is missing, so one of the
        /// two must be set.
        /// </summary>
        public int? GetAnwendungszeit()
        {
            return Project.BelastungStatisch != null ? Project.BelastungStatisch.GetAnwendungszeit() :
                Project.BelastungIntermittierend.GetAnwendungszeit();
        }

        public int? GetFirstStatischeFüllstandshöhe() => Project.BelastungStatisch?.GetFirstBelastungsData()?.Füllhöhe;

        public double? GetFlüssigkeitsBzwAnwendungsTemperatur_Statisch() => Project.BelastungStatisch?.GetAnwendungsBzwFlüssigkeitTemperatur();

        public void SetE0Modul_Isotrop(int? value)
        {
            IsotroperWerkstoff.E0Modul = value;

            // The cycle items are updated here because this setter writes the domain material
            // directly and so bypasses the DmiWerkstoff change event wired in ProjectPreparations.
            CalculateVorschlagswerteOfAllBelastungsZyklen();
            CallOnPropertyChangedOfAllBelastungsZyklen("Sekantenmodul_Vorschlag");
        }

        public void SetE0ModulUmfang_Orthotrop(int? value)
        {
            OrthotroperWerkstoff.E0ModulUmfang = value;

            // Same reason as for the isotropic modulus.
            CalculateVorschlagswerteOfAllBelastungsZyklen();
        }

        public void SetQuerkontraktionsZahl_Statisch(double? querkontraktionsZahl) => _dmiWerkstoff.Werkstoff.QuerkontraktionsZahl_Statisch = querkontraktionsZahl;

        public void SetSekantenModulZug(int? value) => _dmiWerkstoff.Werkstoff.SekantenModulZug = value;

        /// <summary>
        /// Null when there is no static load, otherwise the result of updating the fill height of
        /// every static entry.
        /// </summary>
        public bool? SetStatischeFüllstandshöhen(int? value)
        {
            return Project.BelastungStatisch?.UpdateAlleFüllhöhen(value);
        }

        /// <summary>
        /// Replaces the project's cycle list with the wrapped cycles in collection order. Does
        /// nothing when the project has no intermittent load or no cycle list.
        /// </summary>
        public void SyncProjectBelastungsZyklenFromMyCollection_Intermitt()
        {
            _project.BelastungIntermittierend?.BelastungsZyklen?.Clear();
            _project.BelastungIntermittierend?.BelastungsZyklen?.AddRange(_dmiBelastungsZyklen.Select(m => m.BelastungsZyklus));
        }

        /// <summary>
        /// Clearing first leaves the collection empty when the project has no cycles. The following
        /// adds are not written back, so the project list is not rewritten while it is being
        /// enumerated.
        /// </summary>
        public void SyncProjectBelastungsZyklenToMyCollection_Intermitt()
        {
            _dmiBelastungsZyklen.Clear();

            if (_project.BelastungIntermittierend?.BelastungsZyklen?.Any() != true) return;

            foreach (var pBelastungsZyklus in _project.BelastungIntermittierend.BelastungsZyklen)
            {
                var dmiItemBelastungsZyklus = new DmiIntermittBelastungsZyklus(pBelastungsZyklus);
                dmiItemBelastungsZyklus.CalcAndSetZyklusMembers(_project, null, out _);
                dmiItemBelastungsZyklus.Init();

                _dmiBelastungsZyklen.Add(dmiItemBelastungsZyklus);
            }
        }

        /// <summary>
        /// Reruns the preparations, which replace DmiWerkstoff and rebuild the cycle collection
        /// from the new project.
        /// </summary>
        public void UpdateProjectMember(TankProject project)
        {
            _project = project;

            ProjectPreparations();
        }

        /// <summary>
        /// Only removals are pushed back to the project, and added or replaced items reach it only
        /// through SyncProjectBelastungsZyklenFromMyCollection_Intermitt.
        /// </summary>
        private void BelastungsZyklenIntermitt_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                SyncProjectBelastungsZyklenFromMyCollection_Intermitt();
            }
        }

        private void CallOnPropertyChangedOfAllBelastungsZyklen(string nameOfProperty)
        {
            foreach (var item in DmiBelastungsZyklen)
            {
                item.OnPropertyChanged(nameOfProperty);
            }
        }

        /// <summary>
        /// The cycle items store their suggestions, so a material change must have them computed
        /// again; each changed suggestion notifies on its own.
        /// </summary>
        private void CalculateVorschlagswerteOfAllBelastungsZyklen()
        {
            foreach (var item in DmiBelastungsZyklen)
            {
                item.CalculateAndNotify_Vorschlagswerte();
            }
        }

        private void ProjectPreparations()
        {
            _dmiWerkstoff = new DmiWerkstoff(_project.Werkstoff);

            _dmiWerkstoff.PropertyChanged -= (sender, args) =>
            {
            };

            // Any material property change has every cycle item recompute its suggestions and
            // raise the three names so that their bindings re-read them.
            _dmiWerkstoff.PropertyChanged += (sender, args) =>
            {
                CalculateVorschlagswerteOfAllBelastungsZyklen();
                CallOnPropertyChangedOfAllBelastungsZyklen("Sekantenmodul_Vorschlag");
                CallOnPropertyChangedOfAllBelastungsZyklen("ZulDehnungProzent_Vorschlag");
                CallOnPropertyChangedOfAllBelastungsZyklen("QuerkontraktionsZahl_Vorschlag");
            };

            // The handlers read _project when invoked, so cycle items always get the current
            // material and project, also after UpdateProjectMember.
            DmiIntermittBelastungsZyklus.OnGetWerkstoff = () => _project?.Werkstoff;
            DmiIntermittBelastungsZyklus.OnGetProjectRef = () => _project;

            // Removing before adding keeps a single subscription of this handler on the collection
            // across repeated preparations.
            _dmiBelastungsZyklen.CollectionChanged -= BelastungsZyklenIntermitt_CollectionChanged;
            _dmiBelastungsZyklen.CollectionChanged += BelastungsZyklenIntermitt_CollectionChanged;

            // Clearing raises Reset, which the handler ignores, so the project's cycles are not
            // wiped before they are wrapped again.
            ClearDmiBelastungsZyklenIntermitt();
            CreateAndAddDmiBelastungsZyklenIntermitt(_project.BelastungIntermittierend?.BelastungsZyklen);
        }
    }
}
