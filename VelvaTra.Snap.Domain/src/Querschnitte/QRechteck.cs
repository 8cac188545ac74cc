/*
 * Rectangular cross-section of width A and height H, which are also the width and height reported
 * at the clamp.
 */
using System;

namespace VelvaTra.Snap.Domain.Querschnitte
{
    public class QRechteck : QuerschnittBase
    {
        #region constructors

        public QRechteck()
        {
            TypeOfQuerschnitt = Definitions.ETypeOfQuerschnitt.Rechteck;
        }

        #endregion

        #region public properties

        #region - overrides

        public override double? BreiteAnEinspannstelle => A;

        public override double? HöheAnEinspannstelle => H;

        public override double? Biegeträgheitsmoment()
        {
            // A·H³/12 about the centroidal axis parallel to A; A = 4 and H = 2 give 8·4/12 ≈ 2.67.
            return Math.Pow((double)H, 3) * (double)A / 12;
        }

        public override double? Fläche()
        {
            // Both values must be set, since .Value throws InvalidOperationException on null.
            return A.Value * H.Value;
        }

        public override string GetParameterInfos()
        {
            return string.Format($"a = {A:0.###}; h = {H:0.###}");
        }

        public override bool InputsAreValid()
        {
            if (!(A.HasValue && H.HasValue)) return false;

            return A.Value > 0 && H.Value > 0;
        }

        #endregion

        public double? A { get; set; }

        public double? H { get; set; }
        #endregion

    }
}
