using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    // The field types whose values a field of the given type holds without loss.
    internal static class SharedInstanceHolder358
    {
        private static readonly FieldType[] Integers = { FieldType.SmallInteger, FieldType.Integer, FieldType.BigInteger };

        public static IReadOnlyCollection<FieldType> Invoke(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.Integer:
                    return new[] { FieldType.SmallInteger, FieldType.Integer };
                case FieldType.BigInteger:
                    return Integers;
                case FieldType.Single:
                    return new[] { FieldType.SmallInteger, FieldType.Single };
                case FieldType.Double:
                    return new[] { FieldType.SmallInteger, FieldType.Integer, FieldType.BigInteger, FieldType.Single, FieldType.Double };
                case FieldType.String:
                    return new[] { FieldType.SmallInteger, FieldType.Integer, FieldType.BigInteger, FieldType.Single, FieldType.Double, FieldType.String,
                        FieldType.Date, FieldType.DateOnly, FieldType.TimeOnly, FieldType.TimestampOffset, FieldType.GUID, FieldType.GlobalID, FieldType.XML };
                case FieldType.Date:
                    return new[] { FieldType.Date, FieldType.DateOnly };
                case FieldType.GUID:
                    return new[] { FieldType.GUID, FieldType.GlobalID };
                default:
                    return new[] { fieldType };
            }
        }
    }
}
