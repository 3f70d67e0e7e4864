/*
 * Converts hue, saturation and brightness into an opaque RGB colour, using the standard six-sector
 * method.
 */
using System;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Generic
{
    /// <summary>
    /// A colour given as hue, saturation and brightness, each 0 to 1.
    /// </summary>
    [Serializable]
    public class HSBColorData
    {
        public float Hue;
        public float Saturation;
        public float Brightness;

        public Color ToColor()
        {
            // Only the fractional part of the hue is used, so a hue of 1.25 behaves like 0.25 and
            // gives h = 1.5. A hue of -0.25 becomes 0.75.
            float h = (Hue - Mathf.Floor(Hue)) * 6f;
            float c = Brightness * Saturation;
            float x = c * (1f - Mathf.Abs(h % 2f - 1f));
            float m = Brightness - c;
            // Worked example: hue 0.5 with saturation and brightness 1 gives h = 3, c = 1 and x =
            // 1, which lands in the fourth case and yields (0, 1, 1), cyan.
            Vector3 rgb = h < 1f ? new Vector3(c, x, 0f) : h < 2f ? new Vector3(x, c, 0f) : h < 3f ? new Vector3(0f, c, x)
                : h < 4f ? new Vector3(0f, x, c) : h < 5f ? new Vector3(x, 0f, c) : new Vector3(c, 0f, x);
            // Alpha is always 1.
            return new Color(rgb.x + m, rgb.y + m, rgb.z + m, 1f);
        }
    }
}
