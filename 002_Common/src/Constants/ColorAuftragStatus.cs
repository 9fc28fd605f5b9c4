/*
 * Builds one DataGridViewCellStyle per EnumAuftragStatus value from fixed fore and back colors and
 * hands them out by status for grid cells. The static constructor fills the dictionary once, and
 * GetStatusCellStyle only reads it, falling back to ColorHelper.DefaultStyle for unmapped values.
 * The colors are public getter properties, so other code can use the same palette without the
 * styles. Because they compute their value on each read, there is no field initialization order to
 * get wrong.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Constants
{
    public static class ColorAuftragStatus
    {
        static ColorAuftragStatus()
        {
            SetStatusStyleDictionary();
        }

        /// <summary>
        /// Each style copies ColorHelper.DefaultStyle and overrides only the four color settings. A
        /// selected row keeps the normal text color, while its background is the base background
        /// passed through ColorHelper.ChangeColorBrightness with -0.07. Seven statuses are mapped,
        /// and a status added to the enum without an entry here shows in the default style.
        /// </summary>
        private static void SetStatusStyleDictionary()
        {
            // Shared by every entry, so all selected backgrounds are adjusted by the same factor.
            float selectionCorrectionFactor = -0.07f;

            dicStatusCellStyles = new Dictionary<EnumAuftragStatus, DataGridViewCellStyle>
            {
                {EnumAuftragStatus.Offen, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = offenBackColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(offenBackColor, selectionCorrectionFactor),
                        ForeColor = offenForeColor,
                        SelectionForeColor = offenForeColor
                }},
                {EnumAuftragStatus.InBearbeitung, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = inBearbeitungBackColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(inBearbeitungBackColor, selectionCorrectionFactor),
                        ForeColor = inBearbeitungForeColor,
                        SelectionForeColor = inBearbeitungForeColor
                }},
                {EnumAuftragStatus.Erledigt, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = erledigtBackColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(erledigtBackColor, selectionCorrectionFactor),
                        ForeColor = erledigtForeColor,
                        SelectionForeColor = erledigtForeColor
                }},
                {EnumAuftragStatus.Freigegeben, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = freigegebenBackColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(freigegebenBackColor, selectionCorrectionFactor),
                        ForeColor = freigegebenForeColor,
                        SelectionForeColor = freigegebenForeColor
                }},
                {EnumAuftragStatus.Abgeschlossen, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = abgeschlossenBackColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(abgeschlossenBackColor, selectionCorrectionFactor),
                        ForeColor = abgeschlossenForeColor,
                        SelectionForeColor = abgeschlossenForeColor
                }},
                {EnumAuftragStatus.Storniert, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = storniertBackColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(storniertBackColor, selectionCorrectionFactor),
                        ForeColor = storniertForeColor,
                        SelectionForeColor = storniertForeColor
                }},
                {EnumAuftragStatus.Abgelehnt, new DataGridViewCellStyle(ColorHelper.DefaultStyle)
                    {
                        BackColor = abgelehntBackColor,
                        SelectionBackColor = ColorHelper.ChangeColorBrightness(abgelehntBackColor, selectionCorrectionFactor),
                        ForeColor = abgelehntForeColor,
                        SelectionForeColor = abgelehntForeColor
                }},
            };
        }

        /// <summary>
        /// Example: Erledigt yields black text on GreenYellow, and a status missing from the
        /// dictionary yields ColorHelper.DefaultStyle. The returned style is the shared dictionary
        /// instance.
        /// </summary>
        public static DataGridViewCellStyle GetStatusCellStyle(EnumAuftragStatus status)
        {
            if (!dicStatusCellStyles.ContainsKey(status))
            {
                return ColorHelper.DefaultStyle;
            }

            return dicStatusCellStyles[status];
        }

        /// <summary>
        /// Each read returns the same named color. Storniert and Abgelehnt use the same pair, white
        /// on Crimson, so the two look identical in the grid.
        /// </summary>
        public static Color offenBackColor { get => Color.White; }
        public static Color offenForeColor { get => Color.Black; }
        public static Color inBearbeitungBackColor { get => Color.Yellow; }
        public static Color inBearbeitungForeColor { get => Color.Black; }
        public static Color erledigtBackColor { get => Color.GreenYellow; }
        public static Color erledigtForeColor { get => Color.Black; }
        public static Color freigegebenBackColor { get => Color.CornflowerBlue; }
        public static Color freigegebenForeColor { get => Color.Black; }
        public static Color abgeschlossenBackColor { get => Color.Silver; }
        public static Color abgeschlossenForeColor { get => Color.Black; }
        public static Color storniertBackColor { get => Color.Crimson; }
        public static Color storniertForeColor { get => Color.White; }
        public static Color abgelehntBackColor { get => Color.Crimson; }
        public static Color abgelehntForeColor { get => Color.White; }

        /// <summary>
        /// Assigned only by SetStatusStyleDictionary, which runs from the static constructor, and
        /// not reassigned elsewhere in this class.
        /// </summary>
        private static Dictionary<EnumAuftragStatus, DataGridViewCellStyle> dicStatusCellStyles;
    }
}
