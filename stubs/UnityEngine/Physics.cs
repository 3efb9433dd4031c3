// Stand-in for Unity's physics, camera and input as the game uses them: colliders are world-space
// boxes (rotation and scale left out), a CharacterController stands on the ground plane y = 0, the
// camera maps a fixed 1280 x 720 screen linearly onto the world around its x and y and looks along
// +z, and the host feeds the mouse and keys.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal abstract Bounds Bounds();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds Bounds() { return new Bounds(transform.position + center, size); }
    }

    public class CharacterController : Collider
    {
        internal Vector3 center = new Vector3(0, 0.5f, 0);
        internal float radius = 0.3f, height = 1f;
        bool grounded;

        public bool isGrounded { get { return grounded; } }

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            grounded = p.y <= 0f;
            if (grounded) p.y = 0f;
            transform.position = p;
        }

        internal override Bounds Bounds()
        {
            return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2));
        }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Active()
        {
            return StandIn.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => !c.destroyed);
        }

        /// <summary>An object made this frame joins the triggers once its scripts have started, as in Unity's next physics step.</summary>
        internal static void Step()
        {
            StandIn.Triggers(Active().Where(c => !c.gameObject.components.OfType<MonoBehaviour>().Any(b => !b.started)).ToList());
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Active())
            {
                Bounds b = c.Bounds();
                double near = 0, far = maxDistance;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    double o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(b.min, axis), hi = Get(b.max, axis);
                    if (Math.Abs(d) < 1e-9) { hit = o >= lo && o <= hi; continue; }
                    double t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    hit = near <= far;
                }
                if (hit) hits.Add(new RaycastHit { collider = c, distance = (float)near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static double Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }

    public class Camera : Component
    {
        internal const float Width = 1280, Height = 720, PixelsPerUnit = 72;

        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                return StandIn.live.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Width / 2 + (p.x - c.x) * PixelsPerUnit, Height / 2 + (p.y - c.y) * PixelsPerUnit, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - Width / 2) / PixelsPerUnit, c.y + (s.y - Height / 2) / PixelsPerUnit, c.z + s.z);
        }

        public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
    }

    public class Canvas : Component, IRectComponent
    {
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point relative to the screen's centre, less the rect's place.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - Camera.Width / 2 - p.x, screenPoint.y - Camera.Height / 2 - p.y);
            return true;
        }
    }

    public enum KeyCode { Escape }

    /// <summary>The host sets the pointer, a button going down or up, and keys, for one frame.</summary>
    public static class Input
    {
        internal static bool down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void Press(KeyCode key) { keys.Add(key); }

        internal static void Clear()
        {
            down = up = false;
            keys.Clear();
        }
    }
}
