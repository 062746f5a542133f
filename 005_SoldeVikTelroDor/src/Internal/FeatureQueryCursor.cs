/*
 * Copies features from a source into an output one row at a time, writing each row's shape and
 * field values. BeforeProcess fills Buffer with per-field settings unless the caller has already
 * set it. CreateItem then builds a RowProcessor that reads Buffer and CurrentRow. For every
 * feature, the RowProcessor writes the geometry, then every field value, then inserts the row.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal class FeatureQueryCursor : CursorQueryBase<FeatureQuery>
{
    private readonly FeatureSource _source;

    /// <summary>
    /// One entry per output field. A negative ColumnIndex means the field has no source column, so
    /// the entry's OriginalValue is written instead.
    /// </summary>
    private FieldCapitalizationSettings[] _buffer;
    /// <summary>
    /// Starting value for a processor's current row; each processed feature replaces it.
    /// </summary>
    private Row _currentRow;

    public FeatureQueryCursor(DataSource dataSource, bool showProgress, bool canCancel, QueryFilter filter) : base(dataSource, showProgress, canCancel, filter)
    {
    }

    public FeatureQueryCursor(FeatureSource source, bool showProgress, bool canCancel, QueryFilter filter) : base(source, showProgress, canCancel, filter)
    {
        _source = source;
    }

    public FeatureSource Source
    {
        get => _source;
    }

    public FieldCapitalizationSettings[] Buffer
    {
        get => _buffer;
        set => _buffer = value;
    }

    public Row CurrentRow
    {
        get => _currentRow;
        set => _currentRow = value;
    }

    protected override void BeforeProcess(ICancelTracker progressor)
    {
        // The attribute lookup runs even when Buffer is already set, and in that case its result
        // is thrown away.
        CreateStreamLayer(this, AttributeUtils.getAttributesOfShapeFile(this));
    }

    /// <summary>
    /// Keeps the field settings the caller gave; without them, the ones matched by name.
    /// </summary>
    private static void CreateStreamLayer(FeatureQueryCursor cursor, FieldCapitalizationSettings[] fields)
    {
        cursor.Buffer ??= fields;
    }

    protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor rowCursor)
    {
        // The processor copies the Buffer and CurrentRow references when it is built. Assigning
        // new values to those properties afterwards does not reach a processor that already
        // exists.
        return new RowProcessor(this);
    }

    public class RowProcessor : ProcessorContracts.RowProcessorBase
    {
        protected const int BatchSize = 100;
        protected FieldCapitalizationSettings[] Fields;

        protected int GeometryIndex;
        protected SpatialReference SpatialReference;

        private Row _attributeRow;

        protected long RowCount;

        protected readonly bool _copyGeometry;
        protected readonly bool NeedsReprojection;

        public RowProcessor(FeatureQueryCursor info) : base(info)
        {
            Fields = info.Buffer;

            GeometryIndex = AttributeUtils.getGeometryIndex(Buffer, ShapeFieldName);
            SpatialReference = (info.Target as FeatureClass)?.GetDefinition().GetSpatialReference();

            // The shape is copied only when GeometryIndex falls inside Fields and that entry maps
            // to a source column. For example, an index of -1, or index 2 with ColumnIndex -1,
            // turns copying off.
            if ((GeometryIndex < 0) || (GeometryIndex >= Fields.Length) || (Fields[GeometryIndex].ColumnIndex >= 0) == false)
            {
                _copyGeometry = false;
            }
            else
            {
                _copyGeometry = true;
            }

            _attributeRow = info.CurrentRow;
            // Projection happens only when the target is a FeatureClass with a known spatial
            // reference. Any other target leaves SpatialReference null and skips projection.
            NeedsReprojection = SpatialReference != null && !SpatialReference.IsUnknown;
        }

        protected override void ProcessRow(Row sourceRow, ICancelTracker progressor)
        {
            var feature = sourceRow as Feature;
            // Rows that are not features are skipped: nothing is inserted and RowCount stays the
            // same.
            if (feature == null)
                return;

            _attributeRow = feature;

            bool wroteGeometry = false;
            if (_copyGeometry)
            {
                var geometry = feature.GetShape();
                if (geometry != null)
                {
                    geometry = TransformGeometry(geometry);

                    // A null result from TransformGeometry drops the whole row before any field is
                    // written.
                    if (geometry == null)
                        return;

                    if (NeedsReprojection)
                        geometry = geometry.Project(SpatialReference);
                }

                // A feature with no shape still writes a null shape and counts as written.
                SetShape(geometry);
                wroteGeometry = true;
            }

            for (int i = 0; i < Fields.Length; i++)
            {
                // Set attributes to the change feature buffer.
                if (Fields[i].ColumnIndex >= 0)
                {
                    try
                    {
                        var value = sourceRow[Fields[i].ColumnIndex];

                        // When the shape was already written above, the geometry column is not
                        // written a second time. Otherwise its raw value is used, and any value
                        // that is not a Geometry becomes null.
                        if (i == GeometryIndex)
                        {
                            if (!wroteGeometry)
                                SetShape(value as Geometry);
                        }
                        else
                            SetValue(i, value);
                    }
                    catch
                    {
                        // This catch covers a failed read and also a failed write. An attribute
                        // falls back to its OriginalValue; the shape falls back to null.
                        if (i == GeometryIndex)
                        {
                            if (!wroteGeometry)
                                SetShape(null);
                        }
                        else
                            SetValue(i, Fields[i].OriginalValue);
                    }
                }
                else
                    SetValue(i, Fields[i].OriginalValue);
            }

            // The row is inserted even if some fields fell back to their defaults.
            InsertRow();

            RowCount++;
        }

        protected override void Initialize(ICancelTracker progressor)
        {
            RowCount = 0;
        }

        protected override string DoDescription(long processed)
        {
            // For example, 42 processed rows gives "Adding row 42".
            return $"Adding row {processed}";
        }

        protected virtual Geometry TransformGeometry(Geometry geometry)
        {
            // Override point for subclasses. Returning null skips the row, and the result is
            // projected afterwards when needed.
            return geometry;
        }
    }
}
