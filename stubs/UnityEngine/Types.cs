// Stand-in for the Unity engine's value types, particles, renderers and audio.
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static float Distance(Vector2 a, Vector2 b) => (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

    /// <summary>
    /// Compares exactly here, while Unity's Vector2 == treats vectors within about 1e-5 of each
    /// other as equal.
    /// </summary>
    public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;

    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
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

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);

    public void Set(float x, float y, float z) => this = new Vector3(x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

/// <summary>
/// Stores Euler angles directly, wrapped into 0 to 360, so -90 reads back as 270. Unity's
/// Quaternion instead stores x, y, z, w and derives eulerAngles from them.
/// </summary>
public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = new Vector3(Degrees(euler.x), Degrees(euler.y), Degrees(euler.z)) };

    static float Degrees(float angle) => (angle % 360 + 360) % 360;
}

public struct Color
{
    public float r, g, b;

    public Color(float r, float g, float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
    }

    public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##})";
}

public static class Mathf
{
    public static float Abs(float f) => System.Math.Abs(f);
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public class RangeAttribute : System.Attribute
{
    public RangeAttribute(float min, float max) { }
}

public class ParticleSystem : Component
{
    public float startSpeed, rateOverTime;

    public MainModule main => new MainModule { system = this };

    public EmissionModule emission => new EmissionModule { system = this };

    public void Play() => Debug.Log(name + " plays");

    public struct MinMaxCurve
    {
        public float constant;

        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
    }

    public struct MainModule
    {
        internal ParticleSystem system;

        public MinMaxCurve startSpeed { set => system.startSpeed = value.constant; }
    }

    public struct EmissionModule
    {
        internal ParticleSystem system;

        public MinMaxCurve rateOverTime { set => system.rateOverTime = value.constant; }
    }
}

public class Renderer : Component
{
    public Material material = new Material();
}

public class MeshRenderer : Renderer { }

public class Material : Object
{
    public Texture2D mainTexture;
    public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

    public void SetColor(string name, Color value) => colors[name] = value;
}

public class Texture2D : Object { }

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;

    /// <summary>
    /// Only logs the clip name and does not play any sound, unlike Unity.
    /// </summary>
    public void Play() => Debug.Log(name + " plays " + clip?.name + (loop ? " (loop)" : ""));
}
