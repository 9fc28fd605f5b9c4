using System.Drawing;
using System.Linq;

namespace Common.Constants
{
    /// <summary>
    /// Order marking palette: each index selects a foreground color, a background color and a
    /// translation code from one table entry.
    /// </summary>
    public static class ColorAuftrag
    {
        /// <summary>
        /// Out-of-range indices are clamped instead of throwing, for example -3 gives 0 and 99
        /// gives LastIndex (15).
        /// </summary>
        public static Color GetForeColor(int Index)
        {
            return AllForeColors[GetValidIndex(Index)];
        }

        public static Color GetBackColor(int Index)
        {
            return AllBackColors[GetValidIndex(Index)];
        }

        public static int GetTranslateCode(int Index)
        {
            return AllTranslateCodes[GetValidIndex(Index)];
        }

        /// <summary>
        /// Clamps to the range 0..LastIndex; values already inside the range are returned
        /// unchanged.
        /// </summary>
        private static int GetValidIndex(int Index)
        {
            if ((Index < 0) || (Index > LastIndex))
            {
                return System.Math.Min(System.Math.Max(0, Index), LastIndex);
            }
            else
            {
                return Index;
            }
        }

        /// <summary>
        /// Item1 feeds AllBackColors and Item2 feeds AllForeColors, as the trailing comments list
        /// the background first.
        /// </summary>
        private static System.Tuple<Color, Color, int>[] AllColorInfos =
        {
            new System.Tuple<Color, Color, int>(Color.White, Color.Black,20651),                        //White       - Black	    - Tausend
            new System.Tuple<Color, Color, int>(Color.Red, Color.White,20652),                          //Red         - White	    - Millionen 
            new System.Tuple<Color, Color, int>(Color.GreenYellow, Color.Black,20653),                  //Green       - Black     - Milliarden
            new System.Tuple<Color, Color, int>(Color.Blue, Color.White,20654),                         //Blue	    - White	    - Billionen
            new System.Tuple<Color, Color, int>(Color.Yellow, Color.Black,20655),                       //Yellow	    - Black	    - Trillionen
            new System.Tuple<Color, Color, int>(Color.Magenta, Color.Black,20656),                      //Magenta	    - Black	    - Quadrillionen	
            new System.Tuple<Color, Color, int>(Color.Cyan, Color.Black,20657),                         //Cyan	    - Black     - Quintillionen	
            new System.Tuple<Color, Color, int>(Color.Brown, Color.White,20658),                        //Brown	    - White	    - Sextillionen	
            new System.Tuple<Color, Color, int>(Color.Gold, Color.Black,20659),                         //Gold	    - Black	    - Septillionen	
            new System.Tuple<Color, Color, int>(Color.Silver, Color.Black,20660),                       //Silver	    - Black	    - Oktillionen	
            new System.Tuple<Color, Color, int>(Color.DarkViolet, Color.White,20661),                   //Indigo	    - White	    - Nonillionen	
            new System.Tuple<Color, Color, int>(Color.LightSkyBlue, Color.Black,20662),                 //Azure 	    - Black     - Neuner-Specials	
            new System.Tuple<Color, Color, int>(Color.Green, Color.White,20663),                        //Green	    - White	    - Nuller-Specials	
            new System.Tuple<Color, Color, int>(Color.LemonChiffon, Color.Black,20664),                  //LemonChiffon- Black	    - Puls-Specials	
            new System.Tuple<Color, Color, int>(Color.Pink, Color.Black,20665),                          //Pink		- Black	    - Minus-Specials	
            new System.Tuple<Color, Color, int>(Color.Transparent, Color.Black,20666),                        //Transparent	- Black	    - Andere
        };

        /// <summary>
        /// This is declared after AllColorInfos so that the static initializers run in text order
        /// and the table already exists when the length is read.
        /// </summary>
        public static readonly int LastIndex = AllColorInfos.Length - 1;

        //Liste die alle Vordergrund Farben enthaelt
        public static readonly Color[] AllForeColors = (from o in AllColorInfos select o.Item2).ToArray();

        //Liste die alle Hintergrund Farben enthaelt
        public static readonly Color[] AllBackColors = (from o in AllColorInfos select o.Item1).ToArray();

        //Liste die alle Farben Textbausteine enthaelt
        public static readonly int[] AllTranslateCodes = (from o in AllColorInfos select o.Item3).ToArray();

    }
}
