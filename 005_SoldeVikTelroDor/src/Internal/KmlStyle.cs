/*
 * Models KML style selectors and color styles on top of KmlObject. ReadSelector chooses Style or
 * StyleMap from the element's name and parses it, and GetNormalStyle reduces either kind to a
 * single Style. ColorStyle reads and writes the shared color and colorMode children. It holds the
 * color as a KmlColor whose hex text is in alpha, blue, green, red order, and the same KmlColor
 * type serves BalloonStyle.
 */
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal abstract class StyleSelector : KmlObject {
	public static readonly List<string> SelectorTags = new() { nameof(Style), nameof(StyleMap) };

	protected StyleSelector() {
	}

	protected StyleSelector(string id)
		: base(id) {
	}

	/// <summary>
	/// Returns null without parsing when the element's name matches neither tag.
	/// </summary>
	public static StyleSelector? ReadSelector(XElement element) {
		StyleSelector? result = null;
		if (element.ElementNameEquals(Style.ElementTag)) {
			result = new Style();
		} else if (element.ElementNameEquals(StyleMap.ElementTag)) {
			result = new StyleMap();
		}

		result?.Parse(element);
		return result;
	}

	/// <summary>
	/// Gets this style, or the normal style of this style map.
	/// </summary>
	public Style? GetNormalStyle() {
		if (this is Style style) {
			return style;
		}

		if (this is not StyleMap styleMap) {
			return null;
		}

		// A map yields the Style of its first pair in the Normal state, or null when no pair is
		// Normal; a selector that is neither Style nor StyleMap gives null.
		KmlStyleMapPair? pair = styleMap.Styles.FirstOrDefault(a => a.State == KmlStyleMapPair.StyleState.Normal);
		return pair is null ? null : pair.Style;
	}
}

internal abstract class ColorStyle : KmlObject {
	private const string ColorTag = "color";
	private const string ColorModeTag = "colorMode";
	private const ColorMode2 DefaultColorMode = ColorMode2.Normal;
	internal const string DefaultColor = "ffffffff";

	private static readonly Dictionary<ColorMode2, string> ColorModeEncodingMappings = new() {
		[ColorMode2.Normal] = EnumUtilities.FromColorMode(ColorMode2.Normal),
		[ColorMode2.Random] = EnumUtilities.FromColorMode(ColorMode2.Random),
	};


	private ColorMode2 _colorMode;
	private KmlColor? _color = null;

	protected ColorStyle() {
	}

	internal ColorMode2 ColorMode {
		get => _colorMode;
		set => _colorMode = value;
	}

	public KmlColor? Color {
		get => _color;
		set => _color = value;
	}

	#region IKmlObject Members

	/// <summary>
	/// Blank color text leaves Color unchanged, null for a new object; colorMode text is matched
	/// against the encoding table, with Normal given as the fallback argument.
	/// </summary>
	protected internal override void Parse(XElement element) {
		if (element is null) {
			throw new ArgumentException("Element is not a valid KmlStyle.");
		}

		base.Parse(element);
		var color = XmlExtensions2.GetString(element, ColorTag);
		if (!string.IsNullOrWhiteSpace(color)) {
			_color = new KmlColor();
			Color.SetFromHexString(color);
		}

		var colorMode = XmlExtensions2.GetString(element, ColorModeTag);
		this._colorMode = XmlExtensions2.FindKeyByValue(ColorModeEncodingMappings, colorMode, DefaultColorMode);
	}

	protected internal override XElement ToXml() {
		XElement element = base.ToXml();
		if (Color is not null) {
			element.Add(new XElement(ColorTag, Color.ToKmlString()));
		}

		// colorMode is always written, and a ColorMode outside the two table entries makes the
		// indexer throw KeyNotFoundException.
		element.Add(new XElement(ColorModeTag, ColorModeEncodingMappings[ColorMode]));
		return element;
	}
	#endregion

	/// <summary>
	/// Holds one color as four channel bytes; Equals is true only when all four match.
	/// </summary>
	public class KmlColor : IEquatable<KmlColor> {
		private byte _alpha;
		private byte _red;
		private byte _green;
		private byte _blue;

		/// <summary>
		/// Each read returns a new instance, and since blank input falls back to DefaultColor, all
		/// four channels are 0xff, not zero.
		/// </summary>
		public static KmlColor Empty {
			get {
				KmlColor color = new KmlColor();
				color.SetFromHexString(string.Empty);
				return color;
			}
		}

		public byte Alpha {
			get => _alpha;
			set => _alpha = value;
		}

		public byte Red {
			get => _red;
			set => _red = value;
		}

		public byte Green {
			get => _green;
			set => _green = value;
		}

		public byte Blue {
			get => _blue;
			set => _blue = value;
		}

		/// <summary>
		/// Reads eight hex digits after an optional leading '#' in alpha, blue, green, red order,
		/// so "ff0000ff" gives Alpha 255, Blue 0, Green 0, Red 255. Null or blank text uses
		/// DefaultColor, text shorter than eight digits throws from Substring, and non-hex digits
		/// make Convert.ToByte throw FormatException.
		/// </summary>
		internal void SetFromHexString(string? value) {
			if (string.IsNullOrWhiteSpace(value)) {
				value = DefaultColor;
			}

			if (value.StartsWith("#")) {
				value = value.Substring(1);
			}

			Alpha = Convert.ToByte(value.Substring(0, 2), 16);
			Blue = Convert.ToByte(value.Substring(2, 2), 16);
			Green = Convert.ToByte(value.Substring(4, 2), 16);
			Red = Convert.ToByte(value.Substring(6, 2), 16);
		}

		/// <summary>
		/// Writes the channels back in the same order as two lowercase hex digits each, so parsing
		/// "#FF0000FF" and writing it again gives "ff0000ff".
		/// </summary>
		public string ToKmlString() {
			return string.Format("{0:x2}{1:x2}{2:x2}{3:x2}", new object[] { Alpha, Blue, Green, Red });
		}

		public bool Equals(KmlColor? other) {
			if (other is null) {
				return false;
			}

			return Alpha.Equals(other.Alpha)
				&& Red.Equals(other.Red)
				&& Green.Equals(other.Green)
				&& Blue.Equals(other.Blue);
		}

		public KmlColor() {
		}
	}

	internal enum ColorMode2 {
		Normal = 0,
		Random = 1,
	}
}
