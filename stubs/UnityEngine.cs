// Stand-in for the Unity engine: only the members that the mod and its start call, with plain bodies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object { }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform = new Transform();

        /// <summary>As the engine does, calls the new component's Awake message where it has one.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            this.components.Add(component);
            // Unity also calls OnEnable here and later runs Start. This stub calls neither, so
            // only Awake runs.
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => this.gameObject.transform;
        public T GetComponent<T>() => this.gameObject.GetComponent<T>();
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>There are no frames here, so the routine runs to its end at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Yielded values such as WaitForFixedUpdate are never read, so no step waits. Unity
            // holds the routine until that point.
            while (routine.MoveNext()) { }
            return new Coroutine();
        }
    }

    public class Coroutine { }
    public class WaitForFixedUpdate { }
    public class WaitForEndOfFrame { }

    public class Animator : Component
    {
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => this.integers[name] = value;
        public int GetInteger(string name) => this.integers.TryGetValue(name, out int value) ? value : 0;
        /// <summary>
        /// The body is empty, so the trigger is not stored. Unity sets the trigger parameter on the
        /// animator.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public class AudioSource : Component
    {
        /// <summary>What it played, for the host's side to read.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// volumeScale is ignored and nothing is heard, unlike Unity, which plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => this.played.Add(clip);
    }

    public class AudioClip : Object { }
    public class ParticleSystem : Component { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Time
    {
        /// <summary>Set by the host's side, as a frame would.</summary>
        public static float deltaTime;
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();
        /// <summary>
        /// NextDouble is always below 1, so maxInclusive is never returned. Unity's float Range can
        /// return its maximum.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class SerializeField : Attribute { }
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
