/*
 * Describes a feature class's geometry for data-contract serialization, exchanging geometry type
 * and spatial reference as text. An unset spatial reference falls back to one built from WKID
 * 4326.
 */
using System;
using System.Runtime.Serialization;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Tools.ModifyTable
{
    [Serializable]
    [DataContract]
    public class GeometryDescriptor
    {
        [DataMember(Name = "geometryType", Order = 1)]
        public string GeometryTypeStr
        {
            get => GeometryType.ToString();
            set
            {
                // Unparseable names leave GeometryType at its current value, which is Point by
                // default.
                if (Enum.TryParse(value, out GeometryType t))
                {
                    GeometryType = t;
                }
            }
        }

        [DataMember(Name = "hasZ", Order = 2)]
        public bool HasZ { get; set; }

        [DataMember(Name = "hasM", Order = 3)]
        public bool HasM { get; set; }

        [IgnoreDataMember]
        public ISpatialReference SpatialReference
        {
            // An unset or cleared reference yields the WKID 4326 default.
            get => _spatialReference ?? _defaultSpatialReference;
            set => _spatialReference = value;
        }

        [DataMember(Name = "spatialReference", Order = 4)]
        public string SpatialReferenceWkt
        {
            get
            {
                var s = SpatialReference;
                return s == null ? null : s.GetOrigin().Wkt;
            }
            // Invalid WKT throws inside the builder and is swallowed, which keeps the previous
            // reference. A null result clears it so the default shows through.
            set
            {
                try
                {
                    var sr = ArcGIS.Core.Geometry.SpatialReferenceBuilder.CreateSpatialReference(value);
                    _spatialReference = sr == null ? null : sr.ObtainProxy();
                }
                catch { }
            }
        }

        [IgnoreDataMember]
        public string LengthField { get; set; }

        [IgnoreDataMember]
        public string AreaField { get; set; }

        [IgnoreDataMember]
        public GeometryType GeometryType { get; set; } = GeometryType.Point;

        #region private

        private ISpatialReference _spatialReference;
        /// <summary>
        /// Built in each instance's initializer, so every descriptor creates its own default
        /// reference.
        /// </summary>
        private readonly ISpatialReference _defaultSpatialReference = ArcGIS.Core.Geometry.SpatialReferenceBuilder.CreateSpatialReference(4326).ObtainProxy();

        #endregion
    }
}
