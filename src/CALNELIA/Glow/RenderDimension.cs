/*
 * Plain width and height pair that implements IDimension; renderDimension hands back the struct
 * itself.
 */
using UnityEngine;

namespace CALNELIA.Glow
{
    public struct RenderDimension : IDimension
    {
        /// <inheritdoc />
        public int width { get; set; }

        /// <inheritdoc />
        public int height { get; set; }

        /// <inheritdoc cref="IDimension" />
        public RenderDimension(int width, int height)
        {
            // Assigning this fully sets the struct in one step, which lets the constructor fill
            // the auto-properties through an initializer.
            this = new RenderDimension {width = width, height = height};
        }

        /// <inheritdoc />
        public RenderDimension renderDimension => this;
    }
}
