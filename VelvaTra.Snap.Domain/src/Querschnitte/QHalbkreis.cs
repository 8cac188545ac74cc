/*
 * Semicircle cross-section described by Radius alone. It derives width 2r, height r, bending
 * moment of inertia 0.11·r⁴ and area πr²/2. The cross-section type is taken from the constructor
 * argument and stored as given. Radius is a plain auto-property, so setting it raises no change
 * notification from this class.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;

namespace VelvaTra.Snap.Domain.Querschnitte
{
    public class QHalbkreis : QuerschnittBase
    {
        #region constructor

        public QHalbkreis(Definitions.ETypeOfQuerschnitt typeOfQuerschnitt)
        {
            this.TypeOfQuerschnitt = typeOfQuerschnitt;
        }

        #endregion

        #region base class properties override

        public override double? BreiteAnEinspannstelle
        {
            get
            {
                var r = Radius;
                const int factorFor2 = 2;

                // A null Radius yields null through the lifted multiplication. Example: r = 2
                // gives a width of 4.
                return r * factorFor2;
            }
        }

        public override double? HöheAnEinspannstelle => Radius;

        #endregion

        #region public properties

        public double? Radius { get; set; }

        #endregion

        #region base class methods override

        public override double? Biegeträgheitsmoment()
        {
            // Example: r = 2 gives 0.11 · 16 = 1.76. This throws through .Value when Radius is
            // null.
            return 0.11 * System.Math.Pow(Radius.Value, 4);
        }

        public override double? Fläche()
        {
            // Example: r = 2 gives π · 0.5 · 4 ≈ 6.283.
            return System.Math.PI * 0.5 * System.Math.Pow(Radius.Value, 2);
        }

        public override string? GetParameterInfos()
        {
            return string.Format("r = {0:0.###}", Radius);
        }

        public override bool InputsAreValid()
        {
            if (Radius.HasValue)
                return Radius > 0;

            return false;
        }

        #endregion
    }
}
