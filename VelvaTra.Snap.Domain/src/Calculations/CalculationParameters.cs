/*
 * Bundles the three input groups for the calculations (modulus, allowed strain and friction
 * inputs) in one object. The constructor creates all three, so a new instance never returns null
 * for them unless a setter replaces one.
 */
using static Telvibex.Common.Logics.Deformationskennwerte;

namespace VelvaTra.Snap.Domain.Calculations
{
    /// <summary>
    /// Parameter(liste) für die Berechnungen
    /// </summary>
    public class CalculationParameters
    {
        #region members

        private ZulässigeDehnungInputs _zulässigeDehnung;

        private ReibwertInputs _reibwert;

        private EModulInputs _eModulInputs;

        #endregion members

        #region properties

        public ZulässigeDehnungInputs ZulässigeDehnungInputs
        {
            get { return _zulässigeDehnung; }
            set { _zulässigeDehnung = value; }
        }

        public ReibwertInputs ReibwertInputs
        {
            get { return _reibwert; }
            set { _reibwert = value; }
        }

        public EModulInputs EModulInputs
        {
            get { return _eModulInputs; }
            set { _eModulInputs = value; }
        }

        #endregion properties

        #region ctors

        /// <summary>
        /// All three groups are created empty, so their own nullable values start unset.
        /// </summary>
        public CalculationParameters()
        {
            _eModulInputs = new EModulInputs();
            _zulässigeDehnung = new ZulässigeDehnungInputs();
            _reibwert = new ReibwertInputs();
        }

        #endregion ctors
    }
}
