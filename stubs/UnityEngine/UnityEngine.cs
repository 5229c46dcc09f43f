// Stand-in for the Unity engine: only the members that the game and its start call.
// Engine runs frames for the host, which registers its scenes with SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> scene = new();

        // One frame: a pending load first, then Start for new scripts, then Update for all.
        public static void Frame(float seconds)
        {
            if (SceneManager.pending != null)
            {
                scene.RemoveAll(g => !g.kept);
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = null;
                SceneManager.scenes[SceneManager.active]();
            }
            Time.deltaTime = seconds * Time.timeScale;
            var scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (var s in scripts) Call(s, "Update");
        }

        internal static void Call(Component c, string method) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
    }

    public class Object
    {
        public virtual string name { get; set; }
        /// <summary>
        /// Only a null reference tests false in this stub; in Unity a destroyed object also tests
        /// false.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
        public static T[] FindObjectsOfType<T>() => Engine.scene.SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool kept;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;
    }

    public class Transform : Component { public Vector3 position; public Transform parent; }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour { internal bool started; }

    public class Collider2D : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop here; in Unity it turns false once a non-looping clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Equality here is exact per field, unlike Unity's Vector3 ==, which counts vectors within a
    /// tiny distance as equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

        public static float Distance(Vector3 a, Vector3 b) => new System.Numerics.Vector3(a.x - b.x, a.y - b.y, a.z - b.z).Length();

        public static Vector3 MoveTowards(Vector3 a, Vector3 b, float step)
        {
            var d = Distance(a, b);
            return d <= step ? b : new(a.x + (b.x - a.x) * step / d, a.y + (b.y - a.y) * step / d, a.z + (b.z - a.z) * step / d);
        }
    }

    public record struct Vector3Int(int x, int y, int z)
    {
        public static implicit operator Vector3(Vector3Int v) => new(v.x, v.y, v.z);
    }

    public record BoundsInt(Vector3Int min, Vector3Int max)
    {
        public IEnumerable<Vector3Int> allPositionsWithin =>
            from z in Span(min.z, max.z) from y in Span(min.y, max.y) from x in Span(min.x, max.x) select new Vector3Int(x, y, z);

        static IEnumerable<int> Span(int from, int to) => Enumerable.Range(from, to - from + 1);
    }

    public record struct LayerMask(int value) { public static implicit operator LayerMask(int value) => new(value); }

    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Time { public static float deltaTime, timeScale = 1; }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new();
        /// <summary>
        /// An axis that was never set reads 0 in this stub, unlike Unity, which throws for an axis
        /// not set up in the Input Manager.
        /// </summary>
        public static float GetAxisRaw(string axis) => axes.GetValueOrDefault(axis);
    }

    public static class Physics2D
    {
        /// <summary>
        /// Each collider counts as a point at its transform's position, unlike Unity, which tests
        /// the collider's shape against the circle.
        /// </summary>
        public static Collider2D OverlapCircle(Vector3 point, float radius, LayerMask mask) =>
            Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c =>
                (mask.value >> c.gameObject.layer & 1) == 1 && Vector3.Distance(c.transform.position, point) <= radius);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
}

namespace UnityEngine.Tilemaps
{
    public class GridLayout : Behaviour
    {
        public Vector3 cellSize = new(1, 1, 1);

        public Vector3Int WorldToCell(Vector3 p) =>
            new((int)MathF.Floor(p.x / cellSize.x), (int)MathF.Floor(p.y / cellSize.y), (int)MathF.Floor(p.z / cellSize.z));
    }

    public class Tilemap : GridLayout
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new();

        public BoundsInt cellBounds => new(Corner(Enumerable.Min), Corner(Enumerable.Max));
        Vector3Int Corner(Func<IEnumerable<int>, int> f) => new(f(tiles.Keys.Select(p => p.x)), f(tiles.Keys.Select(p => p.y)), f(tiles.Keys.Select(p => p.z)));

        public bool HasTile(Vector3Int p) => tiles.ContainsKey(p);
        public TileBase GetTile(Vector3Int p) => tiles.GetValueOrDefault(p);
        public void SetTile(Vector3Int p, TileBase tile) => tiles[p] = tile;
    }

    public class TileBase : Object { }
    public class AnimatedTile : TileBase { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> scenes = new();
        public static string active, pending;

        public static void LoadScene(string name) => pending = name;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public class PointerEventData { }
}
