/*
 * Template for a point's version 2 extension data: three double values, one text value and one
 * SegmentList, each bound to its own column. Bindings returns the same array on every call, built
 * once per instance, so all callers share it. Tag and key settings come from GpxV2ExtensionsBase.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class GpxV2PointExtensions : GpxV2ExtensionsBase {
    public override string Identifier {
        get {
            return StringDecryptor.DecryptString("", 62835);
        }
    }

    public override ParameterBinding[] Bindings {
        get {
            return bindings;
        }
    }

    /// <summary>
    /// Bindings reports the entries in this order. All five pass the same third argument, key
    /// 63607. The three numeric fields use FieldKind.Double columns, while both the text field and
    /// the SegmentList field are declared FieldKind.String.
    /// </summary>
    private readonly ParameterBinding[] bindings = new ParameterBinding[] {
        ElementTemplate.CreateParameter<double>(ExtensionNames.FieldOne, ColumnBuilder.gxa(StringDecryptor.DecryptString("", 60255), StringDecryptor.DecryptString("", 58751), FieldKind.Double), StringDecryptor.DecryptString("", 63607)),
        ElementTemplate.CreateParameter<double>(ExtensionNames.FieldTwo, ColumnBuilder.gxa(StringDecryptor.DecryptString("", 59338), StringDecryptor.DecryptString("", 61866), FieldKind.Double), StringDecryptor.DecryptString("", 63607)),
        ElementTemplate.CreateParameter<double>(ExtensionNames.FieldThree, ColumnBuilder.gxa(StringDecryptor.DecryptString("", 61249), StringDecryptor.DecryptString("", 59964), FieldKind.Double), StringDecryptor.DecryptString("", 63607)),
        ElementTemplate.CreateParameter<string>(ExtensionNames.TextField, ColumnBuilder.gxa(StringDecryptor.DecryptString("", 57706), StringDecryptor.DecryptString("", 61218), FieldKind.String), StringDecryptor.DecryptString("", 63607)),
        ElementTemplate.CreateParameter<SegmentList>(ExtensionNames.ObjectField, ColumnBuilder.gxa(StringDecryptor.DecryptString("", 58006), StringDecryptor.DecryptString("", 59876), FieldKind.String), StringDecryptor.DecryptString("", 63607))
    };

    public GpxV2PointExtensions() {
    }

    /// <summary>
    /// Names that key each binding. Being static readonly, they are computed once for the type, not
    /// once per template instance.
    /// </summary>
    public static class ExtensionNames {
        public static readonly string FieldOne = StringDecryptor.DecryptString("", 61382);
        public static readonly string FieldTwo = StringDecryptor.DecryptString("", 60327);
        public static readonly string FieldThree = StringDecryptor.DecryptString("", 58026);
        public static readonly string TextField = StringDecryptor.DecryptString("", 59388);
        public static readonly string ObjectField = StringDecryptor.DecryptString("", 62194);
    }
}
