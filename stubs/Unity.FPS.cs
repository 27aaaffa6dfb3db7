// A plain stand-in, not a rebuild: the host game's types that src/ uses, and the UnityEngine
// namespaces other than UnityEngine (stubs/UnityEngine.cs) that it names.
using UnityEngine;
using UnityEngine.Events;

namespace Unity.FPS.Game
{
    public class Health : MonoBehaviour
    {
        public UnityAction OnDie;

        // The host's call that kills it.
        public void Kill() => OnDie?.Invoke();
    }

    public static class DebugUtility
    {
        public static void HandleErrorIfNullGetComponent<TO, TS>(Component component, Component source, GameObject onObject)
        {
            if (component == null)
                Debug.LogError($"{typeof(TS).Name} on {source.gameObject.name} found no {typeof(TO).Name} on {onObject.name}");
        }
    }
}

namespace Unity.FPS.AI
{
    public class DetectionModule { }
}

namespace Unity.FPS.Gameplay { }

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.AI { }

namespace UnityEngine.Serialization { }
