/*
 * Builds a GPX feature record from a GpxContext and moves its links, values and extension
 * attributes to and from XML. The constructor rejects a null context, then hands the context to a
 * fixed sequence of helper calls that fill the record and keeps the context's extension items for
 * later. Values, BasicFields and ExtensionFields each build a new list by appending whichever of
 * their sources are non-null, in a fixed order. Subclasses supply the element tag and feature
 * type, and override ToXml and FromXml, whose base versions only create a bare element or do
 * nothing, calling the protected write and read helpers as they need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class GpxFeatureBase : IGpxFeatureRecord, IXmlSerializable2
    {
        /// <summary>
        /// Element and attribute names used when reading and writing XML; each is resolved once and
        /// is read-only afterwards.
        /// </summary>
        public static class GpxFeatureNames
        { public static readonly string Name;
          public static readonly string Description;
          public static readonly string StyleName;
          public static readonly string IconName;
          public static readonly string Type;
          public static readonly string Url;
          public static readonly string UrlName;
          public static readonly string LinkElementName;
          /// <summary>
          /// Runs before the first access to any of these fields, so every name is set before
          /// ReadLinkElements or another reader looks it up.
          /// </summary>
          static GpxFeatureNames()
          { GpxFeatureNames.Name = StringResourceDecoder.Decrypt(nameof(GpxFeatureNames.Name), 59893);
            GpxFeatureNames.Description = StringResourceDecoder.Decrypt(nameof(GpxFeatureNames.Description), 57845);
            GpxFeatureNames.StyleName = StringResourceDecoder.Decrypt(nameof(GpxFeatureNames.StyleName), 59690);
            GpxFeatureNames.IconName = StringResourceDecoder.Decrypt(nameof(GpxFeatureNames.IconName), 60118);
            GpxFeatureNames.Type = StringResourceDecoder.Decrypt(nameof(GpxFeatureNames.Type), 57370);
            GpxFeatureNames.Url = StringResourceDecoder.Decrypt(nameof(GpxFeatureNames.Url), 60379);
            GpxFeatureNames.UrlName = StringResourceDecoder.Decrypt(nameof(GpxFeatureNames.UrlName), 60912);
            GpxFeatureNames.LinkElementName = StringResourceDecoder.Decrypt(nameof(GpxFeatureNames.LinkElementName), 63682);
          }
        }

        /// <summary>
        /// Set once by the constructor and read only by ReadAttributes, which returns without
        /// changes when this is null or empty.
        /// </summary>
        private readonly ExtensionItemBase[] extensionItems;          
        
        /// <summary>
        /// The shown methods do not read these three arrays directly; they pass the record to the
        /// attribute source helpers instead.
        /// </summary>
        private LayerInfo[] primaryAttributes;
        private LayerInfo[] secondaryAttributes;
        private LayerInfo[] tertiaryAttributes;

        /// <summary>
        /// Backs both Position and the explicit IGpxFeatureRecord.ObjectId, so writing either
        /// changes the other.
        /// </summary>
        private int position;

        private string name;
        private string description;
        private string summary;
        private string caption;
        private string type; 
        private IList<Link2> elements;
        
        private object[] data; 
        private List<object> extensionValues;
        private List<ValueConverter> extensionAttributes;

        private object[] metadata;
        private AttributeDescriptor[] columns;

        /// <summary>
        /// The helper calls run in this order, each taking this record and a value read from the
        /// context; a null context throws before any of them run.
        /// </summary>
        public GpxFeatureBase(GpxContext context)
        {
            if (context == null) throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt(nameof(context), 61764));
            FeatureRegistry.fihc(this, RegistrationSource.fiha(context));
            ChildAssigner.fihg(this, ChildReader.fihe(context));
            ExtraAssigner.fihk(this, ExtraReader.fihi(context));
            FieldWriter.fihm(this, ValueReader.fhte(context));

            // The context values are read a second time only to size the element array, with one
            // empty Link2 slot per value; when they are null no array is passed.
            LayerInfo[] values = ValueReader.fhte(context);
            if (values != null) ElementsAssigner.fiho(this, new Link2[values.Length]);

            extensionItems = ElementsReader.fihq(context);
        }

        protected abstract string ElementTag { get; }
        public abstract GpxFeatureType FeatureType { get; }
        
        internal LayerInfo[] PrimaryAttributes { get { return primaryAttributes; } set { primaryAttributes = value; } }
        internal LayerInfo[] SecondaryAttributes { get { return secondaryAttributes; } set { secondaryAttributes = value; } }
        internal LayerInfo[] TertiaryAttributes { get { return tertiaryAttributes; } set { tertiaryAttributes = value; } }
        /// <summary>
        /// The sum of the two attribute source lengths; neither source may be null here, or the
        /// access throws NullReferenceException.
        /// </summary>
        internal int AttributesLength { get { return PrimaryAttributeSource.fihs(this).Length + SecondaryAttributeSource.fihu(this).Length; } }

        /// <summary>
        /// Looks up the name in the first attribute source, then in the second, and stops at the
        /// first match, so a name found in both is set in the first. An unknown name returns
        /// without any effect.
        /// </summary>
        internal void SetAttributeValue(string attributeName, int value)
        {
            LayerInfo attribute = PrimaryAttributeSource.fihs(this).FirstOrDefault(item => SingletonHolder2835.cobp(SingletonHolder0452.ekwg(item), attributeName));
            if (attribute == null) attribute = SecondaryAttributeSource.fihu(this).FirstOrDefault(item => SingletonHolder2835.cobp(SingletonHolder0452.ekwg(item), attributeName));
            if (attribute == null) return;

            ValueWriter.fhti(SingletonHolder0482.ekwm(attribute), value);
        }

        public int Position { get { return position; } set { position = value; } }
        /// <summary>
        /// Explicit interface mapping onto Position, so the record's id and its position are one
        /// value.
        /// </summary>
        int IGpxFeatureRecord.ObjectId { get => Position; set => Position = value; }

        // The id of the route or track a point belongs to.
        public int SourceId { get; set; }

        /// <summary>
        /// Builds a new list on every call and appends the three value sources in this order,
        /// skipping any that are null.
        /// </summary>
        public virtual IReadOnlyList<object> Values
        {
            get
            {
                List<object> result = ListFactory2.drve();
                if (ValueSource.fihy(this) != null) ListAppender2.drvi(result, ValueSource.fihy(this));
                if (ValueListSource.fiia(this) != null) ListAppender2.drvi(result, ValueListSource.fiia(this));
                if (ValueListHolder.fiic(this) != null) ListAppender2.drvi(result, ValueListHolder.fiic(this));
                return result;
            }
        }

        /// <summary>
        /// The first source is appended as it stands, while each item of the second is mapped
        /// through SingletonHolder0482.ekwm before it is appended.
        /// </summary>
        public virtual IReadOnlyList<AttributeDescriptor> BasicFields
        {
            get
            {
                List<AttributeDescriptor> result = FieldListFactory.fhpw();
                if (BasicFieldSource.fiie(this) != null) FieldListAppender.fhqc(result, BasicFieldSource.fiie(this));
                if (AttributeFieldSource.fiig(this) != null) FieldListAppender.fhqc(result, AttributeFieldSource.fiig(this).Select(item => SingletonHolder0482.ekwm(item)));
                return result;
            }
        }

        /// <summary>
        /// Both sources are mapped item by item through SingletonHolder0482.ekwm, and a null source
        /// is skipped.
        /// </summary>
        public virtual IReadOnlyList<AttributeDescriptor> ExtensionFields
        {
            get
            {
                List<AttributeDescriptor> result = FieldListFactory.fhpw();
                if (FieldSource.fiii(this) != null) FieldListAppender.fhqc(result, FieldSource.fiii(this).Select(item => SingletonHolder0482.ekwm(item)));
                if (FieldListSource2.fiik(this) != null) FieldListAppender.fhqc(result, FieldListSource2.fiik(this).Select(item => SingletonHolder0482.ekwm(item)));
                return result;
            }
        }

        IReadOnlyList<AttributeDescriptor> IGpxFeatureRecord.ExtendedFields => ExtensionFields;

        public string Name { get { return name; } set { name = value; } }
        public string Description { get { return description; } set { description = value; } }
        public string Summary { get { return summary; } set { summary = value; } }
        public string Caption { get { return caption; } set { caption = value; } }
        public string Type { get { return type; } set { type = value; } }
        public IList<Link2> Elements { get { return elements; } set { elements = value; } }
        public virtual object[] Data { get { return data; } set { data = value; } }

        /// <summary>
        /// The same source that SetAttributeValue searches first.
        /// </summary>
        public LayerInfo[] Attributes { get { return PrimaryAttributeSource.fihs(this); } }

        /// <summary>
        /// When the fallback source is null or empty this returns the second attribute source
        /// itself; otherwise Concat and ToArray build a new array with the second source's entries
        /// followed by the fallback's.
        /// </summary>
        public LayerInfo[] AllAttributes
        {
            get
            {
                var extra = AttributeSourceFallback.fiim(this);
                if (extra == null || extra.Length == 0) return SecondaryAttributeSource.fihu(this);
                return SecondaryAttributeSource.fihu(this).Concat(extra).ToArray();
            }
        }

        public List<object> ExtensionValues { get { return extensionValues; } set { extensionValues = value; } }
        public List<ValueConverter> ExtensionAttributes { get { return extensionAttributes; } set { extensionAttributes = value; } }

        public virtual object[] Metadata { get { return metadata; } set { metadata = value; } }
        public AttributeDescriptor[] Columns { get { return columns; } set { columns = value; } }
        /// <summary>
        /// The namespace may be null; only an element carrying ElementTag is created, with no
        /// content.
        /// </summary>
        public virtual XElement ToXml(XNamespace ns = null) { return ElementFactory.fhya(ns, ElementTag); }
        /// <summary>
        /// Does nothing here; subclasses that read XML override it.
        /// </summary>
        public virtual void FromXml(XElement node) { }

        /// <summary>
        /// Skips null links and appends one child per remaining link, built with the given
        /// namespace. The finally block disposes the enumerator even when building a child throws.
        /// </summary>
        protected void WriteChildElements(XElement element, XNamespace ns = null)
        {
            var links = ChildItemsLoader.fiiq(this);
            if (links == null) return;

            IEnumerator<Link2> enumerator = EnumeratorSource.fiis(links.Where(item => item != null));
            try
            {
                while (SingletonHolder0944.cnnb(enumerator))
                {
                    var link = EnumeratorCurrent.fiiu(enumerator);
                    SingletonHolder3096.cyhy(element, ElementBuilder.fiiw(link, ns));
                }
            }
            finally
            {
                if (enumerator != null) SingletonHolder0954.cnnd(enumerator);
            }
        }

        /// <summary>
        /// Returns early when the record has no link list or its count is zero. Otherwise each
        /// matching child element is read into a new link and stored at its index, up to the limit
        /// computed from the elements and the count.
        /// </summary>
        protected void ReadLinkElements(XElement element)
        {
            var links = ChildItemsLoader.fiiq(this);
            if (links == null) return;

            var count = ChildItemsCounter.fiiy(links);
            if (count == 0) return;

            var linkElements = ElementSelector.fhsw(element, GpxFeatureBase.GpxFeatureNames.LinkElementName).ToList();
            var limit = StaticHolder1802.czkw(FirstValueSource.fija(linkElements), count);

            for (var index = 0; index < limit; index++)
            {
                var linkElement = ValueAtSource.fijc(linkElements, index);
                var link = GeqFactory.ekse();
                FieldSetter.figi(link, linkElement);
                ElementAdder.fije(ChildItemsLoader.fiiq(this), index, link);
            }

            XElement urlElement = ElementLookup.fhoc(element, GpxFeatureBase.GpxFeatureNames.Url);
            // A missing element gives a null url or name instead of throwing.
            string url = urlElement == null ? null : SingletonHolder3156.cyik(urlElement);
            XElement urlNameElement = ElementLookup.fhoc(element, GpxFeatureBase.GpxFeatureNames.UrlName);
            string urlName = urlNameElement == null ? null : SingletonHolder3156.cyik(urlNameElement);

            // When the url test passes, no url link is added; otherwise the new link is stored at
            // index 0, after the loop has filled the indexes.
            if (SingletonHolder2215.cnwv(url)) return;

            var urlLink = GeqFactory.ekse();
            LinkUrlSetter.fhuq(urlLink, url);
            LinkTextSetter.fhus(urlLink, urlName);
            ElementAdder.fije(ChildItemsLoader.fiiq(this), 0, urlLink);
        }

        /// <summary>
        /// Splits the stored values into consecutive slices, one per item, each as long as the
        /// item's field array, and appends one value element per slice that holds at least one
        /// non-null value. For example, with item lengths 2 and 3 the first slice takes values 0 to
        /// 1 and the second takes values 2 to 4.
        /// </summary>
        protected void ReadValues(XElement element)
        {
            if (element == null) return;

            var values = ValueListHolder.fiic(this);
            if (values == null || CacheMonitor.egoq(values) == 0) return;

            var container = ElementCreator.fhou(StringResourceDecoder.Decrypt("", 59062));
            var items = SingletonHolder0412.ekvy(ChildNodeSource.fhqm(this));

            var offset = 0;
            for (var index = 0; index < items.Length; index++)
            {
                var item = items[index];
                var length = SingletonHolder0542.ekwy(item).Length;
                var slice = values.Skip(offset).Take(length).ToArray();

                if (slice.Length != 0 && slice.Any(value => value != null))
                {
                    var valueElement = ValueBuilder.fijg(item, slice);
                    SingletonHolder3096.cyhy(container, valueElement);
                }

                // Advances even for a skipped slice, so later items keep their alignment with the
                // values.
                offset += length;
            }

            // The container is attached only when at least one child was added to it, so empty
            // value sets write nothing.
            if (!SingletonHolder2846.cyga(container).Any()) return;

            SingletonHolder3096.cyhy(element, container);
        }

        /// <summary>
        /// The attributes element is looked up only for a non-null element and may still be null
        /// when it is passed to the filter below. When the field list is missing, a new field list
        /// and value list are created together.
        /// </summary>
        protected void ReadAttributes(XElement element)
        {
            var attributesElement = element == null ? default(XElement) : ElementLookup.fhoc(element, StringResourceDecoder.Decrypt("", 57684));
            if (extensionItems == null || extensionItems.Length == 0) return;

            if (FieldListSource2.fiik(this) == null)
            {
                FieldListSetter.fijk(this, FieldListFactory2.fiji());
                ValueListSetter.fijm(this, ListFactory2.drve());
            }

            var items = extensionItems;
            for (var index = 0; index < items.Length; index++)
            {
                var item = items[index];
                // The item's fields are passed to FieldValueSetter.fijo whether or not a value is
                // found for it.
                FieldValueSetter.fijo(FieldListSource2.fiik(this), SingletonHolder0542.ekwy(item));

                if (AttributeFilter2.fieu(item, attributesElement))
                    ListAppender2.drvi(ValueListHolder.fiic(this), ValueFetcher.fijq(item, attributesElement));
                else
                    ListAppender2.drvi(ValueListHolder.fiic(this), new object[SingletonHolder0542.ekwy(item).Length]);
            }
        }

        /// <summary>
        /// Static delegate fields whose signatures match the mapping and null-filter lambdas used
        /// above, with a single Instance created by DelegateCacheFactory5.fijs.
        /// </summary>
        [Serializable]
        internal sealed class DelegateCache
        { public static readonly GpxFeatureBase.DelegateCache Instance = DelegateCacheFactory5.fijs();
          public static Func<LayerInfo, AttributeDescriptor> AttributeToField;
          public static Func<LayerInfo, AttributeDescriptor> FeatureAttributeToField;
          public static Func<ValueConverter, AttributeDescriptor> ExtensionAttributeToField;
          public static Func<Link2, bool> NonNullElementFilter;
          public static Func<object, bool> NonNullValueFilter;
        }

        /// <summary>
        /// Holds the name to compare, set through targetName before either method is called. Both
        /// methods have the same body as the lookup lambda in SetAttributeValue.
        /// </summary>
        internal sealed class NameMatcher
        { public string targetName;
          public NameMatcher()  {}
          
          internal bool MatchesName(LayerInfo layer) { return SingletonHolder2835.cobp(SingletonHolder0452.ekwg(layer), targetName); }
          internal bool MatchesNameAlt(LayerInfo layer) { return SingletonHolder2835.cobp(SingletonHolder0452.ekwg(layer), targetName); }
        }
    }
}
