/*
 * Holds the top-level features of one KML document and converts them to and from XML. LoadFromXml
 * normalises the root so that a single Document ends up as the first feature. A kml root is parsed
 * as a Document, and if its first child is itself a Document, that child is detached and kept
 * instead. Any other root becomes a feature, which is wrapped in a new Document unless it already
 * is one. ToXml writes the features back under a fresh kml element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class KmlDataset : IKmlContainer, IKmlDocument
    {
        private const string KmlNodeName = "kml";

        /// <summary>
        /// Stays null until the first add, so Features returns null for a dataset that has never
        /// been loaded or filled.
        /// </summary>
        private List<KmlFeature> features;

        private IKmlContainer content;

        public IReadOnlyList<KmlFeature> Features
        {
            get { return features; }
        }

        public IKmlContainer Content
        {
            get { return content; }
            private set { content = value; }
        }

        public string Path
        {
            // Always null, because a dataset has no path of its own.
            get { return null; }
        }

        #region Internal methods

        /// <summary>
        /// Adds a new <see cref="KmlFeature"/> to the <see cref="Features"/> collection.
        /// </summary>
        /// <param name="feature"><see cref="KmlFeature"/> to add</param>
        public void AddPlacemark(KmlFeature feature)
        {
            // A null feature is ignored rather than added.
            if (feature == null) return;

            if (features == null)
            {
                features = new List<KmlFeature>();
            }

            features.Add(feature);
        }

        /// <summary>
        /// Adds a range of <see cref="KmlFeature"/> to the <see cref="Features"/> collection.
        /// </summary>
        /// <param name="list">Collection of <see cref="KmlFeature"/> to add</param>
        public void AddPlacemarks(IEnumerable<KmlFeature> list)
        {
            // A null sequence is ignored. The items it contains are appended as they are.
            if (list == null) return;

            if (features == null)
            {
                features = new List<KmlFeature>();
            }

            features.AddRange(list);
        }

        internal void LoadFromXml(XDocument doc)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            XElement kmlNode = doc.Root;
            if (kmlNode == null)
            {
                throw new InvalidDataException(KmlMessages.NoRootElement);
            }

            XElement firstNode = doc.Root;

            // Example: <kml><Document/></kml> stores the inner Document, while
            // <kml><Placemark/></kml> stores the kml-level wrapper Document.
            if (firstNode.ElementNameEquals(KmlNodeName))
            {
                Document folder = new Document();
                folder.Parse(firstNode);

                IReadOnlyList<KmlFeature> xsd = folder.Children;
                // Children may be null or empty. In that case nothing is added and Content is left
                // unset.
                KmlFeature content = xsd?.FirstOrDefault();
                if (content != null)
                {
                    Document contentDocument = content as Document;
                    if (contentDocument != null)
                    {
                        // The parent link is cleared so that the inner Document becomes a
                        // top-level feature.
                        content.Parent = null;
                        AddPlacemark(contentDocument);
                    }
                    else
                    {
                        AddPlacemark(folder);
                    }
                }
            }
            else
            {
                // If this returns null for an unrecognised root element, the dataset stays empty.
                KmlFeature folder = KmlFeature.CreateFeature(firstNode, null);
                if (folder != null)
                {
                    Document folderDocument = folder as Document;
                    if (folderDocument != null)
                    {
                        AddPlacemark(folderDocument);
                    }
                    else
                    {
                        Document newFolderList = new Document();
                        newFolderList.AddPlacemark(folder);
                        AddPlacemark(newFolderList);
                    }
                }
            }

            // Content is assigned only when the first feature is a NodeContainer. Otherwise it
            // keeps its earlier value.
            NodeContainer kmlFeature = Features?.FirstOrDefault() as NodeContainer;
            if (kmlFeature != null)
            {
                Content = kmlFeature;
            }
        }

        /// <summary>
        /// With no features this returns an empty kml element. Otherwise each feature is serialised
        /// in list order.
        /// </summary>
        internal XDocument ToXml()
        {
            XElement kmlNode = KmlXml.GetElement(KmlNodeName);
            if (features != null)
            {
                foreach (KmlFeature kml in features)
                {
                    kmlNode.Add(kml.ToXml());
                }
            }

            return new XDocument(kmlNode);
        }

        #endregion
    }
}
