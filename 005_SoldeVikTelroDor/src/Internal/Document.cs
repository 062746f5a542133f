/*
 * Models a KML Document container that keeps a list of schema definitions on top of the feature
 * handling it inherits from NodeContainer. Parse first reads every direct Schema child into Parts
 * and only then calls the base parse, so Parts is already filled when the base parse runs. ToXml
 * builds the base element and then appends each schema after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Represents a Document element.
    /// </summary>
    internal sealed class Document : NodeContainer
    {
        internal const string ElementTag = "Document";

        List<KmlSchema> _parts;

        /// <summary>
        /// Both constructors start Parts as an empty list, so it is not null until a caller assigns
        /// something else.
        /// </summary>
        public Document() : base()
        {
            Parts = new List<KmlSchema>();
        }
        internal Document(KmlFeature parent) : base(parent)
        {
            Parts = new List<KmlSchema>();
        }

        public List<KmlSchema> Parts
        {
            get { return _parts; }
            set { _parts = value; }
        }

        public override string? Path
        {
            // Path is empty for a document with no parent or whose parent has a null path, and is
            // the document's own Name otherwise.
            get { return (Parent == null || Parent.Path == null) ? "" : Name; }
        }

        protected override string Tag => "Document";

        protected internal override void Parse(XElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            var partElements = element.Elements(KmlXml.KmlNamespace + KmlSchema.ElementTag).ToList();
            // Parsing replaces any existing Parts instead of adding to them.
            Parts = new List<KmlSchema>(partElements.Count);

            foreach (var child in partElements)
            {
                var schema = new KmlSchema();
                schema.Parse(child);
                Parts.Add(schema);
            }

            base.Parse(element);
        }

        protected internal override XElement ToXml()
        {
            XElement el = base.ToXml();
            // The null check is needed because the public setter can assign null to Parts.
            if (Parts != null)
            {
                foreach (KmlSchema schema in Parts)
                    el.Add(schema.ToXml());
            }
            return el;
        }
    }
}
