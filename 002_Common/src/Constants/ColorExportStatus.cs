/*
 * Provides grid cell styles for EnumExportStatus values. The static constructor first sets the
 * selection factor and the four base colors, then builds the dictionary from them. GetCellStyle
 * returns the stored style, or ColorHelper.DefaultStyle when a status has none. Text colors are
 * not fixed here but derived from each background by ColorHelper.GetForeColor.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Constants
{
    public static class ColorExportStatus
    {
        static ColorExportStatus()
        {
            // These fields must be set before SetStyleDictionary runs, since it reads them.
            // Otherwise every style would be built from 0f and Color.Empty.
            SelectionCorrectionFactor = -0.07f;

            ExportiertColor = Color.Green;
            WarnungColor = Color.Yellow;
            FehlerColor = Color.Red;
            BereitsExportiertColor = Color.GreenYellow;
            SetStyleDictionary();
        }

        /// <summary>
        /// Builds four styles of the same shape. Each is a copy of ColorHelper.DefaultStyle with
        /// the base color as background, the matching text color for normal and selected text, and
        /// the base color shifted by SelectionCorrectionFactor as the selected background. Calling
        /// it again replaces the whole dictionary.
        /// </summary>
        public static void SetStyleDictionary()
        {
            dicCellStyles = new Dictionary<EnumExportStatus, DataGridViewCellStyle>
            {
                {EnumExportStatus.Exportiert, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        ForeColor = ColorHelper.GetForeColor(ExportiertColor),
                        BackColor = ExportiertColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(ExportiertColor, SelectionCorrectionFactor),
                        SelectionForeColor = ColorHelper.GetForeColor(ExportiertColor)
                }},
                {EnumExportStatus.Warnung, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        ForeColor = ColorHelper.GetForeColor(WarnungColor),
                        BackColor = WarnungColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(WarnungColor, SelectionCorrectionFactor),
                        SelectionForeColor = ColorHelper.GetForeColor(WarnungColor)
                }},
                 {EnumExportStatus.Fehler, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        ForeColor = ColorHelper.GetForeColor(FehlerColor),
                        BackColor = FehlerColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(FehlerColor, SelectionCorrectionFactor),
                        SelectionForeColor = ColorHelper.GetForeColor(FehlerColor)
                }},
				{EnumExportStatus.BereitsExportiert, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
					{
						ForeColor = ColorHelper.GetForeColor(BereitsExportiertColor),
						BackColor = BereitsExportiertColor,
						SelectionBackColor = ColorHelper.ChangeColorBrightness(BereitsExportiertColor, SelectionCorrectionFactor),
						SelectionForeColor = ColorHelper.GetForeColor(BereitsExportiertColor)
				}},
			};
        }

        public static DataGridViewCellStyle GetCellStyle(EnumExportStatus Enum)
        {
            // TryGetValue checks for the key and fetches the value in one lookup. The result is
            // the shared stored instance.
            if (dicCellStyles.TryGetValue(Enum, out DataGridViewCellStyle csResult))
            {
                return csResult;
            }
            return ColorHelper.DefaultStyle;
        }

        private static float SelectionCorrectionFactor;
        private static Color ExportiertColor;
        private static Color WarnungColor;
        private static Color FehlerColor;
        private static Color BereitsExportiertColor;
        private static Dictionary<EnumExportStatus, DataGridViewCellStyle> dicCellStyles;
    }
}
