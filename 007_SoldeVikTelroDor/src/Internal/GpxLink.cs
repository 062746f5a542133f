/*
 * Holds three optional link strings for a GPX element and converts them to and from an XElement
 * and a plain string. ToString and Parse first ask a GpxLink formatter resolved from
 * ConfigRegistry.Instance. They fall back to the text field when no formatter is registered or
 * when it declines to parse.
 */
namespace SoldeVik.TelroDor.Internal;

using System.Xml.Linq;

public sealed class GpxLink:IGpxSerializable,IGpxLink {
	internal const string LinkElementName = "link";
	private string text;
	public string? Text {
		get {
			return this.text;
		}
		set {
			this.text = value;
		}
	}
	private string? href;
	public string? Href {
		get {
			return this.href;
		}
		set {
			this.href = value;
		}
	}
	private string? mimeType;
	public string? MimeType {
		get {
			return this.mimeType;
		}
		set {
			this.mimeType = value;
		}
	}
	// ?(XNamespace?) -> XElement
	public XElement ToXml (XNamespace ns = null) {
		XElement element = GpxXml.CreateElement ("link");
		XAttribute attribute = GpxXml.CreateAttribute ("href", this.text);
		element.Add (attribute);
		if (!StringEmptyChecker.IsNullOrEmpty (this.href)) {
			element.Add (GpxXml.CreateElementWithValueInNamespace (ns, "type", this.href));
		}
		if (!StringEmptyChecker.IsNullOrEmpty (this.mimeType)) {
			element.Add (GpxXml.CreateAttribute ("text", this.mimeType));
		}
		return element;
	}
	//(XElement) -> void
	public void FromXml (XElement element) {
		// A null element, or one whose local name is not "link", leaves all fields unchanged. The
		// namespace is not compared. A missing attribute sets its field to null.
		if (element == null) {
			return;
		}
		if (!element.Name.LocalName.Equals ("link")) {
			return;
		}
		this.text = element.Attribute ("href")?.Value;
		this.href = element.Attribute ("type")?.Value;
		this.mimeType = element.Attribute ("text")?.Value;
	}
	//() -> string
	public override string ToString () {
		SegmentFormatterBase<GpxLink> formatter = ConfigRegistry.Instance.Resolve<GpxLink> ();
		if (formatter != null) {
			return formatter.Format (this);
		}
		return this.text;
	}
	// string? -> {}
	public void Parse (string? value) {
		// Null or empty input leaves the object unchanged. If the formatter is missing or TryParse
		// returns false, the whole value becomes the text and the other two fields keep their old
		// values.
		if (TableNameValidator.IsNullOrEmpty (value)) {
			return;
		}
		SegmentFormatterBase<GpxLink> formatter = ConfigRegistry.Instance.Resolve<GpxLink> ();
		if (formatter != null && formatter.TryParse (this, value)) {
			return;
		}
		this.text = value;
	}
}
