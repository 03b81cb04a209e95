// Stand-in for the Unity engine (not Unity's code): objects and their components, no parenting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        /// <summary>
        /// This stub accepts any tag string, whereas Unity throws when the tag is not defined in
        /// its tag list.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            EngineLoop.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Unity sends OnEnable or OnDisable during SetActive. This stub only sets the flag,
        /// EngineLoop sends OnEnable on a later step, and OnDisable is never sent.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>Like Unity's serializer, gives every UnityEvent field of the new component an empty event.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(UnityEvent)))
            {
                field.SetValue(component, new UnityEvent());
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Messages, Invoke and coroutines are run by EngineLoop.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal bool enabledBefore;

        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add((this, methodName, EngineLoop.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }

        /// <summary>Runs to the first yield now; EngineLoop resumes it once a step.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                EngineLoop.coroutines.Add(routine);
            }
        }
    }

    /// <summary>Without parenting, position and localPosition are one value.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// Kept exactly as written, so negative angles read back negative. Unity's getter returns
        /// angles in 0..360.
        /// </summary>
        public Vector3 localEulerAngles;

        public Vector3 localPosition
        {
            get => position;
            set => position = value;
        }

        /// <summary>Turns the vector by this transform's Euler angles: z, then x, then y.</summary>
        public Vector3 TransformDirection(Vector3 v)
        {
            Vector3 a = localEulerAngles * (MathF.PI / 180f);
            v = new Vector3(v.x * MathF.Cos(a.z) - v.y * MathF.Sin(a.z), v.x * MathF.Sin(a.z) + v.y * MathF.Cos(a.z), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(a.x) - v.z * MathF.Sin(a.x), v.y * MathF.Sin(a.x) + v.z * MathF.Cos(a.x));
            return new Vector3(v.x * MathF.Cos(a.y) + v.z * MathF.Sin(a.y), v.y, -v.x * MathF.Sin(a.y) + v.z * MathF.Cos(a.y));
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class ScriptableObject
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Texture2D { }
}
