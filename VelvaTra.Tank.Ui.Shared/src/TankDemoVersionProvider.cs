/*
 * Checks a tank project's diameter, liquid density and fill heights against the demo edition's
 * ranges, and resets any value that falls outside them. Every single check passes when the value
 * is null or IsDemoVersion is false. Otherwise a failed check sends a formatted message to the
 * handlers added through RegisterForOnDemoVersionInfo. The whole-project check runs in a fixed
 * order and stops at the first failing diameter, density or static fill height. Only the
 * intermittent cycles are all checked and reset in one pass.
 */
using System;
using System.Linq;
using Telvibex.Common.Logics;
using VelvaTra.Language.Properties;
using VelvaTra.Tank.Ui.Shared.DomainItems;

namespace VelvaTra.Tank.Ui.Shared
{
	public class TankDemoVersionProvider
	{
		#region public Properties

		public bool IsDemoVersion { get; set; } = true;
		public int MaxAllowedMaxFüllhöhe { get; set; } = 2800;
		public int MinAllowedMaxFüllhöhe { get; set; } = 2400;

		public double MaxAllowedDurchmesser { get; set; } = 2300.0;
		public double MinAllowedDurchmesser { get; set; } = 1900.0;

		public double MaxAllowedDichte { get; set; } = 1.2;
		public double MinAllowedDichte { get; set; } = 1.0;

		#endregion


		#region private Properties

		/// <summary>
		/// Multicast delegate that holds the registered handlers. It stays null until the first
		/// registration, and until then failed checks report nothing.
		/// </summary>
		private Action<string> OnDemoVersionInfo { get; set; }

		#endregion

		#region methods

		/// <summary>
		/// initialValue is always MaxAllowedMaxFüllhöhe, whether the check passes or not. Callers
		/// store it in place of a rejected height.
		/// </summary>
		public bool CheckMaximaleFüllhöheAgainstDemoVersion(int? maxFüllhöhe, out int initialValue)
		{
			initialValue = MaxAllowedMaxFüllhöhe;

			return FüllhöheOk(maxFüllhöhe);
		}

		/// <summary>
		/// Returns true only if every checked value is in range or skipped. A failing diameter or
		/// density is reset to its lower bound and the method returns at once. Example: diameter
		/// 2500 becomes 1900 and false is returned, with density and fill heights left unchecked on
		/// this call.
		/// </summary>
		public bool CheckAndResetAllProjectValuesAgainstDemoVersion(DmiProject dmiProject)
		{
			if (dmiProject == null)
				return true;

			var isDurchmesserOk = DurchmesserOk(dmiProject.Durchmesser);
			if (!isDurchmesserOk)
			{
				dmiProject.Durchmesser = MinAllowedDurchmesser;
				return false;
			}

			isDurchmesserOk = DichteOk(dmiProject.DichteDerFlüssigkeit);
			if (!isDurchmesserOk)
			{
				dmiProject.DichteDerFlüssigkeit = MinAllowedDichte;
				return false;
			}

			// Only the first static load entry is tested. If it fails, every static fill height is
			// set to MinAllowedMaxFüllhöhe.
			int? fueHoehInMeter = dmiProject.BelastungStatisch?.GetFirstBelastungsData()?.Füllhöhe;
			if (fueHoehInMeter != null)
			{
				isDurchmesserOk = FüllhöheOk(fueHoehInMeter);
				if (!isDurchmesserOk)
				{
					dmiProject.BelastungStatisch?.UpdateAlleFüllhöhen(MinAllowedMaxFüllhöhe);
					return false;
				}
			}

			// This loop does not stop early, so every out-of-range cycle is reset and each one
			// raises its own message. Once any cycle fails, the flag stays false.
			if (dmiProject.BelastungIntermittierend?.BelastungsZyklen != null)
			{
				foreach (var belastungsZyklus in dmiProject.BelastungIntermittierend.BelastungsZyklen)
				{
					if (!FüllhöheOk(belastungsZyklus.MaxFüllhöhe))
					{
						isDurchmesserOk = false;
						belastungsZyklus.MaxFüllhöhe = MinAllowedMaxFüllhöhe;
					}
				}
			}


			return isDurchmesserOk;
		}

		public bool DurchmesserOk(double? durchmesser)
		{
			if (!durchmesser.HasValue || !IsDemoVersion)
				return true;

			// Both bounds are inclusive, so 1900 and 2300 pass and 2300.1 fails.
			var isOk = durchmesser <= MaxAllowedDurchmesser && durchmesser >= MinAllowedDurchmesser;
			if (!isOk)
				OnDemoVersionInfo?.Invoke(string.Format(Resources.In_der_DEMO_Version_können_nur_Behälterdurchmesser_im_Bereich_von__0_______1__mm_eingegeben_werden_, MinAllowedDurchmesser, MaxAllowedDurchmesser));

			return isOk;
		}

		private bool DichteOk(double? dichteDerFlüssigkeit)
		{
			if (!dichteDerFlüssigkeit.HasValue || !IsDemoVersion)
				return true;

			var isOk = dichteDerFlüssigkeit <= MaxAllowedDichte && dichteDerFlüssigkeit >= MinAllowedDichte;
			if (!isOk)
				OnDemoVersionInfo?.Invoke(string.Format(Resources.In_der_DEMO_Version_können_nur_Flüssigkeitsdichten_im_Bereich_von__0_____1__gcm3_eingegeben_werden_, MinAllowedDichte, MaxAllowedDichte));

			return isOk;
		}

		private bool FüllhöheOk(int? füllhöhe)
		{
			if (!füllhöhe.HasValue || !IsDemoVersion)
				return true;

			// With the defaults, heights from 2400 to 2800 inclusive pass. A height of 2399 fails.
			var isOk = füllhöhe <= MaxAllowedMaxFüllhöhe && füllhöhe >= MinAllowedMaxFüllhöhe;
			if (!isOk)
				OnDemoVersionInfo?.Invoke(string.Format(Resources.In_der_DEMO_Version_können_nur_max__Füllhöhen_im_Bereich_von__0_____1__mm_eingegeben_werden_, MinAllowedMaxFüllhöhe, MaxAllowedMaxFüllhöhe));

			return isOk;
		}

		public void RegisterForOnDemoVersionInfo(Action<string> handler)
		{
			// Adds the handler only if it is not already in the invocation list, so registering
			// twice does not send each message twice.
			if (OnDemoVersionInfo == null || !OnDemoVersionInfo.GetInvocationList().Contains(handler))
				OnDemoVersionInfo += handler;
		}

		#endregion
	}
}
