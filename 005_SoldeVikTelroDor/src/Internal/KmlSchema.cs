using System.Collections.Generic;
using System.Xml.Linq;
using System;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// This element contains the actual child schema with meta-data to store the typed data.
    /// </summary>
    internal sealed class KmlSchema : KmlObject
    {
        #region Constants

        private const string ParentAttribute = "parent";
        private const string NameAttribute = "name";

        /// <summary>
        /// Gets the tag of the element to which this object is mapped to in the XML representation
        /// of a KML document.
        /// </summary>
        internal const string ElementTag = "Schema";

        #endregion

        #region Fields

        private string _parent;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the schema.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the fields declared by the schema.
        /// </summary>
        public List<SimpleField> Fields { get; set; } = new();

        /// <inheritdoc />
        protected override string Tag => ElementTag;

        internal string Parent { get => _parent; set => _parent = value; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlSchema"/> class. 
        /// </summary>
        internal KmlSchema()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlSchema"/> class. 
        /// </summary>
        /// <param name="id">The <see cref="KmlObject.Id">Id</see> of the <see cref="KmlObject"/>.</param>
        public KmlSchema(string id): base(id)
        { }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected internal override void Parse(XElement element)
        {
            SimpleField kmlSimpleField = null;

            if (element == null)
                throw new ArgumentNullException(nameof(element));

            base.Parse(element);

            List<string> list = new() { SimpleField.ElementTag, SimpleField.GxElementTag };
            List<XElement> fields = element.AllElements(list).ToList();
            foreach (XElement item in fields)
            {
                kmlSimpleField = new();
                kmlSimpleField.ReadXml(item);
                if (kmlSimpleField.Type != null && !string.IsNullOrEmpty(kmlSimpleField.Name))
                {
                    this.Fields.Add(kmlSimpleField);
                }
            }

             XAttribute parentAttribute = element.Attribute(ParentAttribute);
             if (parentAttribute is not null)
                 Parent = parentAttribute.Value ?? string.Empty;
             
             XAttribute nameAttribute = element.Attribute(NameAttribute);
             Name = nameAttribute is not null ? nameAttribute.Value : string.Empty;
        }

        /// <inheritdoc />
        protected internal override XElement ToXml()
        {
            var element = base.ToXml();
            if (!string.IsNullOrEmpty(Parent))
                element.Add(new XAttribute(ParentAttribute, Parent));
            element.Add(new XAttribute(NameAttribute, Name));
            foreach (var item in Fields)
            {
                if (item != null)
                    element.Add(item.ToXElement());
            }

            return element;
        }
       #endregion 
    }
}
