// Stand-in for the Unity engine: its maths and physics components, holding values for the
// scripts; nothing here simulates or renders.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 forward => new Vector3(0, 0, 1);
    public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    /// <summary>
    /// Prints up to three decimals without trailing zeros, unlike Unity's fixed decimal places. The
    /// same holds for Quaternion and Color.
    /// </summary>
    public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    /// <summary>Rotates about z, then x, then y, as the engine does.</summary>
    public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

    static Quaternion Axis(float x, float y, float z, float degrees)
    {
        float half = degrees * MathF.PI / 360;
        float sin = MathF.Sin(half);
        return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
        return new Vector3(r.x, r.y, r.z);
    }

    public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
}

public static class Mathf
{
    public static float Pow(float f, float p) => MathF.Pow(f, p);
    public static float Sqrt(float f) => MathF.Sqrt(f);
}

public static class Random
{
    static readonly System.Random generator = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color red => new Color(1, 0, 0, 1);
    public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
    public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
}

public class Collider : Component
{
}

public class Collision
{
}

public class Rigidbody : Component
{
    public Vector3 centerOfMass;
}

public static class Physics
{
    public static Vector3 gravity = new Vector3(0, -9.81f, 0);
}

public struct JointSpring
{
    public float spring, damper, targetPosition;

    public override string ToString() => $"spring {spring:0.###}, damper {damper:0.###}, targetPosition {targetPosition:0.###}";
}

public class WheelCollider : Collider
{
    public float motorTorque, brakeTorque, steerAngle, radius = 0.5f;
    public JointSpring suspensionSpring = new JointSpring { spring = 35000, damper = 4500, targetPosition = 0.5f };
    /// <summary>Set by the physics; here by the program that runs the engine.</summary>
    public float sprungMass;
    public float forceAppPointDistance, suspensionDistance = 0.3f;

    /// <summary>
    /// The pose is only the transform plus the steer angle. Unity's pose also includes suspension
    /// travel and wheel spin.
    /// </summary>
    public void GetWorldPose(out Vector3 pos, out Quaternion quat)
    {
        pos = transform.position;
        quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
    }
}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}

public class ExecuteInEditModeAttribute : Attribute
{
}
