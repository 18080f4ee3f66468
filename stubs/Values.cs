// Stand-in for the Unity engine (not Unity's code): vectors, colours, rectangles, the transform and
// the plain components the scripts use. Rotation is kept as a quaternion; System.Numerics does the
// arithmetic.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public float magnitude => MathF.Sqrt(x * x + y * y);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Transform : Component
    {
        Vector3 local;
        N.Quaternion localRotation = N.Quaternion.Identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        // The parent changes without moving the object in the world.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                N.Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.TransformPoint(local.x, local.y, local.z);
            set => local = parentTransform == null ? value : N.Vector3.Transform(value - parentTransform.position, N.Quaternion.Inverse(parentTransform.rotation));
        }

        internal N.Quaternion rotation
        {
            get => parentTransform == null ? localRotation : N.Quaternion.Concatenate(localRotation, parentTransform.rotation);
            set => localRotation = parentTransform == null ? value : N.Quaternion.Concatenate(value, N.Quaternion.Inverse(parentTransform.rotation));
        }

        // Unity's order: z, then x, then y.
        public Vector3 eulerAngles
        {
            get
            {
                N.Vector3 f = N.Vector3.Transform(N.Vector3.UnitZ, rotation), u = N.Vector3.Transform(N.Vector3.UnitY, rotation), r = N.Vector3.Transform(N.Vector3.UnitX, rotation);
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.Y, -1f, 1f))), Degrees(MathF.Atan2(f.X, f.Z)), Degrees(MathF.Atan2(r.Y, u.Y)));
            }
            set => rotation = N.Quaternion.CreateFromYawPitchRoll(value.y * MathF.PI / 180f, value.x * MathF.PI / 180f, value.z * MathF.PI / 180f);
        }

        static float Degrees(float radians) => (radians * 180f / MathF.PI % 360f + 360f) % 360f;

        public Vector3 TransformPoint(float x, float y, float z) => position + (Vector3)N.Vector3.Transform(new N.Vector3(x, y, z), rotation);

        // Turns the object so that its forward axis points at the target.
        public void LookAt(Transform target, Vector3 worldUp)
        {
            N.Vector3 d = target.position - position;
            if (d == N.Vector3.Zero)
                return;
            N.Vector3 f = N.Vector3.Normalize(d), r = N.Vector3.Normalize(N.Vector3.Cross(worldUp, f)), u = N.Vector3.Cross(f, r);
            rotation = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            N.Quaternion q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * MathF.PI / 180f);
            position = point + (Vector3)N.Vector3.Transform(position - point, q);
            rotation = N.Quaternion.Concatenate(rotation, q);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioClip : Object { }

    public class Camera : Behaviour
    {
        public Texture targetTexture;
    }

    public class TrailRenderer : Component
    {
        public float time;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        // The pixel inset, moved by the position times the screen size, holds the point.
        public bool HitTest(Vector2 point)
        {
            float x = pixelInset.x + transform.position.x * Screen.width, y = pixelInset.y + transform.position.y * Screen.height;
            return point.x >= x && point.x < x + pixelInset.width && point.y >= y && point.y < y + pixelInset.height;
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float pitch = 1f, volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets the flag and makes no sound, and isPlaying stays true until Stop or Pause
        /// even for a clip that does not loop, while in Unity it turns false when such a clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public enum BlendWeights { OneBone, TwoBones, FourBones }

    /// <summary>
    /// These fields only store what is written to them; unlike Unity's QualitySettings, setting
    /// them changes no rendering.
    /// </summary>
    public static class QualitySettings
    {
        public static int pixelLightCount, antiAliasing, particleRaycastBudget, vSyncCount;
        public static float lodBias;
        public static AnisotropicFiltering anisotropicFiltering;
        public static BlendWeights blendWeights;
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Named by LeaderBoards.cs; nothing in it is used.
    public interface ISocialPlatform { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    // Named by LeaderBoards.cs; nothing in it is used.
    public class Leaderboard { }
}
