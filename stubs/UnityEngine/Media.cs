// Stand-in for the Unity engine's art, sound, animation and immediate-mode GUI. The game's art and
// sounds are missing, so Resources.Load hands out blank placeholders; what has no other visible
// state is kept in Host for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>A blank placeholder of the asked type, named after the path.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance);
            placeholder.name = path;
            return placeholder;
        }
    }

    public class Texture : Object
    {
        public int width = 100, height = 50;
    }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
    }
    public class GUIStyle
    {
        public GUIStyleState active = new GUIStyleState();
    }
    public class GUIStyleState
    {
        public Texture2D background = new Texture2D();
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool loop, playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        bool playing;
        float startedAt;

        /// <summary>True from Play until Stop, or until a clip that does not loop has run its length.</summary>
        public bool isPlaying => playing && (loop || clip == null || Time.time < startedAt + clip.length);

        public void Play() => PlayDelayed(0);

        public void PlayDelayed(float delay)
        {
            playing = true;
            startedAt = Time.time + delay;
            Host.sounds.Add(clip);
        }

        public void PlayOneShot(AudioClip oneShot) => Host.sounds.Add(oneShot);
        public void Stop() => playing = false;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        /// <summary>A placeholder clip until the host sets one.</summary>
        public AnimationClip clip = new AnimationClip();
        public float length => clip.length;
        public int layer;
        public WrapMode wrapMode;
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>For the host: the clips that Play started, in order.</summary>
        public readonly List<string> played = new List<string>();

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();

        public bool Play(string animation)
        {
            played.Add(animation);
            return true;
        }
    }

    public static class GUI
    {
        public static int depth;
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image) => Host.drawn.Add(image.name);
        public static void Label(Rect position, string text) => Host.drawn.Add(text);

        /// <summary>True when a click lands in the rect, in GUI coordinates from the top of the screen.</summary>
        public static bool Button(Rect position, string text) =>
            Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }
    public class MeshRenderer : Renderer { }
}
