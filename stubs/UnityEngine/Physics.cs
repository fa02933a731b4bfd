// Stand-in for UnityEngine's 2D physics, layers, input, camera and screen, written from the game's
// calls: circle colliders, overlap queries with layer masks, trigger messages, mouse and screen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [field: SerializeField] public bool isTrigger { get; set; }
        [field: SerializeField] public Vector2 offset { get; set; }
        internal virtual float Radius => 0;
        internal Vector2 Center => (Vector2)transform.position + offset;
        internal bool Live => !destroyed && isActiveAndEnabled;
    }

    public class CircleCollider2D : Collider2D
    {
        [field: SerializeField] public float radius { get; set; } = 0.5f;
        internal override float Radius => radius;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Circles here ignore the transform's scale and rotation, unlike Unity, which scales
        /// radius and offset with the transform. Hits also come nearest first, while Unity's
        /// OverlapCircle returns the collider with the lowest Z.
        /// </summary>
        static IEnumerable<Collider2D> Hits(Vector2 point, float radius, int layerMask) =>
            Engine.components.OfType<Collider2D>()
                .Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0
                            && Vector2.Distance(c.Center, point) <= radius + c.Radius)
                .OrderBy(c => Vector2.Distance(c.Center, point));

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Hits(point, radius, layerMask).FirstOrDefault();
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Hits(point, radius, layerMask).ToArray();

        internal static void Clear() => touching.Clear();

        // Each frame: pairs of overlapping colliders of which one is a trigger get Enter, Stay, Exit.
        internal static void Step()
        {
            // Trigger messages need no Rigidbody2D in this stub, unlike Unity, where one of the
            // two colliders must have one.
            var live = Engine.components.OfType<Collider2D>().Where(c => c.Live).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (Vector2.Distance(a.Center, b.Center) <= a.Radius + b.Radius) now.Add((a, b));
                }
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Message(p, "OnTriggerExit2D");
            foreach (var p in now) Message(p, touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            touching = now;
        }

        static void Message((Collider2D a, Collider2D b) p, string name)
        {
            if (p.a.destroyed || p.b.destroyed) return;
            foreach (var mb in p.a.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(mb, name, p.b);
            foreach (var mb in p.b.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(mb, name, p.a);
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed list, not from the project's layer settings as in
        /// Unity.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "equip", "zombie", "coin", "cook", "shawe" };
        public static int NameToLayer(string layerName) => layerName == "" ? -1 : System.Array.IndexOf(names, layerName);
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool held, wasHeld, nextHeld;
        static Vector3 nextPosition;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new System.ArgumentException("no touches");
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;

        /// <summary>The host's mouse: taken at the start of the next frame.</summary>
        public static void SetMouse(Vector3 position, bool leftButton)
        {
            nextPosition = position;
            nextHeld = leftButton;
        }

        internal static void NextFrame()
        {
            wasHeld = held;
            held = nextHeld;
            mousePosition = nextPosition;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// The new size holds at once and fullscreen is ignored, unlike Unity, which switches when
        /// the frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        [field: SerializeField] public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.isActiveAndEnabled && c.tag == "MainCamera");
        // One screen unit is one world unit.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => worldPoint;
    }
}
