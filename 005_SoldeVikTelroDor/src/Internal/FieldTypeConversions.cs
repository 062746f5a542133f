/*
 * Translates field types between three enums in both directions: the domain's own DomainFieldType,
 * Objects.Data.FieldType and ArcGIS.Core.Data.FieldType. Each converter is an extension method
 * built on a switch, so callers write type.ToFieldType() and the like, and no state is shared
 * between them. The two conversions out of DomainFieldType cover its nine members. The two
 * conversions into it also accept OID and map it to Integer. Any value a switch does not list
 * throws ArgumentOutOfRangeException instead of being given a default.
 */
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldTypeConversions
    {
        private const string DomainManager = "DomainManager";
        private const string RecentFiles = "RecentFiles";
        private const string File = "File";

        /// <summary>
        /// Does no mapping of its own: it decodes two resource strings through
        /// StringResourceDecoder and passes them, with the count 9, to InstanceHolder1064.epqx,
        /// then returns that sequence as it stands.
        /// </summary>
        public static IEnumerable<string> BuildNameSequence()
        {
            return InstanceHolder1064.epqx(StringResourceDecoder.Decrypt("", 61522), StringResourceDecoder.Decrypt("", 60438), 9);
        }

        /// <summary>
        /// Maps each DomainFieldType member to the Objects.Data member of the same name. OID never
        /// comes out of this method, because DomainFieldType offers no member that maps to it.
        /// </summary>
        public static Objects.Data.FieldType ToFieldType(this DomainFieldType type)
        {
            switch (type)
            {
                case DomainFieldType.SmallInteger:
                    return Objects.Data.FieldType.SmallInteger;
                case DomainFieldType.Integer:
                    return Objects.Data.FieldType.Integer;
                case DomainFieldType.BigInteger:
                    return Objects.Data.FieldType.BigInteger;
                case DomainFieldType.Single:
                    return Objects.Data.FieldType.Single;
                case DomainFieldType.Double:
                    return Objects.Data.FieldType.Double;
                case DomainFieldType.String:
                    return Objects.Data.FieldType.String;
                case DomainFieldType.Date:
                    return Objects.Data.FieldType.Date;
                case DomainFieldType.TimeOnly:
                    return Objects.Data.FieldType.TimeOnly;
                case DomainFieldType.DateOnly:
                    return Objects.Data.FieldType.DateOnly;
                default:
                    // Reached by any value outside the nine listed, including an undefined value
                    // cast to the enum. The exception reports the parameter name and the value
                    // that failed.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        /// <summary>
        /// The reverse of ToFieldType for the nine shared names, plus OID. Because OID also becomes
        /// Integer, this mapping is not one-to-one: OID → Integer → ToFieldType gives Integer, not
        /// OID.
        /// </summary>
        public static DomainFieldType ToDomainFieldType(this Objects.Data.FieldType type)
        {
            switch (type)
            {
                case Objects.Data.FieldType.SmallInteger:
                    return DomainFieldType.SmallInteger;
                case Objects.Data.FieldType.Integer:
                    return DomainFieldType.Integer;
                case Objects.Data.FieldType.BigInteger:
                    return DomainFieldType.BigInteger;
                case Objects.Data.FieldType.Single:
                    return DomainFieldType.Single;
                case Objects.Data.FieldType.Double:
                    return DomainFieldType.Double;
                case Objects.Data.FieldType.String:
                    return DomainFieldType.String;
                case Objects.Data.FieldType.Date:
                    return DomainFieldType.Date;
                case Objects.Data.FieldType.TimeOnly:
                    return DomainFieldType.TimeOnly;
                case Objects.Data.FieldType.DateOnly:
                    return DomainFieldType.DateOnly;
                // Treats an object ID field as an ordinary integer so it can take part in domain
                // handling. Any caller that must keep the field's OID role has to record it
                // separately.
                case Objects.Data.FieldType.OID:
                    return DomainFieldType.Integer;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        /// <summary>
        /// Picks the ArcGIS member that has the same name as t. The cases are in a different order
        /// from ToFieldType, but the mapping by name is the same, and no DomainFieldType produces
        /// ArcGIS OID.
        /// </summary>
        public static ArcGIS.Core.Data.FieldType ToArcGisFieldType(this DomainFieldType t)
        {
            switch (t)
            {
                case DomainFieldType.SmallInteger:
                    return ArcGIS.Core.Data.FieldType.SmallInteger;
                case DomainFieldType.Integer:
                    return ArcGIS.Core.Data.FieldType.Integer;
                case DomainFieldType.BigInteger:
                    return ArcGIS.Core.Data.FieldType.BigInteger;
                case DomainFieldType.DateOnly:
                    return ArcGIS.Core.Data.FieldType.DateOnly;
                case DomainFieldType.String:
                    return ArcGIS.Core.Data.FieldType.String;
                case DomainFieldType.Single:
                    return ArcGIS.Core.Data.FieldType.Single;
                case DomainFieldType.TimeOnly:
                    return ArcGIS.Core.Data.FieldType.TimeOnly;
                case DomainFieldType.Double:
                    return ArcGIS.Core.Data.FieldType.Double;
                case DomainFieldType.Date:
                    return ArcGIS.Core.Data.FieldType.Date;
                default:
                    throw new ArgumentOutOfRangeException("t", t, null);
            }
        }

        /// <summary>
        /// Turns an ArcGIS field type into the domain enum. Ten ArcGIS members are accepted; any
        /// other kind of field, such as geometry or GUID, falls to the default and throws.
        /// </summary>
        public static DomainFieldType FromArcGisFieldType(this ArcGIS.Core.Data.FieldType type)
        {
            switch (type)
            {
                case ArcGIS.Core.Data.FieldType.SmallInteger:
                    return DomainFieldType.SmallInteger;
                case ArcGIS.Core.Data.FieldType.TimeOnly:
                    return DomainFieldType.TimeOnly;
                case ArcGIS.Core.Data.FieldType.Integer:
                    return DomainFieldType.Integer;
                case ArcGIS.Core.Data.FieldType.String:
                    return DomainFieldType.String;
                case ArcGIS.Core.Data.FieldType.Double:
                    return DomainFieldType.Double;
                case ArcGIS.Core.Data.FieldType.Date:
                    return DomainFieldType.Date;
                case ArcGIS.Core.Data.FieldType.BigInteger:
                    return DomainFieldType.BigInteger;
                case ArcGIS.Core.Data.FieldType.DateOnly:
                    return DomainFieldType.DateOnly;
                case ArcGIS.Core.Data.FieldType.Single:
                    return DomainFieldType.Single;
                case ArcGIS.Core.Data.FieldType.OID:
                    return DomainFieldType.Integer;
                default:
                    // The exception is the only signal for an unsupported ArcGIS type, so callers
                    // that walk every field of a table must catch it or filter the fields first.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    }
}
