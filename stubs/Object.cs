// Stand-in for the Unity engine, not the engine: the objects, components and transforms that the
// game's scripts use, with Instantiate and Destroy. Engine.cs runs them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    string objectName;

    public virtual string name
    {
        get { return objectName; }
        set { objectName = value; }
    }

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        return Instantiate(original, parent, false);
    }

    public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
    {
        GameObject copy = Copy(original, parent);
        if (instantiateInWorldSpace)
        {
            copy.transform.position = original.transform.position;
        }
        return Engine.Awaken(copy);
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        return Instantiate(original, position, rotation, null);
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject copy = Copy(original, parent);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return Engine.Awaken(copy);
    }

    public static void Destroy(Object obj)
    {
        Destroy(obj, 0f);
    }

    public static void Destroy(Object obj, float t)
    {
        Engine.DestroyLater(obj, t);
    }

    // The stand-in never unloads a scene, so every object already outlives a scene load.
    public static void DontDestroyOnLoad(Object target)
    {
    }

    /// <summary>
    /// Copies the object with its children and components; fields that point at a part of the
    /// original are pointed at the same part of the copy.
    /// </summary>
    static GameObject Copy(GameObject original, Transform parent)
    {
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        GameObject copy = CopyTree(original, map);
        copy.name = original.name + "(Clone)";
        copy.transform.Attach(parent);
        foreach (Component part in map.Values.OfType<Component>())
        {
            for (System.Type type = part.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(part);
                    if (value != null && map.TryGetValue(value, out object copied))
                    {
                        field.SetValue(part, copied);
                    }
                }
            }
        }
        return copy;
    }

    static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.SetActive(original.activeSelf);
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.rotation = original.transform.rotation;
        copy.transform.localScale = original.transform.localScale;
        map[original] = copy;
        map[original.transform] = copy.transform;
        foreach (Component part in original.components.Where(c => !(c is Transform)))
        {
            // Unity copies components through serialization, so a serialized list field gets its
            // own list in the copy; MemberwiseClone here leaves reference-typed fields such as
            // lists shared with the original.
            var copied = (Component)part.MemberwiseClone();
            if (copied is MonoBehaviour behaviour)
            {
                behaviour.started = false;
            }
            copy.Attach(copied);
            map[part] = copied;
        }
        foreach (Transform child in original.transform.children)
        {
            CopyTree(child.gameObject, map).transform.Attach(copy.transform);
        }
        return copy;
    }
}

public class GameObject : Object
{
    /// <summary>
    /// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag that is
    /// not defined is set.
    /// </summary>
    public string tag = "Untagged";
    internal readonly List<Component> components = new List<Component>();
    internal bool isPrefab, destroyed;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        Attach(transform);
        Engine.objects.Add(this);
    }

    public Transform transform { get; }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy
    {
        get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value)
    {
        // Only the flag changes in this stub; Unity also sends OnEnable or OnDisable, and Awake on
        // the first activation of an object that was inactive when made.
        activeSelf = value;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        Attach(component);
        if (component is MonoBehaviour behaviour && Engine.Running(this))
        {
            Engine.Send(behaviour, "Awake");
        }
        return component;
    }

    internal void Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
    }

    public static GameObject Find(string name)
    {
        return Engine.Scene().FirstOrDefault(g => g.name == name);
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return Engine.Scene().FirstOrDefault(g => g.tag == tag);
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return Engine.Scene().Where(g => g.tag == tag).ToArray();
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public override string name
    {
        get { return gameObject.name; }
        set { gameObject.name = value; }
    }

    public bool CompareTag(string tag)
    {
        return gameObject.tag == tag;
    }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    /// <summary>
    /// This object first, then its active children, depth first.
    /// </summary>
    public T GetComponentInChildren<T>()
    {
        // The object's own component is returned even when the object is inactive, unlike Unity,
        // which by default only returns components on active objects.
        T found = gameObject.GetComponent<T>();
        foreach (Transform child in transform.children.Where(c => c.gameObject.activeInHierarchy))
        {
            if (found != null)
            {
                break;
            }
            found = child.GetComponentInChildren<T>();
        }
        return found;
    }

    /// <summary>
    /// This object first, then its parents.
    /// </summary>
    public T GetComponentInParent<T>()
    {
        T found = gameObject.GetComponent<T>();
        if (found == null && transform.parent != null)
        {
            found = transform.parent.GetComponentInParent<T>();
        }
        return found;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(string methodName)
    {
        Engine.StartCoroutine(this, (IEnumerator)Engine.Send(this, methodName));
    }

    public void StartCoroutine(string methodName, object value)
    {
        Engine.StartCoroutine(this, (IEnumerator)Engine.Send(this, methodName, value));
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        Engine.InvokeRepeating(this, methodName, time, repeatRate);
    }
}

/// <summary>
/// A child keeps its offset from its parent; rotation is its own, about Z only.
/// </summary>
public class Transform : Component
{
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();
    internal Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Vector3 position
    {
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Vector3 right
    {
        get { return new Vector3(Mathf.Cos(rotation.ZAngle()), Mathf.Sin(rotation.ZAngle()), 0); }
    }

    public Vector3 up
    {
        get { return new Vector3(-Mathf.Sin(rotation.ZAngle()), Mathf.Cos(rotation.ZAngle()), 0); }
    }

    /// <summary>
    /// Setting the parent keeps the world position, as in the editor.
    /// </summary>
    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            Vector3 world = position;
            Attach(value);
            position = world;
        }
    }

    internal void Attach(Transform newParent)
    {
        parentTransform?.children.Remove(this);
        parentTransform = newParent;
        newParent?.children.Add(this);
    }
}
