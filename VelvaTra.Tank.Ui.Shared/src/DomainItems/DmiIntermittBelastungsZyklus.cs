/*
 * Wraps one intermittent load cycle for the interface and keeps suggested material values and
 * calculated results next to the cycle's inputs. Every PropertyChanged from the wrapped cycle runs
 * the demo fill-height check and recomputes the suggestions for allowed strain, secant modulus and
 * QuerkontraktionsZahl. It then clears suggestions whose inputs are missing, refreshes the total
 * cycle time and minimum wall thickness, and publishes IntermittZyklusDataChangedEvent.
 * CalcAndSetZyklusMembers derives wall pressure, allowed stress and minimum wall thickness from
 * the project and cycle inputs. Material data comes from the static OnGetWerkstoff delegate, which
 * all instances share.
 */
using System;
using System.ComponentModel;
using Telvibex.Common.Logics;
using Telvibex.EventLogging;
using Telvibex.PrismServices;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Tank.Prism;

namespace VelvaTra.Tank.Ui.Shared.DomainItems
{
	public class DmiIntermittBelastungsZyklus : BaseDmi
	{
		#region private Fields

		private readonly TankDemoVersionProvider _demoVersionProvider;
		private readonly global::Prism.Events.IEventAggregator _eventAggregator;
		private IntermittBelastungsZyklus _belastungsZyklus;
		private int? _gesamtLastZykluszeit;
		private double? _mindestWanddicke;
		private double? _querkontraktionsZahlVorschlag;
		private double? _sekantenmodulVorschlag;
		private double? _zulDehnungProzentVorschlag;
		#endregion

		#region ctor
		public DmiIntermittBelastungsZyklus(IntermittBelastungsZyklus belastungsZyklus)
		{
			// The aggregator and the demo provider are resolved here because the change handler
			// and the MaxFüllhöhe setter both use them.
			_eventAggregator = PrismServiceManager.Instance.Resolve<global::Prism.Events.IEventAggregator>();
			_demoVersionProvider = PrismServiceManager.Instance.Resolve<TankDemoVersionProvider>();

			BelastungsZyklus = belastungsZyklus;
			RegisterForPropertyChanges(BelastungsZyklus);
		}

		/// <summary>
		/// Creates an empty cycle and hooks its change handler.
		/// </summary>
		public DmiIntermittBelastungsZyklus() : this(new IntermittBelastungsZyklus())
		{
		}
		#endregion

		#region static

		public static Func<TankProject> OnGetProjectRef { get; set; }
		public static Func<WerkstoffBase> OnGetWerkstoff { get; set; }


		#endregion

		#region public Properties

		/// <summary>
		/// The change handler moves from the old cycle to the new one.
		/// </summary>
		public IntermittBelastungsZyklus BelastungsZyklus
		{
			get => _belastungsZyklus;
			set
			{
				if (_belastungsZyklus != null) _belastungsZyklus.PropertyChanged -= BelastungsZyklus_PropertyChanged;
				SetField(ref _belastungsZyklus, value);
				if (value != null) RegisterForPropertyChanges(value);
			}
		}

		/// <summary>
		/// The setter clamps in the demo edition: a rejected height such as 3000 is stored as
		/// MaxAllowedMaxFüllhöhe (2800). It raises a notification for this property every time,
		/// even when nothing changed.
		/// </summary>
		public int? BelastungsZyklusMaxFüllhöhe
		{
			get => _belastungsZyklus?.MaxFüllhöhe;
			set
			{

				if (!_demoVersionProvider.CheckMaximaleFüllhöheAgainstDemoVersion(value, out var initialValue))
					_belastungsZyklus.MaxFüllhöhe = initialValue;
				else
					_belastungsZyklus.MaxFüllhöhe = value;

				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Cached copy of the cycle's total time, refreshed by
		/// Reset_GesamtZykluszeit_MindestwandDicke so that the UI is notified.
		/// </summary>
		public int? GesamtLastZykluszeit
		{
			get => _gesamtLastZykluszeit;
			set => SetField(ref _gesamtLastZykluszeit, value);
		}

		/// <summary>
		/// This property and the other auto-properties below raise no notification.
		/// CalcAndSetZyklusMembers writes them.
		/// </summary>
		public double? MaximalerWanddruck_Npm2 { get; set; }

		public double? MindestWanddicke
		{
			get => _mindestWanddicke;
			set => SetField(ref _mindestWanddicke, value);
		}

		public double? OrdinateDerMaximalSpannung { get; set; }

		public double? QuerkontraktionsZahl_Vorschlag
		{
			get => _querkontraktionsZahlVorschlag;
			set => SetField(ref _querkontraktionsZahlVorschlag, value);
		}

		public double? Sekantenmodul_Vorschlag
		{
			get => _sekantenmodulVorschlag;
			set => SetField(ref _sekantenmodulVorschlag, value);
		}

		public double SpannungsKorrekturFaktor { get; set; }

		public double ZulässigeSpannung { get; set; }

		/// <summary>
		/// Unlike the other suggestions, this setter notifies even when the value is unchanged.
		/// </summary>
		public double? ZulDehnungProzent_Vorschlag
		{
			get => _zulDehnungProzentVorschlag;
			set
			{
				_zulDehnungProzentVorschlag = value;
				OnPropertyChanged();
			}
		}

		#endregion


		#region public methods
		public bool AllCalculationInputsAvailable() => _belastungsZyklus?.AllCalculationInputsAvailable() ?? false;

		/// <summary>
		/// Does nothing if inputs are missing, which leaves the earlier results in place. An
		/// exception is not thrown but returned as failedInfo, and any properties set before the
		/// failure keep their new values.
		/// </summary>
		public void CalcAndSetZyklusMembers(TankProject project, string contextInfo, out string failedInfo)
		{
			failedInfo = null;

			try
			{
				if (_belastungsZyklus?.AllCalculationInputsAvailable() != true)
					return;

				string logContextInfo = _belastungsZyklus.CreateLogContextInfo();
				double? wanddruck = Behälterberechnungen.MaxWanddruck_Npm2(project?.DichteDerFlüssigkeit, _belastungsZyklus?.MaxFüllhöhe);

				MaximalerWanddruck_Npm2 = wanddruck;
				// wanddruck.Value throws if the pressure calculation returned null. The catch
				// below turns that into failedInfo.
				EventLog.PublishIt(logContextInfo + " max. Wanddruck [N/m²] bzw. [Pa]", wanddruck.Value, GetType().Namespace);

				//============================================================
				double zulDehnung = _belastungsZyklus.ZulDehnungInputProzent.Value;
				double sekantenModul = _belastungsZyklus.SekantenModulInput.Value;
				double zulSpannung = Deformationskennwerte.CalcZulaessigeSpannung_Zug(zulDehnung, sekantenModul);
				ZulässigeSpannung = zulSpannung;

				//============================================================
				double? mindestWandDicke = null;

				double? durchmesser = project.Durchmesser;
				double innenDruck = wanddruck.Value;

				// The first pass uses correction factor 1.0 and writes the thickness into
				// mindestWandDicke as out value.
				Behälterberechnungen.BerechnungMindestwanddicke(durchmesser.Value, innenDruck, 1.0, zulSpannung, out mindestWandDicke);

				var spannung = Behälterberechnungen.Calculation_MaximaleSpannung(contextInfo, wanddruck, project.Durchmesser, 1.0, mindestWandDicke);

				//============================================================


				double? x = null;
				double korrekturFaktor = 1.0;
				// x receives the ordinate of the maximum stress as out value.
				var sgrad = Behälterberechnungen.CalculationSchlankheitsGrad(project.Durchmesser, _belastungsZyklus.QuerkontraktionsZahlInput, wanddruck, _belastungsZyklus.MaxFüllhöhe, mindestWandDicke, out x, logContextInfo);

				// Only a slenderness below 70 is iterated. For example, 50 goes through the
				// iteration, while 80 keeps factor 1.0 and the first thickness.
				if (sgrad < 70)
				{
					Behälterberechnungen.Iteration_Schlankheitsgrad(project.Durchmesser, ref sgrad, ref korrekturFaktor, _belastungsZyklus.MaxFüllhöhe, wanddruck, BelastungsZyklus.QuerkontraktionsZahlInput, mindestWandDicke, ref x, logContextInfo);

					// The thickness is recomputed with the corrected factor, so the stored
					// thickness matches the iterated slenderness.
					Behälterberechnungen.BerechnungMindestwanddicke(project.Durchmesser.Value, innenDruck, korrekturFaktor, zulSpannung, out mindestWandDicke);
				}

				EventLog.PublishIt(logContextInfo + " Mindestwanddicke [mm]", mindestWandDicke, GetType().Namespace);
				MindestWanddicke = mindestWandDicke;
				EventLog.PublishIt(logContextInfo + " Ordinate der Maximal-Spannung (Xmax) [mm]", x, GetType().Namespace);
				OrdinateDerMaximalSpannung = x;
				SpannungsKorrekturFaktor = korrekturFaktor;

				//============================================================
				spannung = Behälterberechnungen.Calculation_MaximaleSpannung(contextInfo, wanddruck, project.Durchmesser, korrekturFaktor, mindestWandDicke);

				EventLog.PublishIt(logContextInfo + " max. Zugspannung [N/mm²]", spannung, GetType().Namespace);
			}
			catch (Exception ex)
			{
				failedInfo = ex.Message;
			}

		}


		/// <summary>
		/// Each suggestion is null unless its inputs are available. The QuerkontraktionsZahl
		/// suggestion looks up the entered secant modulus cast to int, which drops any fraction.
		/// </summary>
		public void CalculateAndNotify_Vorschlagswerte()
		{

			ZulDehnungProzent_Vorschlag = (_belastungsZyklus?.AllInputsForZulässigeDehnungAvailable() ?? false) ?
			ZulDehnungProzentVorschlag() : null;

			Sekantenmodul_Vorschlag = _belastungsZyklus?.AllInputsForSekantenmodulAvailable() ?? false ?
				SekantenmodulVorschlag() : null;

			QuerkontraktionsZahl_Vorschlag = _belastungsZyklus?.SekantenModulInput != null ?
				Deformationskennwerte.GetQuerkontrationsZahlKunststoffe((int?)_belastungsZyklus?.SekantenModulInput, true) : null;
		}


		/// <summary>
		/// Rebuilds all derived values from the current cycle in the same order that the change
		/// handler uses.
		/// </summary>
		public void Init()
		{
			RegisterForPropertyChanges(BelastungsZyklus);
			CalculateAndNotify_Vorschlagswerte();
			Reset_VorschlagswerteIfNecessary();
			Reset_GesamtZykluszeit_MindestwandDicke();
		}

		/// <summary>
		/// Clears only the suggestions whose inputs are now missing and never computes new ones.
		/// </summary>
		public void Reset_VorschlagswerteIfNecessary()
		{
			if (_belastungsZyklus == null)
				return;

			if (!_belastungsZyklus.AllInputsForZulässigeDehnungAvailable())
				ZulDehnungProzent_Vorschlag = null;

			if (!_belastungsZyklus.AllInputsForSekantenmodulAvailable())
				Sekantenmodul_Vorschlag = null;

			// Cleared when the lookup yields nothing for the current secant modulus.
			if (Deformationskennwerte.GetQuerkontrationsZahlKunststoffe((int?)_belastungsZyklus?.SekantenModulInput, true) == null)
				QuerkontraktionsZahl_Vorschlag = null;
		}

		/// <summary>
		/// Clearing the thickness when inputs are incomplete stops an old result from showing.
		/// Otherwise the thickness stays until the next calculation.
		/// </summary>
		public void Reset_GesamtZykluszeit_MindestwandDicke()
		{
			GesamtLastZykluszeit = _belastungsZyklus?.GesamtLastZykluszeit;
			if (!AllCalculationInputsAvailable())
				MindestWanddicke = null;
		}

		#endregion

		#region private methods

		private void RegisterForPropertyChanges(IntermittBelastungsZyklus belastungsZyklus)
		{
			belastungsZyklus.PropertyChanged -= BelastungsZyklus_PropertyChanged;
			belastungsZyklus.PropertyChanged += BelastungsZyklus_PropertyChanged;
		}

		// The demo check runs first so that a clamped height is in place before the
		// suggestions are recomputed. Publishing comes last, so subscribers see the final
		// state.
		private void BelastungsZyklus_PropertyChanged(object sender, PropertyChangedEventArgs args)
		{

				DemoVersionCheckMaximaleFüllhöhe(args);

				CalculateAndNotify_Vorschlagswerte();

				Reset_VorschlagswerteIfNecessary();

				Reset_GesamtZykluszeit_MindestwandDicke();

				_eventAggregator.GetEvent<IntermittZyklusDataChangedEvent>().Publish((IntermittBelastungsZyklus)sender);
		}

		private void DemoVersionCheckMaximaleFüllhöhe(PropertyChangedEventArgs args)
		{
			// Reacts only to MaxFüllhöhe changes. A rejected value such as 3000 is written back as
			// 2800 through SetMaxFüllhöhe.
			if (args.PropertyName == nameof(IntermittBelastungsZyklus.MaxFüllhöhe))
				if (!_demoVersionProvider.CheckMaximaleFüllhöheAgainstDemoVersion(_belastungsZyklus.MaxFüllhöhe, out var initialValue))
					_belastungsZyklus.SetMaxFüllhöhe(initialValue);
		}

		/// <summary>
		/// Returns null when there is no material, no cycle count or no load correction
		/// coefficient.
		/// </summary>
		private double? SekantenmodulVorschlag()
		{

			var logContextInfo = _belastungsZyklus.CreateLogContextInfo();
			var werkstoff = OnGetWerkstoff?.Invoke();
			if (werkstoff == null || _belastungsZyklus?.Zyklenzahl == null)
				return null;

			double? lastKorrekturBeiwert = IntermittierendeBelastung.GetLastKorrekturbeiwert(_belastungsZyklus, werkstoff.WärmeformbeständigkeitsTemperaturHDTA);
			if (lastKorrekturBeiwert == null)
				return null;



			int? e0Modul = (int?)new DmiWerkstoff(werkstoff).GetE0ModulFürBerechnung();
			int? wformBeständTempWerkstoff = (int?)werkstoff.WärmeformbeständigkeitsTemperaturHDTA;
			double? zulDehnungProzent = _belastungsZyklus.ZulDehnungInputProzent;
			// The total cycle time is multiplied by 100 before it is passed on. A null time stays
			// null.
			double? gesamtLastZuegZykluszeit = 100.0 * _belastungsZyklus.GesamtLastZykluszeit;
			int? temperatur = _belastungsZyklus.Temperatur;
			// The value is one minus the load correction coefficient, so a coefficient of 0.3
			// gives 0.7.
			double konstanteDehnung = 1.0 - (double)lastKorrekturBeiwert;
			Deformationskennwerte.ETypeOfDeformationsModul typeOfDeformationsModul = Deformationskennwerte.ETypeOfDeformationsModul.original;


			return Deformationskennwerte.EModulBerechnung_Abschätzung_ZVA_Intermittierend(e0Modul, wformBeständTempWerkstoff, zulDehnungProzent, temperatur, gesamtLastZuegZykluszeit, konstanteDehnung, typeOfDeformationsModul, _belastungsZyklus.Zyklenzahl, logContextInfo);
		}

		/// <summary>
		/// Unlike the secant modulus suggestion, this does not stop on a missing material. Null
		/// material values pass through to the calculation, and the coefficient is logged even when
		/// it is null.
		/// </summary>
		private double? ZulDehnungProzentVorschlag()
		{
			var logContextInfo = _belastungsZyklus.CreateLogContextInfo() + " ";
			var werkstoff = OnGetWerkstoff?.Invoke();
			double? lastKorrekturBeiwert = IntermittierendeBelastung.GetLastKorrekturbeiwert(_belastungsZyklus, (int?)werkstoff?.WärmeformbeständigkeitsTemperaturHDTA);
			EventLog.PublishIt(logContextInfo + "Lastkorrektur-Beiwert (β)", lastKorrekturBeiwert, GetType().Namespace);

			var lastZykluszeit = _belastungsZyklus.LastZykluszeit();
			var typeOfDeformationsTyp = werkstoff?.TypeOfDeformationsTyp;
			double? bruchOderStreckDeh = werkstoff?.BruchOderStreckgrenzDehnung;
			var wFormBeständTempWerkstoff = (int?)werkstoff?.WärmeformbeständigkeitsTemperaturHDTA;
			int? zyklenzahl = _belastungsZyklus.Zyklenzahl;
			return Deformationskennwerte.CalcZulässigeDehnungProzent_ZVA_Intermittierend(typeOfDeformationsTyp, bruchOderStreckDeh, wFormBeständTempWerkstoff, lastKorrekturBeiwert, zyklenzahl, lastZykluszeit, logContextInfo);
		}

		#endregion
	}
}
