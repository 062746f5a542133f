/*
 * Models a KML Schema element: an optional name attribute, a parent attribute and a list of
 * SimpleField entries. ReadXml fills these from attributes and from SimpleField or
 * SimpleArrayField children, keeping only usable fields; WriteXml emits the attributes and then
 * each non-null field in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Schema : KmlObject
    {
        private const string nameProperty = "parent";

        private const string _nameAttribute = "name";

        internal const string SchemaElement = @"Schema";

        private string _parentUrl;

        private string _kmlNameTitle;

        /// <summary>
        /// Starts as an empty list so ReadXml can append to it; replacing it with null through the
        /// setter makes both ReadXml and WriteXml throw.
        /// </summary>
        private List<SimpleField> _schemaDatas = new List<SimpleField>();

        internal Schema()
        {}

        public Schema(string id) : base(id)
        {}

        internal string Parent
        {
            get => _parentUrl;
            set => _parentUrl = value;
        }

        public string Name
        {
            get => _kmlNameTitle;
            set => _kmlNameTitle = value;
        }

        public List<SimpleField> Fields
        {
            get => _schemaDatas;
            set => _schemaDatas = value;
        }

        protected override string ElementName => SchemaElement;

        protected internal override void ReadXml(XElement source)
        {
            SimpleField data = default;
            XElement sourceCopy = source;
            if (source is null == true)
            {
                throw new InvalidOperationException("Kein xml angegeben");
            }

            base.ReadXml(source);

            var nameAttribute = XmlHelper.TryGetAttribute(source, _nameAttribute);
            var nameProperty_0 = XmlHelper.TryGetAttribute(source, nameProperty);// the url of the parent 

            // A missing name attribute leaves Name untouched, while a missing parent attribute
            // below resets Parent to the empty string.
            if (nameAttribute is null == false)
            {
                Name = nameAttribute.GetValue() ?? string.Empty;
            }

            if (nameProperty_0 is null == false)
            {
                Parent = nameProperty_0.GetValue() ?? string.Empty;
            }
            else
            {
                Parent = string.Empty;
            }

            // Both field element kinds are gathered into one list before any is loaded.
            var list = sourceCopy.ChildElementsByName(new[] { SimpleField.SimpleFieldElementName, SimpleField.SimpleArrayFieldElementName }).ToList();

            XElement element;
            var enumerator = list.GetEnumerator();

            try
            {
                while (enumerator.MoveNext() == true)
                {
                    element = enumerator.Current;
                    data = new SimpleField();
                    data.LoadFromXml(element);
                    // Entries without a field type or a name are discarded; the rest are appended
                    // without clearing Fields first, so reading twice into the same instance adds
                    // them again.
                    if (data.FieldType != null && !data.Name.IsNullOrEmpty())
                    {
                        Fields.Add(data);
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        protected internal override XElement WriteXml()
        {
            var xml = base.WriteXml();

            if (!Name.IsNullOrEmpty())
            {
                xml.Add(new XAttribute(_nameAttribute, Name));
            }

            // Parent is always written, so it must be non-null: XAttribute rejects a null value,
            // and a Schema built in code has a null Parent until it is set or read.
            xml.Add(new XAttribute(nameProperty, Parent));

            var enumerator = Fields.GetEnumerator();
            try
            {
                while (enumerator.MoveNext() == true)
                {
                    var field = enumerator.Current;

                    // Null list entries are skipped rather than written.
                    if (field != null == true)
                    {
                        xml.Add(field.ToXml());
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }

            return xml;
        }
    }
}
