// Stand-in for the Unity engine, not the engine: vectors, rotations about Z, Mathf, Random and
// Time, as far as the game's scripts use them.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero
    {
        get { return new Vector2(0, 0); }
    }

    public float magnitude
    {
        get { return (float)Math.Sqrt(x * x + y * y); }
    }

    public Vector2 normalized
    {
        // Only an exact zero length gives zero here, whereas Unity also returns zero for lengths
        // below about 1e-5.
        get { return magnitude > 0 ? this * (1 / magnitude) : zero; }
    }

    public static float Distance(Vector2 a, Vector2 b)
    {
        return (a - b).magnitude;
    }

    public static Vector2 operator +(Vector2 a, Vector2 b)
    {
        return new Vector2(a.x + b.x, a.y + b.y);
    }

    public static Vector2 operator -(Vector2 a, Vector2 b)
    {
        return new Vector2(a.x - b.x, a.y - b.y);
    }

    public static Vector2 operator *(Vector2 a, float d)
    {
        return new Vector2(a.x * d, a.y * d);
    }

    public static implicit operator Vector3(Vector2 v)
    {
        return new Vector3(v.x, v.y, 0);
    }

    public static implicit operator Vector2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero
    {
        get { return new Vector3(0, 0, 0); }
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator -(Vector3 a)
    {
        return new Vector3(-a.x, -a.y, -a.z);
    }

    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }
}

/// <summary>
/// Only rotations about Z: Euler takes its z angle, and new Quaternion() counts as no rotation.
/// </summary>
public struct Quaternion
{
    public float x, y, z, w;

    public static Quaternion identity
    {
        get { return Euler(0, 0, 0); }
    }

    public static Quaternion Euler(float x, float y, float z)
    {
        double half = z * Math.PI / 360;
        return new Quaternion { z = (float)Math.Sin(half), w = (float)Math.Cos(half) };
    }

    internal float ZAngle()
    {
        return 2 * Mathf.Atan2(z, w);
    }
}

public static class Mathf
{
    public const float PI = (float)Math.PI;

    public static float Atan2(float y, float x)
    {
        return (float)Math.Atan2(y, x);
    }

    public static float Sin(float f)
    {
        return (float)Math.Sin(f);
    }

    public static float Cos(float f)
    {
        return (float)Math.Cos(f);
    }

    public static int Max(int a, int b)
    {
        return Math.Max(a, b);
    }
}

public static class Random
{
    static System.Random generator = new System.Random();

    public static void InitState(int seed)
    {
        generator = new System.Random(seed);
    }

    /// <summary>
    /// Leaves the top out.
    /// </summary>
    public static int Range(int minInclusive, int maxExclusive)
    {
        return generator.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// Takes both ends.
    /// </summary>
    public static float Range(float minInclusive, float maxInclusive)
    {
        return minInclusive + (float)(generator.Next() / (double)(int.MaxValue - 1)) * (maxInclusive - minInclusive);
    }

    public static Vector2 insideUnitCircle
    {
        get
        {
            double angle = generator.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(generator.NextDouble());
            return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
        }
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }

    public static float time { get; internal set; }
}
