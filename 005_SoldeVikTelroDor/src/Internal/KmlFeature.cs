/*
 * Models a KML feature that reads its common child elements from an XElement and writes them back,
 * with a factory that turns an element into a concrete feature subtype. CreateFeature picks the
 * subtype by the element's local name, or by a schema found on the nearest enclosing Document, and
 * then calls Parse on the new object. Parse runs the base parse first, then fills simple values,
 * the address, styles, a time primitive, schema-driven data and extended data, in that order.
 * ToXml starts from the base element and appends the matching children, each under its own
 * condition. Parent links drive both Path and the upward search for schemas.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
	internal abstract class KmlFeature : KmlObject
	{
		/// <summary>
		/// Filled once by the static constructor with four decoded strings; every instance shares
		/// this one mutable list.
		/// </summary>
		internal static readonly List<string> ExcludedNames;

		private const string NameElement = "name";

		private const string VisibilityElement = "visibility";

		private const string OpenElement = "open";

		private const string AddressElement = "address";

		private const string AddressDetailsElement = "AddressDetails";

		private const string SnippetElement = "Snippet";

		private const string DescriptionElement = "description";

		private const string StyleUrlElement = "styleUrl";

		private const bool DefaultVisibility = true;

		private const bool DefaultOpen = false;

		private string name;

		private bool isVisible;

		private bool isOpen;

		private string address;

		private string snippet;

		private string description;

		private string styleUrl;

		private List<StyleSelector> fields;

		private KmlTimePrimitive point;

		private KmlFeature parent;

		private KmlSchema style;

		private List<SimpleData> timeSpans;

		private ExtendedDataSet extendedData;

		private List<SimpleArrayData> regions;

		/// <summary>
		/// Calls two helpers on the new instance, with false and then true, before any subclass
		/// constructor body runs.
		/// </summary>
		protected KmlFeature()
		{
			SelfHolder148.fjex(this, false);
			SelfHolder149.fjez(this, true);
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so both initial helper calls have already
		/// run when the parent is handed to fjfb.
		/// </summary>
		protected KmlFeature(KmlFeature parent) : this()
		{
			SelfHolder150.fjfb(this, parent);
		}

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

		public bool IsVisible
		{
			get
			{
				return isVisible;
			}
			set
			{
				isVisible = value;
			}
		}

		internal bool IsOpen
		{
			get
			{
				return isOpen;
			}
			set
			{
				isOpen = value;
			}
		}

		public string Address
		{
			get
			{
				return address;
			}
			set
			{
				address = value;
			}
		}

		public string Snippet
		{
			get
			{
				return snippet;
			}
			set
			{
				snippet = value;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		public string StyleUrl
		{
			get
			{
				return styleUrl;
			}
			set
			{
				styleUrl = value;
			}
		}

		public List<StyleSelector> Fields
		{
			get
			{
				return fields;
			}
			set
			{
				fields = value;
			}
		}

		public KmlTimePrimitive Point
		{
			get
			{
				return point;
			}
			set
			{
				point = value;
			}
		}

		public KmlFeature Parent
		{
			get
			{
				return parent;
			}
			set
			{
				parent = value;
			}
		}

		/// <summary>
		/// For a parent path P and this feature's own segment S (from fjfd), the result is Join2(P,
		/// separator, S). With no parent, or a parent whose path is null, S is returned alone. The
		/// parent lookup runs again inside the join, so it must return the same parent both times.
		/// </summary>
		public virtual string Path
		{
			get
			{
				KmlFeature parentFeature = SelfHolder124.fjdb(this);
				string parentPath;
				if (parentFeature != null)
				{
					parentPath = ExportVault.egwe(parentFeature);
				}
				else
				{
					parentPath = null;
				}
				if (parentPath != null)
				{
					return SingletonHolder1305.Join2(ExportVault.egwe(SelfHolder124.fjdb(this)), StringResourceDecoder.Decrypt("", 60292), SelfHolder151.fjfd(this));
				}
				return SelfHolder151.fjfd(this);
			}
		}

		internal KmlSchema Style
		{
			get
			{
				return style;
			}
			set
			{
				style = value;
			}
		}

		public List<SimpleData> TimeSpans
		{
			get
			{
				return timeSpans;
			}
			set
			{
				timeSpans = value;
			}
		}

		public ExtendedDataSet ExtendedData
		{
			get
			{
				return extendedData;
			}
			set
			{
				extendedData = value;
			}
		}

		internal List<SimpleArrayData> Regions
		{
			get
			{
				return regions;
			}
			set
			{
				regions = value;
			}
		}

		/// <summary>
		/// True only when both lookups return non-null; if either is null the result is false.
		/// </summary>
		public bool HasTimeSpans
		{
			get
			{
				return SelfHolder152.fjff(this) != null && SelfHolder153.fjfh(this) != null;
			}
		}

		/// <summary>
		/// A null data set gives false. A null schema-data list turns the count into a null int?
		/// before the comparison. For a list of 3 entries the count is 3 and 3 &gt; 0 holds, but
		/// the result also depends on the cqek check of the same nullable. The non-short-circuit
		/// &amp; evaluates both sides.
		/// </summary>
		public bool HasNumericData
		{
			get
			{
				ExtendedDataSet data = SelfHolder154.fjfj(this);
				if (data != null)
				{
					List<SchemaData> schemaData = SelfHolder136.fjdz(data);
					int? count = (schemaData != null) ? new int?(SelfHolder155.fjfl(schemaData)) : null;
					int minimum = 0;
					return InstanceHolder401.ebmu(ref count) > minimum & StaticInstanceHolder114.cqek(ref count);
				}
				return false;
			}
		}

		/// <summary>
		/// Same test as HasNumericData, but applied to the DataItem list of the extended data set
		/// instead of its schema data.
		/// </summary>
		public bool HasStringData
		{
			get
			{
				ExtendedDataSet data = SelfHolder154.fjfj(this);
				if (data != null)
				{
					List<DataItem> items = ImportResolver.eheo(data);
					int? count = (items != null) ? new int?(SelfHolder156.fjfn(items)) : null;
					int minimum = 0;
					return InstanceHolder401.ebmu(ref count) > minimum & StaticInstanceHolder114.cqek(ref count);
				}
				return false;
			}
		}

		/// <summary>
		/// Gathers texts depth-first in document order. A child with no element children adds its
		/// value unless the cnwv test on that value is true. A child with element children is
		/// recursed into, and its texts are appended in place. For
		/// &lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;c&gt;&lt;d&gt;y&lt;/d&gt;&lt;/c&gt;&lt;/a&gt; the
		/// result is [x, y].
		/// </summary>
		private static List<string> CollectTexts(XElement element)
		{
			List<string> list = Slot305.cpfm();
			IEnumerator<XElement> enumerator = SingletonHolder2856.cygc(SingletonHolder2846.cyga(element));
			try
			{
				while (SingletonHolder0944.cnnb(enumerator))
				{
					XElement child = SingletonHolder2866.cyge(enumerator);
					if (!SingletonHolder2215.cnwv(child.Value) && !child.HasElements)
					{
						Slot307.cpfq(list, child.Value);
					}
					if (child.HasElements)
					{
						InstanceHolder4618.cugw(list, CollectTexts(child));
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					SingletonHolder0954.cnnd(enumerator);
				}
			}
			return list;
		}

		protected internal override void Parse(XElement element)
		{
			// A null element is rejected with an exception before the base class parses anything.
			if (element == null)
			{
				throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 61470));
			}
			// Base parsing runs first, so inherited values are set before the feature-specific
			// ones below.
			base.Parse(element);
			SelfHolder158.fjfr(this, SelfHolder030.fivv(element, StringResourceDecoder.Decrypt("", 59927)));
			// The nullable result goes to cois together with true, and the outcome is stored
			// through fjez, the same helper the constructor calls with true.
			bool? visibility = SelfHolder027.fivp(element, StringResourceDecoder.Decrypt("", 60352));
			SelfHolder149.fjez(this, Slot009.cois(ref visibility, true));
			bool? open = SelfHolder027.fivp(element, StringResourceDecoder.Decrypt("", 57481));
			SelfHolder148.fjex(this, SingletonHolder0634.cnkr(ref open));
			SelfHolder159.fjft(this, SelfHolder030.fivv(element, StringResourceDecoder.Decrypt("", 60106)));
			// When the first address read fails the cnwv test, the address is reset to
			// string.Empty. If a details child exists, the address is rebuilt by joining that
			// child's collected texts with a decoded separator; with no details child it stays
			// empty.
			if (SingletonHolder2215.cnwv(SelfHolder160.fjfv(this)))
			{
				SelfHolder159.fjft(this, string.Empty);
				XElement addressDetails = SelfHolder009.fiuf(element, StringResourceDecoder.Decrypt("", 61183));
				if (addressDetails != null)
				{
					List<string> texts = CollectTexts(addressDetails);
					SelfHolder159.fjft(this, Slot087.coos(StringResourceDecoder.Decrypt("", 61927), texts));
				}
			}
			SelfHolder161.fjfx(this, SelfHolder030.fivv(element, StringResourceDecoder.Decrypt("", 58714)));
			SelfHolder162.fjfz(this, SelfHolder030.fivv(element, StringResourceDecoder.Decrypt("", 59368)));
			SelfHolder163.fjgb(this, SelfHolder030.fivv(element, StringResourceDecoder.Decrypt("", 59095)));
			// Materialized into a list because it is read twice: once for its first entry and once
			// for the conversion loop.
			List<XElement> styleElements = SelfHolder050.fixj(element, StyleSelector.SelectorTags).ToList();
			SelfHolder165.fjgf(this, SelfHolder164.fjgd(FirstValueSource.fija(styleElements)));
			List<XElement>.Enumerator styleEnumerator = SelfHolder051.fixl(styleElements);
			try
			{
				while (SelfHolder055.fixt(ref styleEnumerator))
				{
					// Elements that convert to null are skipped, so fewer selectors than elements
					// may be added.
					StyleSelector selector = AudioRouter.egjc(SelfHolder052.fixn(ref styleEnumerator));
					if (selector != null)
					{
						InstanceHolder4722.eeqs(SelfHolder166.fjgh(this), selector);
					}
				}
			}
			finally
			{
				styleEnumerator.Dispose();
			}
			// Only one time element is looked up. The value is stored only when that element is
			// found, so a missing element leaves the current value untouched.
			XElement timeElement = SelfHolder167.fjgj(element, KmlTimePrimitive.TimePrimitiveTags);
			if (timeElement != null)
			{
				SelfHolder169.fjgn(this, SelfHolder168.fjgl(timeElement));
			}
			// The target list is first replaced by a new one derived from the schema's field list.
			// For each field, a direct child named after the field becomes a SimpleData holding
			// that name and the child's text, and is appended. Fields with no matching child are
			// skipped.
			if (SelfHolder152.fjff(this) != null)
			{
				List<SimpleField> schemaFields = ImportBinder.ehfk(SelfHolder152.fjff(this));
				SelfHolder172.fjgt(this, SelfHolder171.fjgr(SelfHolder170.fjgp(schemaFields)));
				List<SimpleField>.Enumerator fieldEnumerator = SelfHolder173.fjgv(schemaFields);
				try
				{
					while (SelfHolder176.fjhb(ref fieldEnumerator))
					{
						SimpleField field = SelfHolder174.fjgx(ref fieldEnumerator);
						XElement valueElement = SelfHolder009.fiuf(element, NoticePlanner.ehnu(field));
						if (valueElement != null)
						{
							SimpleData data = OrderNavigator.ehps();
							OrderParser.ehpw(data, NoticePlanner.ehnu(field));
							OrderQueue.ehpy(data, valueElement.Value);
							SelfHolder175.fjgz(SelfHolder153.fjfh(this), data);
						}
					}
				}
				finally
				{
					fieldEnumerator.Dispose();
				}
			}
			// A fresh extended data set is created before it parses the element, so data from an
			// earlier parse is replaced, not merged.
			XElement extendedDataElement = SelfHolder009.fiuf(element, StringResourceDecoder.Decrypt("", 60198));
			if (extendedDataElement != null)
			{
				SelfHolder177.fjhd(this, NoticeCursor.ehoo());
				SelfHolder091.fjan(SelfHolder154.fjfj(this), extendedDataElement);
			}
		}

		protected internal override XElement ToXml()
		{
			// Starting from the base element puts the base children before the feature children,
			// which are appended below in this fixed order.
			XElement xelement = base.ToXml();
			if (!SingletonHolder2215.cnwv(SelfHolder151.fjfd(this)))
			{
				SingletonHolder3096.cyhy(xelement, SingletonHolder3046.cyho(SingletonHolder3246.cyjc(StringResourceDecoder.Decrypt("", 63168)), SelfHolder151.fjfd(this)));
			}
			// Written only when fjhf returns false; a true value produces no element.
			if (!SelfHolder178.fjhf(this))
			{
				SingletonHolder3096.cyhy(xelement, SingletonHolder3046.cyho(SingletonHolder3246.cyjc(StringResourceDecoder.Decrypt("", 57741)), SelfHolder178.fjhf(this)));
			}
			// The opposite case: this element is written only when fjhh returns true.
			if (SelfHolder179.fjhh(this))
			{
				SingletonHolder3096.cyhy(xelement, SingletonHolder3046.cyho(SingletonHolder3246.cyjc(StringResourceDecoder.Decrypt("", 59764)), SelfHolder179.fjhh(this)));
			}
			if (!SingletonHolder2215.cnwv(SelfHolder160.fjfv(this)))
			{
				SingletonHolder3096.cyhy(xelement, SingletonHolder3046.cyho(SingletonHolder3246.cyjc(StringResourceDecoder.Decrypt("", 59062)), SelfHolder160.fjfv(this)));
			}
			// Appended unconditionally, even when its value is null or empty.
			SingletonHolder3096.cyhy(xelement, SingletonHolder3046.cyho(SingletonHolder3246.cyjc(StringResourceDecoder.Decrypt("", 61031)), SelfHolder180.fjhj(this)));
			if (!SingletonHolder2215.cnwv(SelfHolder181.fjhl(this)))
			{
				SingletonHolder3096.cyhy(xelement, SingletonHolder3046.cyho(SingletonHolder3246.cyjc(StringResourceDecoder.Decrypt("", 59964)), SelfHolder181.fjhl(this)));
			}
			if (!SingletonHolder2215.cnwv(SelfHolder182.fjhn(this)))
			{
				SingletonHolder3096.cyhy(xelement, SingletonHolder3046.cyho(SingletonHolder3246.cyjc(StringResourceDecoder.Decrypt("", 58937)), SelfHolder182.fjhn(this)));
			}
			if (SelfHolder166.fjgh(this) != null)
			{
				List<StyleSelector>.Enumerator styleEnumerator = SelfHolder183.fjhp(SelfHolder166.fjgh(this));
				try
				{
					while (SelfHolder185.fjht(ref styleEnumerator))
					{
						StyleSelector selector = SelfHolder184.fjhr(ref styleEnumerator);
						SingletonHolder3096.cyhy(xelement, IconWriter.firz(selector));
					}
				}
				finally
				{
					styleEnumerator.Dispose();
				}
			}
			KmlTimePrimitive timePrimitive = SelfHolder186.fjhv(this);
			if (timePrimitive != null)
			{
				SingletonHolder3096.cyhy(xelement, IconWriter.firz(timePrimitive));
			}
			// SimpleData entries are written only when fjhx holds, and each one is built by fjid
			// rather than by the writer used for styles and the time primitive.
			if (SelfHolder187.fjhx(this))
			{
				List<SimpleData>.Enumerator dataEnumerator = SelfHolder188.fjhz(SelfHolder153.fjfh(this));
				try
				{
					while (SelfHolder191.fjif(ref dataEnumerator))
					{
						SimpleData data = SelfHolder189.fjib(ref dataEnumerator);
						SingletonHolder3096.cyhy(xelement, SelfHolder190.fjid(data));
					}
				}
				finally
				{
					dataEnumerator.Dispose();
				}
			}
			// Extended data is appended once if either check passes; when both fail, nothing is
			// written, even if a set exists.
			if (SelfHolder192.fjih(this) || SelfHolder193.fjij(this))
			{
				SingletonHolder3096.cyhy(xelement, SelfHolder097.fjaz(SelfHolder154.fjfj(this)));
			}
			return xelement;
		}

		/// <summary>
		/// Climbs from the given feature through egwc until it reaches a Document, then returns
		/// that Document's result from eemy. If the chain reaches null first, the fallback from
		/// fjcx is returned instead. The starting feature is tested first, so a Document returns
		/// its own result.
		/// </summary>
		protected static List<KmlSchema> CollectStyles(KmlFeature feature)
		{
			Document document = feature as Document;
			while (document == null)
			{
				feature = ExportThrottle.egwc(feature);
				if (feature == null)
				{
					return SelfHolder122.fjcx();
				}
				document = feature as Document;
			}
			return InstanceHolder4232.eemy(document);
		}

		/// <summary>
		/// The element must not be null, because its Name is read before any check.
		/// </summary>
		internal static KmlFeature CreateFeature(XElement element, KmlFeature parent)
		{
			KmlFeature feature = null;
			if (element.Name.LocalName == StringResourceDecoder.Decrypt("", 59745))
			{
				feature = SelfHolder194.fjil(parent);
			}
			else if (element.Name.LocalName == StringResourceDecoder.Decrypt("", 61955))
			{
				feature = SelfHolder195.fjin(parent);
			}
			else if (element.Name.LocalName == StringResourceDecoder.Decrypt("", 62794))
			{
				feature = SelfHolder196.fjip(parent);
			}
			else if (element.Name.LocalName == StringResourceDecoder.Decrypt("", 60992))
			{
				feature = SelfHolder197.fjir(parent);
			}
			else if (parent != null)
			{
				// Fallback for any other tag, and only when there is a parent: the schemas
				// gathered from the nearest Document are searched for one whose fjbr value equals
				// the local name.
				List<KmlSchema> list = CollectStyles(parent);
				if (list != null)
				{
					if (ImportProvider.eheq(list) > 0)
					{
						List<KmlSchema>.Enumerator enumerator = ImportMapper.ehes(list);
						try
						{
							while (ImportSession.ehey(ref enumerator))
							{
								KmlSchema schema = ImportPlanner.eheu(ref enumerator);
								// The first schema with a matching name decides the outcome. Its
								// fjit value is compared with the same four decoded names, and if
								// none matches, the loop still stops with no feature. Only the
								// third case also attaches the schema to the new placemark.
								if (element.Name.LocalName == SelfHolder106.fjbr(schema))
								{
									if (Slot068.cong(SelfHolder198.fjit(schema), StringResourceDecoder.Decrypt("", 59745)))
									{
										feature = SelfHolder194.fjil(parent);
										break;
									}
									if (Slot068.cong(SelfHolder198.fjit(schema), StringResourceDecoder.Decrypt("", 61955)))
									{
										feature = SelfHolder195.fjin(parent);
										break;
									}
									if (Slot068.cong(SelfHolder198.fjit(schema), StringResourceDecoder.Decrypt("", 62794)))
									{
										KmlPlacemark placemark = SelfHolder196.fjip(parent);
										SelfHolder199.fjiv(placemark, schema);
										feature = placemark;
										break;
									}
									if (!Slot068.cong(SelfHolder198.fjit(schema), StringResourceDecoder.Decrypt("", 60992)))
									{
										break;
									}
									feature = SelfHolder197.fjir(parent);
									break;
								}
							}
						}
						finally
						{
							enumerator.Dispose();
						}
					}
				}
			}
			// Unrecognized tags return null without parsing. A newly created feature is parsed at
			// once, so callers receive it already populated.
			if (feature != null)
			{
				feature.Parse(element);
			}
			return feature;
		}

		/// <summary>
		/// Runs once, before the type is first used; the list is created with capacity four and
		/// holds four decoded entries.
		/// </summary>
		static KmlFeature()
		{
			ExcludedNames = new List<string>(4)
			{
				StringResourceDecoder.Decrypt("", 59627),
				StringResourceDecoder.Decrypt("", 59885),
				StringResourceDecoder.Decrypt("", 62024),
				StringResourceDecoder.Decrypt("", 60050)
			};
		}
	}
}
