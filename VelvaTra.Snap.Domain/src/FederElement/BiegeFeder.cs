/*
 * Abstract bending spring that owns the assigned cross-section and an optional secant modulus
 * stored as an int. Derived springs read Querschnitt for their clamp dimensions, and
 * KritischeRastwippLänge combines the cross-section's moment and area. ResetOtherInputValues
 * clears the modulus but keeps the cross-section, which only UnAssignQuerschnitt removes.
 */
using VelvaTra.Snap.Domain.Interfaces;
using VelvaTra.Snap.Domain.Querschnitte;
using System;

namespace VelvaTra.Snap.Domain.FederElement
{
    public abstract class BiegeFeder : FederElementBase, ISekantenModul
    {
        #region private fields
        private QuerschnittBase _querschnitt;

        private int? _sekantenEModul;
        #endregion

        #region constructors

        protected BiegeFeder(Definitions.ETypeOfSnapGroup typeOfSnapGroup)
            : base(typeOfSnapGroup)
        {
        }
        #endregion

        #region public properties
        public override void ResetOtherInputValues()
        {
            base.ResetOtherInputValues();
            _sekantenEModul = null;
        }
        public int? SekantenEModul
        {
            get
            {
                return _sekantenEModul;
            }
            set
            {
                _sekantenEModul = value;
            }
        }

        public QuerschnittBase Querschnitt
        {
            get
            {
                return _querschnitt;
            }
            set
            {
                _querschnitt = value;
            }
        }
        #endregion

        #region public methodes

        public override QuerschnittBase GetAssignedQuerschnitt()
        {
            return _querschnitt;
        }

        public double? KritischeRastwippLänge()
        {
            var i = Querschnitt?.Biegeträgheitsmoment();
            var a = Querschnitt?.Fläche();

            if (!i.HasValue || !a.HasValue) return null;

            // Twelve times the radius of gyration √(I/A); a rectangle 4 wide and 2 high gives
            // 12·√(2.667/8) ≈ 6.93. No cross-section, or a shape whose moment or area is null,
            // gives null. For QRechteck or QTrapez, unset sizes make their casts throw.
            return 12.0 * System.Math.Sqrt((double)i / (double)a);
        }

        public override void UnAssignQuerschnitt()
        {
            Querschnitt = null;
        }
        #endregion
    }
}
