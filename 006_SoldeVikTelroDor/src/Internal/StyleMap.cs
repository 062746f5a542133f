/*
 * Represents a style map Pair: a key naming the normal or highlight state, plus a style reference,
 * an inline style, or both. Both ReadXml and WriteXml require at least one of the reference and
 * the inline style, and the key is translated through one shared name table in both directions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class StyleMap : KmlObject
    {
        internal const string PairElement = @"Pair";

        private const string xmlAttrib_Key = "key";

        private const string xmlAttrib_StyleUrl = "styleUrl";

        /// <summary>
        /// The literal 0 converts to the enum and equals StyleMapKey.Normal.
        /// </summary>
        private const StyleMapKey defaultKind = 0;

        private static readonly Dictionary<StyleMapKey, string> kmlNamesFromKind = new Dictionary<StyleMapKey, string>()
            {
                {StyleMapKey.Normal, @"normal"},
                {StyleMapKey.Highlight, @"highlight"}
            };

        private StyleMapKey _kind;

        private string _kmlName;

        private StyleDefinition _subStyle;

        public StyleMap()
        {}

        internal StyleMap(string featureId) : base(featureId)
        {}

        public StyleMapKey Key
        {
            get => _kind;
            set => _kind = value;
        }

        public string StyleUrl
        {
            get => _kmlName;
            set => _kmlName = value;
        }

        public StyleDefinition Style
        {
            get => _subStyle;
            set => _subStyle = value;
        }

        protected override string ElementName => PairElement;

        protected internal override void ReadXml(XElement source)
        {
            if (source is null == true)
            {
                throw new InvalidOperationException("Kein xml angegeben");
            }

            base.ReadXml(source);
            string kmlName = default;

            kmlName = source.GetElementValue(xmlAttrib_Key);
            // The key element's text is looked up in the name table, with defaultKind passed as
            // the default.
            Key = kmlNamesFromKind.FindKey(kmlName, defaultKind);
            StyleUrl = source.GetElementValue(xmlAttrib_StyleUrl);
            Style = source.FirstChildElement<StyleDefinition>(xmlAttrib_StyleUrl);

            // The check runs after both values are read, so a Pair with neither a styleUrl nor an
            // inline style fails with a message-less InvalidOperationException.
            if (StyleUrl.IsNullOrEmpty() && Style == null)
            {
                throw new InvalidOperationException();
            }
        }

        protected internal override XElement WriteXml()
        {
            var xml = base.WriteXml();

            // Validation happens before any Pair content is added, so an invalid map never
            // produces partial output beyond the base element.
            if (StyleUrl.IsNullOrEmpty() && Style == null)
            {
                throw new InvalidOperationException();
            }

            // The indexer throws KeyNotFoundException for a Key outside the table; for example
            // Highlight writes a key element with text highlight.
            xml.Add(new XElement(xmlAttrib_Key, kmlNamesFromKind[Key]));
            if (!StyleUrl.IsNullOrEmpty())
            {
                xml.Add(new XElement(xmlAttrib_StyleUrl, StyleUrl));
            }

            if (Style != null == true)
            {
                xml.Add(Style.ToXml());
            }

            return xml;
        }

        /// <summary>
        /// Every member needs an entry in kmlNamesFromKind, or writing a Pair with that key throws.
        /// </summary>
        public enum StyleMapKey
        {
            Normal = 0,

            Highlight = 1
        }
    }
}
