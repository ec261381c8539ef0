// Stands in for the DG.Tweening.Core namespace.
namespace DG.Tweening.Core
{
    // Holds nothing the scripts use; present so that their `using` compiles.
    internal static class Placeholder
    {
    }
}
