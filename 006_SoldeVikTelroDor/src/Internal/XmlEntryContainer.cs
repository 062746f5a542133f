/*
 * Holds the top-level features of a document and converts between them and XML. ParseDocument
 * reads the root and passes at most one DocumentContainer to SingletonHolder0413.AddFeature,
 * either one taken from the document or one built around a single feature. ToXDocument and Save
 * write the entries back under a new root element. The entry list is created on the first add, so
 * Entries and ToXDocument both handle a list that was never made.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class XmlEntryContainer : IFeatureSet, INamedCollection
    {
        private const string KmlName = "kml";
        private List<KmlFeature> entries;
        private IFeatureSet owner;

        public System.Collections.Generic.IReadOnlyList<KmlFeature> Entries
        {
            get
            {
                // A file whose root holds no feature the reader knows has no entries (not null).
                return entries ?? (System.Collections.Generic.IReadOnlyList<KmlFeature>)System.Array.Empty<KmlFeature>();
            }
        }
        public IFeatureSet Owner
        {
            get
            {
                return owner;
            }
            internal set
            {
                owner = value;
            }
        }
        /// <summary>
        /// Always null, since this container has no name of its own.
        /// </summary>
        public string Name
        {
            get
            {
                return null;
            }
        }

        public void Add(KmlFeature feature)
        {
            KmlFeature item = feature;
            // A null feature is ignored rather than stored.
            if (item == null)
            {
                return;
            }
            if (entries == null)
            {
                entries = new List<KmlFeature>();
            }
            entries.Add(feature);
        }

        public void AddRange(IEnumerable<KmlFeature> features)
        {
            IEnumerable<KmlFeature> items = features;
            // Only a null sequence is ignored; its elements are appended as given, without the
            // per-item null check that Add makes.
            if (items == null)
            {
                return;
            }
            if (entries == null)
            {
                entries = new List<KmlFeature>();
            }
            entries.AddRange(features);
        }

        internal void ParseDocument(XDocument document)
        {
            // A missing document, or one with no root element, throws instead of giving an empty
            // container.
            if (document == null)
            {
                throw ExceptionFactory.ArgumentNull(StringDecoder.Decode("", 58498));
            }
            XElement root = document.Root;
            if ((root == null))
            {
                throw SingletonHolder2812.CreateException(StringDecoder.Decode("", 62146));
            }
            // A root with the expected name is read into a fresh DocumentContainer. If its first
            // child is itself a DocumentContainer, that child is detached from its parent and
            // added in place of the outer one, dropping a level. Any other first child keeps the
            // outer container, and with no children nothing is added.
            if (SingletonHolder0383.HasName(root, StringDecoder.Decode("", 58000)))
            {
                DocumentContainer container = DocumentContainerFactory.Create();
                SingletonHolder0393.ReadElement(container, root);
                System.Collections.Generic.IReadOnlyList<KmlFeature> children = KmlFeatureReader.GetChildren(container);
                KmlFeature first = children?.FirstOrDefault();
                if (first != null)
                {
                    DocumentContainer nested = first as DocumentContainer;
                    if ((nested != null))
                    {
                        SingletonHolder0403.SetParent(first, null);
                        SingletonHolder0413.AddFeature(this, nested);
                    }
                    else
                    {
                        SingletonHolder0413.AddFeature(this, container);
                    }
                }
            }
            else
            {
                // Any other root is read as one feature with no parent: a DocumentContainer is
                // added directly, any other feature is first wrapped in a new one, and a null
                // result adds nothing.
                KmlFeature feature = SingletonHolder0423.ReadFeature(root, null);
                if (feature != null)
                {
                    DocumentContainer documentContainer = feature as DocumentContainer;
                    if ((documentContainer != null))
                    {
                        SingletonHolder0413.AddFeature(this, documentContainer);
                    }
                    else
                    {
                        DocumentContainer wrapper = DocumentContainerFactory.Create();
                        SingletonHolder514.AddChild(wrapper, feature);
                        SingletonHolder0413.AddFeature(this, wrapper);
                    }
                }
            }
            // This runs after the entries are set, so FindFeature searches the filled container; a
            // result that is not a KmlFeature is skipped.
            if (SingletonHolder0433.FindFeature(this) is KmlFeature active)
            {
                SingletonHolder0443.Attach(this, active);
            }
        }

        public void Save(string path) => ToXDocument().Save(path);

        internal XDocument ToXDocument()
        {
            XElement root = new XElement(StringDecoder.Decode("", 62983));
            if ((entries != null))
            {
                // Entries are written in the order they were added, each converted by
                // SingletonHolder0483.ToElement.
                foreach (KmlFeature feature in entries)
                {
                    root.Add(SingletonHolder0483.ToElement(feature));
                }
            }
            return new XDocument(root);
        }
    }
}
