/*
 * Provides grid cell styles and their colors for EnumImportStatus values. Every color is a getter
 * property computed on each read, and several build on others. The selection colors pass a base
 * color through ColorHelper.ChangeColorBrightness with SelectionCorrectionFactor, and
 * BereitsVorhanden starts from the Importiert colors with BereitsVorhandenCorrectionFactor. The
 * static constructor sets both factors and then builds the dictionary. GetCellStyle reads it and
 * falls back to ColorHelper.DefaultStyle for statuses without an entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Common.Constants
{
    public static class ColorImportStatus
    {
        /// <summary>
        /// The factors must be assigned first, because SetStyleDictionary reads the properties,
        /// which read these fields. Before assignment both would be 0f.
        /// </summary>
        static ColorImportStatus()
        {
            SelectionCorrectionFactor = -0.07f;
            BereitsVorhandenCorrectionFactor = 0.25f;
            SetStyleDictionary();
        }

        /// <summary>
        /// Each of the five entries copies ColorHelper.DefaultStyle and sets all four colors from
        /// the properties below, so the computed colors are fixed into the stored styles at the
        /// moment this runs.
        /// </summary>
        public static void SetStyleDictionary()
        {
            dicCellStyles = new Dictionary<EnumImportStatus, DataGridViewCellStyle>
            {
                {EnumImportStatus.KeinImport, new DataGridViewCellStyle(ColorHelper.DefaultStyle) {
                        BackColor = KeinImportBackColor,
                        SelectionBackColor = KeinImportSelectionBackColor,
                        ForeColor = KeinImportForeColor,
                        SelectionForeColor = KeinImportSelectionForeColor
                }},
                {EnumImportStatus.Importiert, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = ImportiertBackColor,
                        SelectionBackColor = ImportiertSelectionBackColor,
                        ForeColor = ImportiertForeColor,
                        SelectionForeColor = ImportiertSelectionForeColor
                }},
                {EnumImportStatus.Warnung, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = WarnungBackColor,
                        SelectionBackColor = WarnungSelectionBackColor,
                        ForeColor = WarnungForeColor,
                        SelectionForeColor = WarnungSelectionForeColor
                }},
                {EnumImportStatus.Fehler, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = FehlerBackColor,
                        SelectionBackColor = FehlerSelectionBackColor,
                        ForeColor = FehlerForeColor,
                        SelectionForeColor = FehlerSelectionForeColor
                }},
                {EnumImportStatus.BereitsVorhanden, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                {
                    BackColor = BereitsVorhandenBackColor,
                    SelectionBackColor = BereitsVorhandenSelectionBackColor,
                    ForeColor = BereitsVorhandenForeColor,
                    SelectionForeColor = BereitsVorhandenSelectionForeColor
                }},
            };
        }

        /// <summary>
        /// Returns the shared stored instance for a mapped status, and ColorHelper.DefaultStyle
        /// otherwise.
        /// </summary>
        public static DataGridViewCellStyle GetCellStyle(EnumImportStatus Enum)
        {
            if (!dicCellStyles.ContainsKey(Enum))
            {
                return ColorHelper.DefaultStyle;
            }

            return dicCellStyles[Enum];
        }

        /// <summary>
        /// KeinImport reuses the colors of ColorHelper.DefaultStyle, so a row with this status
        /// looks like a cell in the default style.
        /// </summary>
        public static Color KeinImportBackColor { get => ColorHelper.DefaultStyle.BackColor; }
        public static Color KeinImportForeColor { get => ColorHelper.DefaultStyle.ForeColor; }
        public static Color ImportiertBackColor { get => System.Drawing.Color.YellowGreen; }
        public static Color ImportiertForeColor { get => System.Drawing.Color.Black; }
        public static Color WarnungBackColor { get => System.Drawing.Color.Yellow; }
        public static Color WarnungForeColor { get => System.Drawing.Color.Black; }
        public static Color FehlerBackColor { get => System.Drawing.Color.Red; }
        public static Color FehlerForeColor { get => System.Drawing.Color.Black; }
        /// <summary>
        /// BereitsVorhanden is the Importiert pair passed through ChangeColorBrightness with 0.25,
        /// so it follows any change to the Importiert colors. Its selection colors below then apply
        /// -0.07 on top of that, giving two adjustments in a row.
        /// </summary>
        public static Color BereitsVorhandenBackColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.ImportiertBackColor, BereitsVorhandenCorrectionFactor); }
        public static Color BereitsVorhandenForeColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.ImportiertForeColor, BereitsVorhandenCorrectionFactor); }
        public static Color KeinImportSelectionBackColor { get => ColorHelper.DefaultStyle.SelectionBackColor; }
        public static Color KeinImportSelectionForeColor { get => ColorHelper.DefaultStyle.SelectionForeColor; }
        /// <summary>
        /// Each selection color is its base color passed through ChangeColorBrightness with -0.07,
        /// including the text colors. Unlike the other status classes here, selected text is
        /// therefore adjusted as well instead of keeping the normal text color.
        /// </summary>
        public static Color ImportiertSelectionBackColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.ImportiertBackColor, SelectionCorrectionFactor); }
        public static Color ImportiertSelectionForeColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.ImportiertForeColor, SelectionCorrectionFactor); }
        public static Color WarnungSelectionBackColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.WarnungBackColor, SelectionCorrectionFactor); }
        public static Color WarnungSelectionForeColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.WarnungForeColor, SelectionCorrectionFactor); }
        public static Color FehlerSelectionBackColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.FehlerBackColor, SelectionCorrectionFactor); }
        public static Color FehlerSelectionForeColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.FehlerForeColor, SelectionCorrectionFactor); }
        public static Color BereitsVorhandenSelectionBackColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.BereitsVorhandenBackColor, SelectionCorrectionFactor); }
        public static Color BereitsVorhandenSelectionForeColor { get => ColorHelper.ChangeColorBrightness(ColorImportStatus.BereitsVorhandenForeColor, SelectionCorrectionFactor); }

        /// <summary>
        /// Set once in the static constructor and read only by the computed properties.
        /// </summary>
        private static float SelectionCorrectionFactor;
        private static float BereitsVorhandenCorrectionFactor;
        private static Dictionary<EnumImportStatus, DataGridViewCellStyle> dicCellStyles;
    }
}
