// A plain stand-in for the Unity engine's loop, the stand-in's own class: the start registers its build-index
// scenes here, runs the frames and hands on the player's keys and clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene = -1;
        public static bool quit;
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static int? loading;

        public static void Frame(float deltaTime, params KeyCode[] keys)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.heldBefore = Input.held;
            Input.held = new HashSet<KeyCode>(keys);

            var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started && s.gameObject.activeSelf))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.started && s.gameObject.activeSelf))
            {
                Send(script, "Update");
            }
            foreach (var coroutine in coroutines.ToList().Where(c => c.frame < frame && Time.time >= c.until))
            {
                coroutine.Step();
            }

            DestroyPending();
            if (loading is int index)
            {
                loading = null;
                destroyed.UnionWith(objects);
                DestroyPending();
                scene = index;
                scenes[index]();
            }
        }

        // A click on an object with a collider.
        public static void Click(GameObject target)
        {
            if (target.activeSelf && target.GetComponent<Collider>() != null)
            {
                target.components.ForEach(c => Send(c, "OnMouseDown"));
            }
        }

        // Sends a message to every script of the scene's active objects, as the editor does for OnDrawGizmos.
        public static void Broadcast(string message)
        {
            objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList().ForEach(c => Send(c, message));
        }

        static void DestroyPending()
        {
            while (destroyed.Count > 0)
            {
                var gameObject = destroyed.First();
                destroyed.Remove(gameObject);
                if (objects.Remove(gameObject))
                {
                    coroutines.RemoveAll(c => c.owner.gameObject == gameObject);
                    gameObject.components.ForEach(c => Send(c, "OnDestroy"));
                }
            }
        }

        // Messages are found by name, private methods included.
        static void Send(Component script, string message)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            script.GetType().GetMethod(message, flags, Type.EmptyTypes)?.Invoke(script, null);
        }
    }
}
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is changed at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;
    }
}
// The scripts only name these two namespaces; a namespace is seen only through a type in it.
namespace UnityEngine.UI
{
    internal class Namespace
    {
    }
}
namespace UnityEngine.UIElements
{
    internal class Namespace
    {
    }
}
