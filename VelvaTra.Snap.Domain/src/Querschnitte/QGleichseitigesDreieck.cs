/*
 * Equilateral-triangle cross-section in which side A and height H describe one size. Setting
 * either one recomputes the other through h² = 0.75·a², so the user may enter whichever is known.
 * Area and bending moment of inertia use the same a·h/2 and h³·a/36 formulas as the isosceles
 * case, and they throw through .Value if either value is missing.
 */
using VelvaTra.Language.Properties;
using System.Runtime.CompilerServices;
using System;

namespace VelvaTra.Snap.Domain.Querschnitte
{
    public class QGleichseitigesDreieck : QuerschnittBase
    {
        #region members

        private double? _a = null;
        private double? _h = null;

        #endregion

        #region constructor

        public QGleichseitigesDreieck()
        {
            TypeOfQuerschnitt = Definitions.ETypeOfQuerschnitt.GleichseitigesDreieck;
        }

        #endregion

        #region public properties

        public double? A
        {
            get => _a;
            set
            {
                // The other value is only recomputed when SetField reports a change and the new
                // value is not null. Setting A to null leaves H at its old value. H is written
                // through its field instead of its setter so that H's setter does not run and
                // compute A back again. Its change notification is therefore raised by hand.
                // Example: a = 2 gives h = √3 ≈ 1.732.
                if (SetField(ref _a, value))
                    if (_a.HasValue)
                    {
                        _h = System.Math.Sqrt(0.75 * System.Math.Pow(_a.Value, 2));
                        OnPropertyChanged(nameof(H));
                    }
            }
        }

        public double? H
        {
            get => _h;
            set
            {
                // The inverse of the A setter: a = √(h² / 0.75). For example, h = √3 gives √(3 /
                // 0.75) = √4 = 2.
                if (SetField(ref _h, value))
                    if (_h.HasValue)
                    {
                        _a = System.Math.Sqrt(System.Math.Pow(_h.Value, 2) / 0.75);
                        OnPropertyChanged(nameof(A));
                    }
            }
        }

        #endregion

        #region base class methods override

        public override string? GetParameterInfos()
        {
            return string.Format("a = {0:0.###}; h = {1:0.###}", A, H);
        }

        public override bool InputsAreValid()
        {
            if (A.HasValue && H.HasValue)
            {
                if (A > 0 && H > 0)
                    return true;
            }

            return false;
        }

        public override double? Biegeträgheitsmoment()
        {
            // Example: a = 2, h ≈ 1.732 gives 5.196 · 2 / 36 ≈ 0.2887.
            return System.Math.Pow(H.Value, 3) * A.Value / 36;
        }

        public override double? Fläche()
        {
            return A.Value * 0.5 * H.Value;
        }

        #endregion
    }
}
