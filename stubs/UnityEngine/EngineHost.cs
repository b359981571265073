// Stand-in for Unity's player loop, not the engine itself: the host calls Step once a frame, and
// it sends the scripts' messages, resumes coroutines, destroys objects and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static int sceneToLoad = -1;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Set by Application.Quit: the host ends its run.</summary>
        public static bool quitRequested;

        /// <summary>Every object that is not destroyed, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>Destroys everything and sets time and input back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            coroutines.Clear();
            destroys.Clear();
            touching.Clear();
            sceneToLoad = -1;
            quitRequested = false;
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Input.Reset();
        }

        /// <summary>One frame of dt real seconds.</summary>
        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Triggers();
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (co.Due() && !co.Advance()) coroutines.Remove(co);
            }
            foreach (var d in destroys.ToArray())
            {
                if (Time.time >= d.at)
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
            }
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null && !go.keep) DestroyNow(go);
                }
                SceneManager.builders[index]();
            }
        }

        /// <summary>Colliders that start to overlap, one of them a trigger, tell both objects.</summary>
        static void Triggers()
        {
            List<Collider> active = ActiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < active.Count; i++)
            {
                for (int j = i + 1; j < active.Count; j++)
                {
                    Collider a = active[i], b = active[j];
                    // Unlike Unity, which sends trigger messages only when one of the two
                    // colliders has a Rigidbody, this stub fires for any overlapping pair with a
                    // trigger, and it sends OnTriggerEnter only, never OnTriggerStay or
                    // OnTriggerExit.
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        if (touching.Contains((a, b))) continue;
                        SendAll(a.gameObject, "OnTriggerEnter", b);
                        SendAll(b.gameObject, "OnTriggerEnter", a);
                    }
                }
            }
            touching = now;
        }

        internal static List<Collider> ActiveColliders()
        {
            var active = new List<Collider>();
            foreach (GameObject go in objects)
            {
                // Only the first collider of each object is tested here, while Unity tests every
                // collider on an object.
                Collider c = go.GetComponent<Collider>();
                if (c && c.isActiveAndEnabled) active.Add(c);
            }
            return active;
        }

        static void SendAll(GameObject go, string message, Collider other)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && b.isActiveAndEnabled) Send(b, message, other);
            }
        }

        internal static void Awaken(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Awaken(child.gameObject);
            }
        }

        /// <summary>Calls the named method, private ones too, if the script has it.</summary>
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type[] types = Array.ConvertAll(args, a => a.GetType());
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            if (m == null) return;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Console.Error.WriteLine(b.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetLocal(null, go.transform.localPosition, go.transform.localRotation);
                objects.Remove(go);
                scripts.RemoveAll(s => ReferenceEquals(s.gameObject, go));
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b) scripts.Remove(b);
            }
        }

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            float resumeAt;
            int resumeFrame;

            /// <summary>WaitForSeconds waits in game time; anything else waits one frame.</summary>
            public bool Due() { return resumeFrame > 0 ? Time.frameCount >= resumeFrame : Time.time >= resumeAt; }

            /// <summary>Runs to the next yield; false once the routine has ended.</summary>
            public bool Advance()
            {
                if (!routine.MoveNext()) return false;
                var wait = routine.Current as WaitForSeconds;
                resumeFrame = wait == null ? Time.frameCount + 1 : 0;
                resumeAt = wait == null ? 0f : Time.time + wait.seconds;
                return true;
            }
        }
    }
}
