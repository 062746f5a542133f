/*
 * Orders data source paths relative to one exemplar path given to the constructor. The constructor
 * records the open project's folder locations, the exemplar's full path, a folder derived from it
 * and its alias, and keeps three of these as reference folders. Each Compare call first reads the
 * tool's start-directory setting to pick a base folder. It then runs four passes in fixed order:
 * exact match with a reference folder, separator depth, edit distance to the reference folders,
 * and finally kind and alias match. The base folder is a field rewritten on every call, and the
 * later passes read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Tools.DataSourceManager;

namespace SoldeVik.TelroDor.Internal
{
    // Compares two data source paths relative to an exemplar data source: paths lying in the
    // chosen base folder come first, then shallower paths, then paths closer to the known
    // folders, and finally paths of the exemplar's kind and origin.
    public sealed class DataSourceComparer : IComparer, IComparer<DataSourcePath>
    {
        /// <summary>
        /// PathKind of the exemplar; a source of the same kind wins the final tie-break in
        /// CompareKind.
        /// </summary>
        private readonly Severity severity;
        /// <summary>
        /// Reference folders used by the match and distance passes. Being a set, equal entries
        /// collapse, and the empty strings stored when no project is open stay in as a member.
        /// </summary>
        private readonly HashSet<string> knownFolders;
        /// <summary>
        /// Set at the start of every Compare from the tool setting. Empty means no preferred
        /// folder: that turns CompareBaseFolder into a no-op and switches CompareDistance to its
        /// minimum-distance mode.
        /// </summary>
        private string baseFolder;

        public DataSourceComparer(DataSourcePath examplar)
        {
            if (examplar is null)
                throw new ArgumentNullException(nameof(examplar));

            Project project = Project.Current;

            // Parent directory of the project URI, or empty when no project is open or there is no
            // parent, so later string comparisons never see null.
            ProjectName = (project != null ? Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(project.URI)) : null) ?? string.Empty;
            ProjectPath = (project != null ? project.HomeFolderPath : null) ?? string.Empty;

            severity = examplar.PathKind;
            MapName = examplar.FullPath;
            LayerName = examplar.FullPath;

            // A folder is its own folder; anything else is represented by its parent folder
            if (examplar.PathKind != Severity.FileSystem)
                LayerName = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(LayerName));

            knownFolders = new HashSet<string> { ProjectName, ProjectPath, LayerName };

            // If reading Alias throws, ServiceUrl stays null, and CompareKind then treats only
            // sources whose Alias is also null as matching.
            try { ServiceUrl = examplar.Alias; }
            catch { }
        }

        public string ProjectName { get; set; }

        public string ProjectPath { get; set; }

        public string MapName { get; set; }

        public string LayerName { get; set; }

        public string ServiceUrl { get; set; }

        public int Compare(DataSourcePath a, DataSourcePath b)
        {
            // A fresh tool instance is built with its parameterless constructor for each
            // comparison, only to read its current StartDirectory.
            var tool = (DataSourceManagerTool)Activator.CreateInstance(typeof(DataSourceManagerTool));
            switch (tool.StartDirectory)
            {
                case DataSourceFolder.ProjectFolder:
                    baseFolder = ProjectName;
                    break;

                case DataSourceFolder.OriginalFolder:
                    baseFolder = LayerName;
                    break;

                case DataSourceFolder.HomeFolder:
                    baseFolder = ProjectPath;
                    break;

                default:
                    baseFolder = string.Empty;
                    break;
            }

            // A pass returns nonzero only when it separates a and b, and the first such pass
            // decides, so this order sets the priority.
            int result;
            if ((result = CompareBaseFolder(a, b)) != 0)
                return result;

            if ((result = CompareDepth(a, b)) != 0)
                return result;

            if ((result = CompareDistance(a, b)) != 0)
                return result;

            return CompareKind(a, b);
        }

        private int CompareBaseFolder(DataSourcePath a, DataSourcePath b)
        {
            if (string.IsNullOrEmpty(baseFolder))
                return 0;

            // The base folder is tried first, then the other reference folders in set order, and
            // Distinct drops its second occurrence. A source counts only when its full path equals
            // the folder, ignoring case, so an exact match ranks before a non-match.
            foreach (string folder in knownFolders.Prepend(baseFolder).Distinct())
            {
                bool inA = IsSamePath(a, folder);
                bool inB = IsSamePath(b, folder);
                if (inA == inB)
                    continue;

                return inA ? -1 : 1;
            }

            return 0;
        }

        private int CompareDepth(DataSourcePath a, DataSourcePath b)
        {
            int depthA = GetDepth(a);
            int depthB = GetDepth(b);
            if (depthA == depthB)
                return 0;

            return depthA < depthB ? -1 : 1;
        }

        private int CompareDistance(DataSourcePath a, DataSourcePath b)
        {
            // The exemplar's full path joins the reference set here. With a base folder, the first
            // folder at which the two distances differ decides.
            HashSet<string> folders = knownFolders.Prepend(baseFolder).Append(MapName).ToHashSet();

            if (!string.IsNullOrEmpty(baseFolder))
            {
                foreach (string folder in folders)
                {
                    int distanceA = GetDistance(a, folder);
                    int distanceB = GetDistance(b, folder);
                    if (distanceA == distanceB)
                        continue;

                    return distanceA < distanceB ? -1 : 1;
                }

                return 0;
            }

            // Without a base folder, each source is scored by its smallest distance to any
            // reference folder. For example, a at best 2 edits and b at best 3 puts a first.
            int minA = int.MaxValue;
            int minB = int.MaxValue;
            foreach (string folder in folders)
            {
                minA = System.Math.Min(minA, GetDistance(a, folder));
                minB = System.Math.Min(minB, GetDistance(b, folder));
            }

            if (minA != minB)
                return minA < minB ? -1 : 1;

            return 0;
        }

        private int CompareKind(DataSourcePath a, DataSourcePath b)
        {
            Severity severityA = a.PathKind;
            Severity severityB = b.PathKind;

            // A source whose kind matches the exemplar's ranks first. When both or neither match,
            // the alias decides.
            if (severity != severityA && severity == severityB)
                return 1;

            if (severity == severityA && severity != severityB)
                return -1;

            // Culture-invariant but case-sensitive equality with the exemplar's alias.
            bool matchA = string.Equals(ServiceUrl, a.Alias, StringComparison.InvariantCulture);
            bool matchB = string.Equals(ServiceUrl, b.Alias, StringComparison.InvariantCulture);
            if (matchA == matchB)
                return 0;

            return matchA ? -1 : 1;
        }

        private int GetDepth(DataSourcePath source)
        {
            string path = source.FullPath;

            // Paths that start with this literal or are not rooted are expanded against the
            // current directory before counting.
            if (path.StartsWith("PATH_PREFIX") || !Path.IsPathRooted(path))
                path = Path.GetFullPath(path);

            if (string.IsNullOrWhiteSpace(path))
                return 0;

            // When the path begins with DatasetHelpers.PathSeparator, its first two characters are
            // dropped before counting.
            if (path.StartsWith(DatasetHelpers.PathSeparator))
                path = path.Substring(2);

            // Depth is the count of platform directory separators, e.g. C:\a\b\c.gdb gives 3 on
            // Windows.
            return path.Count(c => c == Path.DirectorySeparatorChar);
        }

        private bool IsSamePath(DataSourcePath source, string folder)
        {
            return string.Compare(source.FullPath, folder, StringComparison.OrdinalIgnoreCase) == 0;
        }

        private int GetDistance(DataSourcePath source, string folder)
        {
            string path = source.FullPath;
            return LevenshteinDistance(folder, path);
        }

        /// <summary>
        /// Dynamic-programming edit distance: cell [j,k] holds the fewest case-sensitive
        /// insertions, deletions and substitutions that turn the first j characters of a into the
        /// first k of b. For example, "gdb" to "gdc" is 1. It allocates (m+1)×(n+1) ints per call.
        /// </summary>
        private static int LevenshteinDistance(string a, string b)
        {
            int m = a.Length;
            int n = b.Length;

            if (m == 0)
                return n;

            if (n == 0)
                return m;

            int[,] array = new int[m + 1, n + 1];

            // The first column and first row hold the cost of converting to or from an empty
            // prefix, which equals that prefix's length.
            for (int j = 0; j <= m; ++j)
                array[j, 0] = j;

            for (int k = 0; k <= n; ++k)
                array[0, k] = k;

            for (int j = 1; j <= m; ++j)
            {
                for (int k = 1; k <= n; ++k)
                {
                    int num = b[k - 1] == a[j - 1] ? 0 : 1;
                    // The minimum of a deletion, an insertion, or a substitution, where the
                    // substitution is free when the characters match.
                    array[j, k] = System.Math.Min(System.Math.Min(array[j - 1, k] + 1, array[j, k - 1] + 1), array[j - 1, k - 1] + num);
                }
            }

            return array[m, n];
        }

        public int Compare(object x, object y)
        {
            // An argument that is not a DataSourcePath is passed on as null.
            return Compare(x as DataSourcePath, y as DataSourcePath);
        }
    }
}
