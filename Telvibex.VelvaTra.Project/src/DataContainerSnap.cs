/*
 * Bundles one SnapProject with a file path. SnapProjectMigration builds instances of it from older
 * files.
 */
using VelvaTra.Snap.Domain;

namespace Telvibex.VelvaTra.Project
{
    public class DataContainerSnap : Telvibex.DataContainer.DataContainer
    {
        public SnapProject Project { get; set; }

        public string FilePath { get; set; }
    }
}
