using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Constants
{
    /// <summary>
    /// Statische Klasse für die Nutzung von abgestimmten Farben für die Backgroundfarben von Zellen für die MessageTypes
    /// </summary>
    public static class ColorMessageType
    {
        /// <summary>
        /// Dictionary von unterschiedlichen MessageTypes DataGridViewCellStyle.
        /// Key: EnumMessageType
        /// Value: DataGridViewCellStyle
        /// </summary>
        private static Dictionary<EnumMessageType, DataGridViewCellStyle> dicCellStyles;

     
         /// <summary>
         /// Builds the dictionary on first use, so GetCellStyle never sees it unset.
         /// </summary>
         static ColorMessageType()
         {
        SetStyleDictionary();
         }

        /// <summary>
        /// Setzt das Dictionary mit den Enums und den Werten. Wird nach dem Setzen einer Farbe in Settings aufgerufen.
        /// </summary>
        public static void SetStyleDictionary()
        {
            // Same factor as in ColorAbrechnungsweg, so selected rows look alike in both tables.
            var darkenPercentage = -0.07f;

            // Replaced wholesale on every call, so callers should not cache returned styles. The
            // copy constructor copies the Font reference, so these styles share DefaultStyle's
            // Font.
            dicCellStyles = new Dictionary<EnumMessageType, DataGridViewCellStyle>
            {
                [EnumMessageType.Information] = new DataGridViewCellStyle(ColorHelper.DefaultStyle) { BackColor = Color.White, SelectionBackColor = ColorHelper.ChangeColorBrightness(Color.White, darkenPercentage), ForeColor = Color.Black, SelectionForeColor = Color.Black },
                [EnumMessageType.Request] = new DataGridViewCellStyle(ColorHelper.DefaultStyle) { BackColor = Color.White, SelectionBackColor = ColorHelper.ChangeColorBrightness(Color.White, darkenPercentage), ForeColor = Color.Black, SelectionForeColor = Color.Black },
                [EnumMessageType.Error] = new DataGridViewCellStyle(ColorHelper.DefaultStyle) { BackColor = Color.Red, SelectionBackColor = ColorHelper.ChangeColorBrightness(Color.Red, darkenPercentage), SelectionForeColor = Color.White, ForeColor = Color.White },
                [EnumMessageType.Exception] = new DataGridViewCellStyle(ColorHelper.DefaultStyle) { BackColor = Color.DarkRed, SelectionBackColor = ColorHelper.ChangeColorBrightness(Color.DarkRed, darkenPercentage), SelectionForeColor = Color.White, ForeColor = Color.White },
                [EnumMessageType.Warning] = new DataGridViewCellStyle(ColorHelper.DefaultStyle) { BackColor = Color.Yellow, SelectionBackColor = ColorHelper.ChangeColorBrightness(Color.Yellow, darkenPercentage), SelectionForeColor = Color.Black, ForeColor = Color.Black },
                [EnumMessageType.Loeschen] = new DataGridViewCellStyle(ColorHelper.DefaultStyle) { BackColor = System.Drawing.Color.Red, SelectionBackColor = ColorHelper.ChangeColorBrightness(Color.Red, darkenPercentage), SelectionForeColor = Color.White, ForeColor = Color.White },
            };
        }

        /// <summary>
        /// Liefert bei der Übergabe vom vorhandenen Typ den zugehörigen CellStyle
        /// </summary>
        /// <param name="MessageType">MessaggeType: Enum Value von dem die Farbe bestimmt werden muss</param>
        /// <returns></returns>
        public static DataGridViewCellStyle GetCellStyle(EnumMessageType MessageType)
        {
            // Types without an entry fall back to the default style instead of throwing
            // KeyNotFoundException.
            if (!dicCellStyles.ContainsKey(MessageType))
            {
                return ColorHelper.DefaultStyle;
            }
            return dicCellStyles[MessageType];
        }
    }
}
