using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// This object contains a reference to an external file.
	/// </summary>
	internal sealed class KmlLink : KmlObject
	{
		#region Constants

		private const string HrefElement = "href";

		/// <summary>
		/// Gets the tag of the element to which this object is mapped to in the XML representation
		/// of a KML document.
		/// </summary>
		internal const string ElementTag = "Link";

		internal const string UrlAttributeName = "Url";

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="KmlLink"/> class. 
		/// </summary>
		public KmlLink()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="KmlLink"/> class.
		/// </summary>
		/// <param name="id">The <see cref="KmlObject.Id">Id</see> of the <see cref="KmlObject"/>.</param>
		internal KmlLink(string id) : base(id)
		{}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the reference to the external file.
		/// </summary>
		internal string Href { get; set; }

		/// <inheritdoc />
		protected override string Tag => ElementTag;

		#endregion

		#region Methods

		/// <inheritdoc />
		protected internal override void Parse(XElement element)
		{
			if (element == null)
				throw new ArgumentNullException(nameof(element));

			base.Parse(element);

			Href = XmlExtensions2.GetString(element, HrefElement);
		}

		/// <inheritdoc />
		protected internal override XElement ToXml()
		{
			var element = base.ToXml();
			element.Add(new XElement(HrefElement, Href));
			return element;
		}

        #endregion
    }
}
