/*
 * Base for KML features that hold child features, kept in one list exposed read-only both as
 * Children and as the IKmlContainer feature list. Parse runs the base feature parse and then
 * builds a feature with CreateFeature for each element AllElements returns. Those elements are
 * selected by a name set made from ExcludedNames plus the style names CollectStyles collects from
 * this container. For each direct child matching one decoded name, Parse then parses a network
 * link and downloads its Href relative to the source document's folder. It opens the downloaded
 * file as a separate document and appends that document's features. ToXml writes the base element
 * followed by every child's XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class NodeContainer : KmlFeature, IKmlContainer
    {
        /// <summary>
        /// Created lazily by the add methods, or by Parse on an element that has children, and left
        /// null otherwise, so Children can return null.
        /// </summary>
        List<KmlFeature> _features;

        protected NodeContainer()
        {
        }

        protected NodeContainer(KmlFeature parent) : base(parent) 
        {
        }

        /// <summary>
        /// Returns the live list behind a read-only type, so features added later show up through
        /// it.
        /// </summary>
        public IReadOnlyList<KmlFeature> Children => _features;

        IReadOnlyList<KmlFeature> IKmlContainer.Features => Children;

        public void AddPlacemark(KmlFeature placemark)
        {
            // Null input is ignored rather than rejected, and duplicates are accepted.
            if (placemark == null)
            {
                return;
            }

            if (_features == null)
            {
                _features = new List<KmlFeature>();
            }

            _features.Add(placemark);
        }

        public void AddPlacemarks(IEnumerable<KmlFeature> placemarks)
        {
            if (placemarks == null)
            {
                return;
            }

            if (_features == null)
            {
                _features = new List<KmlFeature>();
            }

            _features.AddRange(placemarks);
        }

        protected internal override void Parse(XElement element)
        {
            base.Parse(element);

            // A leaf element ends parsing after the base step and leaves _features untouched,
            // possibly still null.
            if (!element.HasElements)
                return;

            var schemaNames = CollectStyles(this).Select(schema => schema.Name);
            // Union removes duplicate names, so a style name that matches an excluded name is only
            // counted once.
            var supportedChildren = ExcludedNames.Union(schemaNames).ToList();
            var childElements = element.AllElements(supportedChildren).ToList();

            if (_features == null)
            {
                _features = new List<KmlFeature>();
            }

            foreach (var child in childElements)
            {
                var feature = CreateFeature(child, this);
                _features.Add(feature);
            }

            foreach (var linkElement in element.Elements(StringResourceDecoder.Decode("", 57971)).ToList())
            {
                var link = new KmlNetworkLink();
                link.Parse(linkElement);
                // The base directory comes from the unescaped BaseUri of the parsed element, so
                // relative link targets resolve against the folder of the file being parsed.
                string baseDirectory = System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(element.BaseUri));
                using (var downloader = ResourceDownloader.Create(link.Link.Href, baseDirectory))
                {
                    // A link whose download gives no file name is skipped and contributes no
                    // features.
                    if (string.IsNullOrEmpty(downloader.FileName))
                        continue;

                    // Network errors (WebException) propagate to the caller. Any other failure
                    // while opening the linked document is swallowed, and that link adds nothing.
                    try
                    {
                        IKmlDocument document = KmlDatasetFactory.Instance.Open(downloader.FileName, false);
                        // The linked document's features come after those built from this
                        // element's children and sit directly in this container, not under the
                        // link.
                        _features.AddRange(document.Features);
                    }
                    catch (WebException)
                    {
                        throw;
                    }
                    catch
                    {
                    }
                }
            }
        }

        protected internal override XElement ToXml()
        {
            // Child features are added after the base element's content, in list order.
            XElement el = base.ToXml();
            if (_features != null)
            {
                foreach (var item in _features)
                    el.Add(item.ToXml());           
            }
            return el;
        }
    }
}
