// Stand-in for the Unity engine: objects, their components and the scene they live in.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Clones a prefab: name, tag and each component with its field values; the clone joins the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            return clone;
        }

        public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public Transform transform { get; }

        /// <summary>A new object joins the loaded scene, as in Unity.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method on each MonoBehaviour of the object, private or not.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StartCoroutine(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        /// <summary>Runs the routine up to its first yield; the frame loop resumes it when its wait has passed.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
            return new Coroutine { routine = routine };
        }

        public void StopCoroutine(Coroutine routine) => Engine.Stop(routine.routine);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
    }

    /// <summary>Position, rotation and scale. A parent's position adds to the object's own.</summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the object where it stands, as Unity does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var stays = position;
                parentTransform = value;
                position = stays;
            }
        }

        /// <summary>Moves in the object's own space: its rotation applies to the translation.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }
}
