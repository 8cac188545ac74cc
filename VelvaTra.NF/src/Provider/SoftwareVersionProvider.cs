/*
 * Adds nothing to its base; MainView resolves it only for its demo-version flag.
 */
using Telvibex.Common.App.Interaction.Provider;

namespace VelvaTra.NF.Provider
{
    public class SoftwareVersionProvider : SoftwareVersionProviderBase
    {
    }
}
