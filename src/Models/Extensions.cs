/*
 * Helpers that read attributes off enum members by reflection, and that convert a CIE XYZ
 * measurement into an sRGB display color.
 */
using Avalonia.Media;

using ColorIndex;

using System;
using System.Linq;
using System.Reflection;

namespace CalibrateInstrument.Models
{
    internal static class Extensions
    {
        /// <summary>
        /// Finds the member whose name equals the enum's ToString text and returns its attribute of
        /// the given type, or null if it has none. A value with no named member, such as an
        /// undefined number, makes First throw InvalidOperationException.
        /// </summary>
        public static AttributeType GetAttribute<AttributeType>(this Enum @enum) where AttributeType : Attribute
        {
            return @enum.GetType().GetMember(@enum.ToString()).First().GetCustomAttribute<AttributeType>();
        }

        /// <summary>
        /// Returns the DisplayAttribute name, localized through its resource type when one is set.
        /// If the field, the attribute or the name is missing, it falls back to the plain ToString
        /// text.
        /// </summary>
        public static string GetLocalizedDisplayName(this Enum value)
        {
            return value.GetType()
                        .GetField(value.ToString())
                        ?.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), false)
                        .Cast<System.ComponentModel.DataAnnotations.DisplayAttribute>()
                        .FirstOrDefault()
                        ?.GetName() ?? value.ToString();
        }

        /// <summary>
        /// Divides by maxLuminance so that a Y equal to it maps to full brightness, then applies
        /// the standard XYZ-to-linear-sRGB matrix and the sRGB transfer curve. Example: D65 white
        /// (0.9505, 1, 1.089) scaled by 255 gives a linear red of about 1.000, so R = 255.
        /// </summary>
        public static Color ToRGB(this CIEXYZ xyz, double maxLuminance = 255.0)
        {
            // Normalize XYZ values based on maximum luminance
            double X = xyz.X / maxLuminance;
            double Y = xyz.Y / maxLuminance;
            double Z = xyz.Z / maxLuminance;

            // Convert XYZ to linear sRGB
            double sr = 3.2406 * X - 1.5372 * Y - 0.4986 * Z;
            double sg = -0.9689 * X + 1.8758 * Y + 0.0415 * Z;
            double sb = 0.0557 * X - 0.2040 * Y + 1.0570 * Z;

            // Apply gamma correction
            Func<double, double> gammaCorrect = (double c) =>
            {
                return c > 0.0031308 ? 1.055 * Math.Pow(c, 1.0 / 2.4) - 0.055 : 12.92 * c;
            };

            // Out-of-gamut channels come out negative or above full scale. Clamping keeps the byte
            // cast within 0 to 255.
            byte R = (byte)Math.Round(Clamp(gammaCorrect(sr) * 255.0));
            byte G = (byte)Math.Round(Clamp(gammaCorrect(sg) * 255.0));
            byte B = (byte)Math.Round(Clamp(gammaCorrect(sb) * 255.0));

            return Color.FromRgb(R,G,B);
        }

        private static double Clamp(double value)
        {
            // Ensure the value is within [0, 255]
            return Math.Max(0, Math.Min(255, value));
        }
    }
}
