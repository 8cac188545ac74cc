/*
 * Models a ring-sector cross-section between two concentric circles, opened to the angle Winkel in
 * degrees. Calc_p is the shared step: it converts Winkel to radians and the radius ratio into p,
 * the centroid's distance from the circle centre as a multiple of RadiusAußen.
 * HöheAnEinspannstelle and Biegeträgheitsmoment both reuse p. All inputs start unset, and those
 * getters return null until Calc_p has all three values.
 */
using System;

namespace VelvaTra.Snap.Domain.Querschnitte
{
    public class QKreisRingSegment : QuerschnittBase
    {
        #region constructors

        public QKreisRingSegment()
        {
            TypeOfQuerschnitt = Definitions.ETypeOfQuerschnitt.Bf_Kreissegment;
        }

        #endregion

        #region public properties

        #region - overrides
        /// <summary>
        /// Width is 2·RadiusAußen·sin(half of Winkel in radians); RadiusAußen 10 and Winkel 60 give
        /// 2·10·0.5 = 10.
        /// </summary>
        public override double? BreiteAnEinspannstelle
        {
            get
            {
                if (!RadiusAußen.HasValue || !Winkel.HasValue)
                    return null;

                return RadiusAußen * 2 * Math.Sin(Winkel.Value * Math.PI / 360);
            }
        }

        /// <summary>
        /// The two fibre distances add up to RadiusAußen − RadiusInnen·cos(φ/2); for 10, 5 and 90°
        /// that is 2.997 + 3.467 ≈ 6.464.
        /// </summary>
        public override double? HöheAnEinspannstelle
        {
            get
            {
                if (!Calc_p(out var φBogen, out var p) || !RadiusAußen.HasValue || !RadiusInnen.HasValue)
                    return null;

                RandfaserAbstände(RadiusAußen, RadiusInnen, p.Value, φBogen.Value, out var randfaserAbstandMin, out var randfaserAbstandMax);

                return randfaserAbstandMin + randfaserAbstandMax;
            }
        }
        #endregion

        public double? RadiusAußen { get; set; }

        public double? RadiusInnen { get; set; }

        public double? Winkel { get; set; }
        
        #endregion

        #region public methodes

        public static void RandfaserAbstände(double? radiusAußen, double? radiusInnen, double p, double φBogen, out double? randfaserAbstandMin, out double? randfaserAbstandMax)
        {
            randfaserAbstandMin = radiusAußen.Value * (1 - p);
            randfaserAbstandMax = radiusAußen.Value * (p - (radiusInnen.Value / radiusAußen.Value) * Math.Cos(0.5 * φBogen));
        }
        #region - overrides

        public override double? Biegeträgheitsmoment()
        {
            double i1, i, l, x1;

            if (!Calc_p(out var φBogen, out var p))
                return null;
            
            // Moment about the axis through the circle centre, (φ + sin φ)(RadiusAußen⁴ −
            // RadiusInnen⁴)/8; the following lines shift it to the centroid.
            i1 = Math.Pow(RadiusAußen.Value, 4) - Math.Pow(RadiusInnen.Value, 4);
            x1 = Math.Sin(φBogen.Value);
            i = (φBogen.Value + x1) * i1 / 8;
            l = Math.Pow((double)p, 2);

            var x2 = l * φBogen / 2;
            // z equals Fläche times (p·RadiusAußen)², so subtracting it moves the moment to the
            // centroidal axis by the parallel-axis rule.
            var z = (x2 * ((Math.Pow(RadiusAußen.Value, 4)) - (Math.Pow(RadiusAußen.Value * RadiusInnen.Value, 2))));

            return i - (z);
        }
        public bool Calc_p(out double? φBogen, out double? p)
        {
            φBogen = null;
            p = null;
            if (!Winkel.HasValue || !RadiusAußen.HasValue || !RadiusInnen.HasValue) return false;

            // Example: Winkel 90, RadiusAußen 10 and RadiusInnen 5 give φ = 1.5708, ι = 0.5 and p
            // = 2.4749 / 3.5343 ≈ 0.700, so the centroid lies about 7.0 from the centre.
            φBogen = Winkel.Value * Math.PI / 180;
            var i_golf = RadiusInnen.Value / RadiusAußen.Value; // "i_golf" = ι, ein "i" aus dem befreundeten Griechenland....
            var z1 = 4 * Math.Sin(φBogen.Value / 2D) * (1 - Math.Pow(i_golf, 3));
            var n1 = 3 * φBogen * (1 - Math.Pow(i_golf, 2)); // nenner1
            // Equal radii or a zero angle would make the denominator zero; InputsAreValid excludes
            // both.
            p = z1 / n1;

            return true;
        }
        /// <summary>
        /// Needs all three inputs, because a null one makes .Value or the cast throw; 90°, 10 and 5
        /// give 0.7854·75 ≈ 58.9.
        /// </summary>
        public override double? Fläche()
        {
            var b1 = (Winkel * Math.PI / 180).Value / 2;
            return b1 * (Math.Pow((double)RadiusAußen, 2) - Math.Pow((double)RadiusInnen, 2));
        }

        public override string GetParameterInfos()
        {
            return string.Format($"r1 = {RadiusInnen:0.###}; r2 = {RadiusAußen:0.###}; φ = {Winkel:0.#}");
        }

        public override bool InputsAreValid()
        {
            if (!(RadiusInnen.HasValue && RadiusAußen.HasValue && Winkel.HasValue)) return false;

            return RadiusInnen.Value > 0 && RadiusAußen.Value > 0 && RadiusInnen.Value < RadiusAußen.Value &&
                   Winkel.Value > 0;
        }
        #endregion

        #endregion
    }
}
