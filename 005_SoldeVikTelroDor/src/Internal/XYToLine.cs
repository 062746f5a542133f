/*
 * Holds sentinel defaults and option settings for turning point data into lines. SentinelDefaults
 * keeps integer slots that start at -1, and FieldMap names optional geodatabase fields.
 * FieldDefaults.CopyFieldValues walks a FieldMap and writes a fixed placeholder into each mapped
 * field of a Row: -1 for most numbers, 0.0 for the angle field and an empty string for the dataset
 * path field. ExportOptions is a plain settings object, so pairs such as AddXField and XFieldName
 * are read elsewhere and nothing here checks that they agree.
 */
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Enums;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Core;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Every slot starts at -1, which stands apart from any real zero-based position, so a caller
    /// can test for -1 to see that a slot was never assigned.
    /// </summary>
    internal sealed class SentinelDefaults
    {
        public int OffsetX { get; set; } = -1;
        public int OffsetY { get; set; } = -1;
        public int OffsetZ { get; set; } = -1;
        public int DatasetPath { get; set; } = -1;
        public int PrimaryIndex { get; set; } = -1;
        public int SecondaryIndex { get; set; } = -1;
        public int TertiaryIndex { get; set; } = -1;
        public int QuaternaryIndex { get; set; } = -1;
        public int Angle { get; set; } = -1;
        public int QuinaryIndex { get; set; } = -1;
        public int SenaryIndex { get; set; } = -1;

        /// <summary>
        /// Sets every slot to -1 again after the property initializers have already done so, so a
        /// new instance has -1 in all eleven slots either way.
        /// </summary>
        public SentinelDefaults()
        {
            this.OffsetX = -1;
            this.OffsetY = -1;
            this.OffsetZ = -1;
            this.DatasetPath = -1;
            this.PrimaryIndex = -1;
            this.SecondaryIndex = -1;
            this.TertiaryIndex = -1;
            this.QuaternaryIndex = -1;
            this.Angle = -1;
            this.QuinaryIndex = -1;
            this.SenaryIndex = -1;
        }
    }

    /// <summary>
    /// Maps roles to ArcGIS Field objects; a role left null is simply skipped by CopyFieldValues,
    /// so a partial map is valid input.
    /// </summary>
    internal sealed class FieldMap
    {
        public Field IdField { get; set; }
        public Field NameField { get; set; }
        public Field TypeField { get; set; }
        public Field DatasetPath { get; set; }
        public Field LengthField { get; set; }
        public Field XField { get; set; }
        public Field YField { get; set; }
        public Field ShapeField { get; set; }
        public Field Angle { get; set; }
        public Field StatusField { get; set; }
        public Field NoteField { get; set; }
    }

    /// <summary>
    /// Getters build a new value on each call, so callers cannot change the defaults. The
    /// object-typed ones box a double, so a field receives a floating-point value rather than an
    /// integer.
    /// </summary>
    internal static class FieldDefaults
    {
        public static double MissingDouble { get { return -1; } }
        public static int MissingInt { get { return -1; } }
        public static int MissingIndex { get { return -1; } }
        /// <summary>
        /// Only this default is text, and only the dataset path field receives it.
        /// </summary>
        public static object DatasetPath { get { return ""; } }
        public static object MissingValue { get { return -1.0; } }
        public static object MissingNumber { get { return -1.0; } }
        public static object MissingMeasure { get { return -1.0; } }
        public static object MissingLength { get { return -1.0; } }
        /// <summary>
        /// Unlike the other numeric defaults, the angle placeholder is 0.0, not -1, so an angle
        /// field written here cannot be told apart from a real zero angle by its value.
        /// </summary>
        public static object Angle { get { return 0.0; } }
        public static double MissingArea { get { return -1; } }
        public static short MissingShort { get { return -1; } }

        /// <summary>
        /// Writes by field name through the Row indexer, one guarded assignment per FieldMap
        /// property, in declaration order. It only sets values in the row buffer and never stores
        /// the row, so the caller must store it for the values to persist. A null schema throws at
        /// the first property access.
        /// </summary>
        public static void CopyFieldValues(Row feature, FieldMap schema)
        {
            if (schema.IdField != null)
            {
                // The id field gets a double -1 (MissingDouble), while the name field below gets
                // an int -1, so the boxed type differs per role even though the value is the same.
                feature[schema.IdField.Name] = MissingDouble;
            }

            if (schema.NameField != null)
            {
                feature[schema.NameField.Name] = MissingInt;
            }

            if (schema.TypeField != null)
            {
                feature[schema.TypeField.Name] = MissingIndex;
            }

            if (schema.DatasetPath != null)
            {
                feature[schema.DatasetPath.Name] = DatasetPath;
            }

            if (schema.LengthField != null)
            {
                feature[schema.LengthField.Name] = MissingValue;
            }

            if (schema.XField != null)
            {
                feature[schema.XField.Name] = MissingNumber;
            }

            if (schema.YField != null)
            {
                feature[schema.YField.Name] = MissingMeasure;
            }

            // The field mapped as ShapeField receives the boxed -1.0 from MissingLength, not a
            // geometry.
            if (schema.ShapeField != null)
            {
                feature[schema.ShapeField.Name] = MissingLength;
            }

            if (schema.Angle != null)
            {
                feature[schema.Angle.Name] = Angle;
            }

            if (schema.StatusField != null)
            {
                // MissingArea is a double, so the status field receives -1.0.
                feature[schema.StatusField.Name] = MissingArea;
            }

            if (schema.NoteField != null)
            {
                // MissingShort yields a 16-bit -1, the only short written here, which suits a
                // field stored as a small integer.
                feature[schema.NoteField.Name] = MissingShort;
            }
        }
    }

    /// <summary>
    /// Each Add or Show flag pairs with a field-name string. A true flag with a null or empty name
    /// is not rejected here, so whoever reads these options has to handle that case.
    /// </summary>
    internal sealed class ExportOptions
    {
        private bool showDistance;
        private bool showFid;
        /// <summary>
        /// Null means no row limit was set. The nullable type lets a caller tell an unset limit
        /// apart from 0.
        /// </summary>
        private int? maxRows;
        /// <summary>
        /// Null means no tolerance was given, which is distinct from a tolerance of 0.0.
        /// </summary>
        private double? tolerance;
        private Units distanceUnits;
        private bool showLength;
        private string distanceFieldName;
        private LengthMeasurementType measurementType;
        private Units angleUnits;
        private bool showAngle;
        private string fidFieldName;
        private bool addZ;
        private string zFieldName;
        private bool addXField;
        private string xFieldName;
        private bool addYField;
        private string yFieldName;
        private bool addAngle;
        private string angleFieldName;
        private bool addAngleLabel;
        private string angleLabelFieldName;
        private bool addLineSide;
        private string lineSideFieldName;
        private bool addInputId;
        private string inputIdFieldName;
        private bool addInputX;
        private string inputXFieldName;
        private bool addInputY;
        private string inputYFieldName;

        public bool ShowDistance { get => showDistance; set => showDistance = value; }
        public bool ShowFid { get => showFid; set => showFid = value; }
        public int? MaxRows { get => maxRows; set => maxRows = value; }
        public double? Tolerance { get => tolerance; set => tolerance = value; }
        public Units DistanceUnits { get => distanceUnits; set => distanceUnits = value; }
        public bool ShowLength { get => showLength; set => showLength = value; }
        public string DistanceFieldName { get => distanceFieldName; set => distanceFieldName = value; }
        public LengthMeasurementType MeasurementType { get => measurementType; set => measurementType = value; }
        public Units AngleUnits { get => angleUnits; set => angleUnits = value; }
        public bool ShowAngle { get => showAngle; set => showAngle = value; }
        public string FidFieldName { get => fidFieldName; set => fidFieldName = value; }
        public bool AddZ { get => addZ; set => addZ = value; }
        public string ZFieldName { get => zFieldName; set => zFieldName = value; }
        public bool AddXField { get => addXField; set => addXField = value; }
        public string XFieldName { get => xFieldName; set => xFieldName = value; }
        public bool AddYField { get => addYField; set => addYField = value; }
        public string YFieldName { get => yFieldName; set => yFieldName = value; }
        public bool AddAngle { get => addAngle; set => addAngle = value; }
        public string AngleFieldName { get => angleFieldName; set => angleFieldName = value; }
        public bool AddAngleLabel { get => addAngleLabel; set => addAngleLabel = value; }
        public string AngleLabelFieldName { get => angleLabelFieldName; set => angleLabelFieldName = value; }
        public bool AddLineSide { get => addLineSide; set => addLineSide = value; }
        public string LineSideFieldName { get => lineSideFieldName; set => lineSideFieldName = value; }
        public bool AddInputId { get => addInputId; set => addInputId = value; }
        public string InputIDFieldName { get => inputIdFieldName; set => inputIdFieldName = value; }
        public bool AddInputX { get => addInputX; set => addInputX = value; }
        public string InputXFieldName { get => inputXFieldName; set => inputXFieldName = value; }
        public bool AddInputY { get => addInputY; set => addInputY = value; }
        public string InputYFieldName { get => inputYFieldName; set => inputYFieldName = value; }
        /// <summary>
        /// These last four use auto-properties instead of backing fields but behave the same as the
        /// properties above.
        /// </summary>
        public bool ShowDatasetPath { get; set; }
        public string DatasetPathFieldName { get; set; }
        public bool AddDistanceAlong { get; set; }
        public string DistanceAlongFieldName { get; set; }
    }
}
