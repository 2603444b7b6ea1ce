/*
 * Builds a #RRGGBB hex string from a Color, ignoring alpha.
 */
using UnityEngine;

namespace CyraTo.Common
{
    public static class Extra
    {
        public static string GetColorConversion(Color _color)
        {
            return "#" + toHEX(_color.r) + toHEX(_color.g) + toHEX(_color.b);
        }

        private static string toHEX(float x)
        {
            string h = "0123456789ABCDEF";
            x *= 255;
            // Scales to 0-255 and truncates: 0.5 gives 127, written as 7F.
            return h[(byte)x / 16].ToString() + h[(byte)x % 16].ToString();
        }
    }
}
