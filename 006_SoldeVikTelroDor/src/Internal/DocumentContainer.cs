/*
 * Extends ContainerNode with a list of Schema objects. ReadXml reads the matching child elements
 * into Schemas first and then hands the element to SingletonHolder2323.vlg. WriteXml appends each
 * schema's XML to the element built by SingletonHolder2333.vli. Both constructors make the same
 * SingletonHolder2273.vkw call. ReadContainerXml and WriteContainerXml reach ContainerNode's
 * versions non-virtually and so skip the schema steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class DocumentContainer : ContainerNode
	{
		internal const string DocumentElementName = "Document";

		private List<Schema> documents;

		public DocumentContainer()
		{
			SingletonHolder2273.vkw(this, SingletonHolder2263.vku());
		}

		internal DocumentContainer(KmlFeature b) : base(b)
		{
			SingletonHolder2273.vkw(this, SingletonHolder2263.vku());
		}

		public List<Schema> Documents
		{
			get
			{
				return documents;
			}
			set
			{
				documents = value;
			}
		}

		public override string QualifiedName
		{
			get
			{
				// The result is empty unless there is a parent whose name from oyz is non-null;
				// only then does vla supply it.
				KmlFeature parent = SingletonHolder2283.vky(this);
				string parentName;
				if (parent == null)
				{
					parentName = null;
				}
				else
				{
					parentName = SingletonHolder162.oyz(parent);
				}
				if (parentName != null)
				{
					return SingletonHolder2293.vla(this);
				}
				return "";
			}
		}

		/// <summary>
		/// Calls ContainerNode.ReadXml non-virtually, so no schema elements are read on this path.
		/// </summary>
		internal void ReadContainerXml(XElement element) => base.ReadXml(element);

		internal XElement WriteContainerXml() => base.WriteXml();

		protected override string ElementName
		{
			get
			{
				return "Placemark";
			}
		}

		protected internal override void ReadXml(System.Xml.Linq.XElement element)
		{
			if (element == null)
			{
				throw ExceptionFactory.nye("9eaac064c5df483488c92a75d6f8f1a9");
			}
			// The selected elements are copied to a list once, because they are used twice: for
			// the vkw argument and for the loop.
			List<XElement> schemaElements = SingletonHolder1593.vfq(element, StringDecoder.Decode("", 58000)).ToList<XElement>();
			// vkw runs again with a value drawn from the selected elements before any schema is
			// added.
			SingletonHolder2273.vkw(this, SingletonHolder2303.vlc(SingletonHolder1893.vhy(schemaElements)));
			List<XElement>.Enumerator enumerator = SingletonHolder1493.vew(schemaElements);
			try
			{
				while (SingletonHolder1533.vfe(ref enumerator))
				{
					XElement schemaElement = SingletonHolder1503.vey(ref enumerator);
					Schema schema = SingletonHolder2313.vle();
					SingletonHolder0393.uwj(schema, schemaElement);
					// Each schema is read from its own element and passed with cbo.qyc(this) to
					// cbm.qxy, in document order.
					cbm.qxy(cbo.qyc(this), schema);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			// Schemas are handled before vlg processes the rest of the element.
			SingletonHolder2323.vlg(this, element);
		}

		protected internal override System.Xml.Linq.XElement WriteXml()
		{
			XElement result = SingletonHolder2333.vli(this);
			// If cbo.qyc(this) is null, the result gets no schema children.
			if (cbo.qyc(this) != null)
			{
				List<Schema>.Enumerator enumerator = auq.oke(cbo.qyc(this));
				try
				{
					while (aut.okk(ref enumerator))
					{
						Schema schema = aur.okg(ref enumerator);
						SingletonHolder0493.uxd(result, SingletonHolder0483.uxb(schema));
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			return result;
		}
	}
}
