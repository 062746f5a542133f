/*
 * Runs an XSLT stylesheet over an XML document built from a Schema and returns the output as text.
 * The stylesheet is compiled once in the constructor and reused by every Transform call. It comes
 * from a given string or, by default, from the Resources.LocalizedString resource text.
 */
using System.Xml.Linq;
using System.Xml.XPath;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class XslTransformer
	{
		public XslTransformer() : this(SoldeVik.KML.Identify.Resources.LocalizedString) {
		}
		private readonly System.Xml.Xsl.XslCompiledTransform transform = new System.Xml.Xsl.XslCompiledTransform();

		/// <summary>
		/// The string is parsed through an XmlTextReader and loaded into the compiled transform.
		/// Both readers are disposed even if Load throws on invalid XSL.
		/// </summary>
		public XslTransformer(string xsl)
		{
			System.IO.StringReader stringReader = new System.IO.StringReader(xsl);
			try
			{
				System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(stringReader);
				try
				{
					this.transform.Load(xmlReader);
				}
				finally
				{
					if (xmlReader != null)
					{
						xmlReader.Dispose();
					}
				}
			}
			finally
			{
				if (stringReader != null)
				{
					stringReader.Dispose();
				}
			}
		}

		public string Transform(Schema schema)
		{
			System.Xml.XPath.XPathNavigator xPathNavigator = BuildInput(schema).CreateNavigator();
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			System.IO.StringWriter stringWriter = new System.IO.StringWriter(stringBuilder);
			try
			{
				// No argument list is passed, so the stylesheet sees only the input document. The
				// output collects in the StringBuilder behind the writer.
				this.transform.Transform(xPathNavigator, null, stringWriter);
				return stringBuilder.ToString();
			}
			finally
			{
				if (stringWriter != null)
				{
					stringWriter.Dispose();
				}
			}
		}

		/// <summary>
		/// The input has a fixed header child and a map element holding one culture element per
		/// schema field. Each culture element has two children whose text joins decoded pieces
		/// around the schema name and the field name. A schema with no fields yields an empty map.
		/// </summary>
		private static System.Xml.Linq.XDocument BuildInput(Schema schema)
		{
			System.Xml.Linq.XDocument input = new System.Xml.Linq.XDocument(new XElement("xml-stylesheet"));
			input.Root.Add(new XElement(StringDecoder.Decode("", 63734), new XElement(StringDecoder.Decode("", 57468), StringDecoder.Decode("", 60450))));
			XElement element = new XElement("map");
			input.Root.Add(element);
			// The schema is dereferenced here without a check, so a null schema throws
			// NullReferenceException.
			string text = schema.Name;
			foreach (SimpleField field in schema.Fields)
			{
				string text2 = field.Name;
				element.Add(new XElement("culture",
					new XElement(StringDecoder.Decode("", 60971), StringDecoder.Decode("", 60514) + text + StringDecoder.Decode("", 60841) + text2 + StringDecoder.Decode("", 59217)),
					new XElement(StringDecoder.Decode("", 60971), StringDecoder.Decode("", 60514) + text + StringDecoder.Decode("", 60841) + text2 + StringDecoder.Decode("", 59141))));
			}
			return input;
		}
	}
}
