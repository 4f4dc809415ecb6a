// Stand-in for Unity's rendering, audio, animation and physics components: they hold the values the
// scripts set (the Animator its last trigger and its integers) and draw, play or collide with
// nothing (the engine is not rebuilt).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string lastTrigger;
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetTrigger(string name) { lastTrigger = name; }

        public void SetInteger(string name, int value) { integers[name] = value; }
    }

    public class AudioSource : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first enabled camera of an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // Rays hit nothing (see Physics), so the ray carries no data.
        public Ray ScreenPointToRay(Vector3 position) => new Ray();
    }

    public class Collider : Component
    {
    }

    public struct Ray
    {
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
