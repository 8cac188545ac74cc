/*
 * Carries a change notification: the sender, the type of data that changed, a message about inputs
 * still missing or unsuitable, and the affected project.
 */
using System;

namespace VelvaTra.Snap.Domain.DataExchange
{
    public class Dex_ProjectDataUpdated
    {
        #region ctors
        public Dex_ProjectDataUpdated() { }

        #endregion ctors

        #region properties

        public object Sender { get; set; }
        /// <summary>
        /// Holds a Type, so receivers can branch on which kind of data changed.
        /// </summary>
        public Type TypeOfChangedData { get; set; }
        /// <summary>
        /// Information welche Daten zum aktuellen Zeitpunkt noch fehlen bzw. ungünstig sind.
        /// </summary>
        public string inputsInvalidInfo { get; set; }
        public SnapProject SnapProject { get; set; }

        #endregion properties
    }
}
