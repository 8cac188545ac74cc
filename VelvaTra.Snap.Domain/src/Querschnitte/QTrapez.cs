/*
 * Trapezoid cross-section with parallel sides A and B and height H. B is reported as the width at
 * the clamp and H as the height there.
 */
namespace VelvaTra.Snap.Domain.Querschnitte
{
    using System;

    public class QTrapez : QuerschnittBase
    {
        public QTrapez()
        {
            TypeOfQuerschnitt = Definitions.ETypeOfQuerschnitt.Bf_Trapez;
        }

        public double? A { get; set; }

        public double? B { get; set; }


        #region overrides

        public override double? BreiteAnEinspannstelle => B;

        public double? H { get; set; }

        public override double? HöheAnEinspannstelle => H;

        public override double? Biegeträgheitsmoment()
        {
            // Centroidal moment H³(A² + 4AB + B²)/(36(A + B)) in rearranged form. With A = B it
            // reduces to the rectangle's A·H³/12; for example, A = B = 2 and H = 3 give 4.5. Unset
            // sides make the casts throw.
            return Math.Pow((double)H, 3) / 36 * ((double)A + (double)B + 2 * (double)A * (double)B / ((double)A + (double)B));
        }

        public override double? Fläche()
        {
            return ((double)A + (double)B) * 0.5 * (double)H;
        }

        public override string GetParameterInfos()
        {
            return string.Format($"a = {A:0.###}; b = {B:0.###}; h = {H:0.###}");
        }

        public override bool InputsAreValid()
        {
            if (!(A.HasValue && H.HasValue && B.HasValue)) return false;

            return A.Value > 0 && H.Value > 0 && B.Value > 0;
        }

        #endregion
    }
}
