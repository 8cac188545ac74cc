/*
 * Event payload that carries the cross-section an event refers to; the property can be freely set.
 */
using VelvaTra.Snap.Domain.Querschnitte;

namespace VelvaTra.Snap.Ui.EventArgs
{
    public class QuerschnittEventArgs : System.EventArgs
    {
        #region Public Properties

        public QuerschnittBase Querschnitt
        {
            get;
            set;
        }

        #endregion Public Properties
    }
}
