/*
 * Builds ArcGIS picture marker symbols from resource names and converts values to suit a
 * geodatabase field's type. PushpinMarkerFactory asks ResourceDownloader for a local file, retries
 * with ResourceDownloader.GetFallbackUrl when that file is missing, and turns the file into a
 * CIMPictureMarker through SymbolFactory. CreateMarker falls back to the default pushpin when that
 * fails. FieldValueConverter maps null to DBNull or the field default, parses numbers with the
 * invariant culture and truncates strings to the field length. Both classes log exceptions through
 * SingletonHolder0275 and return null instead of throwing.
 */
using System;
using System.Globalization;
using System.IO;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PushpinMarkerFactory
    {
        internal const string DefaultPushpinUrl = @"http://maps.google.com/mapfiles/kml/pushpin/ylw-pushpin.png";
        private readonly string resourceAssemblyName;
        /// <summary>
        /// The assembly name is passed to every ResourceDownloader.Create call this factory makes.
        /// </summary>
        internal PushpinMarkerFactory(string resourceAssemblyName)
        {
            this.resourceAssemblyName = resourceAssemblyName;
        }
        internal CIMPictureMarker CreateDefaultMarker(float size = 1.0f)
        {
            // The default uses a white tint and a scale of 0, which becomes the marker's ScaleX;
            // only the size multiplier comes from the caller.
            return this.TryCreateMarker(DefaultPushpinUrl, size, 0f, (CIMColor.CreateRGBColor(255.0, 255.0, 255.0)));
        }
        /// <summary>
        /// On failure the default marker is built with size 1, not the requested size, and it can
        /// itself be null if the default resource also fails.
        /// </summary>
        internal CIMPictureMarker CreateMarker(string resourceName, float size, float scale, CIMColor tintColor)
        {
            var result = TryCreateMarker(resourceName, size, scale, tintColor);
            if (result == null)
            {
                result = this.CreateDefaultMarker(1.0f);
            }
            return result;
        }
        /// <summary>
        /// Returns null for a null or empty name, for a file that is still missing after the
        /// fallback lookup, or when the file does not yield a CIMPictureMarker; no exception
        /// escapes.
        /// </summary>
        private CIMPictureMarker TryCreateMarker(string resourceName, float size, float scale, CIMColor tintColor)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                return null;
            }
            try
            {
                using (var downloader = ResourceDownloader.Create(resourceName, resourceAssemblyName))
                {
                    var filePath = downloader.FileName;
                    if (string.IsNullOrEmpty(filePath))
                    {
                        return null;
                    }
                    if (!File.Exists(filePath))
                    {
                        // The fallback lookup runs only when the first downloader names a file
                        // that does not exist on disk.
                        using var fallbackDownloader = ResourceDownloader.Create(ResourceDownloader.GetFallbackUrl(resourceName), resourceAssemblyName);
                        filePath = fallbackDownloader.FileName;
                        if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                        {
                            return null;
                        }
                    }
                    // The as cast gives null for other marker kinds, which then falls through to
                    // the final return null.
                    var newPictureMarker = SymbolFactory.Instance.ConstructMarkerFromFile(filePath) as CIMPictureMarker;
                    if (newPictureMarker != null)
                    {
                        newPictureMarker.TintColor = tintColor;
                        newPictureMarker.URL = Path.GetFullPath(filePath);
                        // Size scales a 32-pixel base, so a size of 2 gives twice the point size
                        // of the 32-pixel marker.
                        newPictureMarker.Size = SymbolSizeConverter.PixelsToPoints(32d) * size;
                        newPictureMarker.OffsetX = 0.0;
                        newPictureMarker.Rotation = 0.0;
                        newPictureMarker.ScaleX = scale;
                        newPictureMarker.RotateClockwise = false;
                        return newPictureMarker;
                    }
                }
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
            return null;
        }
    }

    internal sealed class FieldValueConverter
    {
        /// <summary>
        /// Converts a value for the given field's type; unknown or non-numeric cases return the
        /// value unchanged, failed parses return null, and any exception is logged and turned into
        /// null.
        /// </summary>
        internal static object ConvertValue(Field field, object value)
        {
            try
            {
                object outVal;
                if (value == null)
                {
                    // A null input becomes DBNull for nullable fields and the field's default
                    // value otherwise.
                    outVal = field.IsNullable ? DBNull.Value : field.GetDefaultValue(null);
                    return outVal;
                }
                outVal = value;
                switch (field.FieldType)
                {
                    case FieldType.Integer:
                    case FieldType.SmallInteger:
                        // Booleans map to 1 or 0; other values go through
                        // SingletonHolder1745.ToText and are parsed with NumberStyles.Any, so
                        // "1,234" becomes 1234.
                        if (value is bool)
                        {
                            outVal = (bool)value == true ? 1 : 0;

                        }
                        else if (int.TryParse(SingletonHolder1745.ToText(value), NumberStyles.Any, CultureInfo.InvariantCulture, out int intVal))
                        {
                            outVal = intVal;
                        }
                        else
                        {
                            // An unparsable number yields a plain null, not DBNull, even for a
                            // nullable field.
                            outVal = null;
                        }
                        break;
                    case FieldType.Single:
                    case FieldType.Double:
                        // Single fields also receive a double here, since both cases share one
                        // parse.
                        if (double.TryParse(SingletonHolder1745.ToText(value), NumberStyles.Any, CultureInfo.InvariantCulture, out double dblVal))
                        {
                            outVal = dblVal;
                        }
                        else
                        {
                            outVal = null;
                        }
                        break;
                    case FieldType.String:
                        int length = field.Length;
                        var strVal = value as string;
                        // With a field length of 5, "abcdefg" becomes "abcde"; values that are not
                        // strings pass through unchanged.
                        if (strVal != null && strVal.Length > length)
                        {
                            outVal = strVal.Substring(0, length);
                        }
                        break;
                    // Dates, GUIDs, OIDs, geometry, blobs, rasters and XML keep the input value
                    // unchanged.
                    case FieldType.Date:
                    case FieldType.GUID:
                    case FieldType.OID:
                    case FieldType.Geometry:
                    case FieldType.Blob:
                    case FieldType.Raster:
                    case FieldType.XML:
                        break;
                    default:
                        break;
                }
                return outVal;
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
            return null;
        }
    }
}
