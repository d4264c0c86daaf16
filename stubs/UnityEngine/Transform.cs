// A plain stand-in for the Unity engine's API: positions and rotations, y up, with no transform hierarchy.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            var translation = new Vector3(x, y, z);
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        /// <summary>
        /// Undoes only this object's own position, rotation and scale. Unity's
        /// InverseTransformPoint also undoes every parent's.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = Numerics.Vector3.Transform((point - position).N, Numerics.Quaternion.Inverse(rotation.q));
            return Vector3.From(local / localScale.N);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    /// <summary>
    /// Has only the arithmetic and the four constants shown. Unity's Vector3 also has ==,
    /// magnitude, normalized and more.
    /// </summary>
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
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        internal Numerics.Vector3 N => new Numerics.Vector3(x, y, z);
        internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);
        public static Vector3 operator *(float d, Vector3 a) => From(a.N * d);
        public static Vector3 operator /(Vector3 a, float d) => From(a.N / d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>
    /// Keeps its four components only in the internal q. Unity's Quaternion exposes public x, y, z
    /// and w.
    /// </summary>
    public struct Quaternion
    {
        const float Radians = MathF.PI / 180;
        internal Numerics.Quaternion q;

        public static Quaternion identity => new Quaternion { q = Numerics.Quaternion.Identity };

        // Rotates about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion { q = Numerics.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians) };

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(Numerics.Vector3.Transform(point.N, rotation.q));

        public static float Dot(Quaternion a, Quaternion b) => Numerics.Quaternion.Dot(a.q, b.q);

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = 2 * MathF.Acos(MathF.Min(MathF.Abs(Dot(from, to)), 1)) / Radians;
            if (angle <= maxDegreesDelta)
            {
                return to;
            }
            return new Quaternion { q = Numerics.Quaternion.Slerp(from.q, to.q, maxDegreesDelta / angle) };
        }

        // Read back in the order Euler applies them, each in 0..360.
        public Vector3 eulerAngles
        {
            get
            {
                float m02 = 2 * (q.X * q.Z + q.Y * q.W), m22 = 1 - 2 * (q.X * q.X + q.Y * q.Y);
                float m10 = 2 * (q.X * q.Y + q.Z * q.W), m11 = 1 - 2 * (q.X * q.X + q.Z * q.Z);
                float m12 = 2 * (q.Y * q.Z - q.X * q.W);
                float x = MathF.Asin(Math.Clamp(-m12, -1, 1)), y, z = 0;
                if (MathF.Abs(m12) < 0.9999f)
                {
                    y = MathF.Atan2(m02, m22);
                    z = MathF.Atan2(m10, m11);
                }
                else
                {
                    y = MathF.Atan2(-2 * (q.X * q.Z - q.Y * q.W), 1 - 2 * (q.Y * q.Y + q.Z * q.Z));
                }
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        static float Degrees(float radians) => (radians / Radians + 360) % 360;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color blue => new Color(0, 0, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
}
