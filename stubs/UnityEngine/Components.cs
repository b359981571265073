// Stand-in for Unity's built-in components (colliders and ray casts, camera, animator, audio, UI),
// not the engine itself: no rendering, animation clips or sound, only the members the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An axis-aligned box (center, size) around its transform's position.</summary>
    public class Collider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal Vector3 min { get { return transform.position + center - size / 2f; } }
        internal Vector3 max { get { return transform.position + center + size / 2f; } }

        internal bool Overlaps(Collider o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }

        /// <summary>Distance along the ray to where it enters the box, or -1.</summary>
        internal float Enter(Ray ray)
        {
            float near = 0f, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1f;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider on a layer in the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool hit = false;
            foreach (Collider c in EngineHost.ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = c.Enter(ray);
                if (t >= 0f && t <= best)
                {
                    best = t;
                    hit = true;
                    hitInfo.point = ray.origin + ray.direction * t;
                }
            }
            return hit;
        }
    }

    /// <summary>Orthographic, one world unit a screen pixel; it draws nothing.</summary>
    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && c && c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Quaternion r = transform.rotation;
            return new Ray(transform.position + r * new Vector3(position.x, position.y, 0f), transform.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Ray ray = ScreenPointToRay(position);
            return ray.origin + ray.direction * position.z;
        }
    }

    /// <summary>Keeps its parameters by name; it plays no clips.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameterValues = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { parameterValues[name] = value; }
        public void SetBool(string name, bool value) { parameterValues[name] = value; }
        public void SetTrigger(string name) { parameterValues[name] = "trigger"; }
        public float GetFloat(string name) { return parameterValues.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public bool GetBool(string name) { return parameterValues.TryGetValue(name, out object v) && v is bool b && b; }
    }

    /// <summary>No sound device: Play marks it playing and prints its object's name.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Play " + name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>The value stays between 0 and maxValue.</summary>
    public class Slider : Behaviour
    {
        float current, max = 1f;

        public float value { get { return current; } set { current = Math.Clamp(value, 0f, max); } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
    }
}
