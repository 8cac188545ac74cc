/*
 * Delegate-based bridge to the main screen. The main UI assigns the Func members to supply the
 * project, calculation parameters and image lists on demand. It assigns the Action members to
 * receive project property changes, selections and updated calculation inputs. The interface holds
 * no data of its own, so each delegate must be set before a caller invokes it.
 */
using System;
using System.Collections.Generic;

using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Domain.Rastelemente;
using VelvaTra.Snap.Ui.UiDomain;

using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Ui.Interfaces
{
    public interface ISnapMainUi
    {
        #region Public Properties

        /// <summary>
        /// Return CalculationParameters for RastElement
        /// </summary>
        Func<CalculationParameters> OnGetCalculationsInstance { get; set; }

        /// <summary>
        /// Return Project Instance
        /// </summary>
        Func<Domain.SnapProject> OnGetProjectInstance { get; set; }

        /// <summary>
        /// Return Images for Querschnitt
        /// </summary>
        Func<ETypeOfFederElement?, List<QuerschnittImageItem>> OnGetQuerschnittImages { get; set; }

        /// <summary>
        /// Return FederElement Bilder
        /// </summary>
        Func<List<FederElementImageItem>> OnGetSnapImages { get; set; }

        /// <summary>
        /// Return RastelementImages
        /// </summary>
        Func<List<RastElementImageItem>> OnGetRastelementImages { get; set; }

        /// <summary>
        /// Call to MainUi to OnProjectPropertyChanged
        /// </summary>
        Action<Domain.SnapProject, string> OnProjectPropertyChanged { get; set; }

        /// <summary>
        /// Define the Rastelement which selected
        /// </summary>
        Action<ETypeOfRastelement> OnUpdateRastelement { get; set; }

        /// <summary>
        /// Erhält den aktuell aktiven Eingabeparameter EModulZulässigeDehnungInputs im Designer
        /// </summary>
        Action<EModulInputs> OnUpdateEModulZulDehnungInputsChanged { get; set; }

        /// <summary>
        /// Passes a cross-section object to the main UI.
        /// </summary>
        Action<QuerschnittBase> OnUpdateQuerschnitt { get; set; }

        /// <summary>
        /// Erhält den aktuell aktiven Eingabeparameter ReibwertInputsChanged im Designer
        /// </summary>
        Action<ReibwertInputs> OnUpdateReibwertInputsChanged { get; set; }

        /// <summary>
        /// Erhält den aktuell aktiven Eingabeparameter ZulässigeDehnungInputs im Designer
        /// </summary>
        Action<ZulässigeDehnungInputs> OnUpdateZulässigeDehungInputsChanged { get; set; }

        /// <summary>
        /// Takes a WulstRaste and returns a Shared.Common.Result, so the designer can ask the main
        /// UI for the Füge or Löse angle.
        /// </summary>
        Func<WulstRaste, Shared.Common.Result> OnGetFügeBzwLösewinkel { get; set; }
        #endregion Public Properties
    }

}
