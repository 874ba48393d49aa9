/*
 * Picks a render texture format: the HDR default when the device reports support for it, otherwise
 * the plain default format.
 */
using UnityEngine;

namespace CALNELIA.Glow
{
    /// <summary>
    /// Contains compatibility logic.
    /// </summary>
    public static class Compatibility
    {
        /// <summary>
        /// Queried once when the class is first used, so later calls reuse the cached answer.
        /// </summary>
        private static readonly bool _defaultHDRFormatSupported =
            SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.DefaultHDR);

        internal static RenderTextureFormat CheckSupportedRenderTextureFormat()
        {
            return _defaultHDRFormatSupported ? RenderTextureFormat.DefaultHDR : RenderTextureFormat.Default;
        }
    }           
}
