/*
 * Loads a KML or KMZ file into a KmlDataset. Open gets a source from KmlSourceFactory, takes the
 * .kml path that source resolves, parses that file into an XDocument with OpenKml, and passes the
 * document to KmlDataset.LoadFromXml. A single shared factory instance is exposed through
 * Instance.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class KmlDatasetFactory
    {
        private const string NamespacePrefix = "kml";

        private static KmlDatasetFactory instance;

        private KmlDatasetFactory() { }

        public static KmlDatasetFactory Instance
        {
            get
            {
                // The instance is created on first access and the same one is returned after that.
                return instance ?? (instance = new KmlDatasetFactory());
            }
        }

        public IKmlDocument CreateDataset()
        {
            return new KmlDataset();
        }

        /// <summary>
        /// Opens a kml dataset from a kml or kmz file.
        /// </summary>
        /// <param name="path">Full path to the kml file.</param>
        /// <param name="checkExtension">Choose the reader by the file extension (.kml or .kmz).</param>
        /// <returns><see cref="IKmlDocument"/></returns>
        public IKmlDocument Open(string path, bool checkExtension = true)
        {
            XDocument doc;
            // Parsing and building the dataset both happen inside the using block, before the
            // source is disposed.
            using (var source = KmlSourceFactory.Open(path, checkExtension))
            {
                // For an archive, this is the first .kml file found in the extracted folder rather
                // than the path the caller passed.
                path = source.KmlPath;
                doc = OpenKml(path);

                KmlDataset result = new KmlDataset();
                result.LoadFromXml(doc);
                return result;
            }
        }

        #region Private static methods

        private XDocument OpenKml(string path)
        {
            // With no resolver and DTDs ignored, external resources named by the document are not
            // fetched while it loads.
            var xmlSettings = new XmlReaderSettings
            {
                XmlResolver = null,
                DtdProcessing = DtdProcessing.Ignore,
                NameTable = new NameTable(),
            };

            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlSettings.NameTable);
            // Registering the kml prefix in the parser context lets a document use "kml:" element
            // names without declaring that prefix itself.
            xmlNamespaceManager.AddNamespace(NamespacePrefix, KmlXml.KmlNamespaceUri);
            XmlParserContext xmlParserContext = new XmlParserContext(null, xmlNamespaceManager, "", XmlSpace.Default);

            XDocument doc;
            using (XmlReader reader = XmlReader.Create(path, xmlSettings, xmlParserContext))
            {
                // SetBaseUri stores the file's URI on the loaded nodes.
                doc = XDocument.Load(reader, LoadOptions.SetBaseUri);
            }

            return doc;
        }

        #endregion
    }
}
