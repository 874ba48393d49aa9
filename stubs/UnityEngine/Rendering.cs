// A plain stand-in for the Unity engine's render textures and shader ids, which can't be had here:
// textures hold their size and format and nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        Default,
        DefaultHDR
    }

    public static class SystemInfo
    {
        // The stand-in renders both formats.
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            return true;
        }
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        // One id per name.
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }
    }

    public class RenderTexture : Object
    {
        static readonly List<RenderTexture> released = new List<RenderTexture>();

        public int width { get; private set; }

        public int height { get; private set; }

        public RenderTextureFormat format { get; private set; }

        // A released texture of the same size and format is handed out again before a new one.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            RenderTexture texture = released.Find(t => t.width == width && t.height == height && t.format == format);
            released.Remove(texture);
            return texture ?? new RenderTexture { width = width, height = height, format = format };
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            released.Add(temp);
        }
    }
}
