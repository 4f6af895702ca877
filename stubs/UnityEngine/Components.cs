// Stand-in for Unity's built-in components, assets and enums that the game names: no rendering,
// no sound output, box collisions only.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The camera on the active object tagged "MainCamera".
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class Light : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureScale;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    // Its box is 1 wide and deep and 2 high around the position; a move that would overlap a
    // primitive's box does not happen.
    public class CharacterController : Component
    {
        public void Move(Vector3 motion)
        {
            Vector3 to = transform.position + motion;
            if (!Engine.objects.Any(o => o.collides && o.activeInHierarchy && o != gameObject && Engine.Overlap(to, new Vector3(0.5f, 1, 0.5f), o)))
                transform.position = to;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public enum PrimitiveType { Sphere, Cube }

    public enum KeyCode { Escape, F }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum CursorLockMode { None, Locked }

    public enum SystemLanguage { English, Russian }
}
