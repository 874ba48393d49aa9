/*
 * Holds one temporary render texture and one shader property ID per level, with the level count
 * set by PipelineProperties.renderBufferSize. The IDs are built once in the constructor from the
 * given name plus the level index. A texture for a level comes from that level's render context
 * through CreateTemporary and goes back through ClearTemporary.
 */
using UnityEngine;

namespace CALNELIA.Glow
{
    sealed class MipBuffer
    {
        RenderTexture[] _renderTargets = new RenderTexture[PipelineProperties.renderBufferSize];
        int[] _identifiers = new int[PipelineProperties.renderBufferSize];

        public MipBuffer(string name)
        {
            // For example, the name "_Blur" yields IDs for "_Blur0", "_Blur1" and so on, one per
            // level.
            for (var i = 0; i < PipelineProperties.renderBufferSize; i++)
                identifiers[i] = Shader.PropertyToID(name + i);
        }


        internal RenderTexture[] renderTargets => _renderTargets;

        internal int[] identifiers => _identifiers;

        internal void CreateTemporary(RenderContext[] renderContext, int level, RenderTextureFormat format)
        {
            // The level index picks both the context and the slot, so renderContext needs at least
            // level + 1 entries.
            renderTargets[level] = renderContext[level].GetTemporary(format);
        }
        
        internal void ClearTemporary(int level)
        {
            // Releases the texture but leaves the array slot pointing at it, so that slot holds a
            // released texture until CreateTemporary fills it again.
            RenderTexture.ReleaseTemporary(renderTargets[level]);
        }
    }
}
