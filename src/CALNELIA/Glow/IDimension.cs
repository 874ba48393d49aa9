namespace CALNELIA.Glow
{
    /// <summary>
    /// Something with a render size.
    /// </summary>
    public interface IDimension
    {
        /// <summary>
        /// Width in pixels.
        /// </summary>
        int width { get; }

        /// <summary>
        /// Height in pixels.
        /// </summary>
        int height { get; }

        /// <summary>
        /// The size as a <see cref="RenderDimension"/>.
        /// </summary>
        RenderDimension renderDimension { get; }
    }
}
