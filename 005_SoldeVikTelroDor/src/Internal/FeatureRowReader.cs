/*
 * Copies rows from a source cursor into a target through the base query class, with one RowLoader
 * handling the cursor's rows. Before processing, the reader settles which source column feeds each
 * target field, either the array the caller set or a lookup by target field name. For each row the
 * loader takes the shape from the feature, projecting it when the target spatial reference is
 * known. It reads every mapped column, shifts DateTime values into the configured time zone, and
 * falls back to each descriptor's OriginalValue when a column is absent or unreadable. It then
 * inserts the row.
 */
using System;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.GPX;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor.Internal
{
    sealed class FeatureRowReader : CursorQueryBase<FeatureQuery>
    {
        private Row currentRow;
        private FieldCapitalizationSettings[] fieldDescriptors;
        private string label;
        private TimeZoneInfo timeZone;
        private string outputPath;
        private long byteCount;

        public FeatureRowReader(DataSource source, bool includeShape, QueryFilter filter = null)
            : base(source, includeShape, false, filter)
        {
            QueryFieldsBinder.WithShowProgressor(Query, includeShape);
        }

        public Row CurrentRow
        {
            get
            {
                return currentRow;
            }

            set
            {
                currentRow = value;
            }
        }

        public FieldCapitalizationSettings[] FieldDescriptors
        {
            get
            {
                return fieldDescriptors;
            }

            set
            {
                fieldDescriptors = value;
            }
        }

        public string Label
        {
            get
            {
                return label;
            }

            set
            {
                label = value;
            }
        }

        public TimeZoneInfo TimeZone
        {
            get
            {
                return timeZone;
            }

            set
            {
                timeZone = value;
            }
        }

        public string OutputPath
        {
            get
            {
                return outputPath;
            }

            internal set
            {
                outputPath = value;
            }
        }

        public long ByteCount
        {
            get
            {
                return byteCount;
            }

            internal set
            {
                byteCount = value;
            }
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
        {
            return new RowLoader(this);
        }

        protected override void BeforeProcess(ICancelTracker tracker)
        {
            // RowLoader copies FieldDescriptors in its constructor, so this mapping has to be in
            // place before any loader is created.
            FieldDescriptors = CreateFieldDescriptors();
        }

        // The source field each target field is read from: the ones set by the caller, else the source field of the target field's name.
        private FieldCapitalizationSettings[] CreateFieldDescriptors()
        {
            // A caller-set array is used unchanged, and its positions are taken as target field
            // positions.
            if (fieldDescriptors != null)
                return fieldDescriptors;
            var fields = Target.GetDefinition().GetFields();
            var result = new FieldCapitalizationSettings[fields.Count];
            for (int i = 0; i < fields.Count; i++)
                result[i] = new FieldCapitalizationSettings(Source.FindField(fields[i].Name));
            return result;
        }

        public class RowLoader : ProcessorContracts.RowProcessorBase
        {
            protected const int ProgressInterval = 100;
            protected FieldCapitalizationSettings[] fieldDescriptors;
            protected int geometryIndex;
            protected long rowNumber;
            protected string template;
            protected long offset;
            protected SpatialReference spatialReference;
            private readonly bool hasGeometryField;
            private readonly bool needsProjection;
            private readonly TimeZoneInfo timeZone;

            public RowLoader(FeatureRowReader reader) : base(reader)
            {
                timeZone = reader.TimeZone;
                fieldDescriptors = reader.FieldDescriptors;
                spatialReference = (reader.Target as FeatureClass)?.GetDefinition().GetSpatialReference();
                template = reader.Label;
                // The offset is used only in the progress message.
                offset = reader.ByteCount;
                // This is the shape field's position in Buffer, or -1 when there is no buffer or
                // no shape field name; it is then compared against descriptor positions.
                geometryIndex = Buffer == null || ShapeFieldName == null ? -1 : Buffer.FindField(ShapeFieldName);
                // True only when the shape position lies inside the descriptor array and that
                // descriptor has a source column. The bounds test keeps the indexer from throwing.
                hasGeometryField = geometryIndex >= 0 && geometryIndex < fieldDescriptors.Length && fieldDescriptors[geometryIndex].ColumnIndex >= 0;
                needsProjection = !GeometryExtensions.IsUnknown(spatialReference);
            }

            protected override void Initialize(ICancelTracker tracker)
            {
                rowNumber = 0;
            }

            protected override void ProcessRow(Row row, ICancelTracker tracker)
            {
                bool geometrySet = false;
                // rowNumber is still the count of rows inserted before this one, so the first row
                // reports 0.
                tracker.Message = string.Format(Resources.ProcessingRows, template, rowNumber, offset);

                Feature feature = row as Feature;
                // Features with a mapped shape field take their geometry from GetShape. Other rows
                // get theirs from the column read in the loop below.
                if (feature != null && hasGeometryField)
                {
                    Geometry shape = feature.GetShape();
                    if (shape != null && needsProjection)
                    {
                        shape = GeometryExtensions.Project(shape, spatialReference);
                    }
                    // A null shape is still set, and it marks the geometry as handled so the loop
                    // won't override it.
                    SetShape(shape);
                    geometrySet = true;
                }

                for (int index = 0; index < fieldDescriptors.Length; index++)
                {
                    if (fieldDescriptors[index].ColumnIndex >= 0)
                    {
                        try
                        {
                            object value = row[fieldDescriptors[index].ColumnIndex];
                            // A non-Geometry value becomes a null shape through the 'as' cast. The
                            // raw value is still passed to SetValue below.
                            if (index == geometryIndex && !geometrySet)
                            {
                                SetShape(value as Geometry);
                            }
                            // The conversion runs only when a zone is set and it is not the Local
                            // instance. For example, a Local 12:00 value on a UTC machine,
                            // converted to a UTC+2 zone, becomes 14:00.
                            if (value is DateTime dateTime && timeZone != null && timeZone != TimeZoneInfo.Local)
                            {
                                value = TimeZoneInfo.ConvertTime(dateTime, timeZone);
                            }
                            SetValue(index, value);
                        }
                        catch
                        {
                            // If reading the shape column fails, the shape is cleared only when
                            // the feature path has not already set it, and no value is written for
                            // that position.
                            if (index == geometryIndex)
                            {
                                if (!geometrySet)
                                {
                                    SetShape(null);
                                }
                            }
                            else
                            {
                                // If reading any other column fails, that field takes the
                                // descriptor's fallback value, the same as a field with no source
                                // column.
                                SetValue(index, fieldDescriptors[index].OriginalValue);
                            }
                        }
                    }
                    else
                    {
                        SetValue(index, fieldDescriptors[index].OriginalValue);
                    }
                }

                InsertRow();
                // The counter is incremented after insertion, so it only counts rows that reached
                // InsertRow.
                rowNumber++;
            }
        }
    }
}
