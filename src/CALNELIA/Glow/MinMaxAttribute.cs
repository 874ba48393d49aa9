using System;
using UnityEngine;

namespace CALNELIA.Glow
{
    /// <summary>
    /// An attribute used in conjunction with the <see cref="MinMaxRange"/> struct, which then
    /// shows up a min max slider in the inspector.
    /// </summary>
    public sealed class MinMaxRangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// Min limit of the slider
        /// </summary>
        public float minLimit;

        /// <summary>
        /// Max limit of the slider
        /// </summary>
        public float maxLimit;

        /// <summary>
        /// Constructor for creating the attribute.
        /// </summary>
        /// <param name="minLimit">Min limit of the slider</param>
        /// <param name="maxLimit">Max limit of the slider</param>
        public MinMaxRangeAttribute(float minLimit, float maxLimit)
        {
            // The limits are stored as given; nothing checks that minLimit is below maxLimit.
            this.minLimit = minLimit;
            this.maxLimit = maxLimit;
        }
    }

    /// <summary>
    /// A struct encapsulating a range. To see this struct in the inspector, use
    /// the <see cref="MinMaxRangeAttribute"/>
    /// </summary>
    [Serializable]
    public struct MinMaxRange
    {
        /// <summary>
        /// The min value of the range.
        /// </summary>
        public float minValue;

        /// <summary>
        /// The max value of the range.
        /// </summary>
        public float maxValue;

        /// <summary>
        /// Constructor for creating a range.
        /// </summary>
        /// <param name="minValue">The min value.</param>
        /// <param name="maxValue">The max value.</param>
        public MinMaxRange(float minValue, float maxValue)
        {
            // No order between minValue and maxValue is enforced here.
            this.minValue = minValue;
            this.maxValue = maxValue;
        }
    }
}
