using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
    /// Defines a mapping of the key-value type. Represents a single <see cref="State"/> (either Normal or Highlight)
    /// in the mapping and references a Style by <see cref="StyleUrl"/> or describes the style inline.
    /// </summary>
    internal sealed class KmlStyleMapPair : KmlObject
	{
		#region Constants
		
		private const string KeyAttribute = "key";
		private const string StyleUrlElement = "styleUrl";
		private const StyleState DefaultState = StyleState.Normal;

		/// <summary>
		/// Gets the tag of the element to which this object is mapped to in the XML representation
		/// of a KML document.
		/// </summary>
		internal const string ElementTag = "Pair";

		#endregion
		
		#region Fields
		
		private static readonly Dictionary<StyleState, string> Keys = new() {
            {StyleState.Normal, "normal"},
            {StyleState.Highlight, "highlight"}
        };

        #endregion

        #region Properties

		/// <summary>
		/// Gets or sets the key option for the <see cref="KmlStyleMapPair"/>.
        /// </summary>
        public StyleState State { get; set; }

		/// <summary>
		/// Gets or sets the URL of the referenced style.
		/// </summary>
		public string StyleUrl { get; set; }

		/// <summary>
		/// Gets or sets the inline style of the displayed feature.
		/// </summary>
		public Style Style { get; set; }

		/// <inheritdoc />
		protected override string Tag => ElementTag;

		#endregion
		
		#region Constructor

		/// <summary>
        /// Initializes a new instance of the <see cref="KmlStyleMapPair"/> class. 
        /// </summary>
        public KmlStyleMapPair()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="KmlStyleMapPair"/> class. 
		/// </summary>
		/// <param name="id">The <see cref="KmlObject.Id">Id</see> of the <see cref="KmlObject"/>.</param>
		internal KmlStyleMapPair(string id) : base(id)
		{}

		#endregion
		
		#region Methods

		/// <inheritdoc />
		protected internal override void Parse(XElement element)
		{
			if (element == null)
				throw new ArgumentNullException(nameof(element));

			base.Parse(element);

			string key = XmlExtensions2.GetString(element, KeyAttribute);
			State = XmlExtensions2.FindKeyByValue(Keys, key, DefaultState);
			StyleUrl = XmlExtensions2.GetString(element, StyleUrlElement);
			Style = XmlExtensions2.GetValue<Style>(element, Style.ElementTag);

			if (string.IsNullOrEmpty(StyleUrl) && (Style is null))
				throw new KmlValidationException();
        }

		/// <inheritdoc />
		protected internal override XElement ToXml()
		{
			var element = base.ToXml();
			if (string.IsNullOrEmpty(StyleUrl) && (Style is null))
				throw new KmlValidationException();
			element.Add(new XElement(KeyAttribute, Keys[State]));
			if (!string.IsNullOrEmpty(StyleUrl))
				element.Add(new XElement(StyleUrlElement, StyleUrl));
			if (Style != null)
				element.Add(Style.ToXml());
			return element;
		}

		#endregion

		/// <summary>
		/// The states a style can be mapped to.
		/// </summary>
		public enum StyleState
		{
			Normal = 0,
			Highlight = 1,
		}
	}
}
