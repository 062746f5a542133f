/*
 * Describes the second version of the track point extension as an ElementTemplate, built the same
 * way as the version 1 template but with eight bindings: six double values and two int values.
 * Each binding joins a name from the nested ValueNamesV2 class to a column from
 * ColumnBuilder.Build. The four identifying properties are produced by
 * StringDecryptor.DecryptString on each read.
 */
using System;

using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Implements the Garmin TrackPointExtension v2 schema.
    /// </summary>
    internal sealed class TrackPointExtensionV2 : ElementTemplate
    {
        /// <summary>
        /// XML prefix and namespace of this schema version; they differ from the version 1
        /// constants only in the version suffix.
        /// </summary>
        protected const string PrefixV2 = "tpx2";

        protected const string NamespaceV2 = "http://www.garmin.com/xmlschemas/TrackPointExtension/v2";

        /// <summary>
        /// Each get calls DecryptString with a fixed key, so the string is produced again on every
        /// read of Tag and of the three properties after it.
        /// </summary>
        public override string Tag
        {
            get { return StringDecryptor.DecryptString("", 61163); }
        }

        public override string KeyName
        {
            get { return StringDecryptor.DecryptString("", 58254); }
        }

        public override string KeyPrefix
        {
            get { return StringDecryptor.DecryptString("", 62952); }
        }

        public override string Identifier
        {
            get { return StringDecryptor.DecryptString("", 60509); }
        }

        /// <summary>
        /// The array is built once per instance by the field initializer below and returned by
        /// reference, so callers share it and any element change persists.
        /// </summary>
        public override ParameterBinding[] Bindings
        {
            get { return bindings; }
        }

        /// <summary>
        /// Eight bindings, one per ValueNamesV2 field and in the order those fields are declared.
        /// Watts and Cadence are int with FieldKind.Integer; the rest are double with
        /// FieldKind.Double. Every entry passes the same third argument.
        /// </summary>
        private readonly ParameterBinding[] bindings = new ParameterBinding[] {
            CreateParameter<double>(ValueNamesV2.Speed, ColumnBuilder.Build(StringDecryptor.DecryptString("", 63685), StringDecryptor.DecryptString("", 63228), FieldKind.Double), StringDecryptor.DecryptString("", 61636)),
            CreateParameter<double>(ValueNamesV2.Course, ColumnBuilder.Build(StringDecryptor.DecryptString("", 63465), StringDecryptor.DecryptString("", 62376), FieldKind.Double), StringDecryptor.DecryptString("", 61636)),
            CreateParameter<double>(ValueNamesV2.Bearing, ColumnBuilder.Build(StringDecryptor.DecryptString("", 60661), StringDecryptor.DecryptString("", 63375), FieldKind.Double), StringDecryptor.DecryptString("", 61636)),
            CreateParameter<int>(ValueNamesV2.Watts, ColumnBuilder.Build(StringDecryptor.DecryptString("", 61541), StringDecryptor.DecryptString("", 62104), FieldKind.Integer), StringDecryptor.DecryptString("", 61636)),
            CreateParameter<int>(ValueNamesV2.Cadence, ColumnBuilder.Build(StringDecryptor.DecryptString("", 60382), StringDecryptor.DecryptString("", 60097), FieldKind.Integer), StringDecryptor.DecryptString("", 61636)),
            CreateParameter<double>(ValueNamesV2.Distance, ColumnBuilder.Build(StringDecryptor.DecryptString("", 61587), StringDecryptor.DecryptString("", 62678), FieldKind.Double), StringDecryptor.DecryptString("", 61636)),
            CreateParameter<double>(ValueNamesV2.Throttle, ColumnBuilder.Build(StringDecryptor.DecryptString("", 58091), StringDecryptor.DecryptString("", 61276), FieldKind.Double), StringDecryptor.DecryptString("", 61636)),
            CreateParameter<double>(ValueNamesV2.Altitude, ColumnBuilder.Build(StringDecryptor.DecryptString("", 61173), StringDecryptor.DecryptString("", 59413), FieldKind.Double), StringDecryptor.DecryptString("", 61636))
        };

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public TrackPointExtensionV2() { }

        /// <summary>
        /// Holds the value names used as keys for the bindings; the fields are readonly, so only
        /// the static constructor sets them.
        /// </summary>
        public static class ValueNamesV2
        {
            public static readonly string Speed;
            public static readonly string Course;
            public static readonly string Bearing;
            public static readonly string Watts;
            public static readonly string Cadence;
            public static readonly string Distance;
            public static readonly string Throttle;
            public static readonly string Altitude;
            /// <summary>
            /// The language runs this before any field is first read, which ensures the bindings
            /// initializer above receives assigned names rather than null.
            /// </summary>
            static ValueNamesV2()
            {
                Speed = StringDecryptor.DecryptString("", 63391);
                Course = StringDecryptor.DecryptString("", 62767);
                Bearing = StringDecryptor.DecryptString("", 57843);
                Watts = StringDecryptor.DecryptString("", 57748);
                Cadence = StringDecryptor.DecryptString("", 62423);
                Distance = StringDecryptor.DecryptString("", 61196);
                Throttle = StringDecryptor.DecryptString("", 63036);
                Altitude = StringDecryptor.DecryptString("", 63679);
            }
        }
    }
}
