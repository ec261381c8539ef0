// Stands in for UnityEngine.Behaviour.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                Engine.RefreshComponent(this);
            }
        }
    }
}
