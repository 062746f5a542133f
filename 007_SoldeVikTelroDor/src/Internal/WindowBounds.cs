/*
 * Stores a window's position and size and converts it to and from an XML element with one
 * attribute per value. ToXml writes Left, Top, Width and Height, and FromXml reads the same four
 * back, so Right and Bottom are neither written nor read.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Position and size of a window that can be stored as XML.
    /// </summary>
    internal sealed class WindowBounds : IGpxSerializable
    {
        internal const string BoundsElementName = "bounds";

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public XElement ToXml(XNamespace ns = null)
        {
            XElement element = new XElement(StringDecryptor.DecryptString("", 61828));
            // Each double is passed as an object, which XAttribute formats in XML number form
            // regardless of the current culture.
            element.Add(new XAttribute(StringDecryptor.DecryptString("", 57652), (object)Left));
            element.Add(new XAttribute(StringDecryptor.DecryptString("", 62674), (object)Top));
            element.Add(new XAttribute(StringDecryptor.DecryptString("", 63163), (object)Width));
            element.Add(new XAttribute(StringDecryptor.DecryptString("", 57580), (object)Height));
            return element;
        }

        public void FromXml(XElement element)
        {
            // A null or differently named element leaves every property unchanged; the name check
            // compares only the local name, so any namespace on the element is ignored.
            if (element == null)
                return;
            if (!element.ElementValueEquals(StringDecryptor.DecryptString("", 57865)))
                return;

            // All four attributes must be present, because a missing one makes AttributeNamed
            // return null and reading Value then throws; parsing with the invariant culture
            // matches the culture-independent form ToXml writes.
            Left = Convert.ToDouble(element.AttributeNamed(StringDecryptor.DecryptString("", 61722)).Value, CultureInfo.InvariantCulture);
            Top = Convert.ToDouble(element.AttributeNamed(StringDecryptor.DecryptString("", 59909)).Value, CultureInfo.InvariantCulture);
            Width = Convert.ToDouble(element.AttributeNamed(StringDecryptor.DecryptString("", 62968)).Value, CultureInfo.InvariantCulture);
            Height = Convert.ToDouble(element.AttributeNamed(StringDecryptor.DecryptString("", 62393)).Value, CultureInfo.InvariantCulture);
        }
    }
}
