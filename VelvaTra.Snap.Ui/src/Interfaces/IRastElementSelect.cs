/*
 * Exposes the latch-element tiles a view can bind to for choosing the latch type.
 */
using System.Collections.Generic;

using VelvaTra.Snap.Ui.ItemViewModels;

namespace VelvaTra.Snap.Ui.Interfaces
{
    public interface IRastElementSelect
    {
        #region Public Properties

        IEnumerable<RastElementImageItemViewModel> RastElementImageItems { get; }

        #endregion Public Properties
    }
}
