// Stands in for the DG.Tweening.Plugins.Options namespace.
namespace DG.Tweening.Plugins.Options
{
    // Holds nothing the scripts use; present so that their `using` compiles.
    internal static class Placeholder
    {
    }
}
