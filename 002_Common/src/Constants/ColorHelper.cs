/*
 * Color utilities for WinForms grids: a default cell style built once, per-color cell styles,
 * brightness shifting, averaging and a perceived-brightness test for picking black or white text.
 * GetStyle layers ChangeColorBrightness and GetForeColor over DefaultStyle. GetForeColor relies on
 * IsDarkColor, which compares PerceivedBrightness against the midpoint of white and black.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Constants
{
    public static class ColorHelper
    {
        public static DataGridViewCellStyle DefaultStyle { get; }

        static ColorHelper()
        {
            // A temporary DataGridView is created only to read the platform's default cell back
            // and fore colors.
            var def = new DataGridView().DefaultCellStyle;
            DefaultStyle = new DataGridViewCellStyle()
            {
                BackColor = def.BackColor,
                SelectionBackColor = SystemColors.GradientActiveCaption,
                ForeColor = def.ForeColor,
                SelectionForeColor = Color.Black,
                Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular),
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                WrapMode = DataGridViewTriState.False
            };
        }

        /// <summary>
        /// Returns an Integer representation of Color Structure 
        /// in ABGR format instead of ARGB format. 
        /// </summary>
        /// <param name="color">Color to convert</param>
        /// <returns>Integer in ABGR format</returns>
        public static int ToAbgr(this Color color)
        {
            // Swaps the red and blue bytes and keeps alpha and green: 0xFF112233 becomes
            // 0xFF332211. The mask needs unchecked because 0xFF000000 exceeds the int range.
            int argb = color.ToArgb();
            int r = (argb & 0x00FF0000) >> 16;
            int b = (argb & 0x000000FF) << 16;
            int g = (argb & 0x0000FF00);
            int abgr = (argb & unchecked((int)0xFF000000)) | r | g | b;
            return abgr;
        }


        public static DataGridViewCellStyle GetStyle(Color color)
        {
            // The copy keeps DefaultStyle's font, alignment and wrap mode. Selection background is
            // 7% darker, and both text colors come from GetForeColor.
            return new DataGridViewCellStyle(DefaultStyle)
            {
                BackColor = color,
                SelectionBackColor = ChangeColorBrightness(color, -0.07f),
                SelectionForeColor = GetForeColor(color),
                ForeColor = GetForeColor(color)
            };
        }

        /// <summary>
        /// Color Helligkeit ändern.
        /// </summary>
        /// <param name="color">Color</param>
        /// <param name="correctionFactor">Correctionfactor</param>
        public static Color ChangeColorBrightness(Color color, float correctionFactor)
        {
            float red = color.R, green = color.G, blue = color.B;

            // A negative factor scales each channel toward 0: -0.07 multiplies by 0.93, so 200
            // becomes 186. A positive one moves each channel toward 255 by that fraction. Results
            // are truncated, and channels stay within 0..255 only for factors from -1 to 1.
            if (correctionFactor < 0)
            {
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                red = (255 - red) * correctionFactor + red;
                green = (255 - green) * correctionFactor + green;
                blue = (255 - blue) * correctionFactor + blue;
            }

            return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
        }


        #region Colors Operators

        public static Color GetAvaregeColor(Color Color1, Color Color2, byte Count1, byte Count2 = 1)
        {
            // Weighted average per channel: red 200 with Count1 3 and red 0 with Count2 1 gives
            // 600/4 = 150. If both counts are 0, totalCount is clamped to 1 and the result is all
            // zeros.
            Count1 = Math.Max(Count1, (byte)0);
            Count2 = Math.Max(Count2, (byte)0);

            int a = 0;
            int r = 0;
            int g = 0;
            int b = 0;

            a += Color1.A * Count1;
            r += Color1.R * Count1;
            g += Color1.G * Count1;
            b += Color1.B * Count1;

            a += Color2.A * Count2;
            r += Color2.R * Count2;
            g += Color2.G * Count2;
            b += Color2.B * Count2;

            int totalCount = Math.Max(Count1 + Count2, 1);
            return Color.FromArgb(a / totalCount, r / totalCount, g / totalCount, b / totalCount);
        }

        public static Color GetAvaregeColor(params Color[] Colors)
        {
            // A null or empty array yields transparent black. Otherwise each channel is a plain
            // mean truncated by integer division.
            if (Colors == null || Colors.Length == 0)
                return Color.FromArgb(0, 0, 0, 0);

            int a = 0;
            int r = 0;
            int g = 0;
            int b = 0;

            foreach (Color Col in Colors)
            {
                a += Col.A;
                r += Col.R;
                g += Col.G;
                b += Col.B;
            }

            return Color.FromArgb(a / Colors.Length, r / Colors.Length, g / Colors.Length, b / Colors.Length);
        }

        /// <summary>
        /// Determines whether a color is perceived as dark
        /// </summary>
        /// <param name="C">Color to check</param>
        public static bool IsDarkColor(Color C)
        {
            int perceivedBrightness = PerceivedBrightness(C);
            // White scores 255 and black 0, so the threshold works out to 127.
            int threshold = (PerceivedBrightness(Color.White) + PerceivedBrightness(Color.Black)) / 2;
            return perceivedBrightness < threshold;
        }

        public static Color GetForeColor(Color BackColor, Color? LightForeColor = default, Color? DarkForeColor = default)
        {
            // If both overrides are given and the light one is actually darker, they are swapped
            // so light text always lands on dark backgrounds. Missing overrides default to white
            // and black.
            if (LightForeColor != null && DarkForeColor != null && PerceivedBrightness(LightForeColor.Value) < PerceivedBrightness(DarkForeColor.Value))
                (LightForeColor, DarkForeColor) = (DarkForeColor, LightForeColor);

            return IsDarkColor(BackColor) ? LightForeColor ?? Color.White : DarkForeColor ?? Color.Black;
        }

       
     

        /// <summary>
        /// Calculates the perceptive luminance (aka brightness) - human eye favors green color
        /// </summary>
        public static int PerceivedBrightness(Color c)
        {
            // Weighted root of squared channels: pure green scores about 211 (not dark), pure red
            // 125 and pure blue 66 (both dark, so white text).
            return (int)Math.Sqrt(
            c.R * c.R * .241 +
            c.G * c.G * .691 +
            c.B * c.B * .068);
        }

        #endregion
    }
}
