/*
 * Base input control that tracks an InnenAußenteilItemViewModel through its DataContext and
 * republishes one derived flag, HaveToShowInputsForDehnungStauchung, to bindings. When DataContext
 * changes, the constructor's handler casts the new value and subscribes to the view model's
 * PropertyChanged. A later Werkstoff change then raises PropertyChanged for the flag, so bindings
 * read it again. Derived views can also route a deformation type string into the view model
 * through the drop-down handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using static Telvibex.Common.Logics.Deformationskennwerte;
using VelvaTra.Snap.Ui.ItemViewModels;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap.Geschlossen
{
    public class PlasticInputView : UserControl, INotifyPropertyChanged
    {
        protected InnenAußenteilItemViewModel _viewModel;

        public PlasticInputView()
        {
            DataContextChanged += (sender, args) =>
            {
                // A DataContext of any other type leaves _viewModel null, which makes the flag
                // false and turns the drop-down handler into a no-op.
                if (_viewModel != null)
                {
                    _viewModel.PropertyChanged -= ViewModel_OnPropertyChanged;
                }

                _viewModel = this.DataContext as InnenAußenteilItemViewModel;

                if (_viewModel != null)
                {
                    _viewModel.PropertyChanged += ViewModel_OnPropertyChanged;
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public bool GleicheWerkstoffe { get; set; }
        /// <summary>
        /// True only when the view model reports a plastic material and GleicheWerkstoffe is false;
        /// with no view model the result is false.
        /// </summary>
        public bool HaveToShowInputsForDehnungStauchung => (_viewModel?.IsKunststoffWerkstoff ?? false) && !GleicheWerkstoffe;


        #region read only

        public bool ReadOnly { get; set; }

        #endregion


        protected void DeformationsTypeDropDown_OnDeformationsTypeSelectionChanged(object sender, string deformationsType)
        {
            if (_viewModel == null)
            {
                return;
            }

            // The view model maps the selected string to a type, which may be null, and that
            // result is then stored back as DeformationsType.
            ETypeOfDeformationsTyp? typeOfDeformationsTyp = _viewModel.SetCalculationsParameterZulässigeDehung(deformationsType);
            _viewModel.DeformationsType = typeOfDeformationsTyp;
        }

        #region Property Changed Events
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses the type's default equality; when the value is unchanged it returns false and
            // raises no notification.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);

            return true;
        }
        #endregion


        private void ViewModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Werkstoff change re-raises the flag, because that is the view model property
            // the flag depends on.
            if (e.PropertyName == nameof(_viewModel.Werkstoff))
            {
                OnPropertyChanged("HaveToShowInputsForDehnungStauchung");
            }
        }
    }
}
