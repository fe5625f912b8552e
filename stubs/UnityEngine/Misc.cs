// Stand-in for the rest of Unity's API that the scripts call: the animator and its controllers, sound,
// input, the log, WaitForSeconds, the attributes and UnityEvent. Sound is a device: it is only logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1f : 0f;
        public float GetFloat(string name) => parameters.TryGetValue(name, out float v) ? v : 0f;
        public bool GetBool(string name) => GetFloat(name) != 0f;
    }

    public class RuntimeAnimatorController : Object { }

    // Stands over its base controller and keeps the clip set for each name.
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public AnimationClip this[string name]
        {
            get => clips.TryGetValue(name, out AnimationClip c) ? c : null;
            set => clips[name] = value;
        }
    }

    public class AnimationClip : Object { }
    public class AnimationCurve { }
    public class ParticleSystem : Component { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log("AudioSource.Play " + name);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("AudioSource.PlayClipAtPoint " + clip.name + " " + position);
    }

    // The axes' states are set by the host, as the keyboard would.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

// Named by the scripts' using lines alone.
namespace UnityEngine.UI { }
namespace UnityEngine.AI { }
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.EventSystems { }
