/*
 * Helper types for the data converters: a pair of field name and sort order, a list-backed bag of
 * geometries, and a converter that writes each part of an input shape as its own row. The
 * splitting operator resets its part exploder for each input row. It then emits one row per part,
 * carrying that row's attributes mapped through the field map, and records whether any row had
 * more than one part. At finish, that flag is copied onto the converter.
 */
using DotNetUtils;
using DotNetUtils.Extensions;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using ArcGIS.Desktop.Mapping;
using SpatialReference = ArcGIS.Core.Geometry.SpatialReference;
using GeometryType = ArcGIS.Core.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Tools.DataConverters
{
    /// <summary>
    /// Pairs a field with the direction it is sorted in.
    /// </summary>
    public class FieldOrderInfo
    {
        public string FieldName { get; set; }
        public SortOrder SortOrder { get; set; }
    }

    #region GeometryBag<TGeometry>

    [DebuggerDisplay("Count = {Count}")]
    public sealed partial class GeometryBag<TGeometry> : IEnumerable<Geometry> where TGeometry : Geometry
    {
        private readonly List<TGeometry> _items = new List<TGeometry>();
        private readonly SpatialReference _spatialReference;

        public GeometryBag(SpatialReference spatialReference) => _spatialReference = spatialReference;

        /// <summary>
        /// IsDirty is changed only by callers; Clear leaves it as it is.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Each geometry goes through Add, so whatever Add does for a single item also applies to
        /// every item here.
        /// </summary>
        public void AddRange(IEnumerable<Geometry> geometries)
        {
            foreach (var geometry in geometries)
            {
                Add(geometry);
            }
        }

        public void Clear() => _items.Clear();

        #region IEnumerable<Geometry> Interface
        public IEnumerator<Geometry> GetEnumerator() => _items.GetEnumerator();
        #endregion

        #region IEnumerable Interface
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _items.GetEnumerator();
        #endregion

        #region ReadOnlyList
        /// <summary>
        /// Items are stored as TGeometry but handed out as the base Geometry type.
        /// </summary>
        public Geometry this[int index] => _items[index];
        public bool IsEmpty => _items.Count == 0;
        public int Count => _items.Count;
        #endregion
    }
    #endregion

    #region Multipart2SinglepartConverter

    /// <summary>
    /// Outputs input shapes, exploded into individual parts.<br />
    /// Attributes from the input rows are preserved.
    /// </summary>
    public class Multipart2SinglepartConverter : DecomposeConverter
    {
        #region Constructors
        public Multipart2SinglepartConverter(IDisplayTable attribTable, bool useSelection, QueryFilter filter)
                : base(attribTable, useSelection, filter)
        {
            UseSelection = useSelection;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Set only from the operator's DoFinish, so it stays false until a run finishes.
        /// </summary>
        public bool HasMultipart { get; private set; }
        public bool UseSelection { get; private set; }
        #endregion

        #region Overrides
        /// <summary>
        /// The input cursor is not used to build the operator.
        /// </summary>
        protected override ConverterOperator MakeOperator(RowCursor inputCursor)
        {
            return new Multipart2SinglepartOperator(this);
        }
        #endregion

        #region Nested Classes
        public new class Multipart2SinglepartOperator : DecomposeOperator
        {
            #region Fields
            protected readonly Multipart2SinglepartConverter _converter;
            private readonly PartExploder _partExploder;

            /// <summary>
            /// Parts emitted for the current input row; PreprocessRow resets it to zero.
            /// </summary>
            private long currentPartCount;
            private bool hasMultipart;
            #endregion

            #region Constructors
            public Multipart2SinglepartOperator(Multipart2SinglepartConverter converter)
                : base(converter)
            {
                _converter = converter;
                // The exploder is chosen from the input table's shape type, so a type with no
                // exploder fails here, before any row is read.
                _partExploder = converter.InputTable.GetShapeType().GetPartExploder();

                if (_partExploder == null)
                    throw Exceptions.InvalidOp(LocalizableStrings.ExceptionCannotExplodeGeometryType);
            }
            #endregion

            #region Public Properties
            public bool HasMultipart
            {
                get { return hasMultipart; }
                private set { hasMultipart = value; }
            }
            #endregion

            #region Protected Methods
            /// <summary>
            /// Virtual so a subclass can supply a different shape; the cast from Row means every
            /// input row must be a Feature.
            /// </summary>
            protected virtual Geometry GetInputGeometry(Feature feature)
            {
                return feature.GetShape().Normalize<Geometry>(false);
            }
            #endregion

            #region DecomposeOperator Members
            protected override void PreprocessRow(Row row, ICancelTracker tracker)
            {
                _partExploder.Reset(GetInputGeometry((Feature)row));
                currentPartCount = 0;
            }

            /// <summary>
            /// Each call takes the next part from the exploder and writes one output row with it;
            /// false means the row has no parts left. For a three-part shape, three calls return
            /// true, the fourth returns false, and currentPartCount ends at 3.
            /// </summary>
            protected override bool ProcessRow(Row row, ICancelTracker tracker)
            {
                var part = _partExploder.NextPart();
                if (part == null)
                    return false;

                EmitOutputShape(part);
                EmitOutputCurrentValues(_converter.FieldMap, row);
                currentPartCount++;

                return true;
            }

            protected override void PostprocessRow(Row row, ICancelTracker tracker)
            {
                // Only a row with two or more parts sets the flag, and nothing clears it, so one
                // multipart row is enough to set it for the whole run.
                if (currentPartCount > 1)
                    HasMultipart = true;
            }

            protected override void DoFinish(ICancelTracker tracker)
            {
                // Publishes the operator's result on the converter, where callers can read it
                // after the run.
                _converter.HasMultipart = HasMultipart;
            }
            #endregion
        }
        #endregion Nested Classes
    }
    #endregion
}
