// A plain stand-in for the Unity engine's components and assets, which can't be had here: no
// renderer, no audio output, no particles; only the members the scripts, the example and the tests
// call.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    // Nothing is heard: the source keeps its clip, its volume within [0, 1] and whether it plays.
    public class AudioSource : Behaviour
    {
        float _volume = 1;
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp(value, 0, 1); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    // A blank placeholder: the project holds no sound files.
    public class AudioClip : Object
    {
    }

    // A blank placeholder: the project holds no art.
    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        readonly string text;

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        // The project ships no Resources folder, so nothing is found.
        public static T Load<T>(string path) where T : Object
        {
            return null;
        }
    }

    // Nothing is drawn; the renderer only keeps whether it is on.
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    // A trigger box: the object's position plus or minus half its scale.
    public class Collider : Component
    {
    }

    // Nothing is drawn, so there is no emission to stop.
    public class ParticleSystem : Component
    {
        public void Stop()
        {
        }
    }

    // Nothing is drawn.
    public static class Gizmos
    {
        public static Matrix4x4 matrix { get; set; }

        public static Color color { get; set; }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        // Tells the host, which stops.
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public sealed class HideInInspectorAttribute : Attribute
    {
    }

    public sealed class ExecuteInEditModeAttribute : Attribute
    {
    }

    // A command on the component's menu in the editor; there is no editor here to show the name.
    public sealed class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName)
        {
        }
    }
}
