/*
 * Copies rows from a source into an output, one row at a time, through the nested row handler. The
 * handler writes each output row's shape and field values, then inserts the row and optionally
 * copies attachments. For each output field it either reads a source column and converts the value
 * to the output field's type, or uses a fixed value when no source column applies. A truncation
 * flag on the owning operation is shared by the handlers and controls the Message text.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.DataConverters;
using SoldeVik.TelroDor.UI.Dialogs;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal;

internal sealed class FieldCopyOperation : FeatureQueryCursor
{
    /// <summary>
    /// Set by row handlers when a string is shortened to fit its output field, and never cleared
    /// here.
    /// </summary>
    private bool _hasTruncatedValues;

    public FieldCopyOperation(DataSource source, bool useSelection) : base(source, useSelection, false, null) {
    }

    protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor) {
        return new FieldCopyRowHandler(this);
    }

    /// <summary>
    /// Message is assigned only when the truncation flag has already been raised; otherwise it
    /// keeps its previous value.
    /// </summary>
    protected override void BeforeProcess(ICancelTracker trackCancel) {
        base.BeforeProcess(trackCancel);
        if (_hasTruncatedValues) {
            Message = Strings.ValuesTruncated;
        }
    }

    public string Message { get; private set; }

    public bool HasM { get; set; }

    public bool HasZ { get; set; }

    public bool HasId { get; set; }

    public bool CopyAttachments { get; set; }

    public class FieldCopyRowHandler : FeatureQueryCursor.RowProcessor
    {
        public FieldCopyRowHandler(FieldCopyOperation owner) : base(owner) {
            Owner = owner;
        }

        protected FieldCopyOperation Owner { get; set; }

        /// <summary>
        /// Output field definitions from the base processor, indexed by the same position as
        /// Fields, so both lists must be in the same order.
        /// </summary>
        private IReadOnlyList<Field> OutputFields => ((ProcessorContracts.RowProcessorBase)this).Fields;

        protected override void ProcessRow(Row row, ICancelTracker trackCancel) {
            object fieldValue = default;
            var feature = row as Feature;
            var geometrySet = false;
            if (_copyGeometry) {
                var geometry = feature != null ? feature.GetShape() : null;
                if (geometry != null) {
                    geometry = EnsureZM(geometry, Owner.HasZ, Owner.HasM);
                    geometry = TransformGeometry(geometry);
                    // A null result from TransformGeometry drops the whole row: nothing is
                    // inserted and RowCount is not increased.
                    if (geometry == null) return;
                    if (NeedsReprojection) {
                        geometry = geometry.Project(SpatialReference);
                    }
                }

                // Runs even when the source has no shape, so the output shape is then null, and
                // the geometry column in the loop below is not used again.
                SetShape(geometry);
                geometrySet = true;
            }

            for (var i = 0; i < Fields.Length; i++) {
                var fieldSettings = Fields[i];
                var inputIndex = fieldSettings.ColumnIndex;
                // A negative ColumnIndex means no source column is mapped, so the field gets
                // OriginalValue instead.
                if (inputIndex >= 0) {
                    try {
                        var inputField = row.GetFields()[inputIndex];
                        fieldValue = row[inputIndex];
                        if (i == GeometryIndex) {
                            if (!geometrySet) {
                                SetShape(fieldValue as Geometry);
                            }
                        } else {
                            // Null and DBNull values skip every conversion and are written as they
                            // are.
                            if (fieldValue is not null && !Convert.IsDBNull(fieldValue)) {
                                var field = OutputFields[i];
                                var type = field.FieldType;
                                // A DateTimeOffset going into a date or time field keeps only its
                                // DateTime part and drops the offset.
                                if (fieldValue is DateTimeOffset offset &&
                                    (type == FieldType.Date || type == FieldType.DateOnly || type == FieldType.TimeOnly)) {
                                    fieldValue = offset.DateTime;
                                }

                                // DateTime and DateOnly values get a zero offset, and a DateOnly
                                // is taken at midnight; a local-kind DateTime whose local offset
                                // is not zero makes this constructor throw, which sends the field
                                // to the catch fallback.
                                if (type == FieldType.TimestampOffset) {
                                    if (fieldValue is DateTime dateTime) {
                                        fieldValue = new DateTimeOffset(dateTime, TimeSpan.Zero);
                                    } else if (fieldValue is DateOnly dateOnly) {
                                        fieldValue = new DateTimeOffset(dateOnly.ToDateTime(TimeOnly.MinValue), TimeSpan.Zero);
                                    }
                                } else if (type == FieldType.String) {
                                    var s = Convert.ToString(fieldValue);
                                    if (!string.IsNullOrEmpty(s)) {
                                        var capitalization = fieldSettings.Capitalization;
                                        // Enum.IsDefined rejects numeric values outside
                                        // CapitalizationType, so only named styles other than None
                                        // are applied.
                                        if (Enum.IsDefined(typeof(CapitalizationType), capitalization) &&
                                            capitalization != CapitalizationType.None) {
                                            s = s.ApplyCapitalization(capitalization);
                                        }

                                        if (field.Length < s.Length) {
                                            // Keeps one less than the field length and adds an
                                            // ellipsis, so the result fits exactly: with Length 5,
                                            // "abcdefg" becomes "abcd…".
                                            s = $"{s[..(field.Length - 1)]}…";
                                            Owner._hasTruncatedValues = true;
                                        }
                                    }

                                    fieldValue = s;
                                }
                            }

                            SetValue(i, fieldValue);
                        }
                    } catch {
                        if (i != GeometryIndex) {
                            SetValue(i, fieldSettings.ConvertedValue);
                        } else if (!geometrySet) {
                            SetShape(null);
                        }
                    }
                } else {
                    SetValue(i, fieldSettings.OriginalValue);
                }
            }

            // Attachments can only be added after the output row exists, so this insert must come
            // first.
            var outputRow = InsertRow();
            if (Owner.CopyAttachments) {
                // Passing null requests every attachment of the source row, and false keeps their
                // data.
                foreach (var attachment in row.GetAttachments(null, false)) {
                    outputRow.AddAttachment(attachment);
                }
            }

            RowCount++;
        }

        /// <summary>
        /// Gets the description for the specified processed count.
        /// </summary>
        protected override string DoDescription(long processed) {
            return string.Format(Strings.CopiedXFeatures, processed);
        }

        /// <summary>
        /// Returns the input unchanged when its Z and M flags already match; otherwise it rebuilds
        /// points, multipoints, polylines and polygons with the requested flags, and returns any
        /// other geometry type as it was.
        /// </summary>
        private static Geometry EnsureZM(Geometry geometry, bool hasZ, bool hasM) {
            if (geometry.HasZ == hasZ && geometry.HasM == hasM) {
                return geometry;
            }

            if (geometry is MapPoint point) {
                var builder = new MapPointBuilderEx(point);
                builder.HasZ = hasZ;
                builder.HasM = hasM;
                geometry = builder.ToGeometry();
            } else if (geometry is Multipoint multipoint) {
                var builder = new MultipointBuilderEx(multipoint);
                builder.HasZ = hasZ;
                builder.HasM = hasM;
                geometry = builder.ToGeometry();
            } else if (geometry is Polyline polyline) {
                var builder = new PolylineBuilderEx(polyline);
                builder.HasZ = hasZ;
                builder.HasM = hasM;
                geometry = builder.ToGeometry();
            } else if (geometry is Polygon polygon) {
                var builder = new PolygonBuilderEx(polygon);
                builder.HasZ = hasZ;
                builder.HasM = hasM;
                geometry = builder.ToGeometry();
            }

            return geometry;
        }
    }
}
