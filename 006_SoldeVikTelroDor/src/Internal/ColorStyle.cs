/*
 * Base for KML styles that carry a colour and a colour mode, plus the nested Color type that
 * converts between an eight-digit hex string and four bytes. ReadXml runs the base parsing first,
 * then creates a Color only when the color element has text, and maps colorMode to the enum with
 * Normal as the fallback. WriteXml appends color only when a value is set and always writes
 * colorMode through the same map. ParseHex and ToHexString are the two directions of the hex
 * conversion, both using alpha, blue, green, red order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class ColorStyle : KmlObject
    {
        private const string COLOR = "color";
        private const string COLOR_MODE = "colorMode";
        private const ColorMode DEFAULT_COLORMODE = ColorMode.Normal;
        internal const string DefaultColor = "ffffffff";
        /// <summary>
        /// WriteXml indexes this map directly, so any ColorMode member without an entry makes
        /// WriteXml throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<ColorMode, string> colorModeMap = new Dictionary<ColorMode, string>
                                                                   {
                                                                       {ColorMode.Normal, "normal"},
                                                                       {ColorMode.Random, "random"}
                                                                   };
        /// <summary>
        /// Starts as Normal, matching DEFAULT_COLORMODE, so a new instance writes "normal" before
        /// any parsing.
        /// </summary>
        private ColorMode mode = ColorMode.Normal;
        /// <summary>
        /// Null until assigned or parsed; while null, WriteXml writes no color element.
        /// </summary>
        private Color color;

        protected ColorStyle() { }

        internal ColorMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public Color ColorValue
        {
            get { return color; }
            set { color = value; }
        }

        protected internal override void ReadXml(XElement element)
        {
            if (element == null)
                throw new ArgumentException("");

            // note: cascade execution!
            base.ReadXml(element);

            var colorTagVal = XObject.GetSafeElementValue(element, COLOR);
            // Without text in the color element, ColorValue keeps its current value instead of
            // being reset.
            if (colorTagVal.HasText())
            {
                ColorValue = new Color();
                ColorValue.ParseHex(colorTagVal);
            }

            // A colorMode value that the map does not resolve gives Normal through
            // DEFAULT_COLORMODE.
            Mode = EnumMapHelper.GetKeyOrDefault<ColorMode>(colorModeMap, XObject.GetSafeElementValue(element, COLOR_MODE), DEFAULT_COLORMODE);
        }

        protected internal override XElement WriteXml()
        {
            var element = base.WriteXml();
            if (ColorValue != null)
                element.Add(new XElement(XKml.GetExtendedElement(COLOR), ColorValue.ToHexString()));
            element.Add(new XElement(XKml.GetExtendedElement(COLOR_MODE), colorModeMap[Mode]));
            return element;
        }

        /// <summary>
        /// A color in the KML [A:B:G:R] scheme.
        /// </summary>
        public class Color : IEquatable<Color>
        {
            /// <summary>
            /// A new instance is built on every access, so changing one does not affect later
            /// reads; its bytes come from the fallback string ParseHex uses for empty input.
            /// </summary>
            public static Color Empty
            {
                get
                {
                    var color = new Color();
                    color.ParseHex(string.Empty);
                    return color;
                }   
            }

            public byte Alpha { get; set; }
            public byte Blue { get; set; }
            public byte Green { get; set; }
            public byte Red { get; set; }

            internal void ParseHex(string aHexString)
            {
                // Null or empty input is replaced by a built-in fallback string before parsing, so
                // the byte reads below always get a value.
                if (!aHexString.HasText())
                    aHexString = StringDecoder.Decode("", 57449);

                if (aHexString.EndsWith(StringDecoder.Decode("", 61877)))
                    aHexString = aHexString.Substring(1);

                // Reads two hex digits at each of offsets 0, 2, 4 and 6; for example "ff0000ff"
                // gives Alpha 255, Blue 0, Green 0, Red 255. A string shorter than eight
                // characters makes Substring throw, and non-hex digits make Convert.ToByte throw
                // FormatException.
                this.Alpha = Convert.ToByte(aHexString.Substring(0, 2), 16);
                this.Blue = Convert.ToByte(aHexString.Substring(2, 2), 16);
                this.Green = Convert.ToByte(aHexString.Substring(4, 2), 16);
                this.Red = Convert.ToByte(aHexString.Substring(6, 2), 16);
            }

            public string ToHexString()
            {
                // The bytes are passed in the same alpha, blue, green, red order that ParseHex
                // reads, so the decoded format string controls how each byte is written.
                return string.Format(StringDecoder.Decode("", 61602), new object[] { Alpha, Blue, Green, Red });
            }

            /// <summary>
            /// Compares 2 colors and returns true if all bytes are equal, false if they are not.
            /// </summary>
            /// <param name="other">The color being compared</param>
            public bool Equals(Color other)
            {
                // A null argument always gives false; otherwise all four channels must match, and
                // the order of comparison does not change the result.
                if (other != null)
                {
                    return Alpha.Equals(other.Alpha) &&
                        Red.Equals(other.Red) &&
                        Green.Equals(other.Green) &&
                        Blue.Equals(other.Blue);
                }
                return false;
            }
        }

        /// <summary>
        /// Each member has its KML string in colorModeMap, which both ReadXml and WriteXml use.
        /// </summary>
        internal enum ColorMode
        {
            Normal = 0,
            Random = 1,
        }
    }
}
