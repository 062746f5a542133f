/*
 * Collects GUID attribute values from gpxTab elements inside zip-packaged .gdb files found under
 * the current working directory. It searches recursively for .gdb files and keeps those whose
 * plugin datasource filename matches TargetFileName. Each kept file is opened as a zip archive,
 * and every entry ending in table_reader_gpx.xml is loaded as XML. For each gpxTab element found
 * there, the value of its first GUID-suffixed attribute is added to the result. Values come back
 * in scan order, with duplicates kept.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class GpxAttributeFinder
{
    /// <summary>
    /// Databases are kept only when their plugin datasource filename equals this value, ignoring
    /// case.
    /// </summary>
    public static string TargetFileName = XTools.Constants.RegistryPaths.CustomTabs;

    public static string[] FindGpxAttributeValues()
    {
        string[] databases = Directory.GetFiles(Directory.GetCurrentDirectory(), "*.gdb", SearchOption.AllDirectories).ToArray();
        IEnumerable<string> customTabDatabases = databases.Where(a => string.Equals(GpxAttributeFinder.TargetFileName, a.GetPluginDatasourceFilename(), StringComparison.OrdinalIgnoreCase));
        var output = new List<string>();

        foreach (string customTabDatabase in customTabDatabases)
        {
            // A database that fails to open or parse is skipped, but GUIDs already added from its
            // earlier entries stay in the output.
            try
            {
                using ZipArchive archive = ZipFile.Open(customTabDatabase,
                    ZipArchiveMode.Read);
                ReadOnlyCollection<ZipArchiveEntry> entries = archive.Entries;
                IEnumerable<ZipArchiveEntry> xmlfiles =
                    entries.Where(a => a.Name.EndsWith("table_reader_gpx.xml"));
                foreach (ZipArchiveEntry xmlfile in xmlfiles)
                {
                    using Stream file = xmlfile.Open();
                    var fileContent = XDocument.Load(file);
                    IEnumerable<XElement> gpxTabs =
                        fileContent.Descendants().Where(a => a.Name.ToString().EndsWith("gpxTab"));
                    foreach (XElement gpxTab in gpxTabs)
                    {
                        IEnumerable<XAttribute> attrs = gpxTab.Attributes();
                        XAttribute xAttribute = attrs.Where(a => a.Name.ToString().EndsWith("GUID")).FirstOrDefault();
                        string guid = xAttribute?.Value;
                        // A gpxTab element with no GUID attribute, or a blank one, adds nothing.
                        if (!string.IsNullOrWhiteSpace(guid))
                        {
                            output.Add(guid);
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        return output.ToArray();
    }
}
