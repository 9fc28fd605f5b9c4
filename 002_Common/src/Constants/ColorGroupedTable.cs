/*
 * Builds the (back color, fore color) pairs used to shade grouped table rows. With NewColors, a
 * base color picked by form state is lightened step by step toward white into 21 colors, 1 + 3 + 4
 * + 13, and each is paired with a readable text color from ColorHelper.GetForeColor. Otherwise a
 * fixed three-entry gray palette comes back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Common.Constants
{
    public static class ColorGroupedTable
    { 
        public static Tuple<Color, Color>[] GetGroupedColors(bool NewColors = false, enFrmState State = enFrmState.New)
        {
            if (NewColors)
            {
                // The default arm covers New and any state not listed.
                Color initial = State switch
                {
                    enFrmState.View => Color.FromArgb(150, 220, 80),
                    enFrmState.Edit => Color.FromArgb(240, 155, 80),
                    enFrmState.NoData => Color.FromArgb(150, 150, 150),
                    _ => Color.FromArgb(110, 145, 210),
                };

                List<Color> col = new List<Color> { initial };

                // Each step lightens the previous color, not the base, so steps compound: a red
                // channel of 110 becomes (255-110)*0.18+110 = 136.1, truncated to 136, then 157,
                // and so on. Later loops use smaller factors, so shades change less as they near
                // white.
                for (int i = 0; i < 3; i++)
                    col.Add(ColorHelper.ChangeColorBrightness(col.Last(), 0.18f));

                for (int i = 0; i < 4; i++)
                    col.Add(ColorHelper.ChangeColorBrightness(col.Last(), 0.11f));

                for (int i = 0; i < 13; i++)
                    col.Add(ColorHelper.ChangeColorBrightness(col.Last(), 0.08f));

                return col.Select(o => new Tuple<Color, Color>(o, ColorHelper.GetForeColor(o))).ToArray();

            }
            else
            {
                return new Tuple<Color, Color>[]
                {
                    new Tuple<Color, Color>(Color.Gray, Color.White),
                    new Tuple<Color, Color>(Color.DarkGray, Color.Black),
                    new Tuple<Color, Color>(Color.LightGray, Color.Black),
                };
            }
        }
    }
}
