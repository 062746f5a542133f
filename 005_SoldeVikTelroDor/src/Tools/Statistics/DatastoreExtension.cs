using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    /// <summary>
    ///     The kind of datastore that an output path's extension names (ParameterStatistics.SetDatastoreType).
    /// </summary>
    internal static class DatastoreExtension
    {
        public static DatastoreType GetDatastoreType(string extension)
        {
            if (string.Equals(extension, FileExtensions.GdbExtension, StringComparison.OrdinalIgnoreCase))
                return DatastoreType.FGDB;
            if (string.Equals(extension, FileExtensions.SdeExtension, StringComparison.OrdinalIgnoreCase))
                return DatastoreType.EGDB;
            if (string.Equals(extension, FileExtensions.ShapeExtension, StringComparison.OrdinalIgnoreCase))
                return DatastoreType.Shapefile;
            return DatastoreType.File;
        }
    }
}
