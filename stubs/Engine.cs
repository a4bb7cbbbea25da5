// A plain stand-in for the engine, written for the scripts in src/; it is not the engine.
// The loop that the start drives, the input it feeds, physics and the scene list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

namespace UnityEngine
{
    /// <summary>The engine's part that the start calls: one frame at a time.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            StartScripts();
            foreach (MonoBehaviour script in Components<MonoBehaviour>())
                if (script.started && script.gameObject.activeInHierarchy) Send(script, "Update");
            foreach (Coroutine coroutine in coroutines.ToList())
                if ((coroutine.wait -= deltaTime) <= 0) Step(coroutine);
            foreach (VideoPlayer video in Components<VideoPlayer>())
                if (video.isPlaying && video.gameObject.activeInHierarchy) video.Advance(deltaTime);
            Triggers();
            SceneManager.Finish();
        }

        /// <summary>Each script active in the hierarchy gets Start once, before its first Update.</summary>
        internal static void StartScripts()
        {
            foreach (MonoBehaviour script in Components<MonoBehaviour>())
            {
                if (script.started || !script.gameObject.activeInHierarchy) continue;
                script.started = true;
                Send(script, "Start");
            }
        }

        /// <summary>Calls a script's message by name, as the engine does; an exception is printed and play goes on.</summary>
        public static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(script, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }

        public static List<T> Components<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToList();

        internal static Coroutine Run(IEnumerator routine, MonoBehaviour owner)
        {
            Coroutine coroutine = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void Stop(MonoBehaviour owner) => coroutines.RemoveAll(c => c.owner == owner);

        static void Step(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext()) coroutine.wait = (coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0;
            else coroutines.Remove(coroutine);
        }

        /// <summary>A collider that starts to overlap an active trigger sends OnTriggerEnter to the trigger's scripts.</summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = Boxes();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (BoxCollider trigger in boxes.Where(b => b.isTrigger))
                foreach (BoxCollider other in boxes)
                    if (other != trigger && Within(trigger.transform.position - other.transform.position, trigger.half + other.half)) now.Add((trigger, other));
            foreach ((Collider trigger, Collider other) in now.Where(pair => !overlaps.Contains(pair)))
                foreach (MonoBehaviour script in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Send(script, "OnTriggerEnter", other);
            overlaps = now;
        }

        internal static List<BoxCollider> Boxes() => Components<BoxCollider>().Where(b => b.gameObject.activeInHierarchy).ToList();

        internal static bool Within(Vector3 d, Vector3 half) => Math.Abs(d.x) <= half.x && Math.Abs(d.y) <= half.y && Math.Abs(d.z) <= half.z;

        /// <summary>Takes the object and its children out of the scene.</summary>
        internal static void Remove(GameObject gameObject)
        {
            gameObject.transform.SetParent(null);
            foreach (Transform child in gameObject.transform.children.ToList()) Remove(child.gameObject);
            gameObject.SetActive(false);
            objects.Remove(gameObject);
        }

        internal static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            overlaps.Clear();
        }
    }

    public static class Input
    {
        static float mouseX;
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        /// <summary>Follows the first finger and keeps its last place after the finger lifts.</summary>
        public static Vector3 mousePosition { get; private set; }

        public static Touch GetTouch(int index) => touches[index];

        /// <summary>"Mouse X" is the first finger's horizontal move since the last frame, times 0.1.</summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;

        /// <summary>For the start: the fingers down in the coming frame. A finger is Began on its first frame, then Moved.</summary>
        public static void Feed(params Vector2[] fingers)
        {
            Touch[] last = touches;
            touches = fingers.Select((p, i) => new Touch { position = p, phase = i < last.Length ? TouchPhase.Moved : TouchPhase.Began }).ToArray();
            mouseX = last.Length > 0 && fingers.Length > 0 ? (fingers[0].x - last[0].position.x) * 0.1f : 0;
            if (fingers.Length > 0) mousePosition = fingers[0];
        }
    }

    public static class Physics
    {
        /// <summary>The nearest box collider, active in the hierarchy, that the ray passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Engine.Boxes())
            {
                Vector3 centre = box.transform.position, half = box.half;
                if (!Engine.Within(new Vector3(ray.origin.x - centre.x, ray.origin.y - centre.y, 0), half) || centre.z + half.z < ray.origin.z) continue;
                float distance = Math.Max(0, centre.z - half.z - ray.origin.z);
                if (distance >= nearest) continue;
                nearest = distance;
                hit.collider = box;
            }
            return hit.collider != null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Handed in by the start: each scene's name and the code that builds its objects.</summary>
        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        static int active = -1, pending = -1;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static void LoadScene(string sceneName) => pending = scenes.FindIndex(s => s.name == sceneName);
        public static Scene GetActiveScene() => new Scene { name = scenes[active].name };

        /// <summary>Called once the current frame or click has finished: builds the scene asked for in place of the loaded one.</summary>
        public static void Finish()
        {
            if (pending < 0) return;
            active = pending;
            pending = -1;
            Engine.Clear();
            scenes[active].build();
            Engine.StartScripts();
        }
    }
}
