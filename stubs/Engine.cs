// Stand-in for the Unity engine, not the engine: the host's part. The example or a test builds
// the objects, holds keys, sets the mouse and steps frames; a frame removes what was destroyed
// since the last one (so an object destroyed in Awake never starts), then runs Start, Update,
// invokes, coroutines, 2D movement, trigger contacts and due destroys, in that order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public const float Step = 0.02f;
    internal static readonly List<GameObject> objects = new List<GameObject>();
    static readonly List<Routine> routines = new List<Routine>();
    static readonly List<Routine> invokes = new List<Routine>();
    static readonly Dictionary<Object, double> destroys = new Dictionary<Object, double>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    static long frames;

    public static bool QuitRequested { get; internal set; }

    /// <summary>
    /// Empties the scene and resets time, input and the quit request.
    /// </summary>
    public static void Clear()
    {
        objects.Clear();
        routines.Clear();
        invokes.Clear();
        destroys.Clear();
        touching.Clear();
        Input.held.Clear();
        Input.previous.Clear();
        Input.mousePosition = Vector3.zero;
        QuitRequested = false;
        frames = 0;
        Time.time = 0;
    }

    /// <summary>
    /// An object kept out of the running scene, with its children; only its copies run.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        return new GameObject(name) { isPrefab = true };
    }

    public static void Hold(KeyCode key, bool held)
    {
        if (held)
        {
            Input.held.Add(key);
        }
        else
        {
            Input.held.Remove(key);
        }
    }

    public static void SetMouse(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
    }

    /// <summary>
    /// Runs the frames of that many seconds, at least one, until Application.Quit is called.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int i = Math.Max(1, (int)Math.Round(seconds / Step)); i > 0 && !QuitRequested; i--)
        {
            Frame();
        }
    }

    public static void Frame()
    {
        RemoveDue();
        frames++;
        Time.deltaTime = Step;
        Time.time = frames * Step;
        List<MonoBehaviour> live = Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour behaviour in live.Where(b => !b.started && Alive(b)))
        {
            behaviour.started = true;
            Send(behaviour, "Start");
        }
        foreach (MonoBehaviour behaviour in live.Where(b => b.started && Alive(b)))
        {
            Send(behaviour, "Update");
        }
        if (QuitRequested)
        {
            return;
        }
        foreach (Routine invoke in invokes.ToList())
        {
            while (Running(invoke.owner.gameObject) && Due(invoke.resumeAt))
            {
                Send(invoke.owner, invoke.method);
                invoke.resumeAt += invoke.repeat;
            }
        }
        foreach (Routine routine in routines.ToList())
        {
            if (!Running(routine.owner.gameObject))
            {
                routines.Remove(routine);
            }
            else if (routine.after < frames && Due(routine.resumeAt))
            {
                Advance(routine);
            }
        }
        foreach (Rigidbody2D body in Scene().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
        {
            body.transform.position += (Vector3)(body.velocity * Step);
        }
        Touch();
        RemoveDue();
        Input.previous = new HashSet<KeyCode>(Input.held);
    }

    static void RemoveDue()
    {
        foreach (Object due in destroys.Where(d => Due(d.Value)).Select(d => d.Key).ToList())
        {
            destroys.Remove(due);
            Remove(due);
        }
    }

    /// <summary>
    /// Whether a time asked for has come, allowing for the float steps that add up to it.
    /// </summary>
    static bool Due(double at)
    {
        return at <= Time.time + 1e-4;
    }

    /// <summary>
    /// Active objects of the running scene, in the order they were made.
    /// </summary>
    internal static IEnumerable<GameObject> Scene()
    {
        return objects.Where(Running).ToList();
    }

    internal static bool Running(GameObject gameObject)
    {
        Transform root = gameObject.transform;
        while (root.parent != null)
        {
            root = root.parent;
        }
        return !gameObject.destroyed && !root.gameObject.isPrefab && gameObject.activeInHierarchy;
    }

    static bool Alive(MonoBehaviour behaviour)
    {
        return behaviour.enabled && Running(behaviour.gameObject) && behaviour.gameObject.components.Contains(behaviour);
    }

    internal static GameObject Awaken(GameObject copy)
    {
        var tree = new List<GameObject> { copy };
        for (int i = 0; i < tree.Count; i++)
        {
            tree.AddRange(tree[i].transform.children.Select(c => c.gameObject));
        }
        foreach (MonoBehaviour behaviour in tree.Where(Running).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
        {
            Send(behaviour, "Awake");
        }
        return copy;
    }

    /// <summary>
    /// Calls a method by name, private ones too; an exception is printed and the frame goes on.
    /// </summary>
    internal static object Send(MonoBehaviour target, string method, params object[] args)
    {
        MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            return found?.Invoke(target, found.GetParameters().Length == 0 ? null : args);
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
            return null;
        }
    }

    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
    {
        var routine = new Routine { owner = owner, body = body };
        routines.Add(routine);
        Advance(routine);
    }

    internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float repeatRate)
    {
        invokes.Add(new Routine { owner = owner, method = method, resumeAt = Time.time + time, repeat = repeatRate });
    }

    static void Advance(Routine routine)
    {
        bool more;
        try
        {
            more = routine.body.MoveNext();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
            more = false;
        }
        if (!more)
        {
            routines.Remove(routine);
            return;
        }
        routine.after = frames;
        routine.resumeAt = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
    }

    /// <summary>
    /// Where a delay is asked for again, the earliest one counts.
    /// </summary>
    internal static void DestroyLater(Object obj, float t)
    {
        double due = Time.time + t;
        destroys[obj] = destroys.TryGetValue(obj, out double asked) ? Math.Min(asked, due) : due;
    }

    static void Remove(Object obj)
    {
        if (obj is Component component)
        {
            component.gameObject.components.Remove(component);
            return;
        }
        var gameObject = (GameObject)obj;
        gameObject.destroyed = true;
        objects.Remove(gameObject);
        gameObject.transform.Attach(null);
        foreach (Transform child in gameObject.transform.children.ToList())
        {
            Remove(child.gameObject);
        }
    }

    /// <summary>
    /// OnTriggerEnter2D goes to both objects of each pair of circle colliders that begin to
    /// overlap.
    /// </summary>
    static void Touch()
    {
        // As in the engine, an object joins the physics step after its Start, so one made this frame waits.
        List<CircleCollider2D> colliders = Scene().SelectMany(g => g.components.OfType<CircleCollider2D>())
            .Where(c => c.enabled && c.gameObject.components.OfType<MonoBehaviour>().All(b => b.started || !b.enabled)).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                CircleCollider2D a = colliders[i], b = colliders[j];
                if (Vector2.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                {
                    continue;
                }
                now.Add((a, b));
                if (!touching.Contains((a, b)))
                {
                    Enter(a, b);
                    Enter(b, a);
                }
            }
        }
        touching = now;
    }

    static void Enter(Collider2D self, Collider2D other)
    {
        foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
        {
            Send(behaviour, "OnTriggerEnter2D", other);
        }
    }

    /// <summary>
    /// A coroutine, or with a method name a repeating invoke.
    /// </summary>
    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public string method;
        public double resumeAt;
        public float repeat;
        public long after;
    }
}
