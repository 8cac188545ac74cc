/*
 * Common base of all snap elements. It holds a designation, a type and the two angles, and
 * validates that both angles are present. Only the two angle properties raise PropertyChanged, and
 * they raise it only when the stored value actually changes. Subclasses fill in the designation
 * and type in their constructors.
 */
using VelvaTra.Language.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VelvaTra.Snap.Domain.Rastelemente
{
    public abstract class RasteBase : INotifyPropertyChanged
    {
        #region  INotifyPropertyChanged implementationen

        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion

        #region members

        private double? _fügeWinkel = null;
        private double? _löseWinkel = null;

        #endregion

        #region constructor

        protected RasteBase()
        {
        }

        #endregion

        #region public properties

        /// <summary>
        /// Designation and TypeOfRastelement are plain auto-properties and raise no
        /// PropertyChanged. The null! default relies on subclass constructors setting Designation.
        /// </summary>
        public string Designation { get; set; } = null!;
        public double? FügeWinkel { get => _fügeWinkel; set => SetField(ref _fügeWinkel, value); }
        public double? LöseWinkel { get => _löseWinkel; set => SetField(ref _löseWinkel, value); }
        public Definitions.ETypeOfRastelement TypeOfRastelement { get; set; }

        #endregion public properties 


        #region public methods

        /// <summary>
        /// Checks only that both angles are present, not their range. invalidInfo stays null when
        /// the data is valid and holds a localized message otherwise.
        /// </summary>
        public bool ValidateGeometrieData(out string? invalidInfo)
        {
            invalidInfo = null;

            if (FügeWinkel.HasValue == false || LöseWinkel.HasValue == false)
            {
                invalidInfo = Resources.Füge__Lösewinkel_fehlt;
                return false;
            }

            return true;
        }

        #endregion 
    
        #region protected methods

        /// <summary>
        /// Virtual, so a subclass can react to every angle change. CallerMemberName supplies the
        /// name of the calling property.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This method is private, so subclasses cannot use it. EqualityComparer&lt;T&gt;.Default
        /// treats two nulls as equal and otherwise compares the values, so assigning the same angle
        /// again returns false and raises no event.
        /// </summary>
        private bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion 
    }
}
