/*
 * Maps each EnumRechnungEmailVersandstatus value to a grid cell style so rows can be colored by
 * mail-send status. The static constructor fills the dictionary once through SetStyleDictionary,
 * and GetCellStyle looks a status up, falling back to ColorHelper.DefaultStyle for values not in
 * the map. Every style copies DefaultStyle and derives its text, selection background and
 * selection text colors from one base color.
 */
using System.Collections.Generic;
using System.Drawing;
using IxmelixUtil;
using System.Windows.Forms;


namespace Common.Constants
{
    public static class ColorMailVersandStatus
    {
        #region Static Properties

        // factor with which to increase or decrease the lightness of a color
        private static float SelectionCorrectionFactor = -0.07f;      

        /// <summary>
        /// Base colors for the styles. Selection backgrounds are these darkened by
        /// SelectionCorrectionFactor, so Color.Red (255,0,0) selects as (237,0,0). GetForeColor
        /// puts white text on Red and Green and black text on GreenYellow.
        /// </summary>
        private static Color SuccessColor = Color.Green;
        private static Color WarnungColor = Color.Yellow;
        private static Color FehlerColor = Color.Red;
        private static Color AllrightColor = Color.GreenYellow;

        /// <summary>
        /// Holds one shared style instance per status.
        /// </summary>
        private static Dictionary<EnumRechnungEmailVersandstatus, DataGridViewCellStyle> dicCellStyles;

        #endregion Static Properties

        /// <summary>
        /// Reading ColorHelper.DefaultStyle inside SetStyleDictionary triggers ColorHelper's static
        /// constructor first, so the base style exists before it is copied.
        /// </summary>
        static ColorMailVersandStatus() { SetStyleDictionary(); }

        #region Methods
        public static void SetStyleDictionary()
        {
            // Statuses share colors in pairs: WirdVersendet and DruckErfolgreichVersandAusstehend
            // use GreenYellow, VersandErfolgreich and ManuellerVersand use Green, and
            // VersandFehlgeschlagen and DruckFehlgeschlagen use Red. Calling this again builds new
            // style objects, and styles already handed out keep their old values.
            dicCellStyles = new Dictionary<EnumRechnungEmailVersandstatus, DataGridViewCellStyle>
            {
                [EnumRechnungEmailVersandstatus.WirdVersendet] = new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                {
                    ForeColor = ColorHelper.GetForeColor(AllrightColor),
                    BackColor = AllrightColor,
                    SelectionBackColor = ColorHelper.ChangeColorBrightness(AllrightColor, SelectionCorrectionFactor),
                    SelectionForeColor = ColorHelper.GetForeColor(AllrightColor)
                },
                [EnumRechnungEmailVersandstatus.VersandErfolgreich] = new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                {
                    ForeColor = ColorHelper.GetForeColor(SuccessColor),
                    BackColor = SuccessColor,
                    SelectionBackColor = ColorHelper.ChangeColorBrightness(SuccessColor, SelectionCorrectionFactor),
                    SelectionForeColor = ColorHelper.GetForeColor(SuccessColor)
                },
                [EnumRechnungEmailVersandstatus.VersandFehlgeschlagen] = new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                {
                    ForeColor = ColorHelper.GetForeColor(FehlerColor),
                    BackColor = FehlerColor,
                    SelectionBackColor = ColorHelper.ChangeColorBrightness(FehlerColor, SelectionCorrectionFactor),
                    SelectionForeColor = ColorHelper.GetForeColor(FehlerColor)
                },
                [EnumRechnungEmailVersandstatus.DruckErfolgreichVersandAusstehend] = new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                {
                    ForeColor = ColorHelper.GetForeColor(AllrightColor),
                    BackColor = AllrightColor,
                    SelectionBackColor = ColorHelper.ChangeColorBrightness(AllrightColor, SelectionCorrectionFactor),
                    SelectionForeColor = ColorHelper.GetForeColor(AllrightColor)
                },
                [EnumRechnungEmailVersandstatus.DruckFehlgeschlagen] = new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                {
                    ForeColor = ColorHelper.GetForeColor(FehlerColor),
                    BackColor = FehlerColor,
                    SelectionBackColor = ColorHelper.ChangeColorBrightness(FehlerColor, SelectionCorrectionFactor),
                    SelectionForeColor = ColorHelper.GetForeColor(FehlerColor)
                },
                [EnumRechnungEmailVersandstatus.ManuellerVersand] = new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                {
                    ForeColor = ColorHelper.GetForeColor(SuccessColor),
                    BackColor = SuccessColor,
                    SelectionBackColor = ColorHelper.ChangeColorBrightness(SuccessColor, SelectionCorrectionFactor),
                    SelectionForeColor = ColorHelper.GetForeColor(SuccessColor)
                }
            };
        }

        public static DataGridViewCellStyle GetCellStyle(EnumRechnungEmailVersandstatus Enum)
        {
            // Returns the stored instance itself, not a copy, so changing a returned style changes
            // it for every later caller. Unmapped statuses get the shared DefaultStyle.
            if (dicCellStyles.TryGetValue(Enum, out DataGridViewCellStyle Style))
                return Style;
            else
                return ColorHelper.DefaultStyle;
        }
        #endregion


    }
}
