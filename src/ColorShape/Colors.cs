/*
 * Maps the game's color enums to Unity colors and picks colors for play. Colors builds a cached
 * list of playable ColorSet values and turns a score into a RankColorSet. The extension classes
 * turn each enum into a hue and build shades with Color.HSVToRGB, changing only saturation and
 * value, so every shade of one set keeps the same hue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ColorShape
{
	public static class Colors
	{
		static List<ColorSet> mPlayableColors;

		public static List<ColorSet> PlayableColors
		{
			get
			{
				// The list is built on first access and then cached, so every caller gets the same
				// list instance and any change to it affects all later reads.
				if (mPlayableColors == null)
				{
					var excludedColors = new List<ColorSet>()
					{
						ColorSet.Orange,
					};

					var allColors = Enum.GetValues(typeof(ColorSet)).OfType<ColorSet>();

					// Keeps enum declaration order and drops Orange, so Orange is never in the
					// pool GetRandom draws from.
					mPlayableColors = allColors.Where(c => !excludedColors.Contains(c)).ToList();
				}

				return mPlayableColors;
			}
		}


		public static ColorSet GetRandom()
		{
			return PlayableColors.GetRandomElement();
		}

		public static RankColorSet GetRankColor(int score)
		{
			var colorIndex = -1;
			// Each pass removes 10 points, so the index ends as (score / 10) mod 9. For example,
			// score 25 goes 15, 5, -5 and ends at index 2 (Red), while score 90 wraps back to 0
			// (Purple). A negative score skips the loop, leaves -1 and falls through to the Purple
			// default.
			while(score >= 0)
			{
				score -= 10;
				colorIndex++;
				if (colorIndex > 8)
				{
					colorIndex = 0;
				}
			}

			switch (colorIndex)
			{
				case 0: return RankColorSet.Purple;
				case 1: return RankColorSet.Pink;
				case 2: return RankColorSet.Red;
				case 3: return RankColorSet.Yellow;
				case 4: return RankColorSet.Green;
				case 5: return RankColorSet.BlueGreen;
				case 6: return RankColorSet.Cyan;
				case 7: return RankColorSet.Blue;
				case 8: return RankColorSet.Orange;
			}

			return RankColorSet.Purple;
		}

		public static void ResetRankColor()
		{
		}


	}

	public static class ColorSetExtensions
	{
		/// <summary>
		/// The main, background and pressed shades differ only in value, at 1, 0.25 and 0.75.
		/// </summary>
		public static Color GetMainColor(this ColorSet colorSet)
		{
			var hue = colorSet.GetHue();

			return Color.HSVToRGB(hue, 0.9f, 1f);
		}

		public static Color GetBackgroundColor(this ColorSet colorSet)
		{
			var hue = colorSet.GetHue();

			return Color.HSVToRGB(hue, 0.9f, 0.25f);
		}

		public static Color GetPressedColor(this ColorSet colorSet)
		{
			var hue = colorSet.GetHue();

			return Color.HSVToRGB(hue, 0.9f, 0.75f);
		}

		private static float GetHue(this ColorSet colorSet)
		{
			switch (colorSet)
			{
				case ColorSet.Blue: return 254f / 360f;
				case ColorSet.Cyan: return 196f / 360f;
				case ColorSet.Green: return 80f / 360f;
				case ColorSet.Orange: return 030f / 360f;
				case ColorSet.Pink: return 322f / 360f;
				case ColorSet.Purple: return 277f / 360f;
				case ColorSet.Red: return 355f / 360f;
				case ColorSet.Yellow: return 40f / 360f;
			}

			// Any value without a case gets hue 0.
			return 0;
		}
	}

	public static class RankColorSetExtensions
	{
		public static Color GetPrimaryColor(this RankColorSet colorSet)
		{
			var hue = colorSet.GetHue();

			return Color.HSVToRGB(hue, 0.95f, 0.95f);
		}

		public static Color GetSecondaryColor(this RankColorSet colorSet)
		{
			var hue = colorSet.GetHue();

			return Color.HSVToRGB(hue, 0.51f, 0.25f);
		}

		public static Color GetBackgroundColor(this RankColorSet colorSet)
		{
			var hue = colorSet.GetHue();

			return Color.HSVToRGB(hue, 0.37f, 0.15f);
		}

		private static float GetHue(this RankColorSet colorSet)
		{
			switch (colorSet)
			{
				case RankColorSet.Purple: return 266f/360f;
				case RankColorSet.Pink: return 316f/360f;
				case RankColorSet.Red: return 6f/360f;
				case RankColorSet.Yellow: return 56f/360f;
				case RankColorSet.Green: return 106f/360f;
				case RankColorSet.BlueGreen: return 156f/360f;
				case RankColorSet.Cyan: return 206f/360f;
				case RankColorSet.Blue: return 240f/360f;
				case RankColorSet.Orange: return 25f/360f;
			}

			return 0;
		}

	}

	public static class SceneryColorSetExtensions
	{
		public static Color GetPrimaryColor(this SceneryColorSet colorSet)
		{
			switch (colorSet)
			{
				//bg color
				case SceneryColorSet.Home:					return new Color(0.43529412f, 0.047058824f, 0.9490196f, 0.7f);
				case SceneryColorSet.GameOver:				return new Color(0.43529412f, 0.047058824f, 0.9490196f, 0.7f);
				case SceneryColorSet.Store:					return new Color(1f, 0.54901963f, 0.09803922f, 0.25f);
				case SceneryColorSet.Customization:			return new Color(0.09803922f, 0.75686276f, 1f, 0.25f);
			}

			// A scene without a case gets a fully transparent color.
			return Color.clear;
		}

	}

}
