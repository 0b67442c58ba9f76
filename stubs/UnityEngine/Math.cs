// Stand-in for the Unity engine (UnityEngine): the math types that the game's scripts call.
// Unity is not rebuilt here; these are plain 2D-minded versions, with only the members the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { Vector2 v = this; v.Normalize(); return v; } }

        public void Normalize()
        {
            float m = magnitude;
            if (m > 1e-5f) { x /= m; y /= m; } else { x = 0; y = 0; }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        /// <summary>
        /// Exact float comparison, whereas Unity's Vector2 == counts vectors as equal when their
        /// difference is within a small epsilon, so values that differ only by rounding compare
        /// unequal here.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// This is exact as well, unlike Unity's approximate Vector3 equality.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
    }

    // Kept as Euler angles in degrees: the scripts only turn sprites about z, so rotations add up.
    public struct Quaternion
    {
        private Vector3 euler;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(Vector3 angles)
        {
            Quaternion q = new Quaternion();
            q.euler = new Vector3(wrap(angles.x), wrap(angles.y), wrap(angles.z));
            return q;
        }

        public Vector3 eulerAngles { get { return euler; } }

        // Turns a vector about z, then x, then y, as Unity applies Euler angles.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float a, b;
            turn(v.x, v.y, q.euler.z, out a, out b); v.x = a; v.y = b;
            turn(v.y, v.z, q.euler.x, out a, out b); v.y = a; v.z = b;
            turn(v.z, v.x, q.euler.y, out a, out b); v.z = a; v.x = b;
            return v;
        }

        /// <summary>
        /// Adding Euler angles composes rotations correctly only when they turn about one axis;
        /// Unity multiplies true quaternions, so rotations that mix axes come out differently.
        /// </summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) { return Euler(a.euler + b.euler); }

        private static void turn(float a, float b, float degrees, out float a2, out float b2)
        {
            double r = degrees * Mathf.Deg2Rad;
            a2 = (float)(a * Math.Cos(r) - b * Math.Sin(r));
            b2 = (float)(a * Math.Sin(r) + b * Math.Cos(r));
        }

        private static float wrap(float degrees)
        {
            degrees %= 360f;
            return degrees < 0 ? degrees + 360f : degrees;
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// This never returns max, while Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents { get { return size * 0.5f; } }

        // Overlap on the screen's plane: z is depth in a 2D game.
        public bool Intersects(Bounds other)
        {
            // Unity's Bounds.Intersects also needs overlap on z, so boxes at different depths meet
            // here but not in Unity.
            return Math.Abs(center.x - other.center.x) * 2 <= size.x + other.size.x
                && Math.Abs(center.y - other.center.y) * 2 <= size.y + other.size.y;
        }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            // Unity normalizes inNormal; this stub keeps it as given, so distance scales with its
            // length.
            normal = inNormal;
            distance = -(inNormal.x * inPoint.x + inNormal.y * inPoint.y + inNormal.z * inPoint.z);
        }
    }

    public static class GeometryUtility
    {
        // The four sides of the orthographic camera's view; depth is not clipped.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3 min = camera.ViewportToWorldPoint(new Vector3(0, 0, 0));
            Vector3 max = camera.ViewportToWorldPoint(new Vector3(1, 1, 0));
            // This gives four planes where Unity gives six, the extra two being near and far, so
            // index 4 or 5 is out of range here.
            return new Plane[] {
                new Plane(new Vector3(1, 0, 0), min), new Plane(new Vector3(-1, 0, 0), max),
                new Plane(new Vector3(0, 1, 0), min), new Plane(new Vector3(0, -1, 0), max)
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 c = bounds.center;
            Vector3 e = bounds.extents;
            foreach (Plane p in planes)
            {
                Vector3 n = p.normal;
                float reach = Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z;
                if (n.x * c.x + n.y * c.y + n.z * c.z + p.distance + reach < 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    // GUI.matrix scales the design size to the screen; labels are kept as text, so it holds nothing.
    public struct Matrix4x4
    {
        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) { return new Matrix4x4(); }
    }
}
