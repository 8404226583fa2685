// Stand-in for the Unity engine's maths types, with the members the game's scripts call. The
// vector and rotation work is handed to System.Numerics; angles are in degrees, and Euler angles
// follow Unity's order (z, then x, then y).
using System;
using Sn = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        internal Sn.Vector3 N => new Sn.Vector3(x, y, z);
        internal static Vector3 From(Sn.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public float magnitude => N.Length();
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => Sn.Vector3.Dot(a.N, b.N);
        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => From(Sn.Vector3.Reflect(inDirection.N, inNormal.N));

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);
        public static Vector3 operator -(Vector3 a) => From(-a.N);
        public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);
        public static Vector3 operator *(float d, Vector3 a) => From(a.N * d);
        public static Vector3 operator /(Vector3 a, float d) => From(a.N / d);
        /// <summary>
        /// Prints at most two decimals and drops trailing zeros, giving (340, 25, 0), whereas Unity
        /// always prints a fixed count of decimals.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        internal Sn.Quaternion N => new Sn.Quaternion(x, y, z, w);
        internal static Quaternion From(Sn.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            From(Sn.Quaternion.CreateFromAxisAngle(Sn.Vector3.Normalize(axis.N), angle * Mathf.Deg2Rad));

        public static Quaternion Euler(float x, float y, float z) =>
            From(Sn.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        /// <summary>The rotation that turns forward (0, 0, 1) to the direction, keeping up up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude < 1e-5f)
                return identity;
            var f = forward.normalized;
            return Euler(MathF.Asin(-f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(Sn.Quaternion.Slerp(a.N, b.N, Mathf.Clamp(t, 0, 1)));

        public static Quaternion Inverse(Quaternion q) => From(Sn.Quaternion.Inverse(q.N));

        public Vector3 eulerAngles
        {
            get
            {
                var q = Sn.Quaternion.Normalize(N);
                float ex = MathF.Asin(Mathf.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
                float ey = MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float ez = MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
            }
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.N * b.N);
        /// <summary>
        /// Normalizes q before rotating, unlike Unity, which uses q as given, so here a non-unit
        /// quaternion still only rotates v.
        /// </summary>
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Sn.Vector3.Transform(v.N, Sn.Quaternion.Normalize(q.N)));
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    /// <summary>Screen and GUI rectangles; Contains takes the left and top edges in and leaves the others out.</summary>
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
        public bool Contains(Vector3 p) => Contains((Vector2)p);
        public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;
        public const float Rad2Deg = 180 / MathF.PI;

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        /// <summary>Both ends are in.</summary>
        public static float Range(float min, float max) => min + (max - min) * (random.Next((1 << 24) + 1) / (float)(1 << 24));
    }
}
