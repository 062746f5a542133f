/*
 * A feature that carries one Link as its target, reading it from a child element and writing it
 * back after the feature content.
 */
using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NetworkLink : KmlFeature
    {
        internal const string NetworkLinkElement = @"NetworkLink";

        internal NetworkLink() { }

        internal NetworkLink(KmlFeature source) : base(source) { }

        internal Link LinkTarget { get; set; }

        protected override string ElementName => NetworkLinkElement;

        protected internal override void ReadXml(XElement source)
        {
            if (source is null == true)
            {
                throw new InvalidOperationException("Kein xml angegeben");
            }

            base.ReadXml(source);

            // If the plain lookup finds no Link, a second lookup is tried with the NetworkLink
            // element name.
            LinkTarget = source.FirstChildElement<Link>() ?? source.FirstChildElement<Link>(NetworkLinkElement);
        }

        protected internal override XElement WriteXml()
        {
            var xml = base.WriteXml();

            // LinkTarget must be set before writing; a null target throws here.
            xml.Add(LinkTarget.ToXml());

            return xml;
        }
    }
}
