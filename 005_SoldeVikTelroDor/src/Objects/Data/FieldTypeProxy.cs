/*
 * Translates field types one to one between this namespace's FieldType enum and two ArcGIS enums.
 * Core.Data.FieldType converts in both directions, and the internal CIM esriFieldType converts in
 * one direction only. Each switch lists the same thirteen members, and any value outside them
 * throws ArgumentOutOfRangeException. A member added to either side therefore needs a case in
 * every switch that can meet it.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Internal.CIM;
using System;

namespace SoldeVik.TelroDor.Objects.Data
{
    internal static class FieldTypeProxy
    {
        /// <summary>
        /// Unqualified FieldType resolves to the namespace's own enum, because types of the
        /// enclosing namespace win over both using directives; only the ArcGIS side is written out
        /// in full.
        /// </summary>
        public static FieldType ObtainProxy(this ArcGIS.Core.Data.FieldType agpFieldType) 
        {
            switch (agpFieldType)
            {
                case ArcGIS.Core.Data.FieldType.SmallInteger: return FieldType.SmallInteger;
                case ArcGIS.Core.Data.FieldType.Integer: return FieldType.Integer;
                case ArcGIS.Core.Data.FieldType.Single: return FieldType.Single;
                case ArcGIS.Core.Data.FieldType.Double: return FieldType.Double;
                case ArcGIS.Core.Data.FieldType.String: return FieldType.String;
                case ArcGIS.Core.Data.FieldType.Date: return FieldType.Date;
                case ArcGIS.Core.Data.FieldType.OID: return FieldType.OID;
                case ArcGIS.Core.Data.FieldType.Geometry: return FieldType.Geometry;
                case ArcGIS.Core.Data.FieldType.Blob: return FieldType.Blob;
                case ArcGIS.Core.Data.FieldType.Raster: return FieldType.Raster;
                case ArcGIS.Core.Data.FieldType.GUID: return FieldType.GUID;
                case ArcGIS.Core.Data.FieldType.GlobalID: return FieldType.GlobalID;
                case ArcGIS.Core.Data.FieldType.XML: return FieldType.XML;
                default:
                    // Also reached by values cast from integers that match no named member, so
                    // this exception is the only way the mapping fails.
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// Inverse of the first overload. For example, ArcGIS Integer maps to FieldType.Integer and
        /// back to ArcGIS Integer, so a round trip returns the input for all thirteen members.
        /// </summary>
        public static ArcGIS.Core.Data.FieldType GetOrigin(this FieldType xtFieldType)
        {
            switch (xtFieldType)
            {
                case FieldType.SmallInteger: return ArcGIS.Core.Data.FieldType.SmallInteger;
                case FieldType.Integer: return ArcGIS.Core.Data.FieldType.Integer;
                case FieldType.Single: return ArcGIS.Core.Data.FieldType.Single;
                case FieldType.Double: return ArcGIS.Core.Data.FieldType.Double;
                case FieldType.String: return ArcGIS.Core.Data.FieldType.String;
                case FieldType.Date: return ArcGIS.Core.Data.FieldType.Date;
                case FieldType.OID: return ArcGIS.Core.Data.FieldType.OID;
                case FieldType.Geometry: return ArcGIS.Core.Data.FieldType.Geometry;
                case FieldType.Blob: return ArcGIS.Core.Data.FieldType.Blob;
                case FieldType.Raster: return ArcGIS.Core.Data.FieldType.Raster;
                case FieldType.GUID: return ArcGIS.Core.Data.FieldType.GUID;
                case FieldType.GlobalID: return ArcGIS.Core.Data.FieldType.GlobalID;
                case FieldType.XML: return ArcGIS.Core.Data.FieldType.XML;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// Used by DomainProxy for CIM domains. There is no GetOrigin back to esriFieldType, so
        /// converting the result back yields a Core.Data.FieldType rather than an esriFieldType.
        /// </summary>
        public static FieldType ObtainProxy(this esriFieldType agpFieldType)
        {
            switch (agpFieldType)
            {
                case ArcGIS.Core.Internal.CIM.esriFieldType.SmallInteger: return FieldType.SmallInteger;
                case ArcGIS.Core.Internal.CIM.esriFieldType.Integer: return FieldType.Integer;
                case ArcGIS.Core.Internal.CIM.esriFieldType.Single: return FieldType.Single;
                case ArcGIS.Core.Internal.CIM.esriFieldType.Double: return FieldType.Double;
                case ArcGIS.Core.Internal.CIM.esriFieldType.String: return FieldType.String;
                case ArcGIS.Core.Internal.CIM.esriFieldType.Date: return FieldType.Date;
                case ArcGIS.Core.Internal.CIM.esriFieldType.OID: return FieldType.OID;
                case ArcGIS.Core.Internal.CIM.esriFieldType.Geometry: return FieldType.Geometry;
                case ArcGIS.Core.Internal.CIM.esriFieldType.Blob: return FieldType.Blob;
                case ArcGIS.Core.Internal.CIM.esriFieldType.Raster: return FieldType.Raster;
                case ArcGIS.Core.Internal.CIM.esriFieldType.GUID: return FieldType.GUID;
                case ArcGIS.Core.Internal.CIM.esriFieldType.GlobalID: return FieldType.GlobalID;
                case ArcGIS.Core.Internal.CIM.esriFieldType.XML: return FieldType.XML;
                default:
                    // Unlisted esriFieldType members throw here, so a CIM domain on such a field
                    // makes DomainProxy.ObtainProxy throw as well.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
