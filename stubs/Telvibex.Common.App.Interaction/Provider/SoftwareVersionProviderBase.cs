/*
 * Stand-in for the maker's software version provider (Telvibex.Common.App.Interaction.Provider):
 * holds whether the program runs as demo version. It starts as demo version; the interactor sets
 * it from the licence check, which always refuses here.
 */
namespace Telvibex.Common.App.Interaction.Provider
{
    public partial class SoftwareVersionProviderBase
    {
        public bool IsDemoVersion { get; set; } = true;
    }
}
