// Stand-in for Unity's rendering, audio, animation and physics components: they hold the values the
// scripts set and draw, play or collide with nothing (the engine is not rebuilt).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // Remembers what the scripts asked for: every trigger (in order), integers, booleans, played states.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public readonly List<string> triggers = new List<string>();
        public string lastTrigger;
        public string lastPlayed;
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> booleans = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            lastTrigger = name;
        }

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
        public void SetBool(string name, bool value) { booleans[name] = value; }
        public bool GetBool(string name) => booleans.TryGetValue(name, out bool v) && v;
        public void Play(string stateName) { lastPlayed = stateName; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The active camera tagged MainCamera, else the first active camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.SceneObjects())
                {
                    Camera cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (cam == null || !cam.enabled) continue;
                    if (go.tag == "MainCamera") return cam;
                    if (first == null) first = cam;
                }
                return first;
            }
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider2D : Behaviour
    {
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    // There is no physics world: rays hit nothing.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
