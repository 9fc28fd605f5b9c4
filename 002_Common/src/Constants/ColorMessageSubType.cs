/*
 * Maps EnumMessageSubType values to grid cell styles, but only None has an entry. That entry holds
 * ColorHelper.DefaultStyle as read when the dictionary is built, and any other value gets
 * ColorHelper.DefaultStyle as read at lookup. Unlike the other status classes, the entry is stored
 * without the DataGridViewCellStyle copy constructor.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.Constants
{
    public static class ColorMessageSubType
    {
        static ColorMessageSubType()
        {
            SetStyleDictionary();
        }

        public static void SetStyleDictionary()
        {
            dicCellStyles = new Dictionary<EnumMessageSubType, DataGridViewCellStyle>
            {
                {
                    EnumMessageSubType.None,
                    ColorHelper.DefaultStyle
                }
            };
        }

        public static DataGridViewCellStyle GetCellStyle(EnumMessageSubType MessageSubType)
        {
            if (!dicCellStyles.ContainsKey(MessageSubType))
            {
                return ColorHelper.DefaultStyle;
            }

            return dicCellStyles[MessageSubType];
        }

        private static Dictionary<EnumMessageSubType, DataGridViewCellStyle> dicCellStyles;
    }
}
