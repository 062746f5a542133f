/*
 * Keeps a container's ordered list of child features and converts it to and from XML. ReadXml
 * first passes the element to SingletonHolder2003.viu. It then appends one feature for each child
 * element whose name is either a built-in feature name or the name of a schema found by
 * FindRootStyles. After that it appends the features loaded from the source that each Data child
 * leads to. WriteXml emits the container element followed by each child's XML. Add, AddRange and
 * ReadXml share the children list and create it on first use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal abstract class ContainerNode : KmlFeature, IFeatureSet
	{
		/// <summary>
		/// A list of contained objects, including folders, placemarks etc.
		/// </summary>
		private List<KmlFeature> children;

		protected ContainerNode() : base()
		{
		}


		protected ContainerNode(KmlFeature b) : base(b)
		{
		}

		public System.Collections.Generic.IReadOnlyList<KmlFeature> Children
		{
			get
			{
				return children;
			}
		}

		/// <summary>
		/// Calls KmlFeature's ReadXml non-virtually, which skips this type's override and all child
		/// handling; WriteFeatureXml does the same for writing.
		/// </summary>
		internal void ReadFeatureXml(XElement element) => base.ReadXml(element);

		internal XElement WriteFeatureXml() => base.WriteXml();

		public void Add(KmlFeature feature)
		{
			// A null feature is ignored rather than stored, and no list is created for it.
			if (feature == null)
			{
				return;
			}
			List<KmlFeature> list = children;
			if (list == null)
			{
				children = list = SingletonHolder386.pqf();
			}
			SingletonHolder457.pvs(list, feature);
		}

		public void AddRange(System.Collections.Generic.IEnumerable<KmlFeature> features)
		{
			// A null sequence leaves the container unchanged.
			if (features == null)
			{
				return;
			}
			List<KmlFeature> list = children;
			if (list == null)
			{
				children = list = SingletonHolder386.pqf();
			}
			SingletonHolder0363.uwd(list, features);
		}


		protected internal override void ReadXml(System.Xml.Linq.XElement element)
		{
			SingletonHolder2003.viu(this, element);
			// When SingletonHolder1473.ves rejects the element, reading ends after viu and the
			// children stay as they were.
			if (!SingletonHolder1473.ves(element))
			{
				return;
			}
			List<Schema> schemas = FindRootStyles(this);
			IEnumerable<string> schemaNames = Enumerable.Select(schemas, (Schema schema) => SingletonHolder2103.vjo(schema));
			// Union merges the built-in names with the schema names and drops duplicate names
			// before the elements are selected.
			List<XElement> featureElements = Enumerable.ToList(SingletonHolder1483.veu(element, Enumerable.ToList(Enumerable.Union(KmlFeature.KnownNames, schemaNames))));
			List<KmlFeature> list;
			if ((list = children) == null)
			{
				list = children = SingletonHolder386.pqf();
			}
			List<XElement>.Enumerator enumerator = SingletonHolder1493.vew(featureElements);
			try
			{
				while (SingletonHolder1533.vfe(ref enumerator))
				{
					KmlFeature feature = SingletonHolder0423.uwp(SingletonHolder1503.vey(ref enumerator), this);
					// Children read here are appended after any already in the list, in element
					// order.
					SingletonHolder457.pvs(list, feature);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			// Second pass: each child named Data is read as a NetworkLink, and its source is
			// opened with a location derived from this container element.
			enumerator = SingletonHolder1493.vew(SingletonHolder1593.vfq(element, "Data").ToList());
			try
			{
				while (SingletonHolder1533.vfe(ref enumerator))
				{
					XElement linkElement = SingletonHolder1503.vey(ref enumerator);
					NetworkLink link = SingletonHolder2023.viy();
					SingletonHolder0393.uwj(link, linkElement);
					string location =
						SingletonHolder2053.vje(SingletonHolder2043.vjc(SingletonHolder2033.vja(element)));
					FileDownloader downloader = SourceOpener.ohr(SingletonHolder2073.vji(SingletonHolder2063.vjg(link)), cbh.qxo(location));
					try
					{
						if (SpatialReferenceStringChecker.nlx(SourceReader.oht(downloader)))
						{
							// This continue still runs the finally block below, so the downloader
							// is released whether or not the link is skipped.
							continue;
						}
						try
						{
							INamedCollection collection = SingletonHolder122.ovx(SingletonHolder121.ovv(), SourceReader.oht(downloader), false);
							SingletonHolder0363.uwd(list, SingletonHolder124.owb(collection));
						}
						catch (System.Net.WebException)
						{
							// Network failures reach the caller, while any other failure while
							// reading the linked source drops only that link and the loop moves
							// on.
							throw;
						}
						catch
						{
						}
					}
					finally
					{
						if (downloader != null)
						{
							EnumeratorDisposer.nfj(downloader);
						}
					}
				}
			}
			finally
			{
				enumerator.Dispose();
			}
		}


		protected internal override System.Xml.Linq.XElement WriteXml()
		{
			XElement result = SingletonHolder2083.vjk(this);
			// With no children, only the element from SingletonHolder2083.vjk is returned.
			if (children != null)
			{
				List<KmlFeature>.Enumerator enumerator = SingletonHolder0463.uwx(children);
				try
				{
					while (SingletonHolder0503.uxf(ref enumerator))
					{
						KmlFeature child = SingletonHolder0473.uwz(ref enumerator);
						// Children are written in list order.
						SingletonHolder0493.uxd(result, SingletonHolder0483.uxb(child));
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
