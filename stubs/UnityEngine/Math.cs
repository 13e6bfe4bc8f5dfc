// Stand-in for the Unity engine: vectors, rotations, colours and random numbers.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0);
        public static Vector3 left => new Vector3(-1, 0);
        public static Vector3 up => new Vector3(0, 1);
        public static Vector3 down => new Vector3(0, -1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Compares exactly, unlike Unity, whose Vector3 == also treats vectors within a tiny
        /// distance of each other as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        /// <summary>Steps at most maxDistanceDelta toward target, and returns target itself once within that step.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta) => Vector3.MoveTowards(current, target, maxDistanceDelta);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        /// <summary>Degrees about z first, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = MathF.PI / 180;
            var q = Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians);
            return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var v = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z),
                new Numerics.Quaternion(rotation.x, rotation.y, rotation.z, rotation.w));
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color green => new Color { g = 1, a = 1 };
        public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>Leaves out max, also when min is greater than max.</summary>
        public static int Range(int min, int max) => min <= max ? generator.Next(min, max) : generator.Next(max + 1, min + 1);
    }
}
