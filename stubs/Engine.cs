// Náhrada za Unity engine (stand-in): snímková smyčka, scény, korutiny a ničení objektů.
// Hostitel (example/) registruje scény, volá Frame() a nastavuje vstup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static int activeScene;
        internal static int pendingScene = -1;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(GameObject obj, float time)> toDestroy = new List<(GameObject, float)>();

        // Postaví scénu a zavolá Awake na všech skriptech
        public static void Load(int index)
        {
            objects = new List<GameObject>();
            coroutines.Clear();
            toDestroy.Clear();
            pendingScene = -1;
            activeScene = index;
            scenes[index].build();
            // Awake is called only here, on every script, including disabled ones and ones under
            // inactive objects. Unity calls Awake only for active objects, and also for components
            // added later.
            foreach (MonoBehaviour b in Behaviours())
            {
                Call(b, "Awake");
            }
        }

        // Jeden snímek hry (1/60 s herního času)
        public static void Frame()
        {
            Coroutine[] running = coroutines.ToArray();
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            if (Time.timeScale != 0)
            {
                foreach (MonoBehaviour b in behaviours)
                {
                    // FixedUpdate and the physics step run exactly once per frame, with the same
                    // deltaTime as Update. Unity runs them on a fixed timestep, zero or more times
                    // per frame.
                    if (b.started && Runs(b)) Call(b, "FixedUpdate");
                }
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.activeInHierarchy) continue;
                    foreach (Component c in go.GetComponents<Component>()) c.PhysicsStep();
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Runs(b)) Call(b, "Update");
            }
            foreach (Coroutine c in running)
            {
                Resume(c);
            }
            coroutines.RemoveAll(c => c.done);

            for (int i = toDestroy.Count - 1; i >= 0; i--)
            {
                float left = toDestroy[i].time - Time.deltaTime;
                toDestroy[i] = (toDestroy[i].obj, left);
                if (left <= 0)
                {
                    toDestroy[i].obj.destroyed = true;
                    objects.Remove(toDestroy[i].obj);
                    toDestroy.RemoveAt(i);
                }
            }
            if (pendingScene >= 0) Load(pendingScene);
        }

        internal static void Destroy(GameObject obj, float t)
        {
            toDestroy.Add((obj, t));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (c.done) return;
            if (c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return;
            }
            if (c.wait is Coroutine inner && !inner.done) return;
            if (c.timer > 0)
            {
                c.timer -= Time.deltaTime;
                if (c.timer > 0) return;
            }
            Step(c);
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.timer = c.wait is WaitForSeconds w ? w.seconds : 0;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                all.AddRange(go.GetComponents<MonoBehaviour>());
            }
            return all;
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
        }

        // Unity zachytí výjimku skriptu, vypíše ji a hra běží dál
        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float timer;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
