/*
 * Common base for cross-sections: every geometric query returns null and InputsAreValid returns
 * false unless a shape overrides it, so callers treat null as "cannot compute". Each derived
 * constructor sets TypeOfQuerschnitt through the protected setter. Change notification comes from
 * SetField and OnPropertyChanged. Of the shapes here, only QSechseck uses them; the others have
 * plain auto-properties that raise nothing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VelvaTra.Snap.Domain.Querschnitte
{
    public class QuerschnittBase : INotifyPropertyChanged
    {
        #region events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private Definitions.ETypeOfQuerschnitt _typeOfQuerschnitt;

        #region public properties

        public virtual double? BreiteAnEinspannstelle
        {
            get
            {
                return null;
            }
        }

        public virtual double? HöheAnEinspannstelle
        {
            get { return null; }
        }
        #endregion
        public Definitions.ETypeOfQuerschnitt TypeOfQuerschnitt { get => _typeOfQuerschnitt; protected set => _typeOfQuerschnitt = value; }

        #region public methodes

        public virtual double? Biegeträgheitsmoment()
        {
            return null;
        }

        public virtual double? Fläche()
        {
            return null;
        }

        public virtual string GetParameterInfos()
        {
            return null;
        }

        public virtual bool InputsAreValid()
        {
            return false;
        }
        #endregion

        #region OnPropertyChanged
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns false and raises nothing when the value is equal by
        /// EqualityComparer&lt;T&gt;.Default, so repeated writes of the same value fire no event.
        /// The name defaults to the calling property.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
        #endregion
    }
}
