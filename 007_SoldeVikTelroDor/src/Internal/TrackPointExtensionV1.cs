/*
 * Describes one track point extension element as an ElementTemplate. Four string properties
 * identify the element, and Bindings maps five named values, three double and two int, to columns
 * built by ColumnBuilder. The value names come from the nested ValueNamesV1 class, and the
 * bindings are created once per instance when the field is initialized.
 */
using System;

using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Implements the Garmin TrackPointExtension v1 schema.
    /// </summary>
    internal sealed class TrackPointExtensionV1 : ElementTemplate
    {
        /// <summary>
        /// Prefix and namespace of the schema version this template handles; they are compile-time
        /// constants, unlike the identifying strings below.
        /// </summary>
        protected const string PrefixV1 = "tpx1";

        protected const string NamespaceV1 = "http://www.garmin.com/xmlschemas/TrackPointExtension/v1";

        /// <summary>
        /// Tag, KeyName, KeyPrefix and Identifier each call StringDecryptor.DecryptString with a
        /// fixed key on every get, so the string is produced again for each read rather than
        /// stored.
        /// </summary>
        public override string Tag
        {
            get { return StringDecryptor.DecryptString("", 62859); }
        }

        public override string KeyName
        {
            get { return StringDecryptor.DecryptString("", 60114); }
        }

        public override string KeyPrefix
        {
            get { return StringDecryptor.DecryptString("", 58792); }
        }

        public override string Identifier
        {
            get { return StringDecryptor.DecryptString("", 61822); }
        }

        /// <summary>
        /// Returns the same array instance that the field initializer built, so any change a caller
        /// makes to its elements is seen by every later reader of this instance.
        /// </summary>
        public override ParameterBinding[] Bindings
        {
            get { return bindings; }
        }

        /// <summary>
        /// Each entry pairs a ValueNamesV1 name with a column whose FieldKind matches the generic
        /// type: Double for double and Integer for int. All five pass the same third argument.
        /// </summary>
        private readonly ParameterBinding[] bindings = new ParameterBinding[] {
            ElementTemplate.CreateParameter<double>(ValueNamesV1.AirTemp, ColumnBuilder.Build(StringDecryptor.DecryptString("", 61679), StringDecryptor.DecryptString("", 59779), FieldKind.Double), StringDecryptor.DecryptString("", 58332)),
            ElementTemplate.CreateParameter<double>(ValueNamesV1.WaterTemp, ColumnBuilder.Build(StringDecryptor.DecryptString("", 59824), StringDecryptor.DecryptString("", 57756), FieldKind.Double), StringDecryptor.DecryptString("", 58332)),
            ElementTemplate.CreateParameter<double>(ValueNamesV1.Depth, ColumnBuilder.Build(StringDecryptor.DecryptString("", 63532), StringDecryptor.DecryptString("", 57561), FieldKind.Double), StringDecryptor.DecryptString("", 58332)),
            ElementTemplate.CreateParameter<int>(ValueNamesV1.HeartRate, ColumnBuilder.Build(StringDecryptor.DecryptString("", 63236), StringDecryptor.DecryptString("", 59682), FieldKind.Integer), StringDecryptor.DecryptString("", 58332)),
            ElementTemplate.CreateParameter<int>(ValueNamesV1.Cadence, ColumnBuilder.Build(StringDecryptor.DecryptString("", 60547), StringDecryptor.DecryptString("", 63502), FieldKind.Integer), StringDecryptor.DecryptString("", 58332)),
        };

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public TrackPointExtensionV1() { }

        public static class ValueNamesV1
        {
            public static readonly string AirTemp;
            public static readonly string WaterTemp;
            public static readonly string Depth;
            public static readonly string HeartRate;
            public static readonly string Cadence;
            /// <summary>
            /// Runs before the first read of any ValueNamesV1 field, so the bindings array above
            /// receives assigned names rather than null.
            /// </summary>
            static ValueNamesV1()
            {
                AirTemp = StringDecryptor.DecryptString("", 59170);
                WaterTemp = StringDecryptor.DecryptString("", 59552);
                Depth = StringDecryptor.DecryptString("", 59431);
                HeartRate = StringDecryptor.DecryptString("", 57800);
                Cadence = StringDecryptor.DecryptString("", 63506);
            }
        }
    }
}
