/*
 * Holds the value types behind the geometry info rows. CoordinateValue is the single row: a name,
 * a raw value and an optional format, turned into text only when displayed. EnvelopeCoordinates,
 * PointInfoList and PolylineInfoList bundle several CoordinateValue rows for an extent, a vertex
 * or a line part. They are stored as the Value of a parent row.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The "unit" argument is used as a composite format string when the text is built.
    /// </summary>
    public sealed class CoordinateValue : IInfoItem
    {
        private readonly string _unitField;
        private readonly string _nameField;
        private readonly object _valueField;
        private bool _isVisibleField = true;

        /// <summary>
        /// The value is stored as given and formatted only in GetDisplayText, so callers can still
        /// read the raw number.
        /// </summary>
        internal CoordinateValue(string name, object value, string unit = null)
        {
            _nameField = name;
            _valueField = value;
            _unitField = unit;
        }

        public string Name
        {
            get => _nameField;
        }

        public object Value
        {
            get => _valueField;
        }

        /// <summary>
        /// Defaults to true; only code in this assembly can hide a row.
        /// </summary>
        public bool IsVisible
        {
            get => _isVisibleField;
            internal set => _isVisibleField = value;
        }

        /// <summary>
        /// A DBNull value gives empty text. With no format, the value goes through
        /// Convert.ToString, using the current culture. Otherwise the value is inserted into the
        /// format, so "{0:F2} m" with 3.14159 yields "3.14 m".
        /// </summary>
        public string GetDisplayText()
        {
            var value = Value;
            if (Convert.IsDBNull(value))
                return "";
            if (string.IsNullOrEmpty(_unitField))
                return Convert.ToString(value);
            // Concatenating the empty strings leaves the format unchanged.
            return string.Format(string.Concat("", _unitField, ""), value);
        }

        /// <summary>
        /// Returns a task that is already complete; no work runs in the background.
        /// </summary>
        public Task<string> GetDisplayTextAsync() => Task.FromResult(GetDisplayText());
    }

    internal sealed class EnvelopeCoordinates
    {
        private readonly CoordinateValue _xMinField;
        private readonly CoordinateValue _xMaxField;
        private readonly CoordinateValue _yMinField;
        private readonly CoordinateValue _yMaxField;
        private readonly CoordinateValue _zMinField;
        private readonly CoordinateValue _zMaxField;
        private readonly bool _hasZField;

        /// <summary>
        /// The xyUnit argument is applied as the format for all four XY bounds. The Z bounds get an
        /// empty format, so they print through plain Convert.ToString.
        /// </summary>
        public EnvelopeCoordinates(Envelope envelope, string xyUnit)
        {
            _xMinField = new CoordinateValue(
                InfoType.Polygon_X_Min,
                envelope.XMin,
                xyUnit);
            _xMaxField = new CoordinateValue(
                InfoType.Polygon_X_Max,
                envelope.XMax,
                xyUnit);
            _yMinField = new CoordinateValue(
                InfoType.Polygon_Y_Min,
                envelope.YMin,
                xyUnit);
            _yMaxField = new CoordinateValue(
                InfoType.Polygon_Y_Max,
                envelope.YMax,
                xyUnit);
            // Without Z, ZMin and ZMax stay null and HasZ stays false. Readers must check HasZ
            // before touching the Z properties.
            if (!envelope.HasZ)
                return;
            _hasZField = true;
            _zMinField = new CoordinateValue(
                InfoType.Polygon_Z_Min,
                envelope.ZMin,
                "");
            _zMaxField = new CoordinateValue(
                InfoType.Polygon_Z_Max,
                envelope.ZMax,
                "");
        }

        public CoordinateValue XMin
        {
            get => _xMinField;
        }

        public CoordinateValue XMax
        {
            get => _xMaxField;
        }

        public CoordinateValue YMin
        {
            get => _yMinField;
        }

        public CoordinateValue YMax
        {
            get => _yMaxField;
        }

        public CoordinateValue ZMin
        {
            get => _zMinField;
        }

        public CoordinateValue ZMax
        {
            get => _zMaxField;
        }

        public bool HasZ
        {
            get => _hasZField;
        }
    }

    /// <summary>
    /// One vertex as a list of rows: X and Y use the given format, while Z and M are added only
    /// when the point is Z- or M-aware.
    /// </summary>
    internal sealed class PointInfoList : List<IInfoItem>
    {
        private readonly MapPoint _geometryField;

        /// <summary>
        /// The capacity of 4 covers the largest case: X, Y, Z and M.
        /// </summary>
        public PointInfoList(MapPoint geometry, string xyUnit)
            : base(4)
        {
            _geometryField = geometry;
            Add(new CoordinateValue(InfoType.General_X, geometry.X, xyUnit));
            Add(new CoordinateValue(InfoType.General_Y, geometry.Y, xyUnit));
            if (geometry.HasZ)
                Add(new CoordinateValue(InfoType.General_Z, geometry.Z, ""));
            if (geometry.HasM)
                Add(new CoordinateValue(InfoType.General_M, geometry.M, ""));
        }

        /// <summary>
        /// The source point is kept alongside the rows for code that needs the geometry itself.
        /// </summary>
        internal MapPoint Geometry
        {
            get => _geometryField;
        }
    }

    internal sealed class PolylineInfoList : List<IInfoItem>
    {
        private readonly Polyline _geometryField;

        /// <summary>
        /// Holds a single row, the part's length, shown with the given format.
        /// </summary>
        public PolylineInfoList(Polyline geometry, string xyUnit)
            : base(2)
        {
            _geometryField = geometry;
            Add(new CoordinateValue(InfoType.General_Length, geometry.Length, xyUnit));
        }

        internal Polyline Geometry
        {
            get => _geometryField;
        }
    }
}
