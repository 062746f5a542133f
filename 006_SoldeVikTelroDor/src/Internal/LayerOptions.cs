/*
 * Four plain holders keep the label, altitude and time choices for an exported layer. Each is a
 * sealed class of private fields behind get and set pairs with no checks, so whatever a caller
 * assigns, including null, is kept and read back unchanged. AltitudeSettings reaches its numbers
 * through a separate AltitudeValue object, which starts out null and must be assigned before its
 * values can be read. No property depends on another, so they may be set in any order.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LabelSettings
    {
        TelroDor.Geoprocessing.Tools.ExportToKML.KmlLabelType labelType;
        public TelroDor.Geoprocessing.Tools.ExportToKML.KmlLabelType LabelType
        {
            get { return labelType; }
            set { labelType = value; }
        }

        string text;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        bool showLabels;
        public bool ShowLabels
        {
            get { return showLabels; }
            set { showLabels = value; }
        }

        /// <summary>
        /// The setter stores the caller's array itself, not a copy, so later changes to that array
        /// show through this property.
        /// </summary>
        CIMLabelClass[] labelClasses;
        public CIMLabelClass[] LabelClasses
        {
            get { return labelClasses; }
            set { labelClasses = value; }
        }

        CIMExpressionInfo expressionInfo;
        public CIMExpressionInfo ExpressionInfo
        {
            get { return expressionInfo; }
            set { expressionInfo = value; }
        }

        string format;
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        TelroDor.Geoprocessing.Tools.ExportToKML.KmlLabelPointsLocation pointsLocation;
        public TelroDor.Geoprocessing.Tools.ExportToKML.KmlLabelPointsLocation PointsLocation
        {
            get { return pointsLocation; }
            set { pointsLocation = value; }
        }
    }

    internal sealed class AltitudeSettings
    {
        TelroDor.Geoprocessing.Tools.ExportToKML.KmlAltitudeType altitudeType;
        public TelroDor.Geoprocessing.Tools.ExportToKML.KmlAltitudeType AltitudeType
        {
            get { return altitudeType; }
            set { altitudeType = value; }
        }

        AltitudeValue altitude;
        public AltitudeValue Altitude
        {
            get { return altitude; }
            set { altitude = value; }
        }

        bool enabled;
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
    }

    internal sealed class AltitudeValue
    {
        string text;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Inside the setter the keyword value is the incoming argument, so the field must be named
        /// this.value; without this. the setter would assign the argument to itself and the field
        /// would stay 0.
        /// </summary>
        double value;
        public double Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        double offset;
        public double Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// Only Scale starts at 1; Value and Offset start at 0 and Unit and Mode at their type
        /// defaults, so a fresh AltitudeValue holds 0, 0 and 1.
        /// </summary>
        double scale = 1;
        public double Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        Unit unit;
        public Unit Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        AltitudeMode mode;
        public AltitudeMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }
    }

    internal sealed class TimeSettings
    {
        TelroDor.Geoprocessing.Tools.ExportToKML.KmlTimeType timeType;
        public TelroDor.Geoprocessing.Tools.ExportToKML.KmlTimeType TimeType
        {
            get { return timeType; }
            set { timeType = value; }
        }

        /// <summary>
        /// Times are kept as raw strings; nothing here parses them or checks that the begin comes
        /// before the end.
        /// </summary>
        string beginTime;
        public string BeginTime
        {
            get { return beginTime; }
            set { beginTime = value; }
        }

        string endTime;
        public string EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
    }
}
