/*
 * Builds, once per process, a fixed lookup from each listed DisplayColor value to an RgbaColor,
 * read through Colors. PaletteKey is resolved from StringResourceDecoder in the same static
 * constructor, so both are set before any member is first used.
 */
using System.Collections.Generic;
using SoldeVik.GPX;
namespace SoldeVik.TelroDor.Internal
{
	internal static class ColorPalette2
	{
		public static readonly string PaletteKey;

		private static readonly IDictionary<DisplayColor, RgbaColor> colors;

		public static IDictionary<DisplayColor, RgbaColor> Colors => colors;

		static ColorPalette2()
		{
			PaletteKey = StringResourceDecoder.Decrypt("", 57616);
			// Add throws on a repeated key, so each DisplayColor may appear only once.
			Dictionary<DisplayColor, RgbaColor> dictionary = new Dictionary<DisplayColor, RgbaColor>();
			// The three-argument Create gives alpha 255, so each entry here is fully opaque unless
			// it passes an alpha.
			dictionary.Add(DisplayColor.Black, RgbaColor.Create(0, 0, 0));
			dictionary.Add(DisplayColor.DarkRed, RgbaColor.Create(96, 0, 0));
			dictionary.Add(DisplayColor.DarkGreen, RgbaColor.Create(0, 96, 0));
			dictionary.Add(DisplayColor.DarkYellow, RgbaColor.Create(128, 128, 0));
			dictionary.Add(DisplayColor.DarkBlue, RgbaColor.Create(0, 0, 96));
			dictionary.Add(DisplayColor.DarkMagenta, RgbaColor.Create(96, 0, 96));
			dictionary.Add(DisplayColor.DarkCyan, RgbaColor.Create(0, 128, 128));
			dictionary.Add(DisplayColor.LightGray, RgbaColor.Create(192, 192, 192));
			dictionary.Add(DisplayColor.DarkGray, RgbaColor.Create(96, 96, 96));
			dictionary.Add(DisplayColor.Red, RgbaColor.Create(255, 0, 0));
			dictionary.Add(DisplayColor.Green, RgbaColor.Create(0, 255, 0));
			dictionary.Add(DisplayColor.Yellow, RgbaColor.Create(240, 240, 0));
			dictionary.Add(DisplayColor.Blue, RgbaColor.Create(64, 64, 255));
			dictionary.Add(DisplayColor.Magenta, RgbaColor.Create(254, 1, 254));
			dictionary.Add(DisplayColor.Cyan, RgbaColor.Create(0, 255, 255));
			dictionary.Add(DisplayColor.White, RgbaColor.Create(255, 255, 255));
			// Alpha 0 makes Transparent the one fully see-through entry; its red, green and blue
			// are all zero.
			dictionary.Add(DisplayColor.Transparent, RgbaColor.Create(0, 0, 0, 0));
			colors = dictionary;
		}
	}
}
