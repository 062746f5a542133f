/*
 * Builds XML elements in the GPX namespace and turns a point element into a GpxContext describing
 * its fields. The element factories fall back to the GPX namespace when given null, and
 * ParseFeature joins the attribute lists from GpxFeatureHelpers with the extension and link fields
 * found in the element.
 */
using System.Linq;
using System.Xml.Linq;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal
{
	internal static class GpxXmlHelpers
	{
		internal const string GpxNamespaceUri = "http://www.topografix.com/GPX/1/1";

		internal const string GpxSchemaUri = "http://www.topografix.com/GPX/1/1/gpx.xsd";

		internal static XNamespace GpxNamespace => gpxNamespace;

		internal static XAttribute CreateAttribute(string name, object content)
		{
			return new XAttribute(name, content);
		}

		internal static XElement GetElement(string localName)
		{
			return GetElement(GpxNamespace, localName);
		}

		/// <summary>
		/// A null namespace falls back to GpxNamespace.
		/// </summary>
		internal static XElement GetElement(XNamespace? xmlns, string localName)
		{
			return new XElement((xmlns ?? GpxNamespace) + localName);
		}

		internal static XElement GetElement(string localName, object content)
		{
			return GetElement(GpxNamespace, localName, content);
		}

		internal static XElement GetElement(XNamespace? xmlns, string localName, object content)
		{
			return new XElement((xmlns ?? GpxNamespace) + localName, content);
		}

		/// <summary>
		/// Attribute lists are filled before the null check, so CreateFeature still gets a layout
		/// with no element. One link field is made per matching child, suffixed from 1: three
		/// children give suffixes 1, 2 and 3. With none, a second looked-up child still yields one
		/// field.
		/// </summary>
		internal static GpxContext ParseFeature(XElement wptElement, GpxFeatureType dataType)
		{
			GpxContext context = new GpxContext();
			context.DataType = dataType;
			context.MainAttributes = GpxFeatureHelpers.GetAttributes(dataType, GpxFlags.Standard);
			context.MetadataAttributes = GpxFeatureHelpers.GetAttributes(dataType, GpxFlags.Extended);
			if (wptElement == null)
			{
				return context;
			}
			ElementFilter filter = new ElementFilter();
			filter.Element = wptElement.Element(StringResourceDecoder.Decrypt("", 58140));
			context.Extensions = GpxFeatureHelpers.GetFieldsForType(dataType).Where(filter.Matches).ToArray();
			int rows = wptElement.Elements(StringResourceDecoder.Decrypt("", 59200)).Count();
			if (rows == 0 && wptElement.Element(StringResourceDecoder.Decrypt("", 61642)) != null)
			{
				rows = 1;
			}
			if (rows > 0)
			{
				LayerInfo[] array = new LayerInfo[rows];
				for (int i = 0; i < rows; i++)
				{
					array[i] = new LayerInfo
					{
						Name = GpxFeatureBase.GpxFeatureNames.LinkElementName,
						Field = AttributeDescriptor.Create($"{StringResourceDecoder.Decrypt("", 63622)}{i + 1}", $"{StringResourceDecoder.Decrypt("", 61767)}{i + 1}", GpxGeometryKind.String)
					};
				}
				context.LinkAttributes = array;
			}
			return context;
		}

		/// <summary>
		/// GpxNamespace returns this value, built from a StringResourceDecoder lookup when the
		/// class is initialized.
		/// </summary>
		private static readonly XNamespace gpxNamespace = XNamespace.Get(StringResourceDecoder.Decrypt("", 59563));

		/// <summary>
		/// Captures the child element so Matches can serve as a Where predicate; a missing child
		/// leaves Element null and HasElement decides.
		/// </summary>
		internal sealed class ElementFilter
		{
			public XElement Element;

			internal bool Matches(ExtensionItemBase item)
			{
				return item.HasElement(Element);
			}
		}
	}
}
