// Stand-in for the Unity engine's object model: objects, components and the transform tree.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destruction takes effect at once here, including for children, whereas Unity destroys
    /// objects at the end of the current frame.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            go.transform.SetParent(null);
            go.components.ForEach(c => c.destroyed = true);
            go.transform.destroyed = true;
            Engine.objects.Remove(go);
        }
        else if (obj is Component c)
        {
            c.gameObject.components.Remove(c);
        }
        obj.destroyed = true;
    }

    /// <summary>
    /// Only the name is copied, with no components or children, unlike Unity, which clones the
    /// whole object.
    /// </summary>
    public static GameObject Instantiate(GameObject original) => new GameObject(original.name + "(Clone)");

    public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;

    public static T FindObjectOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
}

public sealed class GameObject : Object
{
    public readonly Transform transform;
    public bool activeSelf = true;
    internal bool kept;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// This stub only sets the flag. Unity also runs OnEnable or OnDisable on the object's
    /// behaviours when its active state changes.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component
    {
        var component = (T)System.Activator.CreateInstance(typeof(T));
        component.gameObject = this;
        components.Add(component);
        if (component is MonoBehaviour behaviour && activeInHierarchy)
        {
            Engine.Send(behaviour, "Awake");
        }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        float until = 0;
        bool Step()
        {
            if (this == null || Engine.time < until)
            {
                return this != null;
            }
            if (!routine.MoveNext())
            {
                return false;
            }
            until = Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            return true;
        }
        if (Step())
        {
            Engine.running.Add(Step);
        }
    }
}

public class Transform : Component, IEnumerable
{
    public Vector3 position;
    public Vector3 localScale = Vector3.one;
    public Quaternion localRotation;
    internal readonly List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }

    public void SetParent(Transform value)
    {
        parent?.children.Remove(this);
        parent = value;
        parent?.children.Add(this);
    }

    public Transform GetChild(int index) => children[index];

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}
