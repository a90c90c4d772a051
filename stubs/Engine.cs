// Stand-in for the Unity engine's player loop: the scene list, the open scene's objects, frames
// (Start once, FixedUpdate, Update, then coroutines) and loads at the end of a frame. Statics and
// Time.timeScale survive a load, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static List<GameObject> Objects = new List<GameObject>();
        internal static List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        public static int SceneIndex = -1;
        public static int? Pending;

        public static string SceneName { get { return SceneIndex < 0 ? "none" : scenes[SceneIndex].Key; } }

        /// <summary>Adds a scene to the build's list; its builder creates the scene's objects.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Scene names are matched ignoring case; -1 when none matches.</summary>
        public static int IndexOf(string name)
        {
            return scenes.FindIndex(s => string.Equals(s.Key, name, StringComparison.OrdinalIgnoreCase));
        }

        public static void Load(int index)
        {
            Pending = null;
            if (index < 0 || index >= scenes.Count)
            {
                Debug.Log("Scene " + index + " couldn't be loaded");
                return;
            }
            Objects.Clear();
            Coroutines.Clear();
            SceneIndex = index;
            Debug.Log("[scene] " + SceneName);
            scenes[index].Value();
        }

        public static void LoadPending()
        {
            if (Pending.HasValue) Load(Pending.Value);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in Live().Where(b => b.started)) Call(b, "Update");
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (!Objects.Contains(c.owner.gameObject) || !c.owner.gameObject.activeSelf) Coroutines.Remove(c);
                else if ((c.wait -= Time.deltaTime) <= 0f) c.Next();
            }
            LoadPending();
        }

        static List<MonoBehaviour> Live()
        {
            return Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        static void Call(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, Any, Type.EmptyTypes);
            if (m != null) Call(c, m, null);
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + m.Name + ")");
            }
        }

        /// <summary>Instantiate: a copy of the object with its components and child transforms.</summary>
        internal static GameObject Clone(GameObject original, string suffix)
        {
            GameObject copy = new GameObject(original.name + suffix) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            Transform t = copy.transform;
            t.position = original.transform.position;
            t.eulerAngles = original.transform.eulerAngles;
            t.localScale = original.transform.localScale;
            foreach (Transform child in original.transform.children) Clone(child.gameObject, "").transform.SetParent(t);
            foreach (Component c in original.components.Where(c => !(c is Transform))) copy.components.Add(c.Copy(copy));
            return copy;
        }
    }
}
