using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class StyleSelector : KmlObject
    {
        public static readonly List<string> ElementNames = new List<string>(2) { 
            StringDecoder.Decode("", 61892), StringDecoder.Decode("", 60223)
        };

        protected StyleSelector() { }

        protected StyleSelector(string id) : base(id) { }

        public static StyleSelector ParseStyleSelector(XElement element)
        {
            StyleSelector output = null;

            if (XObject.HasElement(element, StringDecoder.Decode("", 58683)))
                output = new StyleDefinition();

            else if (XObject.HasElement(element, StringDecoder.Decode("", 63275)))
                output = new StyleMap2();

            if (output != null)
                output.ReadXml(element);

            return output;
        }

        /// <summary>
        /// Returns this selector if it is a style definition; for a style map,
        /// returns the style of its normal pair. Otherwise, returns null.
        /// </summary>
        /// <returns>matching style definition if available; otherwise returns null</returns>
        public StyleDefinition FindMatchingStyle()
        {
            var style = this as StyleDefinition;
            if (style != null)
                return style;

            var styleMap = this as StyleMap2;
            if (styleMap != null)
            {
                var pair = styleMap.Styles.FirstOrDefault(q => q.Key == StyleMap.StyleMapKey.Normal);
                if (pair != null)
                    return pair.Style;
            }

            return null;
        }
    }
}
