/*
 * Packs a document container into a zipped file and turns layer definitions and tool option
 * strings into altitude, label and time settings for a KML export. KmlExportWriter saves the
 * container into a temporary folder, zips that folder to the target path and then removes the
 * folder. KmlConverter reads a layer's elevation, 3D and time definitions, or the option strings,
 * and falls back to a fixed default whenever a value is missing or does not parse.
 * KmlTextSanitizer removes fixed substrings from label and description text before it is written.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using GP = SoldeVik.TelroDor.Geoprocessing.Tools;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class KmlExportWriter : ResourceLocator
    {
        /// <summary>
        /// The target path goes to the base class. Each instance gets its own randomly named folder
        /// under the system temp path to stage files before zipping, so separate exports do not
        /// share a staging folder.
        /// </summary>
        public KmlExportWriter(string path)
            : base(path)
        {
            fileName = StringDecoder.Decode("", 57683);
            directory = Path.Join(Path.GetTempPath(), Path.GetRandomFileName());
            ResolvePath();
        }

        /// <summary>
        /// The order matters. The collection must be saved into the staging folder before
        /// ZipFile.CreateFromDirectory reads that folder into the inherited sourcePath. The folder
        /// is deleted only after the archive exists. Any failure during that cleanup is swallowed,
        /// so the archive already written is kept.
        /// </summary>
        public override void BindTo(DocumentContainer container)
        {
            string path = Path.Combine(directory, string.Concat(fileName, StringDecoder.Decode("", 58160)));
            INamedCollection collection = SingletonHolder121.ovv().CreateEmpty();
            collection.Add(container);
            collection.Save(path);
            ZipFile.CreateFromDirectory(directory, sourcePath);
            try
            {
                Directory.Delete(directory, true);
            }
            catch { }
        }
    }

    internal static class KmlConverter
    {
        /// <summary>
        /// Fallbacks: the offset comes from the layer's elevation OffsetZ. The scale is 1 and the
        /// unit is meters when there are no 3D properties or no vertical unit. Extrude is always
        /// true. Layers that are not CIMBasicFeatureLayer return NO_ALTITUDE with only Offset and
        /// Unit filled, and no Scale or Mode.
        /// </summary>
        internal static AltitudeSettings ToKmlAltitude(CIMBaseLayer lyr)
        {
            var surface = lyr.LayerElevation;
            double offset = surface.OffsetZ;

            var lyrProps = lyr.Layer3DProperties;
            double scale = (lyrProps == null ? 1 : lyrProps.VerticalExaggeration);

            Unit unit = lyrProps == null ? null : lyrProps.VerticalUnit;
            if (unit == null)
                unit = LinearUnit.Meters;

            GP.ExportToKML.KmlAltitudeType altitudeType = GP.ExportToKML.KmlAltitudeType.NO_ALTITUDE;
            var alt = new AltitudeValue
            {
                Offset = SingletonHolder415.ConvertOffset(unit, offset),
                Unit = unit
            };
            bool extrude = true;

            var fl = lyr as CIMBasicFeatureLayer;
            if (fl == null)
                return new AltitudeSettings
                {
                    AltitudeType = altitudeType,
                    Altitude = alt,
                    Enabled = extrude
                };

            var expr = fl.FeatureElevationExpression;
            var exprInfo = fl.FeatureElevationExpressionInfo;

            // A non-empty FeatureElevationExpression wins, and the expression info is used only
            // when the expression is null or empty. "Shape.Z" in any letter case selects
            // Z_COORDINATE. A number such as "12.5" selects VALUE with Value 12.5. "0" or "-3"
            // parse but leave NO_ALTITUDE. Any other text is treated as a field name.
            if (!string.IsNullOrEmpty(expr))
            {
                if (string.Equals(expr, "Shape.Z", StringComparison.OrdinalIgnoreCase))

                    altitudeType = GP.ExportToKML.KmlAltitudeType.Z_COORDINATE;

                else if (double.TryParse(expr, NumberStyles.Any, CultureInfo.InvariantCulture, out var d))
                {
                    if (d > 0)
                    {
                        altitudeType = GP.ExportToKML.KmlAltitudeType.VALUE;
                        alt.Value = d;
                    }
                }
                else
                {
                    var clean = SingletonHolder473.GetCleanedFieldName(expr);
                    if (!string.IsNullOrEmpty(clean))
                    {
                        altitudeType = GP.ExportToKML.KmlAltitudeType.FIELD;
                        alt.Text = clean;
                    }
                }
            }
            else if (exprInfo != null)
            {
                var infoExpr = exprInfo.Expression;
                if (double.TryParse(infoExpr, NumberStyles.Any, CultureInfo.InvariantCulture, out var d))
                {
                    if (d > 0)
                    {
                        altitudeType = GP.ExportToKML.KmlAltitudeType.VALUE;
                        alt.Value = d;
                    }
                }
                else
                {
                    var clean = SingletonHolder473.GetCleanedFieldName(infoExpr);
                    if (!string.IsNullOrEmpty(clean))
                    {
                        altitudeType = GP.ExportToKML.KmlAltitudeType.FIELD;
                        alt.Text = clean;
                    }
                }
            }

            // The mode is Absolute only when the elevation has a surface layer URI. For example,
            // with a URI set, NO_ALTITUDE and OffsetZ 0, the second check still forces
            // ClampToGround. With OffsetZ 5, the mode stays Absolute.
            var altMode = string.IsNullOrEmpty(surface.ElevationSurfaceLayerURI)
                ? KML.AltitudeMode.ClampToGround
                : KML.AltitudeMode.Absolute;

            if (altitudeType == GP.ExportToKML.KmlAltitudeType.NO_ALTITUDE && offset == 0.0)
                altMode = KML.AltitudeMode.ClampToGround;

            alt.Scale = scale;
            alt.Mode = altMode;

            var retValue = new AltitudeSettings
            {
                AltitudeType = altitudeType,
                Altitude = alt,
                Enabled = extrude
            };
            return retValue;
        }

        internal static LabelSettings ToKmlLabelStyle(TelroDor.Geoprocessing.Tools.ExportToKML.LabelOptions lop)
        {
            // Enum.TryParse here is case-sensitive. A null or unrecognised LabelSource becomes
            // NoLabels, and the method then returns null instead of a LabelSettings object.
            GP.ExportToKML.KmlLabelType labelType;
            var parsed = Enum.TryParse(lop.LabelSource, out labelType);
            var type = parsed ? labelType : GP.ExportToKML.KmlLabelType.NoLabels;

            if (type == GP.ExportToKML.KmlLabelType.NoLabels)
                return null;

            var ret = new LabelSettings
            {
                LabelType = type,
                Text = lop.LabelField
            };

            GP.ExportToKML.KmlLabelPointsLocation loc;
            var ok = Enum.TryParse(lop.LabelsLocation, out loc);
            // An unrecognised LabelsLocation falls back to FirstPoint.
            ret.PointsLocation = ok ? loc : GP.ExportToKML.KmlLabelPointsLocation.FirstPoint;

            return ret;
        }

        internal static TimeSettings ToKmlTimeSpan(CIMBaseLayer lyr)
        {
            // Any of four gaps returns null: a layer that is not a feature layer, no feature
            // table, no time definition or time not enabled, or no time table definition.
            CIMFeatureTable table = lyr is CIMBasicFeatureLayer featureLayer ? featureLayer.FeatureTable : null;

            if (table == null)
                return null;

            var timeDef = table.TimeDataDefinition;
            if (timeDef == null)
                return null;

            // must be enabled
            if (!timeDef.EnableTime)
                return null;

            var timeTableDef = table.TimeTableDefinition;

            if (timeTableDef == null)
                return null;

            // Only the single TimeField is used, as BeginTime under ONE_TIME_FIELD. No end time is
            // set.
            var opts = new TimeSettings()
            {
                TimeType = GP.ExportToKML.KmlTimeType.ONE_TIME_FIELD,
                BeginTime = timeTableDef.TimeField
            };

            return opts;
        }

        internal static AltitudeSettings ToKmlAltitudeFromOptions(TelroDor.Geoprocessing.Tools.ExportToKML.AltitudeOptions opts)
        {
            // Altitude is null when Props is null. Mode must match "RelativeToGround" or
            // "Absolute" exactly, and anything else gives ClampToGround. Offset and Scale are left
            // unset here. An unparsable AltitudeSource gives NO_ALTITUDE.
            var ret = new AltitudeSettings
            {
                AltitudeType = Enum.TryParse(opts.AltitudeSource, out GP.ExportToKML.KmlAltitudeType type) ? type : GP.ExportToKML.KmlAltitudeType.NO_ALTITUDE,
                Enabled = opts.Extrude,
                Altitude = opts.Props == null ? null : new AltitudeValue
                {
                    Text = opts.Props.Field,
                    Value = opts.Props.Value,
                    Mode = opts.Props.Mode == "RelativeToGround" ? KML.AltitudeMode.RelativeToGround :
                           opts.Props.Mode == "Absolute" ? KML.AltitudeMode.Absolute : KML.AltitudeMode.ClampToGround,
                    Unit = UnitStringToUnit(opts.Props.Units)
                }
            };
            return ret;
        }

        internal static TimeSettings ToKmlTimeSpanFromOptions(TelroDor.Geoprocessing.Tools.ExportToKML.TimeOptions opts)
        {
            // An unparsable TimeSource falls back to ONE_TIME_FIELD. Both field names are copied
            // as given, even when the chosen type uses only one of them.
            var ret = new TimeSettings
            {
                TimeType = Enum.TryParse(opts.TimeSource, out GP.ExportToKML.KmlTimeType type) ? type : GP.ExportToKML.KmlTimeType.ONE_TIME_FIELD,
                BeginTime = opts.StartField,
                EndTime = opts.EndField

            };
            return ret;
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive, so "Meter" or "feet " return null, as any
        /// unknown string does.
        /// </summary>
        private static Unit UnitStringToUnit(string unitString)
        {
            if (string.Equals(unitString, "meter"))
                return LinearUnit.Meters;
            if (string.Equals(unitString, "feet"))
                return LinearUnit.Feet;
            return null;
        }
    }

    internal static class KmlTextSanitizer
    {
        /// <summary>
        /// Null or empty text is returned unchanged. Otherwise two fixed substrings are removed
        /// before the result is passed to SingletonHolder481.pxo.
        /// </summary>
        internal static string RemoveSpecialMarkup(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            return SingletonHolder481.pxo(text
                .Replace(StringDecoder.Decode("", 58457), "")
                .Replace(StringDecoder.Decode("", 63209), ""));
        }

        internal static string CleanDescriptionText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            // SingletonHolder266.Prepare runs first, so every later check sees its output.
            text = SingletonHolder266.Prepare(text);

            // The seven removals run only when either of two marker substrings is present. The
            // replacements run in sequence, so each one works on the text left by the previous
            // one.
            if (text.Contains(StringDecoder.Decode("", 62873)) || text.Contains(StringDecoder.Decode("", 60543)))
            {
                text = text.Replace(StringDecoder.Decode("", 58176), "");
                text = text.Replace(StringDecoder.Decode("", 57693), "");
                text = text.Replace(StringDecoder.Decode("", 61539), "");
                text = text.Replace(StringDecoder.Decode("", 60319), "");
                text = text.Replace(StringDecoder.Decode("", 57541), "");
                text = text.Replace(StringDecoder.Decode("", 61313), "");
                text = text.Replace(StringDecoder.Decode("", 61235), "");
            }

            // These five removals run for every non-empty text. The SingletonHolder481.pxo pass
            // then runs last, as it does in RemoveSpecialMarkup.
            text = text.Replace(StringDecoder.Decode("", 61700), "");
            text = text.Replace(StringDecoder.Decode("", 60617), "");
            text = text.Replace(StringDecoder.Decode("", 61740), "");
            text = text.Replace(StringDecoder.Decode("", 63419), "");
            text = text.Replace(StringDecoder.Decode("", 59213), "");
            text = SingletonHolder481.pxo(text);
            return text;
        }
    }
}
