// Stands in for UnityEngine.TextAsset.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;

        public override string ToString() => text;
    }
}
