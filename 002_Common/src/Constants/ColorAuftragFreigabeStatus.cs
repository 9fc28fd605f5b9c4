/*
 * Maps EnumAuftragFreigabeStatus values to DataGridViewCellStyle objects for grid cells. The
 * static constructor sets the selection factor and two base colors, then builds the dictionary
 * once, and GetCellStyle only reads it. Each style starts from ColorHelper.DefaultStyle and takes
 * its text color from ColorHelper.GetForeColor of the background. The selected background is the
 * base color passed through ColorHelper.ChangeColorBrightness. Statuses without an entry get
 * ColorHelper.DefaultStyle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Constants
{
    public static class ColorAuftragFreigabeStatus
    {
        /// <summary>
        /// The assignments must come before SetStyleDictionary, because it reads these fields. If
        /// it ran earlier, it would see 0f and Color.Empty.
        /// </summary>
        static ColorAuftragFreigabeStatus()
        {
            SelectionCorrectionFactor = -0.07f;
            WirdFreigegebenColor = Color.Magenta;
            FreigabeFehlgeschlagenColor = Color.Red;
            SetStyleDictionary();
        }

        /// <summary>
        /// Replaces the whole dictionary with newly built styles, so a later call uses the current
        /// field values and ColorHelper.DefaultStyle as it is at that moment. WirdFreigegeben and
        /// WirdAbgeschlossen share the magenta style, and the two failure statuses share the red
        /// one.
        /// </summary>
        public static void SetStyleDictionary()
        {
            dicCellStyles = new Dictionary<EnumAuftragFreigabeStatus, DataGridViewCellStyle>
            {
                {EnumAuftragFreigabeStatus.WirdFreigegeben, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        ForeColor = ColorHelper.GetForeColor(WirdFreigegebenColor),
                        BackColor = WirdFreigegebenColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(WirdFreigegebenColor, SelectionCorrectionFactor),
                        SelectionForeColor = ColorHelper.GetForeColor(WirdFreigegebenColor)
                }},
                {EnumAuftragFreigabeStatus.WirdAbgeschlossen, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        ForeColor = ColorHelper.GetForeColor(WirdFreigegebenColor),
                        BackColor = WirdFreigegebenColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(WirdFreigegebenColor, SelectionCorrectionFactor),
                        SelectionForeColor = ColorHelper.GetForeColor(WirdFreigegebenColor)
                }},
                {EnumAuftragFreigabeStatus.FreigabeFehlgeschlagen, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        ForeColor = ColorHelper.GetForeColor(FreigabeFehlgeschlagenColor),
                        BackColor = FreigabeFehlgeschlagenColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(FreigabeFehlgeschlagenColor, SelectionCorrectionFactor),
                        SelectionForeColor = ColorHelper.GetForeColor(FreigabeFehlgeschlagenColor)
                }},
                {EnumAuftragFreigabeStatus.AbschließenFehlgeschlagen, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        ForeColor = ColorHelper.GetForeColor(FreigabeFehlgeschlagenColor),
                        BackColor = FreigabeFehlgeschlagenColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(FreigabeFehlgeschlagenColor, SelectionCorrectionFactor),
                        SelectionForeColor = ColorHelper.GetForeColor(FreigabeFehlgeschlagenColor)
                }},
            };
        }

        /// <summary>
        /// Returns the instance held in the dictionary, which is the same object on every call, so
        /// a caller that changes it also changes what later lookups get.
        /// </summary>
        public static DataGridViewCellStyle GetCellStyle(EnumAuftragFreigabeStatus Enum)
        {
            if (dicCellStyles.ContainsKey(Enum))
            {
                return dicCellStyles[Enum];
            }
            return ColorHelper.DefaultStyle;
        }

        private static float SelectionCorrectionFactor;
        private static Color WirdFreigegebenColor;
        private static Color FreigabeFehlgeschlagenColor;
        private static Dictionary<EnumAuftragFreigabeStatus, DataGridViewCellStyle> dicCellStyles;
    }
}
