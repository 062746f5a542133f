/*
 * Models the KML TimeStamp, TimeSpan and BalloonStyle elements as KmlObject subclasses that turn
 * XML elements into properties and back. ReadTimePrimitive picks the time subclass from the
 * element's name and then calls its Parse. Each Parse runs base.Parse first and then reads its own
 * child elements as strings. ToXml works the other way, starting from base.ToXml and appending
 * children. Time values stay as text, while BalloonStyle turns its hex colors into KmlColor
 * objects and its display mode into an enum through a two-entry encoding table.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal abstract class KmlTimePrimitive : KmlObject {
	/// <summary>
	/// Element names of both concrete time primitives, for name checks against the elements
	/// ReadTimePrimitive can build.
	/// </summary>
	internal static readonly List<string> TimePrimitiveTags = new() { KmlTimeStamp.ElementTag, KmlTimeSpan.ElementTag };

	protected KmlTimePrimitive() {
	}

	protected KmlTimePrimitive(string id)
		: base(id) {
	}

	// A time value as KML writes it (xsd:dateTime, UTC); text is kept as given, null or DBNull gives null.
	internal static string? FormatValue(object? value) => value switch {
		null or DBNull => null,
		DateTime time => time.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture),
		DateTimeOffset time => time.UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture),
		_ => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)
	};

	/// <summary>
	/// Builds the subclass whose tag matches the element's name and fills it from the element; for
	/// any other name it returns null without parsing. The do/while(false) only serves as a block
	/// that break can leave after the first match.
	/// </summary>
	internal static KmlTimePrimitive? ReadTimePrimitive(XElement element) {
		KmlTimePrimitive? result = null;
		do {
			if (element.ElementNameEquals(KmlTimeStamp.ElementTag)) {
				result = new KmlTimeStamp();
				break;
			}

			if (element.ElementNameEquals(KmlTimeSpan.ElementTag)) {
				result = new KmlTimeSpan();
				break;
			}
		} while (false);

		result?.Parse(element);
		return result;
	}
}

/// <summary>
/// Represents an interval in time.
/// </summary>
internal sealed class KmlTimeSpan : KmlTimePrimitive {
	internal const string ElementTag = "TimeSpan";
	private const string BeginTag = "begin";
	private const string EndTag = "end";

	public KmlTimeSpan() {
	}

	internal KmlTimeSpan(string id)
		: base(id) {
	}

	/// <summary>
	/// Kept as text: Parse and ToXml pass it through with no date parsing or checking, as they do
	/// End.
	/// </summary>
	public string? Begin { get; set; }

	public string? End { get; set; }

	protected override string Tag => ElementTag;

	/// <summary>
	/// Throws on a null element before anything else; base.Parse runs first so the base class reads
	/// its part of the element before begin and end are read.
	/// </summary>
	protected internal override void Parse(XElement element) {
		if (element is null) {
			throw new ArgumentException("Element is not a valid KmlTimeSpan.");
		}

		base.Parse(element);

		Begin = XmlExtensions2.GetString(element, BeginTag);
		End = XmlExtensions2.GetString(element, EndTag);
	}

	/// <summary>
	/// Both children are always written, so a null Begin or End gives an empty begin or end element
	/// rather than leaving it out.
	/// </summary>
	protected internal override XElement ToXml() {
		XElement element = base.ToXml();
		element.Add(new XElement(BeginTag, Begin));
		element.Add(new XElement(EndTag, End));
		return element;
	}
}

/// <summary>
/// Represents a single moment in time.
/// </summary>
/// <see href="http://code.google.com/intl/en/apis/kml/documentation/kmlreference.html#timestamp">KML Reference</see>
internal sealed class KmlTimeStamp : KmlTimePrimitive {
	internal const string ElementTag = "TimeStamp";
	private const string WhenTag = "when";

	public KmlTimeStamp() {
	}

	internal KmlTimeStamp(string id)
		: base(id) {
	}

	/// <summary>
	/// Gets or sets when.
	/// <para> YYYY-- gYear (eg 1997)</para>
	/// <para> YYYY-MM-- gYearMonth (eg 1997-07)</para>
	/// <para>YYYY-MM-DD-- date (eg 1997-07-16)</para>
	/// <para>YYYY-MM-DDThh:mm:ssTZD-- dateTime (eg 1997-07-16T10:30:15-05:00)</para>
	/// </summary>
	public string? When { get; set; }

	protected override string Tag => ElementTag;

	protected internal override void Parse(XElement element) {
		if (element is null) {
			throw new ArgumentException("Element is not a valid KmlTimeStamp.");
		}

		base.Parse(element);
		// The when text is stored as read, in whichever of the listed forms it has.
		When = XmlExtensions2.GetString(element, WhenTag);
	}

	/// <summary>
	/// When is written as given, as an empty element when it is null.
	/// </summary>
	protected internal override XElement ToXml() {
		XElement element = base.ToXml();
		element.Add(new XElement(WhenTag, When));
		return element;
	}
}

/// <summary>
/// Specifies the format to use when displaying the contents of the balloon style in the information balloon.
/// </summary>
/// <see href="http://code.google.com/intl/en/apis/kml/documentation/kmlreference.html#balloonstyle">KML Reference</see>
internal sealed class BalloonStyle : KmlObject {
	internal const string ElementTag = "BalloonStyle";
	private const string BackgroundColorTag = "bgColor";
	private const string TextColorTag = "textColor";
	private const string TextTag = "text";
	private const string DisplayModeTag = "displayMode";
	internal const string DefaultBgColor = "ffffffff";
	internal const string DefaultTextColor = "ff000000";
	internal const BalloonDisplayMode DefaultDisplayMode = BalloonDisplayMode.Default;

	/// <summary>
	/// Maps each display mode to its KML text. Parse searches it by value and ToXml indexes it by
	/// key, so a DisplayMode outside these two entries makes ToXml throw KeyNotFoundException.
	/// </summary>
	private static readonly Dictionary<BalloonDisplayMode, string> DisplayModeEncodingMappings = new() {
		[BalloonDisplayMode.Default] = EnumUtilities.FromDisplayMode(BalloonDisplayMode.Default),
		[BalloonDisplayMode.Hide] = EnumUtilities.FromDisplayMode(BalloonDisplayMode.Hide),
	};

	private string? _text;
	private ColorStyle.KmlColor? _backgroundColor = null;
	private ColorStyle.KmlColor? _textColor = null;
	/// <summary>
	/// Starts at 0, which is BalloonDisplayMode.Default, until it is set or parsed.
	/// </summary>
	private BalloonDisplayMode _displayMode;

	public BalloonStyle() {
	}

	public string? Text {
		get => _text;
		set => _text = value;
	}

	internal ColorStyle.KmlColor? BgColor {
		get => _backgroundColor;
		set => _backgroundColor = value;
	}

	internal ColorStyle.KmlColor? TextColor {
		get => _textColor;
		set => _textColor = value;
	}

	internal BalloonDisplayMode DisplayMode {
		get => _displayMode;
		set => _displayMode = value;
	}

	protected override string Tag => ElementTag;

	#region IKmlObject Members

	protected internal override void Parse(XElement element) {
		if (element is null) {
			throw new ArgumentException("Element is not a valid KmlBalloonStyle.");
		}

		base.Parse(element);
		// A color is built only when bgColor has non-blank text. Otherwise the field keeps what it
		// held before, which is null for a new object, and ToXml then leaves bgColor out;
		// textColor follows the same rule.
		var backgroundColor = XmlExtensions2.GetString(element, BackgroundColorTag);
		if (!string.IsNullOrWhiteSpace(backgroundColor)) {
			_backgroundColor = new ColorStyle.KmlColor();
			_backgroundColor.SetFromHexString(backgroundColor);
		}

		var textColor = XmlExtensions2.GetString(element, TextColorTag);
		if (!string.IsNullOrWhiteSpace(textColor)) {
			_textColor = new ColorStyle.KmlColor();
			_textColor.SetFromHexString(textColor);
		}

		_text = XmlExtensions2.GetString(element, TextTag);
		var displayMode = XmlExtensions2.GetString(element, DisplayModeTag);
		// The mode text is matched against the values of the encoding table, with
		// DefaultDisplayMode given as the fallback argument.
		this._displayMode = XmlExtensions2.FindKeyByValue(DisplayModeEncodingMappings, displayMode, DefaultDisplayMode);
	}

	/// <summary>
	/// Colors are written only when set, while text and displayMode always appear, text as an empty
	/// element when Text is null.
	/// </summary>
	protected internal override XElement ToXml() {
		XElement element = base.ToXml();

		if (BgColor is not null) {
			element.Add(new XElement(BackgroundColorTag, BgColor.ToKmlString()));
		}

		if (TextColor is not null) {
			element.Add(new XElement(TextColorTag, TextColor.ToKmlString()));
		}

		element.Add(new XElement(TextTag, Text));
		element.Add(new XElement(DisplayModeTag, DisplayModeEncodingMappings[DisplayMode]));
		return element;
	}
	#endregion

	internal enum BalloonDisplayMode {
		Default = 0,
		Hide = 1,
	}
}
