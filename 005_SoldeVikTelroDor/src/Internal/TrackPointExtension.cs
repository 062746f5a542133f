using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The <see cref="TrackPointExtension"/> class represents extensions to
    /// GPS Exchange Format for Trackpoints.
    /// </summary>
    internal sealed class TrackPointExtension : ExtensionItemBase
    {
        /// <summary>
        /// XML namespace prefix for this extension.
        /// </summary>
        protected const string TrackPointPrefix = "tpx2";

        /// <summary>
        /// XML namespace for this extension.
        /// </summary>
        protected const string TrackPointNamespaceUri =
            "http://www.garmin.com/xmlschemas/TrackPointExtension/v2";

        /// <summary>
        /// Gets the alias of this extension.
        /// </summary>
        public override string Alias => TrackPointPrefix;

        /// <summary>
        /// Gets the XML namespace to use for this extension.
        /// </summary>
        public override string NamespaceUri => TrackPointNamespaceUri;

        /// <summary>
        /// Gets the XML namespace prefix to use for this extension.
        /// </summary>
        public override string Prefix => TrackPointPrefix;

        /// <summary>
        /// Gets the XML element name used for this extension.
        /// </summary>
        public override string Tag => "TrackPointExtension";

        /// <summary>
        /// Gets the set of additional GPX attribute extensions.
        /// </summary>
        public override ValueConverter[] Attributes => attributes;

        /// <summary>
        /// Set of additional GPX attribute extensions.
        /// </summary>
        private readonly ValueConverter[] attributes = new ValueConverter[]
        {
            CreateConverter<double>(TrackPointExtensionNames.FirstDoubleName, AttributeDescriptor.Create("Speed", "Speed (m/s)", GpxGeometryKind.Float), TrackPointNamespaceUri),
            CreateConverter<double>(TrackPointExtensionNames.SecondDoubleName, AttributeDescriptor.Create("Distance", "Distance (m)", GpxGeometryKind.Float), TrackPointNamespaceUri),
            CreateConverter<double>(TrackPointExtensionNames.ThirdDoubleName, AttributeDescriptor.Create("Pressure", "Pressure (kPa)", GpxGeometryKind.Float), TrackPointNamespaceUri),
            CreateConverter<int>(TrackPointExtensionNames.FirstIntName, AttributeDescriptor.Create("Cadence", "Cadence (rpm)", GpxGeometryKind.Unsigned), TrackPointNamespaceUri),
            CreateConverter<int>(TrackPointExtensionNames.SecondIntName, AttributeDescriptor.Create("HeartRate", "Heart Rate (bpm)", GpxGeometryKind.Unsigned), TrackPointNamespaceUri),
            CreateConverter<double>(TrackPointExtensionNames.FourthDoubleName, AttributeDescriptor.Create("Atemp", "Ambient Temperature", GpxGeometryKind.Float), TrackPointNamespaceUri),
            CreateConverter<double>(TrackPointExtensionNames.FifthDoubleName, AttributeDescriptor.Create("Wtemp", "Water Temperature", GpxGeometryKind.Float), TrackPointNamespaceUri),
            CreateConverter<double>(TrackPointExtensionNames.SixthDoubleName, AttributeDescriptor.Create("Depth", "Depth", GpxGeometryKind.Float), TrackPointNamespaceUri),
        };

        /// <summary>
        /// List of attribute names in the XML namespace.
        /// </summary>
        public static class TrackPointExtensionNames
        {
            /// <summary>
            /// Name of the <c>Speed</c> element in the XML namespace.
            /// </summary>
            public static readonly string FirstDoubleName = "Speed";

            /// <summary>
            /// Name of the <c>Distance</c> element in the XML namespace.
            /// </summary>
            public static readonly string SecondDoubleName = "Distance";

            /// <summary>
            /// Name of the <c>Pressure</c> element in the XML namespace.
            /// </summary>
            public static readonly string ThirdDoubleName = "Pressure";

            /// <summary>
            /// Name of the <c>Cadence</c> element in the XML namespace.
            /// </summary>
            public static readonly string FirstIntName = "Cadence";

            /// <summary>
            /// Name of the <c>HeartRate</c> element in the XML namespace.
            /// </summary>
            public static readonly string SecondIntName = "HeartRate";

            /// <summary>
            /// Name of the <c>Atemp</c> element in the XML namespace.
            /// </summary>
            public static readonly string FourthDoubleName = "Atemp";

            /// <summary>
            /// Name of the <c>Wtemp</c> element in the XML namespace.
            /// </summary>
            public static readonly string FifthDoubleName = "Wtemp";

            /// <summary>
            /// Name of the <c>Depth</c> element in the XML namespace.
            /// </summary>
            public static readonly string SixthDoubleName = "Depth";
        }
    }
}
