// Stand-in for the Unity engine and Cinemachine, not the engine: animators, audio, lights, cameras,
// materials, UI images, video clips and the navigation agent, written from how the game's scripts
// call them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds parameters and logs their changes; animation events stand in for the events that
    /// Unity's animation clips fire.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly List<(string parameter, float time, string method, int value)> events = new List<(string, float, string, int)>();

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            Set(name, value);
            if (value && !was)
            {
                Fire(name);
            }
        }

        public void SetFloat(string name, float value) => Set(name, value);

        public void SetInteger(string name, int value) => Set(name, value);

        public void SetTrigger(string name)
        {
            values[name] = true;
            Engine.Log($"{this.name} anim {name}");
            Fire(name);
        }

        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;

        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;

        public int GetInteger(string name) => values.TryGetValue(name, out object v) ? (int)v : 0;

        /// <summary>
        /// Host: each time that trigger is set, or that bool is set to true, sends method to this
        /// object time game seconds later.
        /// </summary>
        public void AddEvent(string parameter, float time, string method, int value = 0)
        {
            events.Add((parameter, time, method, value));
        }

        /// <summary>
        /// Any name is stored on first set here, unlike Unity, which changes only parameters the
        /// controller defines and warns about others.
        /// </summary>
        private void Set(string name, object value)
        {
            object old = values.TryGetValue(name, out object v) ? v : Activator.CreateInstance(value.GetType());
            if (!old.Equals(value))
            {
                values[name] = value;
                Engine.Log($"{this.name} anim {name} = {Engine.Text(value)}");
            }
        }

        private void Fire(string parameter)
        {
            foreach (var e in events.Where(e => e.parameter == parameter))
            {
                Engine.Schedule(this, e.time, () => gameObject.SendMessage(e.method, e.value));
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float spatialBlend;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying)
            {
                Engine.Log($"{name} plays {clip.name}");
            }
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Engine.Log($"{name} stops");
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Log($"{name} plays once {clip?.name}");
        }
    }

    public class Light : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, object> pair in source.values)
            {
                values[pair.Key] = pair.Value;
            }
        }

        public void SetInt(string name, int value) => values[name] = value;

        public int GetInt(string name) => values.TryGetValue(name, out object v) ? (int)v : 0;

        public void SetColor(string name, Color value) => values[name] = value;

        public Color GetColor(string name) => values.TryGetValue(name, out object v) ? (Color)v : default;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material { name = "Default" };
        private Material own;

        /// <summary>
        /// On first use the renderer gets its own copy of the shared material.
        /// </summary>
        public Material material => own ?? (own = new Material(sharedMaterial));
    }

    /// <summary>
    /// Editor drawing; does nothing here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        private float fill = 1;
        public Material material = new Material { name = "Default UI" };

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }

        public virtual Material materialForRendering => material;
    }
}

namespace UnityEngine.Rendering
{
    public enum CompareFunction
    {
        NotEqual = 6,
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks straight toward its destination at speed and turns to face that way (yaw only).
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public float stoppingDistance;
        public bool isStopped;
        private Vector3 destination;

        public bool hasPath { get; private set; }

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;

        /// <summary>
        /// Always true here, unlike Unity, which returns false when the destination cannot be
        /// requested, as for an agent off the NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Move(float dt)
        {
            float left = remainingDistance;
            if (!enabled || !hasPath || isStopped || left <= stoppingDistance || left == 0)
            {
                return;
            }
            Vector3 way = destination - transform.position;
            transform.position = left <= speed * dt ? destination : transform.position + way / left * speed * dt;
            if (way.x != 0 || way.z != 0)
            {
                transform.rotation = Quaternion.Euler(0, Mathf.Atan2(way.x, way.z) * Mathf.Rad2Deg, 0);
            }
        }
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Transform LookAt;
    }

    public class CinemachineFreeLook : UnityEngine.MonoBehaviour
    {
    }
}
