// A plain stand-in for the Unity engine, not Unity, so that the scripts in src/ build and run without it:
// the members that they call, and the host's part (Host) that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
#pragma warning disable CS0660, CS0661 // == compares within a tolerance
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }
    }
#pragma warning restore CS0660, CS0661

    public struct Quaternion {
        private Vector3 angles;

        // Read back in 0 to 360, as Unity does.
        public Vector3 eulerAngles {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        // Turns by z, then x, then y degrees, in Unity's left-handed axes.
        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Turn(ref v.x, ref v.y, q.angles.z);
            Turn(ref v.y, ref v.z, q.angles.x);
            Turn(ref v.z, ref v.x, q.angles.y);
            return v;
        }

        private static void Turn(ref float a, ref float b, float degrees) {
            float sin = MathF.Sin(degrees * MathF.PI / 180), cos = MathF.Cos(degrees * MathF.PI / 180);
            (a, b) = (a * cos - b * sin, a * sin + b * cos);
        }

        private static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
    }

    public class Component {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(float xAngle, float yAngle, float zAngle) {
            rotation.eulerAngles = rotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class GameObject {
        public string tag = "Untagged";
        public Transform transform;
        private readonly List<Component> components = new List<Component>();

        /// <summary>
        /// The name is dropped in this stub, unlike Unity, which gives the object that name.
        /// </summary>
        public GameObject(string name) {
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        // The value goes only to a method that takes a parameter; one that returns IEnumerator runs as a coroutine.
        public void SendMessage(string methodName, object value = null) {
            foreach (Component component in components.ToArray()) {
                // GetMethod with a name alone finds only public methods, so a private message
                // method is never called here, unlike Unity, which calls private ones too.
                MethodInfo method = component.GetType().GetMethod(methodName);
                if (method == null) {
                    continue;
                }
                object result = method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine) {
                    ((MonoBehaviour)component).StartCoroutine(routine);
                }
            }
        }
    }

    public class MonoBehaviour : Component {
        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) {
                Host.coroutines.Add(routine);
            }
        }
    }

    public class Collider : Component {
        public bool isTrigger;
        public float radius = 0.5f;

        internal bool Contains(Vector3 point) => Vector3.Distance(point, transform.position) < radius;
    }

    public class CharacterController : Collider {
        public bool isGrounded;

        // The floor is at y = 0; each trigger that the move has just entered is told.
        public void Move(Vector3 motion) {
            Vector3 from = transform.position, to = from + motion;
            isGrounded = to.y <= 0;
            to.y = Math.Max(to.y, 0);
            transform.position = to;
            foreach (Collider trigger in Host.Colliders().Where(c => c.isTrigger && !c.Contains(from) && c.Contains(to))) {
                trigger.SendMessage("OnTriggerEnter", this);
            }
        }

        /// <summary>
        /// The y speed is dropped but no gravity is added, unlike Unity's SimpleMove, which applies
        /// gravity itself.
        /// </summary>
        public void SimpleMove(Vector3 speed) => Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
    }

    public struct RaycastHit {
        public Transform transform;
    }

    public static class Physics {
        // The nearest sphere that the ray enters within maxDistance; one that it starts inside is passed over.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = new RaycastHit();
            direction = direction * (1 / direction.magnitude);
            foreach (Collider collider in Host.Colliders().Where(c => !c.Contains(origin))) {
                Vector3 toCentre = collider.transform.position - origin;
                float along = toCentre.x * direction.x + toCentre.y * direction.y + toCentre.z * direction.z;
                float missSquared = toCentre.magnitude * toCentre.magnitude - along * along;
                // NaN where the ray passes the sphere by, which fails the test below.
                float enter = along - MathF.Sqrt(collider.radius * collider.radius - missSquared);
                if (along >= 0 && enter <= maxDistance) {
                    maxDistance = enter;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Rigidbody : Component {
        /// <summary>
        /// A plain field: nothing here moves the object by it, unlike a Unity Rigidbody under
        /// physics.
        /// </summary>
        public Vector3 velocity;
    }

    public class AudioSource : Component {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    // Built by the host.
    public class Collision {
        public GameObject gameObject;
    }

    public static class Time {
        public static float deltaTime;
    }

    public enum KeyCode { A, D, S, W, Space, LeftShift, Mouse0 }

    // The host sets the keys held and the keys pressed this frame.
    public static class Input {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => pressed.Contains(KeyCode.Mouse0 + button);
    }

    public static class Screen {
        /// <summary>
        /// Fixed sizes here, unlike Unity, where these give the current screen's size.
        /// </summary>
        public const int width = 800, height = 600;
    }

    public struct Rect {
        /// <summary>
        /// Keeps none of its arguments, unlike Unity's Rect, which stores position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height) {
        }
    }

    // Draws nothing: Button lists its text and answers true for the label that the host clicks this frame.
    public static class GUILayout {
        public static readonly List<string> buttons = new List<string>();
        public static string clicked;

        public static void BeginArea(Rect screenRect) {
        }

        public static void EndArea() {
        }

        public static void BeginVertical(string style) {
        }

        public static void EndVertical() {
        }

        public static bool Button(string text) {
            buttons.Add(text);
            return text == clicked;
        }
    }

    // The level asked for is kept for the host to load after the frame.
    public static class Application {
        public static object levelToLoad;

        public static void LoadLevel(int index) => levelToLoad = index;
        public static void LoadLevel(string name) => levelToLoad = name;
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Kept in memory only, unlike Unity's PlayerPrefs, which saves values between runs.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    // The host's part: the scene's objects and the frame loop.
    public static class Host {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        private static readonly List<GameObject> started = new List<GameObject>();

        internal static IEnumerable<Collider> Colliders() => objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null);

        public static void Clear() {
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            Application.levelToLoad = null;
        }

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            foreach (GameObject newcomer in objects.Except(started).ToArray()) {
                started.Add(newcomer);
                newcomer.SendMessage("Start");
            }
            // A routine started during this frame takes its next step in the next one.
            IEnumerator[] running = coroutines.ToArray();
            Send("FixedUpdate");
            Send("Update");
            foreach (IEnumerator routine in running.Where(r => !r.MoveNext())) {
                coroutines.Remove(routine);
            }
            GUILayout.buttons.Clear();
            Send("OnGUI");
            Input.pressed.Clear();
            GUILayout.clicked = null;
        }

        private static void Send(string methodName) {
            foreach (GameObject gameObject in objects.ToArray()) {
                gameObject.SendMessage(methodName);
            }
        }
    }
}
