/*
 * Limits inputs to demo-version ranges: E-modulus 900 to 1400, snap height 1 to 1.8, and one
 * allowed cross-section each for torsion and straight bending springs. The OhneReset checks only
 * validate and return a message. The MitReset and whole-project checks also write the minimum back
 * into the spring element and report through the onNotUseable callback. IsDemoVersion starts true,
 * and while it is false every check passes.
 */
using VelvaTra.Snap.Domain;
using static VelvaTra.Snap.Domain.Definitions;
using System;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Interfaces;

namespace VelvaTra.Snap.Ui.Provider
{
    public class SnapDemoVersionProvider
    {
        public bool IsDemoVersion{get;set;}

        public const int EMODUL_MIN = 900;
        public const int EMODUL_MAX = 1400;
        public const double SCHNAPPHÖHE_MIN = 1;
        public const double SCHNAPPHÖHE_MAX = 1.8;

        public SnapDemoVersionProvider()
        {
            IsDemoVersion = true;
        }

        public bool CheckAllProjectValuesAgainstDemoVersion(SnapProject project, ETypeOfQuerschnitt? typeOfQuerschnitt, Action<string, bool> onNotUseable)
        {
            // Cross-section problems are reported with the flag true and nothing is reset; the
            // value checks below pass false after resetting.
            if (!CheckQuerschnittOhneReset(project, typeOfQuerschnitt, out var demoInfo, out var newValueTypeOfQuerschnitt) && onNotUseable != null)
                onNotUseable.Invoke(demoInfo, true);

            // Without a spring element, the result depends only on the cross-section message.
            if (project?.FederElement == null)
                return String.IsNullOrWhiteSpace(demoInfo);

            // For secant-modulus elements, an out-of-range SekantenEModul is reset to EMODUL_MIN.
            if (project.FederElement is ISekantenModul federISekantenModul)
            {
                if (!CheckEModulMitReset(federISekantenModul, onNotUseable, out demoInfo))
                {
                    onNotUseable?.Invoke(demoInfo, false);
                    federISekantenModul.SekantenEModul = EMODUL_MIN;
                }
            }

            // Example: inner 800, outer 1000 makes resultIntern false, so the inner part is set to
            // 900. The outer check is skipped by the &&, and the callback receives the inner
            // message. The outer part is then also set to 900.
            if (project.FederElement is ZylinderGeschlossen zyGe)
            {
                var resultIntern = CheckEModulOhneReset(zyGe.InnenTeil.GetRechnEModul(), out demoInfo);
                if (!resultIntern)
                    zyGe.InnenTeil.SetRechnEModul(EMODUL_MIN);
                if (!(resultIntern && CheckEModulOhneReset(zyGe.AussenTeil.GetRechnEModul(), out demoInfo)))
                {
                    onNotUseable?.Invoke(demoInfo, false);
                    zyGe.AussenTeil.SetRechnEModul(EMODUL_MIN);
                }
            }

            // Snap height applies to every element type; a value outside 1 to 1.8 mm is reset to
            // 1.
            if (!CheckSchnappHöheOhneReset(project.FederElement?.SchnappHöhe, out demoInfo))
            {
                onNotUseable?.Invoke(demoInfo, false);
                project.FederElement.SchnappHöhe = SCHNAPPHÖHE_MIN;
            }

            if (!String.IsNullOrWhiteSpace(demoInfo))
                return false;

            return true;
        }

        public bool CheckEModulMitReset(ISekantenModul federElement, Action<string, bool> onNotUseable, out string demoInfo)
        {
            if (!CheckEModulOhneReset(federElement.SekantenEModul, out demoInfo))
            {
                federElement.SekantenEModul = EMODUL_MIN;
                onNotUseable?.Invoke(demoInfo, false);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Null counts as valid, and the bounds are inclusive: 900 and 1400 pass, while 899 or 1401
        /// fail.
        /// </summary>
        public bool CheckEModulOhneReset(int? eModul, out string demoInfo) 
        {
            demoInfo = null;

            if (!IsDemoVersion || eModul == null)
                return true;

            if (eModul >= EMODUL_MIN && eModul <= EMODUL_MAX)
                return true;

            demoInfo = $"In der DEMO-Version können nur E-Modul-Werte im Bereich von {EMODUL_MIN}...{EMODUL_MAX} N/mm² verwendet werden.";

            // demoInfo was just set, so this always returns false.
            return String.IsNullOrWhiteSpace(demoInfo);
        }


        /// <summary>
        /// A null type passes. On a disallowed type, the out parameter carries the type the demo
        /// accepts, and the message names the chosen one in readable form.
        /// </summary>
        public bool CheckQuerschnittOhneReset(SnapProject project, ETypeOfQuerschnitt? typeOfQuerschnitt, out string demoInfo, out ETypeOfQuerschnitt? possibleTypeOfQuerschnittForDemo)
        {
            demoInfo = null;
            possibleTypeOfQuerschnittForDemo = typeOfQuerschnitt;

            if (!IsDemoVersion || typeOfQuerschnitt == null)
                return true;

            if (!CheckQuerschnittOhneReset(project?.FederElement, typeOfQuerschnitt.Value, out possibleTypeOfQuerschnittForDemo))
                demoInfo = $"Der gewählte Querschnitt ({Definitions.GetTypeOfQuerschnittAsReadableText(typeOfQuerschnitt)}) ist in der DEMO-Version nicht nutzbar.";

            return String.IsNullOrWhiteSpace(demoInfo);
        }

        /// <summary>
        /// Inclusive bounds: 1 and 1.8 mm pass, 1.81 fails, and null passes.
        /// </summary>
        public bool CheckSchnappHöheOhneReset(double? schnappHöhe, out string demoInfo)
        {
            demoInfo = null;

            if (!IsDemoVersion || schnappHöhe == null)
                return true;

            if (schnappHöhe >= SCHNAPPHÖHE_MIN && schnappHöhe <= SCHNAPPHÖHE_MAX)
                return true;

            demoInfo = $"In der DEMO-Version können nur Schnapphöhen im Bereich von {SCHNAPPHÖHE_MIN}...{SCHNAPPHÖHE_MAX} mm verwendet werden.";

            return String.IsNullOrWhiteSpace(demoInfo);
        }

        /// <summary>
        /// Only torsion-based elements and straight bending springs are restricted; any other
        /// element, or null, passes. On failure, the out parameter returns the single cross-section
        /// the demo allows for that element.
        /// </summary>
        private bool CheckQuerschnittOhneReset(FederElementBase federElement, ETypeOfQuerschnitt typeOfQuerschnitt, out ETypeOfQuerschnitt? possibleTypeOfQuerschnittForDemo)
        {
            possibleTypeOfQuerschnittForDemo = typeOfQuerschnitt;

            if (!IsDemoVersion)
                return true;

            if (federElement is TorsionBase)
            {
                if (typeOfQuerschnitt != ETypeOfQuerschnitt.Tf_Kreis)
                {
                    possibleTypeOfQuerschnittForDemo = ETypeOfQuerschnitt.Tf_Kreis;
                    return false;
                }
            }

            if (federElement is GeradeBiegeFeder)
            {
                if (typeOfQuerschnitt != ETypeOfQuerschnitt.Rechteck)
                {
                    possibleTypeOfQuerschnittForDemo = ETypeOfQuerschnitt.Rechteck;
                    return false;
                }
            }

            return true;
        }
    }
}
