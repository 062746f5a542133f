using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Serves as the base class for objects which can be represented in
    /// the XML representation of a KML document and which have an
    /// identifier.
    /// </summary>
    /// <seealso cref="KmlFeature"/>
    /// <seealso cref="Style"/>
    internal abstract class KmlObject
    {
        #region Constants

        private const string IdAttribute = "id";

        #endregion

        #region Fields

        private string _id;
        private string _url;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the identifier of the object.
        /// </summary>
        public string Id
        {
            get => _id;
            set
            {
                _id = value;
                Url = "#" + value;
            }
        }

        /// <summary>
        /// Gets the URL that refers to this object within the file.
        /// </summary>
        public string Url { get => _url; private set => _url = value; }

        /// <summary>
        /// Gets the element identifier that specifies what type of KML element this is.
        /// </summary>
        protected abstract string Tag { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlObject"/> class.
        /// </summary>
        protected KmlObject()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlObject"/> class.
        /// </summary>
        /// <param name="id">The <see cref="KmlObject.Id">Id</see> of the <see cref="KmlObject"/>.</param>
        protected KmlObject(string id)
        {
            Id = id;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Creates a new identifier, unique within a document, for an object written to KML.
        /// </summary>
        internal static string NewId() => "ID_" + System.Guid.NewGuid().ToString("N");


        /// <summary>
        /// Initializes the current instance from a corresponding XML element. 
        /// </summary>
        /// <param name="element">An XML element representing a derivative
        /// of the <see cref="KmlObject"/> class.</param>
        protected internal virtual void Parse(XElement element)
        {
            var idAttribute = element.Attribute(IdAttribute);

            Id = (idAttribute != null) ? idAttribute.Value : string.Empty;
        }

        /// <summary>
        /// Creates the XML representation of the current instance.
        /// </summary>
        /// <returns>An <see cref="XElement"/> representing the object.</returns>
        protected internal virtual XElement ToXml()
        {
            var element = new XElement(this.Tag);
            if (!string.IsNullOrEmpty(Id))
                element.Add(new XAttribute(IdAttribute, Id));
            return element;
        }

        #endregion
    }
}
