/*
 * Provides an abstract base for GPX elements that keeps a feature's name, description, symbol and
 * attribute groups copied from a GpxWriteContext, and exposes them as column and value lists
 * through the GpxFeature interface. The constructor seeds three ItemHolder groups and a fixed-size
 * Extensions array with one empty slot per child attribute. ReadChildren later fills those slots
 * from XML, and WriteChildren emits the non-null ones. WriteValues appends each context template's
 * bindings to Entries and its values, or nulls, to a flat NodeList. ReadValues slices that list
 * back into per-template groups to build XML. Subclasses supply ElementName and FeatureType and
 * override ToXml and ReadXml to add content.
 */
namespace SoldeVik.TelroDor.Internal
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Base class for GPX elements
    /// </summary>
    public abstract class GpxElementBase : GpxFeature, IGpxSerializable
    {
        /// <summary>
        /// Element and attribute names read by this class; ReadChildren uses ChildName,
        /// FirstTextName and SecondTextName.
        /// </summary>
        public static class XmlNames
        {
            public static readonly string DefaultName;
            public static readonly string SecondaryName;
            public static readonly string TertiaryName;
            public static readonly string QuaternaryName;
            public static readonly string QuinaryName;
            public static readonly string FirstTextName;
            public static readonly string SecondTextName;
            public static readonly string ChildName;

            /// <summary>
            /// The static constructor assigns every name once before first use, and the fields are
            /// readonly afterwards.
            /// </summary>
            static XmlNames()
            {
                DefaultName = "loc";
                SecondaryName = "minx";
                TertiaryName = "miny";
                QuaternaryName = "maxx";
                QuinaryName = "maxy";
                FirstTextName = "index_table";
                SecondTextName = "tiles";
                ChildName = "index_name";
            }
        }


        /// <summary>
        /// Element templates taken over from the context.
        /// </summary>
        private readonly ElementTemplate[] _ElementTemplates;

        /// <summary>
        /// Basic attributes from the context; FirstItems and ChildElements read this group.
        /// </summary>
        private ItemHolder[] _PrimaryItems;

        /// <summary>
        /// Extended attributes; AllItems puts this group ahead of TertiaryItems.
        /// </summary>
        private ItemHolder[] _SecondaryItems;

        /// <summary>
        /// Child attributes; its length also fixes how many link slots Extensions gets.
        /// </summary>
        private ItemHolder[] _TertiaryItems;

        private int _Index;

        private string _Name;

        private string _Description;

        private string _Symbol;

        private string _Link;

        private string _Category;

        private IList<GpxLink> _Extensions;

        /// <summary>
        /// Values, Extras and NodeList are concatenated in that order by Nodes.
        /// </summary>
        private object[] _Values;

        private List<object> _NodeList;

        private List<ParameterBinding> _Entries;

        private object[] _Extras;

        private ColumnSpec[] _ElementArray;

        /// <summary>
        /// Gets the XML name of the element
        /// </summary>
        protected abstract string ElementName { get; }

        /// <summary>
        /// Gets the GPX feature type
        /// </summary>
        public abstract GpxFeatureType FeatureType { get; }

        /// <summary>
        /// Initializes a new instance of the GpxElementBase class.
        /// </summary>
        public GpxElementBase(GpxWriteContext featureClass)
        {
            // The context is the sole source of the initial state, so a null one is rejected
            // before anything is copied.
            if (!(featureClass != null)) { throw new System.ArgumentNullException("featureClass"); }

            Name = featureClass.Name;
            Description = featureClass.Description;
            Symbol = featureClass.Symbol;
            PrimaryItems = featureClass.BasicAttributes;
            SecondaryItems = featureClass.ExtendedAttributes;
            TertiaryItems = featureClass.ChildAttributes;

            // Extensions gets a GpxLink array of the same length with all slots null, so
            // ReadChildren can overwrite by index and WriteChildren skips unfilled slots; with no
            // child attributes it stays null and both methods return early.
            ItemHolder[] items = featureClass.ChildAttributes;
            if (items != null)
            {
                Extensions = new GpxLink[items.Length];
            }

            // Kept for WriteValues, which is the only method here that reads these templates.
            _ElementTemplates = featureClass.Templates;
        }

        internal ItemHolder[] PrimaryItems
        {
            get
            {
                return _PrimaryItems;
            }

            set
            {
                _PrimaryItems = value;
            }
        }

        internal ItemHolder[] SecondaryItems
        {
            get
            {
                return _SecondaryItems;
            }

            set
            {
                _SecondaryItems = value;
            }
        }

        internal ItemHolder[] TertiaryItems
        {
            get
            {
                return _TertiaryItems;
            }

            set
            {
                _TertiaryItems = value;
            }
        }

        /// <summary>
        /// Assumes both PrimaryItems and SecondaryItems are set; TertiaryItems is not counted.
        /// </summary>
        internal int TotalCount
        {
            get { return PrimaryItems.Length + SecondaryItems.Length; }
        }

        /// <summary>
        /// Looks up by ElementName in PrimaryItems first and only then in SecondaryItems, so if
        /// both hold "x", only the primary holder's column gets the new length. With no match, the
        /// call does nothing.
        /// </summary>
        internal void ApplyNamedItem(string componentValue, int radius)
        {
            var prop = PrimaryItems.FirstOrDefault(p => p.ElementName == componentValue) ?? SecondaryItems.FirstOrDefault(p => p.ElementName == componentValue);
            if (prop == null)
            {
                return;
            }

            prop.Column.Length = radius;
        }

        public int Index
        {
            get
            {
                return _Index;
            }

            set
            {
                _Index = value;
            }
        }

        /// <summary>
        /// Values, extras and node list in one list
        /// </summary>
        public virtual IReadOnlyList<object> Nodes
        {
            // Builds a new list on every call, so changing the result never changes the element;
            // null parts are skipped, and if all three are null the list is empty.
            get
            {
                List<object> nodes = new List<object>();

                if (Values != null)
                {
                    nodes.AddRange(Values);
                }

                if (Extras != null)
                {
                    nodes.AddRange(Extras);
                }

                if (NodeList != null)
                {
                    nodes.AddRange(NodeList);
                }

                return nodes;
            }
        }

        public virtual IReadOnlyList<ColumnSpec> ChildElements
        {
            // ElementArray columns come first, then one column per primary item, in array order.
            get
            {
                List<ColumnSpec> columns = new List<ColumnSpec>();

                if (ElementArray != null)
                {
                    columns.AddRange(ElementArray);
                }

                if (FirstItems != null)
                {
                    columns.AddRange(FirstItems.Select(i => i.Column));
                }

                return columns;
            }
        }

        public virtual IReadOnlyList<ColumnSpec> ExtraElements
        {
            // Columns of SecondaryItems and TertiaryItems, via AllItems, come first, then the
            // column of each entry that WriteValues added.
            get
            {
                List<ColumnSpec> columns = new List<ColumnSpec>();

                if (AllItems != null)
                {
                    columns.AddRange(AllItems.Select(i => i.Column));
                }

                if (Entries != null)
                {
                    columns.AddRange(Entries.Select(e => e.Column));
                }

                return columns;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }

            set
            {
                _Description = value;
            }
        }

        public string Comment { get; set; }

        public string Source { get; set; }

        public string Type { get; set; }

        public string Symbol
        {
            get
            {
                return _Symbol;
            }

            set
            {
                _Symbol = value;
            }
        }

        public string Link
        {
            get
            {
                return _Link;
            }

            set
            {
                _Link = value;
            }
        }

        public string Category
        {
            get
            {
                return _Category;
            }

            set
            {
                _Category = value;
            }
        }

        public IList<GpxLink> Extensions
        {
            get
            {
                return _Extensions;
            }

            set
            {
                _Extensions = value;
            }
        }

        public virtual object[] Values
        {
            get
            {
                return _Values;
            }

            set
            {
                _Values = value;
            }
        }

        /// <summary>
        /// Shortcut to <see cref="PrimaryItems"/>.
        /// </summary>
        public ItemHolder[] FirstItems
        {
            get
            {
                return PrimaryItems;
            }
        }

        /// <summary>
        /// <see cref="SecondaryItems"/> followed by <see cref="TertiaryItems"/>.
        /// </summary>
        public ItemHolder[] AllItems
        {
            get
            {
                // When there are no tertiary items, the SecondaryItems array itself is returned,
                // not a copy; otherwise a new concatenated array is built.
                ItemHolder[] propertyTypes = TertiaryItems;

                if (propertyTypes == null || propertyTypes.Length == 0)
                {
                    return SecondaryItems;
                }

                return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(SecondaryItems, propertyTypes));
            }
        }

        public List<object> NodeList
        {
            get
            {
                return _NodeList;
            }

            set
            {
                _NodeList = value;
            }
        }

        public List<ParameterBinding> Entries
        {
            get
            {
                return _Entries;
            }

            protected set
            {
                _Entries = value;
            }
        }

        public virtual object[] Extras
        {
            get
            {
                return _Extras;
            }

            set
            {
                _Extras = value;
            }
        }

        public ColumnSpec[] ElementArray
        {
            get
            {
                return _ElementArray;
            }

            set
            {
                _ElementArray = value;
            }
        }

        /// <summary>
        /// The interface members map onto this class: common columns are ChildElements, specific
        /// columns ExtraElements, attribute values Nodes, and the primary key is Index widened to
        /// long.
        /// </summary>
        IEnumerable<ColumnSpec> GpxFeature.GetCommonColumns() => ChildElements;

        IEnumerable<ColumnSpec> GpxFeature.GetSpecificColumns() => ExtraElements;

        IEnumerable<object> GpxFeature.GetAttributeValues() => Nodes;

        long GpxFeature.GetPrimaryKeyValue() => Index;

        /// <summary>
        /// Deserialization through the interface goes to ReadXml, which does nothing here until a
        /// subclass overrides it.
        /// </summary>
        void IGpxSerializable.FromXml(XElement element) => ReadXml(element);

        /// <summary>
        /// Returns an XML element that represents this object.
        /// </summary>
        public virtual XElement ToXml(XNamespace reference = null)
        {
            // Only creates the named element in the given namespace; overrides add content, for
            // example with WriteChildren and ReadValues.
            return XElementBuilder.Create(reference, ElementName);
        }

        /// <summary>
        /// Parses attributes from XML
        /// </summary>
        /// <param name="xElement">The element whose attributes are to be parsed</param>
        public virtual void ReadXml(XElement xElement)
        {
        }

        /// <summary>
        /// Writes the links as child elements.
        /// </summary>
        /// <param name="downstreamElement">The XML element that receives the links</param>
        protected void WriteChildren(XElement downstreamElement, XNamespace reference = null)
        {
            IList<GpxLink> links = Extensions;
            if (links == null)
            {
                return;
            }

            // Null slots, which are those ReadChildren did not reach, produce no element; the
            // others are written in slot order.
            foreach (GpxLink link in links.Where(l => l != null))
            {
                downstreamElement.Add(link.ToXml(reference));
            }
        }

        /// <summary>
        /// Reads the links from child elements.
        /// </summary>
        /// <param name="downstreamElement">Downstream XML element</param>
        protected void ReadChildren(XElement downstreamElement)
        {
            IList<GpxLink> links = Extensions;
            if (links == null)
            {
                return;
            }

            // Count is the fixed number of slots made in the constructor, which caps how many
            // links are read.
            int n = links.Count;
            if (n == 0)
            {
                return;
            }

            // Descendants matches at any depth, in document order. With 3 slots and 5 matching
            // elements, only the first 3 are read; with 2 matches, slot 2 keeps its previous
            // value.
            List<XElement> xLinks = downstreamElement.Descendants(XmlNames.ChildName).ToList();
            int count = System.Math.Min(xLinks.Count, n);

            for (int f = 0; f < count; f++)
            {
                XElement xLink = xLinks[f];
                GpxLink link = new GpxLink();
                link.FromXml(xLink);
                Extensions[f] = link;
            }

            // Unlike the links, these two names are looked up only among direct children.
            XElement xName = downstreamElement.Element(XmlNames.FirstTextName);
            string name = (xName == null) ? null : xName.Value;
            XElement xTable = downstreamElement.Element(XmlNames.SecondTextName);
            string tableName = (xTable == null) ? null : xTable.Value;

            // A non-empty FirstTextName value replaces whatever was parsed into slot 0, with Href
            // from that value and Text from SecondTextName, which may be null when that element is
            // absent.
            if (!string.IsNullOrEmpty(name))
            {
                GpxLink layer = new GpxLink();
                layer.Href = name;
                layer.Text = tableName;
                Extensions[0] = layer;
            }
        }

        /// <summary>
        /// Writes the non-empty value groups of the node list to XML.
        /// </summary>
        /// <param name="xElement">The XML element that receives the values</param>
        protected void ReadValues(XElement xElement)
        {
            if (xElement == null)
            {
                return;
            }

            List<object> nodes = NodeList;
            if (nodes == null || nodes.Count == 0)
            {
                return;
            }

            // The wrapper collects one child per template group and is attached only when at least
            // one group was written.
            XElement xLayerVisibility = new XElement("layerVisibility");

            // Grouping follows the categories for FeatureType, not the templates taken from the
            // context.
            ElementTemplate[] templates = FeatureHelpers.GetFeatureCategories(FeatureType);
            int offset = 0;

            for (var index = 0; index < templates.Length; index++)
            {
                ElementTemplate template = templates[index];
                int length = template.Bindings.Length;
                // Each template consumes as many values as it has bindings. With templates of 2
                // and 3 bindings and 5 nodes, the first gets nodes 0 to 1 and the second nodes 2
                // to 4; a shorter list yields fewer or no values for the later groups.
                object[] values = nodes.Skip(offset).Take(length).ToArray();

                // A group that is empty or all null is left out, but the offset still advances, so
                // later groups stay aligned.
                if (values.Length != 0 && values.Any(v => v != null))
                {
                    XElement xVisibility = template.BuildElement(values);
                    xLayerVisibility.Add(xVisibility);
                }

                offset += length;
            }

            if (xLayerVisibility.Elements().Any())
            {
                xElement.Add(xLayerVisibility);
            }
        }

        /// <summary>
        /// Fills the entries and the node list from XML.
        /// </summary>
        /// <param name="xElement">The XML element to be parsed</param>
        protected void WriteValues(XElement xElement)
        {
            // A null element leaves xLayers null, and that null is what HasMatch and GetArguments
            // receive.
            XElement xLayers = (xElement == null) ? null : xElement.Element("xLayers");

            ElementTemplate[] templates = _ElementTemplates;
            if (templates == null || _ElementTemplates.Length == 0)
            {
                return;
            }

            // Both lists are created together on first use; later calls append to the existing
            // lists rather than clearing them, so calling twice repeats every binding.
            if (Entries == null)
            {
                Entries = new List<ParameterBinding>();
                NodeList = new List<object>();
            }

            for (int k = 0; k < templates.Length; k++)
            {
                ElementTemplate template = templates[k];
                // Bindings are appended for every template whether or not its values are present.
                Entries.AddRange(template.Bindings);

                if (template.HasMatch(xLayers))
                {
                    NodeList.AddRange(template.GetArguments(xLayers));
                }
                else
                {
                    // A missing group is padded with one null per binding, so the next template's
                    // values start at the same offset its bindings do in Entries.
                    NodeList.AddRange(new object[template.Bindings.Length]);
                }
            }
        }
    }
}
