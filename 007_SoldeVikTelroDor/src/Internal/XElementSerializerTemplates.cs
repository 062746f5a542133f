/*
 * Two small internal types each hold a value that can be written to an XElement, read back from
 * one, rendered as a one-line string by ToString and read again by Parse. ElementTemplate builds
 * an element named KeyName in the KeyPrefix namespace, letting each ParameterBinding add child
 * elements for the value at the same index. It reads values back by finding the first matching
 * child of a parent element and asking each binding to extract from it. Bindings and the values
 * array are paired purely by position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LabelPosition : IGpxSerializable, IGpxLink
    {
        public double X { get; set; }
        public double Y { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// X and Y become the Scale2 and CPoint2 attributes of a Y element. Text becomes a child
        /// element only when non-empty.
        /// </summary>
        public XElement ToXml(XNamespace? ns = null)
        {
            ns ??= XNamespace.None;
            var xel = new XElement(ns + "Y");
            xel.Add(new XAttribute("Scale2", this.X));
            xel.Add(new XAttribute("CPoint2", this.Y));
            if (!string.IsNullOrEmpty(this.Text))
                xel.Add(new XElement(ns + "SrsCode2", this.Text));
            return xel;
        }

        public void FromXml(XElement val)
        {
            if (val is null)
                return;
            // A missing attribute passes null to double.Parse, which throws.
            X = double.Parse((string)val.Attribute("Scale2"), CultureInfo.InvariantCulture);
            Y = double.Parse((string)val.Attribute("CPoint2"), CultureInfo.InvariantCulture);
            // The child is looked up in the element's own namespace, so it is read even when a
            // non-default namespace was used for writing.
            Text = (string)val.Element(val.Name.Namespace + "SrsCode2");
        }

        public override string ToString()
        {
            var parts = new List<string>();
            parts.Add(FormattableString.Invariant($"Scale: {X}"));
            parts.Add(FormattableString.Invariant($"CPoint: {Y}"));
            if (!string.IsNullOrEmpty(this.Text))
                parts.Add("SrsCode: " + this.Text);
            // Example: X=1.5, Y=2, Text "A" gives "(Scale: 1.5,CPoint: 2,SrsCode: A)".
            return "(" + string.Join(",", parts) + ")";
        }

        public void Parse(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return;
            string[] sValue = s.Trim('(', ')').Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            // Each comma-separated piece is split on ": " into key and value. The sequence is lazy
            // and is re-split for every FirstOrDefault below.
            IEnumerable<string[]> pairs = sValue.Select(a => a.Split(new[] { ": " }, StringSplitOptions.RemoveEmptyEntries));
            string[] scale = pairs.FirstOrDefault(v => v[0] == "Scale");
            string[] cPoint = pairs.FirstOrDefault(v => v[0] == "CPoint");
            string[] srsCode = pairs.FirstOrDefault(v => v[0] == "SrsCode");
            // Scale and CPoint are required. When SrsCode is absent, Text keeps whatever value it
            // had before.
            if (scale == null || cPoint == null)
                throw new FormatException();
            X = double.Parse(scale[1], CultureInfo.InvariantCulture);
            Y = double.Parse(cPoint[1], CultureInfo.InvariantCulture);
            if (srsCode != null)
                Text = srsCode[1];
        }
    }

    internal sealed class SegmentList : IGpxSerializable, IGpxLink
    {
        public string[] Items { get; set; }

        public XElement ToXml(XNamespace? ns = null)
        {
            ns ??= XNamespace.None;
            XElement xePath = new XElement(ns + "YY");
            // Null Items yields an empty YY element. Otherwise each item becomes its own OO child,
            // in order.
            if (this.Items is null)
                return xePath;
            foreach (var strItem in this.Items)
            {
                xePath.Add(new XElement(ns + "OO", strItem));
            }
            return xePath;
        }

        public void FromXml(XElement val)
        {
            if (val is null)
                return;
            // Only direct OO children are read. When there are none, Items becomes an empty array
            // rather than null.
            this.Items = val.Elements(val.Name.Namespace + "OO").Select(a => a.Value).ToArray();
        }

        public override string ToString()
        {
            if (this.Items is null)
                return null;
            // Example: {"a","b"} gives "a|b". Parse drops empty entries, so {"a","","b"} comes
            // back as {"a","b"}.
            return string.Join("|", this.Items);
        }

        public void Parse(string s)
        {
            // Blank input leaves Items unchanged.
            if (string.IsNullOrWhiteSpace(s))
                return;
            try
            {
                this.Items = s.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch
            {
            }
        }
    }

    public abstract class ElementTemplate
    {
        public abstract string KeyName { get; }
        public abstract string KeyPrefix { get; }
        public abstract string Tag { get; }
        public abstract string Identifier { get; }
        public abstract ParameterBinding[] Bindings { get; }

        internal XElement BuildElement(object[] values)
        {
            XElement xe = new XElement(XNamespace.Get(KeyPrefix) + KeyName);
            for (int i = 0; i < this.Bindings.Length; i++)
            {
                ParameterBinding binding = this.Bindings[i];
                object value = values[i];
                // Null values and empty strings produce no child at all. The values array must be
                // at least as long as Bindings, or indexing throws.
                if (value == null)
                    continue;
                if (value is string text && string.IsNullOrEmpty(text))
                    continue;
                xe.Add(binding.Locate(value));
            }
            return xe;
        }

        internal bool HasMatch(XElement? val)
        {
            if (val is null)
                return false;
            XElement match = val.Elements().FirstOrDefault(IsMatch);
            // A matching child with no child elements of its own counts as no match.
            return match != null && match.HasElements;
        }

        internal object[] GetArguments(XElement? val)
        {
            // Unlike HasMatch, this does not check val for null, so callers must pass an element.
            // It returns one extracted value per binding, in binding order.
            XElement target = val.Elements().FirstOrDefault(IsMatch);
            if (target == null)
                return null;
            return this.Bindings.Select(b => b.Extract(target)).ToArray();
        }

        protected static ParameterBinding CreateParameter<T>(string sAttribute, ColumnSpec column, string sCustomizableHeader)
        {
            XmlValueConverter<T> xa = new XmlValueConverter<T>();
            xa.Label = sAttribute;
            xa.CustomizableHeader = sCustomizableHeader;
            xa.Column = column;
            return xa;
        }

        private bool IsMatch(XElement element)
        {
            // Both the namespace URI and the local name must match exactly, including case.
            return element.Name.NamespaceName == KeyPrefix && element.Name.LocalName == KeyName;
        }
    }

    public abstract class ParameterBinding : ItemHolder
    {
        /// <summary>
        /// Locate returns the child elements for one value, and Extract reads a value back from the
        /// matched element.
        /// </summary>
        public abstract XElement[] Locate(object value);
        public abstract object Extract(XElement element);
        public string Label { get; set; }

        public string CustomizableHeader { get; set; }
    }
}
