namespace CALNELIA.Glow
{
    /// <summary>
    /// Settings shared by the render pipeline.
    /// </summary>
    internal static class PipelineProperties
    {
        /// <summary>
        /// The number of levels a <see cref="MipBuffer"/> keeps.
        /// </summary>
        internal const int renderBufferSize = 8;
    }
}
