/*
 * Regular hexagon cross-section described by two coupled sizes, A and S, where S = A/tan 30° ≈
 * 1.732·A. Setting either one recomputes the other and raises PropertyChanged for both names, so a
 * bound view shows them in step. Width, height, area and moment are not overridden and stay null
 * as in QuerschnittBase.
 */
using System;

namespace VelvaTra.Snap.Domain.Querschnitte
{
    public class QSechseck : QuerschnittBase
    {
        #region private fields

        private double? _a = null;
        private double? _s = null;

        #endregion

        #region constructors

        public QSechseck()
        {
            TypeOfQuerschnitt = Definitions.ETypeOfQuerschnitt.Tf_RegelmäßigesSechseck;
        }

        #endregion

        #region public properties

        #region - overrides
        public double? A
        {
            get
            {
                return _a;
            }
            set
            {
                if (SetField(ref _a, value))
                {
                    if (_a.HasValue)
                    {
                        // Writes _s directly instead of going through S, so the two setters never
                        // call each other; A = 10 gives S ≈ 17.32. Setting A to null leaves S as
                        // it was.
                        _s = (_a / Math.Tan(30 * Math.PI / 180));
                        OnPropertyChanged("S");
                    }
                }
            }
        }

        public double? S
        {
            get
            {
                return _s;
            }
            set
            {
                if (SetField(ref _s, value))
                {
                    // A null S yields a null A through lifted arithmetic, and S = 17.32 gives A ≈
                    // 10.
                    _a = (Math.Tan(30 * Math.PI / 180) * _s);
                    OnPropertyChanged("A");
                }
            }
        }
        #endregion


        #endregion

        #region overrides

        public override bool InputsAreValid()
        {
            if (!(A.HasValue && S.HasValue)) return false;

            return A.Value > 0 && S.Value > 0;
        }

        public override string GetParameterInfos()
        {
            return string.Format($"a = {A:0.###}; s = {S:0.###}");
        }

        #endregion
    }
}
