/*
 * Contract the print preview uses to trigger project recalculation, with a settable project
 * supplier and a setter for schema image bytes.
 */
using VelvaTra.Tank.Domain;
using System;

namespace VelvaTra.Tank.Ui.Interfaces
{
    public interface ITankMainUi
    {
        public Func<TankProject> OnGetProjectInstance
        {
            get;
            set;
        }
        void CalculationAndUpdateProjectResults();

        void UpdateProjectSchemaImageBytes(byte[] imageBytes);
    }
}
