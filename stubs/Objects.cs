// Stand-in for the Unity engine, written for the scripts in src/: its objects and components.
// Only what the scripts call, plus what the host (Engine.cs) needs to run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A live copy of a GameObject with copies of its components, placed at the position.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components.Skip(1))
            {
                copy.Add(component.Copy());
            }
            foreach (var component in copy.components.ToList())
            {
                Engine.Call(component, "OnEnable", null);
            }
            return copy;
        }

        // The object is removed at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.destroyed = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, prefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.live.Add(this);
        }

        public Transform transform => (Transform)components[0];

        internal void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            Add(component);
            if (!prefab && !Engine.loading)
            {
                Engine.Call(component, "OnEnable", null);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public static GameObject FindWithTag(string tag) => Engine.live.FirstOrDefault(o => o.tag == tag);

        public void SendMessage(string methodName) => Engine.Message(this, methodName, null);

        public void SendMessage(string methodName, object value) => Engine.Message(this, methodName, value);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation
            * Quaternion.AngleAxis(yAngle, new Vector3(0, 1, 0))
            * Quaternion.AngleAxis(xAngle, Vector3.right)
            * Quaternion.AngleAxis(zAngle, new Vector3(0, 0, 1));
    }

    public class MonoBehaviour : Component
    {
        // Runs the coroutine to its first yield at once; the host resumes it in later frames.
        public void StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public enum ForceMode { Force, VelocityChange }

    // Mass 1; each frame moves its transform by velocity × deltaTime.
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        // A force acts for the engine's default fixed step of 0.02 s.
        public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.VelocityChange ? force : force * 0.02f;
    }

    // A trigger box of the given size around its transform's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    // An orthographic camera looking down on the x-z plane: screen x follows world x, screen y follows
    // world z, and screen z is the depth below the camera.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3((position.x - eye.x) * PixelsPerUnit + Screen.width / 2f,
                (position.z - eye.z) * PixelsPerUnit + Screen.height / 2f, eye.y - position.y);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit, eye.y - position.z,
                eye.z + (position.y - Screen.height / 2f) / PixelsPerUnit);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) =>
            ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
    }

    public class AudioClip : Object { }

    // Nothing is heard: each clip asked for is recorded in played.
    public class AudioSource : Component
    {
        public float pitch = 1;
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);

        internal override Component Copy()
        {
            var copy = (AudioSource)base.Copy();
            copy.played = new List<AudioClip>();
            return copy;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }
}
