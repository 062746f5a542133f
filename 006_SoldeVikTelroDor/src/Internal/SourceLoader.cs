/*
 * Loads a path into an XmlEntryContainer: SourceFactory opens the resource, the resource's
 * FileName is parsed as XML, and the container fills itself from the document. Instance creates
 * one shared loader on first access, and CreateEmpty returns a container with no entries.
 */
using System.Xml;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SourceLoader
    {
        private static SourceLoader instance;

        private SourceLoader()
        {
        }

        public static SourceLoader Instance
        {
            get
            {
                return instance ?? (instance = new SourceLoader());
            }
        }

        public INamedCollection CreateEmpty()
        {
            return new XmlEntryContainer();
        }

        public INamedCollection Load(string path, bool detectFormat = true)
        {
            XDocument document = null;
            INamedCollection result = null;
            using (IResource resource = SourceFactory.Open(path, detectFormat))
            {
                // Parsing uses the resource's FileName and runs inside the using block, so for an
                // archive the extracted file is read before Dispose releases its TempDirectory.
                path = resource.FileName;
                document = LoadXml(path);
                XmlEntryContainer container = new XmlEntryContainer();
                container.ParseDocument(document);
                result = container;
            }
            return result;
        }

        private XDocument LoadXml(string fileName)
        {
            XmlNamespaceManager namespaceManager = null;
            XmlParserContext context = null;
            XmlReaderSettings settings = new XmlReaderSettings
            {
                NameTable = new NameTable(),
            };
            namespaceManager = new XmlNamespaceManager(settings.NameTable);
            // Registering a prefix in the parser context lets documents use it without declaring
            // it themselves.
            namespaceManager.AddNamespace(StringDecoder.Decode("", 61336), StringDecoder.Decode("", 59746));
            context = new XmlParserContext(null, namespaceManager, "", XmlSpace.Default);
            using (XmlReader reader = XmlReader.Create(fileName, settings, context))
            {
                // SetBaseUri records the source location on the loaded nodes.
                return XDocument.Load(reader, LoadOptions.SetBaseUri);
            }
        }
    }
}
