// Stand-in for the Unity engine, not the engine: input, camera, physics parts, JSON, the
// application and the console, as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine;

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public enum KeyCode
{
    W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3, Escape, X
}

/// <summary>
/// Keys and the mouse as the host sets them between frames.
/// </summary>
public static class Input
{
    internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();

    public static Vector3 mousePosition { get; internal set; }

    public static bool GetKey(KeyCode key)
    {
        return held.Contains(key);
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return held.Contains(key) && !previous.Contains(key);
    }

    public static bool GetKeyUp(KeyCode key)
    {
        return !held.Contains(key) && previous.Contains(key);
    }
}

/// <summary>
/// A plain orthographic camera: an 800 x 600 pixel screen whose centre is the camera's position,
/// 60 pixels to a unit (orthographic size 5).
/// </summary>
public class Camera : Behaviour
{
    const float Width = 800, Height = 600, OrthographicSize = 5;

    public static Camera main
    {
        get { return Engine.Scene().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
    }

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float unit = 2 * OrthographicSize / Height;
        Vector3 centre = transform.position;
        return new Vector3(centre.x + (position.x - Width / 2) * unit, centre.y + (position.y - Height / 2) * unit, centre.z + position.z);
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class Collider2D : Behaviour
{
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class SerializeField : Attribute
{
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

/// <summary>
/// Public fields to and from JSON, handed on to System.Text.Json.
/// </summary>
public static class JsonUtility
{
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static string ToJson(object obj)
    {
        return JsonSerializer.Serialize(obj, obj.GetType(), Options);
    }

    public static T FromJson<T>(string json)
    {
        return JsonSerializer.Deserialize<T>(json, Options);
    }
}

public static class Application
{
    static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "ranger");

    /// <summary>
    /// The host or a test may point it elsewhere; the folder is made when it is asked for.
    /// </summary>
    public static string persistentDataPath
    {
        get { return Directory.CreateDirectory(dataPath).FullName; }
        set { dataPath = value; }
    }

    /// <summary>
    /// Ends the host's run after the current frame's updates.
    /// </summary>
    public static void Quit()
    {
        Engine.QuitRequested = true;
    }
}
