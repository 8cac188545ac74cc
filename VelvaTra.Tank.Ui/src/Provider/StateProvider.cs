/*
 * Holds the single DmiProject wrapper for the current tank project. The first call to
 * SetDmiProjectProperty creates the wrapper. Later calls update that same instance in place, so
 * references obtained earlier keep pointing at the current project.
 */
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Ui.Shared.DomainItems;

namespace VelvaTra.Tank.Ui.Provider
{
    public class StateProvider
    {
        /// <summary>
        /// Stays null until SetDmiProjectProperty is first called, so both DmiProject and
        /// GetProjectInstance return null before then.
        /// </summary>
        private DmiProject _dmiProject;

        public StateProvider()
        {
            
        }

        #region Properties ***********************************************************************

        /// <summary>
        /// Instanzen Verwaltung
        /// </summary>
        public DmiProject DmiProject
        {
            get
            {
                return _dmiProject;
            }
        }

        #endregion

        #region Public methods *******************************************************************

        public TankProject GetProjectInstance()
        {
            return _dmiProject?.Project;
        }

        /// <summary>
        /// Falls das DmiProject null ist, wird es erstellt.
        /// Ansonsten wird das bestehende Objekt mit dem Projekt aktualisiert.
        /// </summary>
        public DmiProject SetDmiProjectProperty(TankProject project)
        {
            // Updating in place instead of replacing the wrapper keeps one instance for the
            // provider's whole lifetime.
            if (_dmiProject == null)
                _dmiProject = new DmiProject(project);
            else
            {
                _dmiProject.UpdateProjectMember(project);
            }

            return _dmiProject;
        }

        #endregion
    }
}
