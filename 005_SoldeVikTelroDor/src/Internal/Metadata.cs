using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Link2 : IXmlSerializable2, IStringSerializable
    {
        internal const string Tag = "link";

        public string Url { get; set; }

        public string Text { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// The href call is made whatever Url holds, while text and type are added only when
        /// non-empty; only text passes ns on, through fhye.
        /// </summary>
        public XElement ToXml(XNamespace ns = null)
        {
            var element = ElementCreator.fhou("link");
            element.Add(StringFormatter.fhoy("href", this.Url));
            if (!string.IsNullOrEmpty(this.Text))
            {
                element.Add(ElementFactory2.fhye(ns, "text", this.Text));
            }
            if (!string.IsNullOrEmpty(this.Type))
            {
                element.Add(StringFormatter.fhoy("type", this.Type));
            }
            return element;
        }

        public void FromXml(XElement e)
        {
            // A null element, or one that fails the fhos check below, returns before any property
            // is set, so earlier values stay as they were.
            if (e == null)
            {
                return;
            }
            if (!XmlAttributePresence.fhos(e, "link"))
            {
                return;
            }
            // The ?.Value leaves Url null instead of throwing when fhpg finds nothing.
            this.Url = AttributeReader.fhpg(e, "href")?.Value;
            this.Text = ChildElementReader.fhoo(e, "text");
            this.Type = ChildElementReader.fhoo(e, "type");
        }

        /// <summary>
        /// A resolved formatter decides the text; without one only Url is returned, so Text and
        /// Type are not shown.
        /// </summary>
        public override string ToString()
        {
            if (DatasetManager.Instance.Resolve<Link2>() is { } formatter)
            {
                return formatter.Format(this);
            }
            return this.Url;
        }

        #region IStringSerializable Members

        /// <summary>
        /// Null or empty input changes nothing. Otherwise the formatter's TryFormat is tried first.
        /// With no formatter, or when TryFormat returns false, the whole string becomes Url:
        /// Parse("abc") with no formatter sets Url to "abc" and leaves Text and Type unchanged.
        /// </summary>
        public void Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            if (DatasetManager.Instance.Resolve<Link2>() is not { } formatter || !formatter.TryFormat(this, value))
            {
                this.Url = value;
            }
        }

        #endregion
    }

    internal sealed class Copyright : IXmlSerializable2
    {
        internal const string Tag = "copyright";

        public int? Year { get; set; }

        public string Holder { get; set; }

        public string Notice { get; set; }

        public XElement ToXml(XNamespace ns = null) => ElementCreator.fhou("copyright");

        public void FromXml(XElement e)
        {
            if (e is null)
            {
                return;
            }
            if (!XmlAttributePresence.fhos(e, "copyright"))
            {
                return;
            }
            // Only the year of the value from fhts is kept, and a null result gives a null Year
            // through ?.
            this.Year = aqxa.fhts(e, "year")?.Year;
            // Holder is read from the child named "owner", while Notice comes from "license"
            // through fhpg rather than the child reader.
            this.Holder = ChildElementReader.fhoo(e, "owner");
            this.Notice = AttributeReader.fhpg(e, "license")?.Value;
        }
    }

    internal sealed class Email : IXmlSerializable2
    {
        internal const string Tag = "email";

        public string Address { get; set; }

        public string Name { get; set; }

        public XElement ToXml(XNamespace ns = null) => ElementCreator.fhou("email");

        public void FromXml(XElement e)
        {
            if (e is null)
            {
                return;
            }
            if (!XmlAttributePresence.fhos(e, "email"))
            {
                return;
            }
            // The fhpg results are cast straight to string here, with no ?.Value as in Link2.
            this.Name =
                (string)AttributeReader.fhpg(e, "name");
            this.Address =
                (string)AttributeReader.fhpg(e, "address");
        }
    }

    internal sealed class Metadata : IXmlSerializable2
    {
        internal const string Tag = "metadata";

        public string Name { get; set; }

        public string Description { get; set; }

        public Author Author { get; set; }

        public Copyright Copyright { get; set; }

        public IList<Link2> Links { get; set; }

        public DateTime? Time { get; set; }

        public string Identifier { get; set; }

        public ExtentBounds Extent { get; set; }

        public XElement ToXml(XNamespace ns = null) =>
            ElementCreator.fhou("Project.Metadata.Tag");

        public void FromXml(XElement e)
        {
            if (e is null)
            {
                return;
            }
            if (!XmlAttributePresence.fhos(e, "Project.Metadata.Tag"))
            {
                return;
            }
            this.Name = ChildElementReader.fhoo(e, "Project.Metadata.Name");
            this.Description = ChildElementReader.fhoo(e, "Project.Metadata.Description");
            this.Author = XmlExtensions.GetValue<Author>(e, "Project.Metadata.Item.0");
            this.Copyright = XmlExtensions.GetValue<Copyright>(e, "Project.Metadata.Item.1");
            // ToArray runs the selection once so that its length can size the list. Links is
            // always replaced by a new list, which is empty when nothing matches and never null
            // past this point.
            var elements = ElementSelector.fhsw(e, "Project.Metadata.Item.2").ToArray();
            this.Links = new List<Link2>(elements.Length);
            foreach (var element in elements)
            {
                var link = new Link2();
                // A link whose element fails its own tag check is still added with null
                // properties, so Links always has one entry per selected element.
                link.FromXml(element);
                this.Links.Add(link);
            }
            this.Time = aqxa.fhts(e, "Project.Metadata.Item.3");
            this.Identifier = ChildElementReader.fhoo(e, "Project.Metadata.Item.4");
            this.Extent = XmlExtensions.GetValue<ExtentBounds>(e, "Project.Metadata.Item.5");
        }
    }

    internal sealed class Author : IXmlSerializable2
    {
        public string Name { get; set; }

        public Email Email { get; set; }

        public Link2 Link { get; set; }

        public XElement ToXml(XNamespace ns = null) => ElementCreator.fhou("Author.Tag");

        /// <summary>
        /// Only null is rejected here. There is no fhos tag check, so any non-null element is read.
        /// </summary>
        public void FromXml(XElement e)
        {
            if (e is null)
            {
                return;
            }
            this.Name = ChildElementReader.fhoo(e, "Author.Name");
            this.Email = XmlExtensions.GetValue<Email>(e, "Author.Email");
            this.Link = XmlExtensions.GetValue<Link2>(e, "Author.Link");
        }
    }
}
