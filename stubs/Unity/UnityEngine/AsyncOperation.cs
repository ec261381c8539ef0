// Stands in for UnityEngine.AsyncOperation.
namespace UnityEngine
{
    public class AsyncOperation
    {
    }
}
