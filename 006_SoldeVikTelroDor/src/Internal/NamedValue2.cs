/*
 * Holds one named value with an optional display name, read from an element where name is an
 * attribute and displayName and value are child elements, and written back as a Data element.
 */
namespace SoldeVik.TelroDor.Internal
{
	internal sealed class NamedValue2
	{
		private const string NameAttributeName = "name";

		private const string DisplayNameElementName = "displayName";

		private const string ValueElementName = "value";

		internal const string DataElementName = "Data";

		private string name;

		private string displayName;

		private string value;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		internal string DisplayName
		{
			get
			{
				return displayName;
			}
			set
			{
				displayName = value;
			}
		}

		public string Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		/// <summary>
		/// A null element throws; otherwise each of the three parts is optional, and a missing one
		/// skips its update, so reading into a reused instance can keep old values.
		/// </summary>
		protected internal void ReadXml(System.Xml.Linq.XElement element)
		{
			if (element == null)
			{
				throw ExceptionFactory.nye(StringDecoder.Decode("", 58583));
			}
			global::System.Xml.Linq.XAttribute xAttribute = SingletonHolder2193.vkg(element, "name");
			if (xAttribute != null)
			{
				SingletonHolder2213.vkk(this, SingletonHolder2203.vki(xAttribute));
			}
			global::System.Xml.Linq.XElement xElement = SingletonHolder0943.vap(element, "displayName");
			if (xElement != null)
			{
				SingletonHolder2223.vkm(this, SingletonHolder1013.vbe(xElement));
			}
			xElement = SingletonHolder0943.vap(element, "value");
			if (xElement != null)
			{
				SingletonHolder2233.vko(this, SingletonHolder1013.vbe(xElement));
			}
		}

		protected internal System.Xml.Linq.XElement WriteXml()
		{
			// Each call builds a Data element carrying all three parts whatever their values, with
			// name going through vbq and the two child values through vby, to match how ReadXml
			// takes name as an attribute.
			global::System.Xml.Linq.XElement xElement = SingletonHolder1103.vbw(SingletonHolder1063.vbo("Data"));
			SingletonHolder0493.uxd(xElement, SingletonHolder1073.vbq(SingletonHolder1063.vbo("name"), SingletonHolder2243.vkq(this)));
			SingletonHolder0493.uxd(xElement, SingletonHolder1113.vby(SingletonHolder1063.vbo("displayName"), SingletonHolder2253.vks(this)));
			SingletonHolder0493.uxd(xElement, SingletonHolder1113.vby(SingletonHolder1063.vbo("value"), SingletonHolder032.ooy(this)));
			return xElement;
		}
	}
}
