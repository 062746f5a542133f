/*
 * Holds a point with X and Y coordinates and an optional text label, and converts it to and from
 * XML and a bracketed string form. ToXml writes X and Y as attributes and adds the label as a
 * child element only when it is not blank. FromXml reads the values back with invariant-culture
 * number parsing. ToString prefixes the joined pairs with "Location " and adds a closing string,
 * and Parse trims parentheses before splitting the text into key/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    sealed class Position : IXmlSerializable2, IStringSerializable
    {
        double _x;
        double _y;
        string _label;

        public double X
        {
            get => _x;
            set => _x = value;
        }

        public double Y
        {
            get => _y;
            set => _y = value;
        }

        public string Label
        {
            get => _label;
            set => _label = value;
        }

        /// <summary>
        /// An XAttribute built from a double formats it through XmlConvert, so the text does not
        /// depend on culture and matches the invariant parsing in FromXml.
        /// </summary>
        public XElement ToXml(XNamespace ns = null)
        {
            ns ??= XNamespace.None;
            var result = new XElement(ns + StringResourceDecoder.Decrypt("", 57494));
            result.Add(new XAttribute("X", X));
            result.Add(new XAttribute("Y", Y));
            if (!string.IsNullOrWhiteSpace(Label))
                result.Add(new XElement(ns + StringResourceDecoder.Decrypt("", 61433), Label));

            return result;
        }

        /// <summary>
        /// A null element leaves the point unchanged. If the X or Y attribute is missing, the cast
        /// yields null and double.Parse throws ArgumentNullException, so both attributes are
        /// required.
        /// </summary>
        public void FromXml(XElement element)
        {
            if (element is null)
                return;

            X = double.Parse((string)element.Attribute("X"), CultureInfo.InvariantCulture);
            Y = double.Parse((string)element.Attribute("Y"), CultureInfo.InvariantCulture);
            Label = element.GetStringValue(StringResourceDecoder.Decrypt("", 60649));
        }

        /// <summary>
        /// FormattableString.Invariant keeps "." as the decimal separator whatever the current
        /// culture is. X and Y are always written, and the label only when it is not blank.
        /// </summary>
        public override string ToString()
        {
            var args = new List<string>();
            args.Add(FormattableString.Invariant($"{StringResourceDecoder.Decrypt("", 58267)}{X}"));
            args.Add(FormattableString.Invariant($"{StringResourceDecoder.Decrypt("", 60083)}{Y}"));
            if (!string.IsNullOrWhiteSpace(Label))
                args.Add(StringResourceDecoder.Decrypt("", 59590) + Label);
            return $"Location {string.Join(", ", args)}{StringResourceDecoder.Decrypt("", 60068)}";
        }

        /// <summary>
        /// Blank input returns with no change. Trim removes any run of leading or trailing
        /// parentheses. The deferred Select splits the text again for each lookup.
        /// </summary>
        public void Parse(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
                return;

            var pairs = address.Trim('(', ')')
                .Split(new[] { StringResourceDecoder.Decrypt("", 59113) }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { StringResourceDecoder.Decrypt("", 58368) }, StringSplitOptions.RemoveEmptyEntries));
            var x = pairs.FirstOrDefault(p => p[0] == StringResourceDecoder.Decrypt("", 61741));
            var y = pairs.FirstOrDefault(p => p[0] == StringResourceDecoder.Decrypt("", 60598));
            var label = pairs.FirstOrDefault(p => p[0] == StringResourceDecoder.Decrypt("", 61193));

            // Both coordinates are required. Text that is not a number also ends in
            // FormatException, thrown from double.Parse.
            if (x is null || y is null)
                throw new FormatException();

            X = double.Parse(x[1], CultureInfo.InvariantCulture);
            Y = double.Parse(y[1], CultureInfo.InvariantCulture);
            // When no label key is present, the earlier label is kept.
            if (label is not null)
                Label = label[1];
        }
    }
}
