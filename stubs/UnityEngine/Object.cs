// Stand-in for Unity's engine (UnityEngine), not the engine: only the members ASETool calls. The
// scene is a plain list of GameObjects, and a frame runs only when GameObject.RunFrame is called.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661 // == is overloaded, as in Unity, so a destroyed Object equals null
    public class Object
    {
        internal bool m_Destroyed;

        public string name { get; set; }

        /// <summary>
        /// Destroys at once; a GameObject leaves the scene and its MonoBehaviours get OnDisable,
        /// then OnDestroy.
        /// </summary>
        public static void DestroyObject(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            var tGameObject = obj as GameObject;
            if (tGameObject != null)
            {
                tGameObject.LeaveScene();
            }
            obj.m_Destroyed = true;
        }

        public static GameObject Instantiate(GameObject original)
        {
            return new GameObject(original.name + "(Clone)");
        }

        /// <summary>
        /// There are no scene loads, so there is nothing to do.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static bool operator ==(Object a, Object b)
        {
            bool tNullA = ReferenceEquals(a, null) || a.m_Destroyed;
            bool tNullB = ReferenceEquals(b, null) || b.m_Destroyed;
            return tNullA || tNullB ? tNullA && tNullB : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }
#pragma warning restore 660, 661

    public class GameObject : Object
    {
        static List<GameObject> s_Scene = new List<GameObject>();

        List<MonoBehaviour> m_Components = new List<MonoBehaviour>();

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            if (inScene)
            {
                s_Scene.Add(this);
            }
        }

        public static GameObject Find(string name)
        {
            return s_Scene.Find(go => go.name == name);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T tComponent = new T();
            tComponent.gameObject = this;
            m_Components.Add(tComponent);
            return tComponent;
        }

        /// <summary>
        /// Not Unity's API: runs one frame, calling Update of every live MonoBehaviour.
        /// </summary>
        public static void RunFrame()
        {
            foreach (var go in s_Scene.ToArray())
            {
                foreach (var component in go.m_Components.ToArray())
                {
                    if (component != null)
                    {
                        Send(component, "Update");
                    }
                }
            }
        }

        internal void LeaveScene()
        {
            s_Scene.Remove(this);
            foreach (var component in m_Components)
            {
                Send(component, "OnDisable");
                Send(component, "OnDestroy");
                component.m_Destroyed = true;
            }
        }

        static void Send(MonoBehaviour component, string message)
        {
            var tMethod = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (tMethod != null)
            {
                tMethod.Invoke(component, null);
            }
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }
    }
}
