using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DavidUtil.Enums;

namespace Common.Constants
{
    /// <summary>
    /// Statische Klasse für die Nutzung von abgestimmten Farben für die Backgroundfarben von Zellen für die AssertStyles je nach Eigenschaft
    /// </summary>
    public static class ColorAbrechnungsweg
    {
        /// <summary>
        /// Dictionary von unterschiedlichen Abrechnungsweg DataGridViewCellStyle.
        /// Key: EnumAbrechnungsweg
        /// Value: DataGridViewCellStyle
        /// </summary>
        private static Dictionary<EnumAbrechnungsweg, DataGridViewCellStyle> dicAbrechnungswegCellStyles;

        /// <summary>
        /// HintergrundFarbe für das Default Darstellung eines Ausgangsbelegs
        /// </summary>
        public static Color ausgangBackColor
        {
            get { return Color.FromArgb(188, 212, 174); }
        }

        /// <summary>
        /// HintergrundFarbe Vordergrundtextfarbe eines Ausgangsbelegs
        /// </summary>
        public static Color ausgangForeColor
        {
            get { return Color.Black; }
        }

        /// <summary>
        /// HintergrundFarbe für das Default Darstellung eines Eingangsbelegs
        /// </summary>
        public static Color eingangBackColor
        {
            get { return Color.FromArgb(247, 218, 131); }
        }

        /// <summary>
        /// HintergrundFarbe Vordergrundtextfarbe eines Eingangsbelegs
        /// </summary>
        public static Color eingangForeColor
        {
            get { return Color.Black; }
        }

        /// <summary>
        /// HintergrundFarbe für das Default Darstellung eines Eingangs und Ausgangsbelegs
        /// </summary>
        public static Color ausgangUndEingangBackColor
        {
            get { return Color.FromArgb(188, 220, 247); }
        }

        /// <summary>
        /// HintergrundFarbe Vordergrundtextfarbe von einem Eingangs und Ausgangsbeleg
        /// </summary>
        public static Color ausgangUndEingangForeColor
        {
            get { return Color.Black; }
        }

        /// <summary>
        /// HintergrundFarbe für das Default Darstellung eines nicht abgerechneten Beleges
        /// </summary>
        public static Color ohneAbrechnungBackColor
        {
            get { return Color.FromArgb(250, 203, 175); }
        }

        /// <summary>
        /// HintergrundFarbe Vordergrundtextfarbe eines nicht abgerechneten Beleges
        /// </summary>
        public static Color ohneAbrechnungForeColor
        {
            get { return Color.Black; }
        }

        /// <summary>
        /// Builds the dictionary on first use of the class. GetAbrechnungswegCellStyle relies on it
        /// being set.
        /// </summary>
        static ColorAbrechnungsweg()
        {
            SetAbrechungswegStyleDictionary();
        }
        /// <summary>
        /// Setzt das Dictionary das auf die AbrechnungsWege zugreift mit den entsprechenden neuen Farben
        /// </summary>
        public static void SetAbrechungswegStyleDictionary()
        {
            // One shared factor for every selection background, so selected cells differ from
            // unselected ones in the same way for each Abrechnungsweg.
            var darkenPercentage = -0.07f;
            // Each call builds a new dictionary and new style objects. Styles handed out earlier
            // keep their old colors, so callers should fetch them again after this runs.
            dicAbrechnungswegCellStyles = new Dictionary<EnumAbrechnungsweg, DataGridViewCellStyle>
            {
                { EnumAbrechnungsweg.Ausgangsbeleg, new DataGridViewCellStyle(ColorHelper.DefaultStyle){BackColor = ausgangBackColor, SelectionBackColor = ColorHelper.ChangeColorBrightness(ausgangBackColor, darkenPercentage), ForeColor = ausgangForeColor, SelectionForeColor = ausgangForeColor } },
                { EnumAbrechnungsweg.Eingangsbeleg, new DataGridViewCellStyle(ColorHelper.DefaultStyle){BackColor = eingangBackColor, SelectionBackColor = ColorHelper.ChangeColorBrightness(eingangBackColor, darkenPercentage), ForeColor = eingangForeColor, SelectionForeColor = eingangForeColor } },
                { EnumAbrechnungsweg.AusgangsUndEingangsbeleg, new DataGridViewCellStyle(ColorHelper.DefaultStyle){BackColor = ausgangUndEingangBackColor, SelectionBackColor = ColorHelper.ChangeColorBrightness(ausgangUndEingangBackColor, darkenPercentage), ForeColor = ausgangUndEingangForeColor, SelectionForeColor = ausgangUndEingangForeColor } },
                { EnumAbrechnungsweg.OhneAbrechnung, new DataGridViewCellStyle(ColorHelper.DefaultStyle){BackColor = ohneAbrechnungBackColor, SelectionBackColor = ColorHelper.ChangeColorBrightness(ohneAbrechnungBackColor, darkenPercentage), ForeColor = ohneAbrechnungForeColor, SelectionForeColor = ohneAbrechnungForeColor } }
            };
            // Gives each style its own Font instance instead of the one copied from DefaultStyle.
            // Changing or disposing one style's font then leaves DefaultStyle and the other styles
            // untouched.
            foreach (var cellStyle in dicAbrechnungswegCellStyles.Values)
            {
                cellStyle.Font = ColorHelper.DefaultStyle.Font.Clone() as Font;
            }
        }
        /// <summary>
        /// Liefert bei der Übergabe vom vorhandenen Typ den zugehörigen CellStyle
        /// </summary>
        /// <param name="Abrechnungsweg">Abrechnungsweg: Enum Value von dem die Farbe bestimmt werden muss</param>
        /// <returns></returns>
        public static DataGridViewCellStyle GetAbrechnungswegCellStyle(EnumAbrechnungsweg Abrechnungsweg)
        {
            // Values without an entry, such as a newly added enum member, fall back to
            // ColorHelper.DefaultStyle instead of throwing KeyNotFoundException.
            if (!dicAbrechnungswegCellStyles.ContainsKey(Abrechnungsweg))
            {
                return ColorHelper.DefaultStyle;
            }

            return dicAbrechnungswegCellStyles[Abrechnungsweg];
        }

    }
}
