using UnityEngine;

namespace MVC
{
    /// <summary>
    /// Every component that takes messages: managers and the *Base classes.
    /// </summary>
    public abstract class MonoBase : MonoBehaviour
    {
        public abstract void ProcessEvent(MsgBase msg);
    }
}
