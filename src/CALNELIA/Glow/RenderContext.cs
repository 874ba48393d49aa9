using UnityEngine;

namespace CALNELIA.Glow
{
    /// <summary>
    /// One level of the mip chain: the size its temporary textures are made at.
    /// </summary>
    internal sealed class RenderContext
    {
        RenderDimension _dimension;

        internal RenderContext(RenderDimension dimension)
        {
            _dimension = dimension;
        }

        internal RenderTexture GetTemporary(RenderTextureFormat format)
        {
            return RenderTexture.GetTemporary(_dimension.width, _dimension.height, 0, format);
        }
    }
}
