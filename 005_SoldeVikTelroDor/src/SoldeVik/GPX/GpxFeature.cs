/*
 * Base type for GPX features: it holds the common metadata (name, description, comment, source,
 * type, links) and a flat list of extension values, and converts them to and from XML. The
 * reader-based constructor sizes the link array and picks the extension set. DeserializeLinks and
 * DeserializeExtensions then fill these from an element, and SerializeLinks and
 * SerializeExtensions write them back. Values, BasicFields and AdditionalFields each build a new
 * list on every call by joining the service, object and extension parts and skipping null parts.
 * Extension values are stored end to end, each extension taking as many slots as it has
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor;

namespace SoldeVik.GPX
{
    public abstract class GpxFeature : XToolsCoreObject, IGpxFeature
    {
        public abstract GpxFeatureType FeatureType { get; }

        private readonly GpxExtension[] _extensions;
        private object[] _values;

        private readonly GpxAttribute[] _attributesMainObject;
        private readonly GpxAttribute[] _attributesAdditionalObject;

        private int _id;
        private string _name;
        private string _description;
        private string _comment;
        private string _source;
        private string _type;
        private IList<Link> _links;

        private List<object> _extensionValues = new List<object>();
        private readonly List<GpxExtensionAttribute> _extensionAttributes = new List<GpxExtensionAttribute>();

        private readonly FieldInfo[] _attributeFieldsService = null;
        private object[] _additionalValues = null;

        public GpxFeature()
        {
            
        }

        /// <summary>
        /// Without a reader, links and extensions are empty arrays, so DeserializeLinks stores
        /// nothing and DeserializeExtensions adds nothing. With a reader, the link array gets
        /// reader.AttributeCount slots, all null until DeserializeLinks fills them.
        /// </summary>
        internal GpxFeature(GpxReader reader)
        {
            if (reader == null)
            {
                _links = new Link[0];
                _extensions = new GpxExtension[0];
            }
            else
            {
                _links = new Link[reader.AttributeCount];
                _extensions = reader.Extensions;
            }
            
        }

        #region Properties

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        protected abstract string ElementTag { get; }

        /// <summary>
        /// The object's attributes and values as ReadOnlyCollection.
        /// </summary>
        public virtual IReadOnlyList<object> Values
        {
            get
            {
                // The values come in this order: service, object, extension. The list is new on
                // each call, so adding to it does not change the feature.
                List<object> attributes = new List<object>();

                if (ServiceValues != null) attributes.AddRange(ServiceValues);
                if (ObjectValues != null) attributes.AddRange(ObjectValues);
                if (ExtensionValues != null) attributes.AddRange(ExtensionValues);
                return attributes;
            }
        }

        /// <summary>
        /// The object's attributes as a ReadOnlyCollection.
        /// </summary>
        public virtual IReadOnlyList<FieldInfo> BasicFields
        {
            get
            {
                List<FieldInfo> attributes = new List<FieldInfo>();
                
                if (ServiceFields != null) attributes.AddRange(ServiceFields);
                // Each GpxAttribute is turned into a FieldInfo through a cast. Additional
                // attributes are left out here and appear in AdditionalFields.
                if (ObjectMainAttributes != null) attributes.AddRange(ObjectMainAttributes.Select(a => (FieldInfo)a));

                return attributes;
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public IList<Link> Links
        {
            get { return _links; }
            set { _links = value; }
        }

        public virtual object[] ObjectValues 
        { 
            get => _values; 
            set => _values = value; 
        }
        public virtual GpxAttribute[] ObjectMainAttributes 
        { 
            get => _attributesMainObject; 
        }
        public virtual GpxAttribute[] ObjectAdditionalAttributes 
        { 
            get => _attributesAdditionalObject;
        }
        public List<object> ExtensionValues 
        { 
            get => _extensionValues; 
            set => _extensionValues = value; 
        }
        public List<GpxExtensionAttribute> ExtensionAttributes 
        { 
            get => _extensionAttributes; 
        }
        public virtual object[] ServiceValues 
        { 
            get => _additionalValues;
            set => _additionalValues = value;
        }
        public virtual FieldInfo[] ServiceFields
        { 
            get => _attributeFieldsService;
        }

        public virtual IReadOnlyList<FieldInfo> AdditionalFields
        {
            get
            {
                List<FieldInfo> addFields = new List<FieldInfo>();

                if (ObjectAdditionalAttributes != null) addFields.AddRange(ObjectAdditionalAttributes.Select(a => (FieldInfo)a));
                if (ExtensionAttributes != null) addFields.AddRange(ExtensionAttributes.Select(a => (FieldInfo)a));

                return addFields;
            }
        }

        #endregion

        public virtual XElement Serialize(XNamespace ns = null)
        {
            // The base version writes only BasicFields through GpxSerializer. Links and extensions
            // are written only by code that calls the protected helpers below.
            return GpxSerializer.SerializeElement(ns, BasicFields);
        }

        public virtual void Deserialize(XElement element)
        {}

        protected void SerializeLinks(XElement parent, XNamespace ns = null)
        {
            if (_links == null) return;
            foreach(Link l in _links.Where(l => l != null))
            {
                parent.Add(l.Serialize(ns));
            }
        }

        protected void DeserializeLinks(XElement element)
        {
            // Descendants matches link elements at any depth, not only direct children.
            List<XElement> links = element.Descendants(AttributeNames.Link).ToList();

            // Only as many links as the array has slots are stored. Example: 3 link elements and 2
            // slots store the first two and drop the third. With 1 element and 2 slots, slot 1
            // keeps its earlier value.
            int count = Math.Min(links.Count, this._links.Count);
            for (int i = 0; i < count; i++)
            {
                XElement e = links[i];

                Link link = new Link();
                link.Deserialize(e);
                this._links[i] = link;
            }

            // These are direct-child url and urlname elements, read apart from the link elements.
            string url = element.Element(AttributeNames.Url)?.Value;
            string urlName = element.Element(AttributeNames.UrlName)?.Value;

            // A non-blank url always goes into slot 0 and replaces any link stored there by the
            // loop above.
            if (!string.IsNullOrWhiteSpace(url))
            {
                Link link = new Link();
                link.Url = url;
                link.Text = urlName;
                this._links[0] = link;
            }

        }

        protected void SerializeExtensions(XElement parent)
        {
            // Nothing is written when there is no parent or there are no extension values.
            if (parent == null) return;
            if (_extensionValues == null) return;
            if (_extensionValues.Count == 0) return;

            XElement extensionsElement = new XElement("extensions");

            // Slices are taken in the order GetExtensions returns for this feature type. The
            // values only line up if this matches the order DeserializeExtensions read them in.
            GpxExtension[] extensions = GpxExtensionManager.GetExtensions(FeatureType);

            // skipIndex walks the flat value list. Example: extensions with 3 and 2 attributes get
            // slots 0 to 2 and 3 to 4. If the list runs out, Take returns fewer values, and an
            // extension left with none is skipped.
            int skipIndex = 0;
            for (int i = 0; i < extensions.Length; i++)
            {
                GpxExtension extension = extensions[i];

                int length = extension.Attributes.Length;
                var fieldValues = _extensionValues.Skip(skipIndex).Take(length).ToArray();

                if (fieldValues.Length > 0)
                {
                    // An extension whose values are all null gets no element.
                    if (fieldValues.Any(v => v != null))
                    {
                        var element = extension.Serialize(fieldValues);
                        extensionsElement.Add(element);
                    }
                }

                skipIndex += length;
            }

            // The extensions wrapper is only added when at least one child element was written
            // into it.
            if (extensionsElement.Descendants().Any())
            {
                parent.Add(extensionsElement);
            }
        }

        protected void DeserializeExtensions(XElement parent)
        {
            // element is null when parent is null or has no extensions child. Each extension's
            // CanDeserialize then decides how to handle that.
            XElement element = parent?.Element("extensions");
            if (_extensions == null) return;

            for (int i = 0; i < _extensions.Length; i++)
            {
                GpxExtension extension = _extensions[i];

                // Attributes are added for every extension, whether it could be read or not, so
                // ExtensionAttributes and ExtensionValues grow together. Each call appends again.
                _extensionAttributes.AddRange(extension.Attributes);

                bool canDeserialize = extension.CanDeserialize(element);
                if (canDeserialize)
                {
                    _extensionValues.AddRange(extension.ReadValues(element));
                }
                else
                {
                    // Null placeholders fill this extension's slots, so the values of later
                    // extensions stay at the offsets SerializeExtensions slices out.
                    _extensionValues.AddRange(new object[extension.Attributes.Length]);
                }
            }
        }

        /// <summary>
        /// These are the XML element names that DeserializeLinks looks up.
        /// </summary>
        public static class AttributeNames
        {
            public static readonly string Name = "name";
            public static readonly string Description = "desc";
            public static readonly string Comment = "cmt";
            public static readonly string Source = "src";
            public static readonly string Type = "type";
            public static readonly string Url = "url";
            public static readonly string UrlName = "urlname";
            public static readonly string Link = "link";
        }
    }
}
