/*
 * Reads and writes a KML balloon style: background colour, text colour, balloon text and display
 * mode, layered on top of what KmlObject handles. ReadXml lets the base class parse first, then
 * creates each colour only when its child element has text, takes the text value, and turns the
 * displayMode string into the enum with a fallback. WriteXml extends the base element, adding
 * colours only when set, the text inside CDATA, and the mode through the same string map, so
 * reading and writing share one table.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class BalloonStyle : KmlObject
    {
        internal const string ElementName4 = "BalloonStyle";

        private const string BGCOLOR_TAG = "bgColor";
        private const string TEXT_COLOR_TAG = "textColor";
        private const string TEXT_TAG = "text";
        private const string DISPLAY_MODE_TAG = "displayMode";

        /// <summary>
        /// Uses the same A, B, G, R digit order that Color.ParseHex reads, so all four bytes are
        /// 255: opaque white.
        /// </summary>
        internal const string DefaultBgColor = "ffffffff";

        /// <summary>
        /// Alpha 255 with blue, green and red at 0, so opaque black in the A, B, G, R order.
        /// </summary>
        internal const string DefaultTextColor = "ff000000";

        internal const BalloonDisplayMode DefaultDisplayMode = BalloonDisplayMode.Default;

        /// <summary>
        /// ReadXml resolves text against this map and WriteXml indexes it by enum value, so every
        /// BalloonDisplayMode member needs an entry here or WriteXml throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<BalloonDisplayMode, string> displayModeMap = new Dictionary<BalloonDisplayMode, string>
            {
                {BalloonDisplayMode.Default, "default"},
                {BalloonDisplayMode.Hide, "hide"}
            };

        public BalloonStyle() { }

        public string Text { get; set; }

        internal ColorStyle.Color BgColor { get; set; }

        internal ColorStyle.Color TextColor { get; set; }

        internal BalloonDisplayMode DisplayMode { get; set; }

        protected override string ElementName { get { return StringDecoder.Decode("", 57923); } }

        protected internal override void ReadXml(XElement element)
        {
            if (element == null)
                throw new ArgumentException("[KmlBalloonStyle.OnParseXElement] Unexpected null value");

            // note: cascade execution!
            base.ReadXml(element);

            var bgColorTagVal = XObject.GetSafeElementValue(element, BGCOLOR_TAG);
            // An empty or missing bgColor leaves BgColor as it was (null on a new instance), so
            // WriteXml also leaves the element out.
            if (bgColorTagVal.HasText())
            {
                BgColor = new ColorStyle.Color();
                BgColor.ParseHex(bgColorTagVal);
            }

            var textColorTagVal = XObject.GetSafeElementValue(element, TEXT_COLOR_TAG);
            if (textColorTagVal.HasText())
            {
                TextColor = new ColorStyle.Color();
                TextColor.ParseHex(textColorTagVal);
            }

            Text = XObject.GetSafeElementValue(element, TEXT_TAG);

            // The value read from displayMode is looked up against displayModeMap, with
            // DefaultDisplayMode as the fallback.
            DisplayMode = EnumMapHelper.GetKeyOrDefault<BalloonDisplayMode>(displayModeMap, XObject.GetSafeElementValue(element, DISPLAY_MODE_TAG), BalloonStyle.DefaultDisplayMode);
        }

        protected internal override XElement WriteXml()
        {
            // The base call creates the element itself; this method only appends children to it.
            var element = base.WriteXml();
            if (BgColor != null)
                element.Add(new XElement(XKml.GetExtendedElement(BGCOLOR_TAG), BgColor.ToHexString()));
            if (TextColor != null)
                element.Add(new XElement(XKml.GetExtendedElement(TEXT_COLOR_TAG), TextColor.ToHexString()));
            // CDATA keeps any markup in the balloon text as literal characters instead of child
            // XML.
            element.Add(new XElement(XKml.GetExtendedElement(TEXT_TAG), new XCData(Text)));
            element.Add(new XElement(XKml.GetExtendedElement(DISPLAY_MODE_TAG), displayModeMap[DisplayMode]));

            return element;
        }

        /// <summary>
        /// Each member has its KML string in displayModeMap, which both ReadXml and WriteXml depend
        /// on.
        /// </summary>
        internal enum BalloonDisplayMode
        {
            Default = 0,
            Hide = 1,
        }
    }
}
