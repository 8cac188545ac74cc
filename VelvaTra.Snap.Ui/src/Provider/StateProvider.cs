/*
 * Holds the current project and calculation parameters as shared UI state. The parameters start as
 * a fresh CalculationParameters and can be replaced whole with SetCalculationParameters. Each
 * Update method assigns one input group on the current instance and returns that same instance, so
 * earlier holders of it see the change. SnapProject stays null until SetProjectMember is called.
 */
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.Calculations;

namespace VelvaTra.Snap.Ui.Provider
{
    public class StateProvider
    {
        public CalculationParameters Calculations => _calculationParameters;
        public SnapProject SnapProject { get; private set; }

        private CalculationParameters _calculationParameters= new CalculationParameters();


        public StateProvider()
        {
        }

        public void SetCalculationParameters(CalculationParameters calculationParameters) => _calculationParameters = calculationParameters;

        public void SetProjectMember(SnapProject project) => SnapProject = project;

        public CalculationParameters UpdateZulässigeDehnungInputs(ZulässigeDehnungInputs zulässigeDehnung)
        {
            _calculationParameters.ZulässigeDehnungInputs = zulässigeDehnung;
            return _calculationParameters;
        }

        public CalculationParameters UpdateReibwertInputs(ReibwertInputs reibwert)
        {
            _calculationParameters.ReibwertInputs = reibwert;
            return _calculationParameters;
        }

        public CalculationParameters UpdateEModulInputs(EModulInputs eModulZulDehnungInputs)
        {
            _calculationParameters.EModulInputs = eModulZulDehnungInputs;
            return _calculationParameters;
        }
    }
}
