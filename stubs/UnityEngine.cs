// Stand-in for the Unity engine (UnityEngine), not Unity itself: only the members the game's scripts
// call, plus Host, the host's part (play frames, clear the scene, set serialized fields) that
// example/ and tests/ use. No physics, rendering or scene files: the host delivers the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// True for any non-null reference, even after Destroy, unlike Unity, where a destroyed
        /// object converts to false.
        /// </summary>
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj)
        {
            // Takes only GameObjects, as a component fails the cast, and removes the tree at once
            // without OnDisable or OnDestroy, unlike Unity, which defers removal to the frame's
            // end and sends both.
            GameObject root = (GameObject)obj;
            GameObject[] gone = root.Tree().ToArray();
            Host.objects.RemoveAll(gone.Contains);
            Host.pending.RemoveAll(p => gone.Contains(p.target.gameObject));
            root.transform.SetParent(null);
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws when set to a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        /// <summary>
        /// An undefined tag just gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        public bool CompareTag(string tag) => this.tag == tag;

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        internal IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Activate(!was);
        }

        void Activate(bool on)
        {
            foreach (MonoBehaviour b in Behaviours()) Wake(b, on);
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Activate(on);
        }

        // Awake the first time a component is active, then OnEnable; OnDisable when it goes inactive.
        static void Wake(MonoBehaviour b, bool on)
        {
            if (on && !b.awoken) { b.awoken = true; b.Send("Awake"); }
            if (b.enabled) b.Send(on ? "OnEnable" : "OnDisable");
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour b) Wake(b, true);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Searches inactive descendants too, unlike Unity's default, which skips components on
        /// inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() => Tree().SelectMany(o => o.components.OfType<T>()).FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            // Reaches behaviours on inactive objects and skips a missing method silently, unlike
            // Unity, which does not message inactive objects and by default logs an error without
            // a receiver.
            foreach (MonoBehaviour b in Behaviours()) b.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Host.pending.Add(new Host.Pending { target = this, method = methodName, left = time });

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Pending step = new Host.Pending { target = this, routine = routine };
            // Waits added during Update are counted down in that same frame, so a yield return
            // null resumes a frame earlier than in Unity.
            if (step.Next()) Host.pending.Add(step);
        }

        // Messages are found by name, private ones too, as Unity does.
        internal void Send(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Kept on its own: moving a parent does not move its children, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => default;
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => ((N.Vector3)this).Length();

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
        public static Vector3 operator /(Vector3 a, float d) => (N.Vector3)a / d;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        public static Quaternion operator *(Quaternion a, Quaternion b) => (N.Quaternion)a * (N.Quaternion)b;
        public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);

        // Unity's order: z, then x, then y, in degrees.
        public static Quaternion Euler(Vector3 e) => N.Quaternion.CreateFromYawPitchRoll(e.y * MathF.PI / 180, e.x * MathF.PI / 180, e.z * MathF.PI / 180);

        public static Quaternion LookRotation(Vector3 forward)
        {
            N.Vector3 z = N.Vector3.Normalize(forward), x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z)), y = N.Vector3.Cross(z, x);
            return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Color32
    {
        public byte r, g, b, a;
    }

    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static readonly Dictionary<string, string> prefs = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        /// <summary>
        /// A key stored with SetFloat makes GetInt throw on parsing, unlike Unity, which gives the
        /// default 0.
        /// </summary>
        public static int GetInt(string key) => prefs.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static void SetInt(string key, int value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
        /// <summary>
        /// Written only when Save is called, unlike Unity, which also saves on quitting.
        /// </summary>
        public static void Save() => File.WriteAllLines(FileName, prefs.Select(p => p.Key + "\t" + p.Value));
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public int targetDisplay;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        /// <summary>
        /// Unlike Unity, which adds " (Instance)" to the names of these copies.
        /// </summary>
        Material[] instances;

        // The first read gives this renderer its own copies, names kept.
        public Material[] materials => instances ??= sharedMaterials.Select(m => new Material { name = m.name, color = m.color }).ToArray();
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class Animator : Behaviour
    {
        readonly Dictionary<AvatarIKGoal, float> positionWeights = new Dictionary<AvatarIKGoal, float>(), rotationWeights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, Vector3> positions = new Dictionary<AvatarIKGoal, Vector3>();
        readonly Dictionary<AvatarIKGoal, Quaternion> rotations = new Dictionary<AvatarIKGoal, Quaternion>();

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => positionWeights[goal] = value;
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => rotationWeights[goal] = value;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => positions[goal] = goalPosition;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => rotations[goal] = goalRotation;
        public float GetIKPositionWeight(AvatarIKGoal goal) => positionWeights.GetValueOrDefault(goal);
        public float GetIKRotationWeight(AvatarIKGoal goal) => rotationWeights.GetValueOrDefault(goal);
        public Vector3 GetIKPosition(AvatarIKGoal goal) => positions.GetValueOrDefault(goal);
        public Quaternion GetIKRotation(AvatarIKGoal goal) => rotations.GetValueOrDefault(goal);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)] public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    /// <summary>The host's part: plays frames, clears the scene and sets serialized fields.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> pending = new List<Pending>();

        internal class Pending
        {
            public MonoBehaviour target;
            public string method;
            public IEnumerator routine;
            public float left;

            public bool Next()
            {
                if (!routine.MoveNext()) return false;
                left = (routine.Current as WaitForSeconds)?.seconds ?? 0;
                return true;
            }
        }

        public static void Clear()
        {
            objects.Clear();
            pending.Clear();
            Time.timeScale = 1;
        }

        /// <summary>Plays one frame of the given seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in Live()) b.Send("Update");
            foreach (Pending p in pending.ToList())
            {
                // The small margin absorbs float error in the sums of frame times.
                if (!pending.Contains(p) || (p.left -= Time.deltaTime) > 1e-4f) continue;
                if (p.routine != null && p.Next()) continue;
                pending.Remove(p);
                if (p.routine == null) p.target.Send(p.method);
            }
            // Goes to every live behaviour beside an enabled Animator each frame, unlike Unity,
            // which needs a layer with IK Pass on.
            foreach (MonoBehaviour b in Live().Where(b => b.GetComponent<Animator>() is Animator a && a.enabled)) b.Send("OnAnimatorIK");
            foreach (MonoBehaviour b in Live()) b.Send("LateUpdate");
        }

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Behaviours()).Where(b => b.enabled).ToList();

        /// <summary>Sets serialized fields by name, as a scene file does.</summary>
        public static T Set<T>(this T component, params (string field, object value)[] fields)
        {
            foreach ((string field, object value) in fields)
                component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
            return component;
        }
    }
}
