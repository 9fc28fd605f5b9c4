/*
 * Maps EnumEmailVersandStatus values to grid cell styles: Yellow for WirdGesendet, GreenYellow for
 * Gesendet, and Red with white text for Fehlgeschlagen. The static constructor builds the
 * dictionary once. GetCellStyle looks up a status and returns ColorHelper.DefaultStyle for any
 * value without an entry.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Constants
{
    public static class ColorEmailStatusType
    {
        static ColorEmailStatusType()
        {
            SetStyleDictionary();
        }

        /// <summary>
        /// Public, so it can be called again to rebuild the styles from the current
        /// ColorHelper.DefaultStyle. Each entry copies that style and sets only the colors. The
        /// selected background is the base color passed through ColorHelper.ChangeColorBrightness
        /// with -0.07, while the text keeps its color when selected.
        /// </summary>
        public static void SetStyleDictionary()
        {
            float selectionCorrectionFactor = -0.07f;

            dicCellStyles = new Dictionary<EnumEmailVersandStatus, DataGridViewCellStyle>
            {
                {
                    EnumEmailVersandStatus.WirdGesendet,
                    new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = Color.Yellow,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(Color.Yellow, selectionCorrectionFactor),
                        SelectionForeColor = Color.Black,
                        ForeColor = Color.Black
                    }
                },
                {
                    EnumEmailVersandStatus.Gesendet,
                    new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = Color.GreenYellow,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(Color.GreenYellow, selectionCorrectionFactor),
                        SelectionForeColor = Color.Black,
                        ForeColor = Color.Black
                    }
                },
                {
                    EnumEmailVersandStatus.Fehlgeschlagen,
                    new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = Color.Red,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(Color.Red, selectionCorrectionFactor),
                        SelectionForeColor = Color.White,
                        ForeColor = Color.White
                    }
                },
            };
        }

        /// <summary>
        /// The returned style is the instance stored in the dictionary and is shared by all
        /// callers.
        /// </summary>
        public static DataGridViewCellStyle GetCellStyle(EnumEmailVersandStatus EmailStatus)
        {
            if (!dicCellStyles.ContainsKey(EmailStatus))
            {
                return ColorHelper.DefaultStyle;
            }

            return dicCellStyles[EmailStatus];
        }

        private static Dictionary<EnumEmailVersandStatus, DataGridViewCellStyle> dicCellStyles;
    }
}
