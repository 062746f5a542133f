/*
 * Carries the settings for reading GPX input: attribute and geometry name maps, an input path, an
 * output storage string, a flag, a spatial reference and a time zone. It holds them as plain
 * get/set properties with no validation or defaults.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    sealed class GpxReadOptions
    {
        /// <summary>
        /// Keys are GPXAttributeTypes values mapped to strings. A null map is accepted.
        /// </summary>
        private IReadOnlyDictionary<GPXAttributeTypes, string> attributeNames;
        /// <summary>
        /// InputPath reads and writes this field.
        /// </summary>
        private string prefix;
        /// <summary>
        /// KeepAdditionalAttributes reads and writes this field.
        /// </summary>
        private bool includeZ;
        private IReadOnlyDictionary<GPXGeometryTypes, string> geometryNames;
        /// <summary>
        /// OutputStorage reads and writes this field.
        /// </summary>
        private string defaultName;
        /// <summary>
        /// Stored as given and never checked for null.
        /// </summary>
        private SpatialReference spatialReference;
        /// <summary>
        /// Null is stored as is. Nothing here substitutes a default zone.
        /// </summary>
        private TimeZoneInfo timeZone;

        public IReadOnlyDictionary<GPXAttributeTypes, string> Attributes
        {
            get
            {
                return attributeNames;
            }

            set
            {
                attributeNames = value;
            }
        }

        public string InputPath
        {
            get
            {
                return prefix;
            }

            set
            {
                prefix = value;
            }
        }

        public bool KeepAdditionalAttributes
        {
            get
            {
                return includeZ;
            }

            set
            {
                includeZ = value;
            }
        }

        public IReadOnlyDictionary<GPXGeometryTypes, string> GeometryTypes
        {
            get
            {
                return geometryNames;
            }

            set
            {
                geometryNames = value;
            }
        }

        public string OutputStorage
        {
            get
            {
                return defaultName;
            }

            set
            {
                defaultName = value;
            }
        }

        public SpatialReference SpatialReference
        {
            get
            {
                return spatialReference;
            }

            set
            {
                spatialReference = value;
            }
        }

        public TimeZoneInfo TimeZone
        {
            get
            {
                return timeZone;
            }

            set
            {
                timeZone = value;
            }
        }
    }
}
