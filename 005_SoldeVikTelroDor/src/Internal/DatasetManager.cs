/*
 * Provides one lazily created shared instance that creates empty GpxDocument datasets or loads
 * them from XML files. It also keeps a registry of field formatters keyed by value type. Open
 * reads the file through LoadXml, hands the root element to GpxDocument.FromXml and then records
 * the path on the dataset.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    sealed class DatasetManager
    {
        static DatasetManager _instance = null;

        readonly Dictionary<Type, IFormatter> _formatters = new Dictionary<Type, IFormatter>();

        private DatasetManager() { }

        /// <summary>
        /// The first access creates the instance, and every later access returns that same object.
        /// </summary>
        public static DatasetManager Instance => _instance is null ? _instance = new DatasetManager() : _instance;

        public IGpxSource CreateDataset() => new GpxDocument();
        public IGpxSource Open(string path) 
        {
            var xdoc = LoadXml(path);
            GpxDocument dataset = new GpxDocument();
            dataset.FromXml(xdoc.Root);
            dataset.FilePath = path;
            return dataset;
        }

        /// <summary>
        /// Any exception from Open is swallowed. The method then returns false with ds null, and
        /// returns true only when Open completed.
        /// </summary>
        public bool TryOpen(string path, out IGpxSource ds)
        {
            ds = null;
            try
            {
                ds = Open(path);
            }
            catch
            {
            }
            return ds is object;
        }
        /// <summary>
        /// With XmlResolver set to null, no external DTDs or entities are fetched. The namespace
        /// manager predeclares one prefix, so a document can use that prefix without declaring it.
        /// The XDocument is fully loaded before the reader is disposed.
        /// </summary>
        private XDocument LoadXml(string path)
        {
            var xsettings = new XmlReaderSettings
            {
                IgnoreWhitespace = true,
                NameTable = new NameTable(),
                XmlResolver = null,
            };

            var xnm = new XmlNamespaceManager(xsettings.NameTable);
            xnm.AddNamespace(StringResourceDecoder.Decrypt("", 60266), StringResourceDecoder.Decrypt("", 61699));
            var ctx = new XmlParserContext(null, xnm, "", XmlSpace.Default);
            using (var reader = XmlReader.Create(path, xsettings, ctx))
            {
                return XDocument.Load(reader);
            }
        }

        /// <summary>
        /// Registering again for the same T replaces the earlier formatter.
        /// </summary>
        public void Register<T>(IFieldFormatter<T> formatter) => _formatters[typeof(T)] = formatter;
        /// <summary>
        /// Returns null when nothing is registered for T, or when the stored formatter is not an
        /// IFieldFormatter&lt;T&gt;.
        /// </summary>
        internal IFieldFormatter<T> Resolve<T>()
        {
            if (_formatters.Count == 0)
                return null;
            if (!_formatters.TryGetValue(typeof(T), out IFormatter f))
                return null;

            return f as IFieldFormatter<T>;
        }
    }
}
