/*
 * Holds a fixed palette of 20 pairs of text and background colors and returns them by index. Any
 * index outside the table gets black on white.
 */
using System.Drawing;

namespace Common.Constants
{
	public static class ColorWaage
	{
		private static readonly (Color, Color)[] colors = 
		{
			(Color.Black, Color.GreenYellow),
			(Color.Black, Color.Cyan),
			(Color.Black, Color.DarkOrange),
			(Color.Black, Color.Snow),
			(Color.Black, Color.DodgerBlue),
			(Color.Black, Color.ForestGreen),
			(Color.Black, Color.Magenta),
			(Color.Black, Color.Khaki),
			(Color.White, Color.Crimson),
			(Color.Black, Color.LightGray),
			(Color.Black, Color.Yellow),
			(Color.Black, Color.LightSkyBlue),
			(Color.Black, Color.Gold),
			(Color.Black, Color.LemonChiffon),
			(Color.Black, Color.Pink),
			(Color.White, Color.Gray),
			(Color.White, Color.Blue),
			(Color.White, Color.Red),
			(Color.White, Color.Brown),
			(Color.Black, Color.Silver)
		};

		public static Color GetBG(int index)
		{
			return GetColorInfo(index).Item2;
		}

		public static Color GetFG(int index)
		{
			return GetColorInfo(index).Item1;
		}

		/// <summary>
		/// An index is out of range when it is below 0 or at least 20. There is no clamping or
		/// wrapping, so index 20 gives Black on White, while index 8 gives White on Crimson. GetFG
		/// and GetBG read Item1 and Item2 of this result.
		/// </summary>
		public static ( Color foreColor, Color backColor ) GetColorInfo(int index)
		{
			if (!IsIndexValid(index))
			{
				return (Color.Black, Color.White);
			}
			return (colors[index].Item1, colors[index].Item2);
		}

		public static int GetColorCount()
		{
			return colors.Length;
		}

		public static bool IsIndexValid(int index)
		{
			return index >= 0 && index < GetColorCount();
		}
	}
}
