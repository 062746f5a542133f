/*
 * Creates XML names, elements and attributes, defaulting to the GPX namespace. ParseFeature
 * assembles a GpxWriteContext from FeatureHelpers' layout lists and, when an element is supplied,
 * from that element's children.
 */
namespace SoldeVik.TelroDor.Internal;

using System.Linq;
using System.Xml.Linq;

internal static class GpxXml {
	internal const string GpxNamespaceUri = "http://www.topografix.com/GPX/1/1";
	internal const string GpxSchemaUri = "http://www.topografix.com/GPX/1/1/gpx.xsd";
	/// <summary>
	/// Built once and shared by every factory method below, so each element they create without an
	/// explicit namespace lands in the same namespace.
	/// </summary>
	private static readonly XNamespace gpxNamespace = XNamespace.Get ("http://www.topografix.com/GPX/1/1");
	internal static XNamespace GpxNamespace
	{
		get
		{
			return gpxNamespace;
		}
	}

	// (string, O) -> XAttribute
	internal static XAttribute CreateAttribute (string name, object value) {
		return new XAttribute (name, value);
	}

	// string -> XElement
	internal static XElement CreateElement (string name) {
		return new XElement (gpxNamespace + name);
	}

	// (XNamespace?, string) -> XElement
	internal static XElement CreateElementInNamespace (XNamespace ns, string name) {
		return new XElement ((ns ?? gpxNamespace) + name);
	}

	// (string, O) -> XElement
	internal static XElement CreateElementWithValue (string name, object value) {
		return new XElement (gpxNamespace + name, value);
	}

	// (XNamespace?, string, O) -> XElement
	internal static XElement CreateElementWithValueInNamespace (XNamespace ns, string name, object value) {
		return new XElement ((ns ?? gpxNamespace) + name, value);
	}

	// (XElement, GpxFeatureType) -> GpxWriteContext
	internal static GpxWriteContext ParseFeature (XElement element, GpxFeatureType featureType) {
		// The layout lists are filled before the null check, so a call without an element, as from
		// FeatureHelpers.CreateFeature, still gets fields and attribute lists.
		GpxWriteContext context = new GpxWriteContext ();
		context.Fields = FeatureHelpers.GetFeatureProperties (featureType);
		context.BasicAttributes = FeatureHelpers.BuildFeatureAttributes (featureType, FeatureFlags.Basic);
		context.ExtendedAttributes = FeatureHelpers.BuildFeatureAttributes (featureType, FeatureFlags.Extended);
		if (element == null) {
			return context;
		}
		XElement child = element.Element (gpxNamespace + StringDecryptor.DecryptString ("", 61551));
		// When the looked-up child is absent, child is null, and each template's HasMatch decides
		// whether null matches.
		context.Templates = FeatureHelpers.GetFeatureCategories (featureType).Where (template => template.HasMatch (child)).ToArray ();
		// Counts direct trkpt children in the GPX namespace. For example, 3 of them give count 3
		// and columns suffixed 1, 2 and 3. With none, a single other child makes count 1. With
		// neither, ChildAttributes is left unset.
		int count = element.Elements (gpxNamespace + "trkpt").Count<XElement> ();
		if (count == 0 && element.Element (gpxNamespace + StringDecryptor.DecryptString ("", 58272)) != null) {
			count = 1;
		}
		if (count > 0) {
			ItemHolder[] items = new ItemHolder [count];
			for (int index = 0; index < count; index++) {
				items [index] = new ItemHolder {
					ElementName = GpxElementBase.XmlNames.ChildName,
					Column = new ColumnSpec (string.Concat (StringDecryptor.DecryptString ("", 61747), (index + 1).ToString ()), string.Concat (StringDecryptor.DecryptString ("", 60258), (index + 1).ToString ()), FieldKind.String)
				};
			}
			context.ChildAttributes = items;
		}
		return context;
	}
}
