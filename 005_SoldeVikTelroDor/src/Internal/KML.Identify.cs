/*
 * Turns a KML schema into text by building a small XML document from its fields and running a
 * compiled XSLT over it. The default stylesheet text comes from the Identify resources. Beside it
 * sit plain option holders for labels and their placement, whose constructors set the defaults. A
 * temp-file helper creates an empty file in the system temp folder and deletes the last path it
 * handed out when disposed.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class XslTransformer
    {

        /// <summary>
        /// Loads the stylesheet text stored in the Identify resources, so that resource must hold
        /// valid XSLT or Load throws during construction.
        /// </summary>
        public XslTransformer() : this(global::SoldeVik.KML.Identify.Resources.LocalizedText)
        {
        }

        /// <summary>
        /// Compiled once per instance in the constructor and reused by every Transform call.
        /// </summary>
        private readonly System.Xml.Xsl.XslCompiledTransform transform = new();

        /// <summary>
        /// Parses the XSLT from a string through a text reader; both readers are closed as soon as
        /// Load has read the stylesheet.
        /// </summary>
        public XslTransformer(string xsltString)
        {
            using (
            System.IO.StringReader stringReader = new(xsltString))
            {
                using (
                global::System.Xml.XmlTextReader xslReader = new(stringReader))
                {
                    this.transform.Load(xslReader);
                }
            }
        }

        /// <summary>
        /// Returns the whole transform output as a string; no XSLT arguments are passed, so the
        /// stylesheet sees only the generated document.
        /// </summary>
        public string Transform(KmlSchema schema)
        {
            global::System.Xml.XPath.XPathNavigator source = BuildDocument(schema).CreateNavigator();
            global::System.Text.StringBuilder builder = new();
            global::System.IO.StringWriter writer = new(builder);
            using (writer)
            {
                this.transform.Transform(source, null, writer);
                // The builder is read before the using block disposes the writer.
                return builder.ToString();
            }
        }

        /// <summary>
        /// Builds a kml root with a Style element carrying the literal text $[description/value]
        /// and a Document holding one Data per schema field, in field order; for schema Parcels and
        /// field Area, the Data holds displayName texts Layer_Parcels.Area.displayName and
        /// Layer_Parcels.Area. A schema with no fields yields an empty Document.
        /// </summary>
        private static global::System.Xml.Linq.XDocument BuildDocument(KmlSchema schema)
        {
            XElement fields;
            string schemaName;
            global::System.Xml.Linq.XDocument document = new(new object[]
                {
                    new XElement("kml")
                });
            document.Root.Add(new XElement("Style", new XElement("Element", "$[description/value]")));
            fields = new XElement("Document");
            document.Root.Add(fields);
            schemaName = schema.Name;
            foreach (SimpleField field in schema.Fields)
            {
                string fieldName = field.Name;
                fields.Add(new XElement("Data", new object[]
                {
                    new XElement("displayName", $"Layer_{schemaName}.{fieldName}.displayName"),
                    new XElement("displayName", $"Layer_{schemaName}.{fieldName}")
                }));
            }

            return document;
        }
    }

    internal sealed class StyleHolder
    {
        private LabelOptions settings;

        public LabelOptions Settings
        {
            get
            {
                return this.settings;
            }

            set
            {
                this.settings = value;
            }
        }

        public StyleHolder()
        {
        }
    }

    internal sealed class LabelOptions
    {
        private bool isEnabled;

        private SortBy mode;

        private string text;

        private PlacementOptions placement;

        /// <summary>
        /// New labels start disabled and ordered by field; Text and Placement stay null until
        /// assigned.
        /// </summary>
        public LabelOptions()
        {
            this.IsEnabled = false;
            this.Mode = SortBy.ByField;
        }

        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                this.isEnabled = value;
            }
        }

        public SortBy Mode
        {
            get
            {
                return this.mode;
            }

            set
            {
                this.mode = value;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
            }
        }

        public PlacementOptions Placement
        {
            get
            {
                return this.placement;
            }

            set
            {
                this.placement = value;
            }
        }
    }

    internal sealed class PlacementOptions
    {
        private bool autoSize;

        private bool wrap;

        private SortDirectionKind location;

        /// <summary>
        /// New placements start with AutoSize and Wrap on and Location set to Descending.
        /// </summary>
        public PlacementOptions()
        {
            this.AutoSize = true;
            this.Wrap = true;
            this.Location = SortDirectionKind.Descending;
        }

        public bool AutoSize
        {
            get
            {
                return this.autoSize;
            }

            set
            {
                this.autoSize = value;
            }
        }

        public bool Wrap
        {
            get
            {
                return this.wrap;
            }

            set
            {
                this.wrap = value;
            }
        }

        public SortDirectionKind Location
        {
            get
            {
                return this.location;
            }

            set
            {
                this.location = value;
            }
        }
    }

    internal sealed class TempFile : IPathProvider, IDisposable
    {
        /// <summary>
        /// Last path returned by GetPath; it is the only file Dispose deletes.
        /// </summary>
        private string path;

        private bool disposed;

        /// <summary>
        /// Builds a path in the system temp folder, using a random name when fileName is null or
        /// empty, and makes sure a file exists there; an existing file of that name is left as it
        /// is, not truncated.
        /// </summary>
        public static string CreateTempPath(string fileName = null)
        {
            string folder = Path.GetTempPath();
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = Path.GetRandomFileName();
            }

            string fullPath = Path.Combine(folder, fileName);
            EnsureFileExists(fullPath);
            return fullPath;
        }

        public string GetPath(string fileName = null)
        {
            return this.path = CreateTempPath(fileName);
        }

        private static void EnsureFileExists(string path)
        {
            if (!File.Exists(path))
            {
                // Creates a zero-length file and closes the handle at once so the path can be
                // opened later.
                using (File.Create(path))
                {
                }
            }
        }

        /// <summary>
        /// Null or empty paths are skipped, so disposing before any GetPath call does nothing; any
        /// delete error is swallowed.
        /// </summary>
        private static void TryDelete(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            try
            {
                File.Delete(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The disposed flag turns repeat calls into no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            TryDelete(this.path);
            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public TempFile()
        {
        }
    }
}
