/*
 * Models the import result as a tree. KmlImportResult points at one root Folder, and each Folder
 * holds a name, its child folders and its layers, so a caller starts at Data and recurses through
 * Folders.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ImportFromKML
{
    /// <summary>
    /// Result metadata returned by the KML importer tool.
    /// </summary>
    public class KmlImportResult
    {
        private Folder data;

        /// <summary>
        /// Gets or sets the imported folder tree.
        /// </summary>
        public Folder Data
        {
            get => data;
            set => data = value;
        }
    }

    /// <summary>
    /// Represents a KML folder mapped to imported outputs.
    /// </summary>
    public class Folder
    {
        private string name;

        /// <summary>
        /// Gets or sets the folder name.
        /// </summary>
        public string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Both lists are created empty with each Folder and can never be replaced, so Folders and
        /// Layers are never null. Callers add to these same list instances.
        /// </summary>
        private readonly List<Folder> folders = new List<Folder>();

        /// <summary>
        /// Gets the child folders.
        /// </summary>
        public List<Folder> Folders
        {
            get => folders;
        }

        private readonly List<Layer> layers = new List<Layer>();

        /// <summary>
        /// Gets the child imported layers.
        /// </summary>
        public List<Layer> Layers
        {
            get => layers;
        }
    }
}
