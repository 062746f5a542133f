using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The <see cref="WaypointExtension"/> class represents extensions to
    /// GPS Exchange Format for Waypoints.
    /// </summary>
    internal sealed class WaypointExtension : ExtensionItemBase
    {
        /// <summary>
        /// XML namespace prefix for this extension.
        /// </summary>
        protected const string WaypointPrefix = "wpx1";

        /// <summary>
        /// XML namespace for this extension.
        /// </summary>
        protected const string WaypointNamespaceUri =
            "http://www.garmin.com/xmlschemas/WaypointExtension/v1";

        /// <summary>
        /// Gets the alias of this extension.
        /// </summary>
        public override string Alias => WaypointPrefix;

        /// <summary>
        /// Gets the XML namespace to use for this extension.
        /// </summary>
        public override string NamespaceUri => WaypointNamespaceUri;

        /// <summary>
        /// Gets the XML namespace prefix to use for this extension.
        /// </summary>
        public override string Prefix => WaypointPrefix;

        /// <summary>
        /// Gets the XML element name used for this extension.
        /// </summary>
        public override string Tag => "WaypointExtension";

        /// <summary>
        /// Gets the set of additional GPX attribute extensions.
        /// </summary>
        public override ValueConverter[] Attributes => attributes;

        /// <summary>
        /// Set of additional GPX attribute extensions.
        /// </summary>
        private readonly ValueConverter[] attributes = new ValueConverter[]
        {
            CreateConverter<double>(WaypointExtensionNames.WaypointFirstDouble, AttributeDescriptor.Create("Atemp", "Ambient Temperature", GpxGeometryKind.Float), WaypointNamespaceUri),
            CreateConverter<double>(WaypointExtensionNames.WaypointSecondDouble, AttributeDescriptor.Create("Wtemp", "Water Temperature", GpxGeometryKind.Float), WaypointNamespaceUri),
            CreateConverter<double>(WaypointExtensionNames.WaypointThirdDouble, AttributeDescriptor.Create("Depth", "Depth", GpxGeometryKind.Float), WaypointNamespaceUri),
            CreateConverter<string>(WaypointExtensionNames.DisplayMode, AttributeDescriptor.Create("DisplayMode", "Display Mode", GpxGeometryKind.String), WaypointNamespaceUri),
            CreateConverter<CategoryExtension>(WaypointExtensionNames.WaypointFirstReference, AttributeDescriptor.Create("DisplayColor", "Display Color", GpxGeometryKind.String), WaypointNamespaceUri),
            CreateConverter<Address>(WaypointExtensionNames.WaypointSecondReference, AttributeDescriptor.Create("Sym", "Symbol", GpxGeometryKind.String), WaypointNamespaceUri),
            CreateConverter<string>(WaypointExtensionNames.WaypointFirstText, AttributeDescriptor.Create("Subclass", "Sub Class", GpxGeometryKind.String), WaypointNamespaceUri),
            CreateConverter<int>(WaypointExtensionNames.WaypointCount, AttributeDescriptor.Create("depth", "Depth (m)", GpxGeometryKind.Unsigned), WaypointNamespaceUri),
            CreateConverter<DateTime>(WaypointExtensionNames.WaypointTimeStamp, AttributeDescriptor.Create("DepthTimestamp", "Depth Timestamp", GpxGeometryKind.DateTime), WaypointNamespaceUri),
        };

        /// <summary>
        /// List of attribute names in the XML namespace.
        /// </summary>
        public static class WaypointExtensionNames
        {
            /// <summary>
            /// Name of the <c>Atemp</c> element in the XML namespace.
            /// </summary>
            public static readonly string WaypointFirstDouble = "Atemp";

            /// <summary>
            /// Name of the <c>Wtemp</c> element in the XML namespace.
            /// </summary>
            public static readonly string WaypointSecondDouble = "Wtemp";

            /// <summary>
            /// Name of the <c>Depth</c> element in the XML namespace.
            /// </summary>
            public static readonly string WaypointThirdDouble = "Depth";

            /// <summary>
            /// Name of the <c>DisplayMode</c> element in the XML namespace.
            /// </summary>
            public static readonly string DisplayMode = "DisplayMode";

            /// <summary>
            /// Name of the <c>DisplayColor</c> element in the XML namespace.
            /// </summary>
            public static readonly string WaypointFirstReference = "DisplayColor";

            /// <summary>
            /// Name of the <c>Sym</c> element in the XML namespace.
            /// </summary>
            public static readonly string WaypointSecondReference = "Sym";

            /// <summary>
            /// Name of the <c>Subclass</c> element in the XML namespace.
            /// </summary>
            public static readonly string WaypointFirstText = "Subclass";

            /// <summary>
            /// Name of the <c>depth</c> element in the XML namespace.
            /// </summary>
            public static readonly string WaypointCount = "depth";

            /// <summary>
            /// Name of the <c>DepthTimestamp</c> element in the XML namespace.
            /// </summary>
            public static readonly string WaypointTimeStamp = "DepthTimestamp";
        }
    }
}
