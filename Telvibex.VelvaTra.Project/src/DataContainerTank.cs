/*
 * Bundles one TankProject with a file path string as a DataContainer.
 */
using VelvaTra.Tank.Domain;

namespace Telvibex.VelvaTra.Project
{
    public class DataContainerTank : Telvibex.DataContainer.DataContainer
    {
        public TankProject Project { get; set; }

        public string FilePath { get; set; }
    }
}
