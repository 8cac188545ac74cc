/*
 * Isosceles-triangle cross-section whose base A and height H are entered independently. From them
 * it computes the bending moment of inertia h³·a/36 and the area a·h/2, and it reports H as
 * HöheAnEinspannstelle and A as BreiteAnEinspannstelle. Both calculation methods read .Value,
 * which throws when A or H is null, so InputsAreValid should pass before they are called.
 */
using System.Runtime.CompilerServices;
using VelvaTra.Language.Properties;
using System;

namespace VelvaTra.Snap.Domain.Querschnitte
{
    public class QGleichschenkligesDreieck : QuerschnittBase
    {
        #region members

        private double? _a = null;
        private double? _h = null;

        #endregion

        #region constructor

        public QGleichschenkligesDreieck()
        {
            this.TypeOfQuerschnitt = Definitions.ETypeOfQuerschnitt.GleichschenkligesDreieck;
        }

        #endregion

        #region public properties

        public double? A { get => _a; set => SetField(ref _a, value); }
        /// <summary>
        /// height
        /// </summary>
        public double? H { get => _h; set => SetField(ref _h, value); }
        #endregion

        #region base class properties override

        /// <summary>
        /// Bei einer Belastung rechtwinklig zur größten Dreieckshöhe
        /// </summary>
        public override double? HöheAnEinspannstelle => _h;
        public override double? BreiteAnEinspannstelle => _a;

        #endregion

        #region base calss methods override

        public override double? Biegeträgheitsmoment()
        {
            // Example: a = 6, h = 3 gives 27 · 6 / 36 = 4.5.
            return System.Math.Pow(H.Value, 3) * A.Value / 36;
        }

        public override double? Fläche()
        {
            // Example: a = 6, h = 3 gives an area of 9.
            return A.Value * 0.5 * H.Value;
        }

        public override string? GetParameterInfos()
        {
            // The format "0.###" prints at most three decimals, so h = 1.23456 appears as 1.235. A
            // null value boxes to null and prints as nothing.
            return string.Format("a = {0:0.###}; h = {1:0.###}", A, H);
        }

        /// <summary>
        /// Both values must be present and strictly positive. Zero or a negative value fails just
        /// as a missing one does.
        /// </summary>
        public override bool InputsAreValid()
        {
            if(A.HasValue && H.HasValue)
            {
                if (A > 0 && H > 0)
                    return true;
            }

            return false;
        }

        #endregion
    }
}
