using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    internal sealed class PackageMetadata : IGpxSerializable
    {
        internal const string MetadataKey = "metadata";

        private string title;

        private string summary;

        private Author author;

        private Copyright copyright;

        /// <summary>
        /// FromXml replaces this with a new list sized to the matched elements. A caller holding
        /// the old list reference will not see the new contributors.
        /// </summary>
        private System.Collections.Generic.IList<GpxLink> contributors;

        private System.Nullable<System.DateTime> releasedOn;

        private string version;

        private WindowBounds target;

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public string Summary
        {
            get
            {
                return summary;
            }
            set
            {
                summary = value;
            }
        }

        public Author Author
        {
            get
            {
                return author;
            }
            set
            {
                author = value;
            }
        }

        /// <summary>
        /// Used to indicate the copyright claim for this resource.
        /// </summary>
        public Copyright Copyright
        {
            get
            {
                return copyright;
            }
            set
            {
                copyright = value;
            }
        }

        public System.Collections.Generic.IList<GpxLink> Contributors
        {
            get
            {
                return contributors;
            }
            set
            {
                contributors = value;
            }
        }

        public System.Nullable<System.DateTime> ReleasedOn
        {
            get
            {
                return releasedOn;
            }
            set
            {
                releasedOn = value;
            }
        }

        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        public WindowBounds Target
        {
            get
            {
                return target;
            }
            set
            {
                target = value;
            }
        }

        public PackageMetadata() : base()
        {
        }

        public XElement ToXml(System.Xml.Linq.XNamespace defaultNamespace = null)
        {
            return XmlElementFactory.giq(StringDecryptor.DecryptString("", 57960));
        }

        /// <summary>
        /// Sets this instance's fields based on the XML.
        /// </summary>
        /// <param name="element">Element node from a XML serialization of an instance of this instance type.</param>
        public void FromXml(System.Xml.Linq.XElement element)
        {
            if (element == null)
            {
                return;
            }
            // When ElementQuery.gio returns false, nothing is assigned, so every property keeps
            // its previous value, including any Contributors list loaded earlier.
            if (!ElementQuery.gio(element, StringDecryptor.DecryptString("", 58117)))
            {
                return;
            }

            Title = AttributeReader.gik(element, StringDecryptor.DecryptString("", 63678));
            Summary = AttributeReader.gik(element, StringDecryptor.DecryptString("", 61491));
            Author = XmlExtensions.DeserializeChild<Author>(element, StringDecryptor.DecryptString("", 63149));
            Copyright = XmlExtensions.DeserializeChild<Copyright>(element, StringDecryptor.DecryptString("", 58329));

            // Turned into an array so that its Length can size the list and the loop can index it.
            // With no matching elements the result is an empty list, not null.
            XElement[] contributorElements = System.Linq.Enumerable.ToArray<System.Xml.Linq.XElement>(ElementsReader.gnk(element, StringDecryptor.DecryptString("", 62201)));
            Contributors = new List<GpxLink>(contributorElements.Length);
            for (int index = 0; index < contributorElements.Length; index++)
            {
                // Each contributor gets a fresh GpxLink filled by its own FromXml, so the list
                // holds one entry per element, in the order ElementsReader.gnk yields them.
                GpxLink contributor = new GpxLink();
                contributor.FromXml(contributorElements[index]);
                Contributors.Add(contributor);
            }

            // These assignments run only if the loop finishes. An exception there leaves
            // ReleasedOn, Version and Target with their old values.
            ReleasedOn = DateParser.goi(element, StringDecryptor.DecryptString("", 60657));
            Version = AttributeReader.gik(element, StringDecryptor.DecryptString("", 60892));
            Target = XmlExtensions.DeserializeChild<WindowBounds>(element, StringDecryptor.DecryptString("", 59521));
        }
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
