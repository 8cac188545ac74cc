/*
 * Solid circular cross-section described only by Radius. It supplies a parameter summary and a
 * positive-radius check, while width, height, area and moment keep the base null.
 */
namespace VelvaTra.Snap.Domain.Querschnitte
{
    public class QKreis : QuerschnittBase
    {

        #region constructors

        public QKreis()
        {
            TypeOfQuerschnitt = Definitions.ETypeOfQuerschnitt.Tf_Kreis;
        }

        #endregion
        #region public properties

        #region - overrides

        public double? Radius { get; set; } = null;

        public override string GetParameterInfos()
        {
            // A null Radius prints as an empty value after "r = ".
            return string.Format($"r = {Radius:0.###}");
        }

        public override bool InputsAreValid()
        {
            if (!Radius.HasValue)
                return false;

            return Radius.Value > 0;

        }

        #endregion

        #endregion
    }
}
