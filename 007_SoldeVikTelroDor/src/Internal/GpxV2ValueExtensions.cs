/*
 * Template for two double values in the version 2 extensions namespace. Each value is bound to a
 * FieldKind.Double column, and Bindings returns the same per-instance array on every call.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class GpxV2ValueExtensions : GpxV2ExtensionsBase {
    public override string Identifier {
        get {
            return StringDecryptor.DecryptString("", 60544);
        }
    }

    public override ParameterBinding[] Bindings {
        get {
            return bindings;
        }
    }

    /// <summary>
    /// Both bindings pass the same third argument, key 57919. They differ only in their names and
    /// their column arguments.
    /// </summary>
    private readonly ParameterBinding[] bindings = new ParameterBinding[] {
        ElementTemplate.CreateParameter<double>(ValueNames.FirstValueField, ColumnBuilder.gxa(StringDecryptor.DecryptString("", 63657), StringDecryptor.DecryptString("", 61132), FieldKind.Double), StringDecryptor.DecryptString("", 57919)),
        ElementTemplate.CreateParameter<double>(ValueNames.SecondValueField, ColumnBuilder.gxa(StringDecryptor.DecryptString("", 61841), StringDecryptor.DecryptString("", 60507), FieldKind.Double), StringDecryptor.DecryptString("", 57919))
    };

    public GpxV2ValueExtensions() {
    }

    public static class ValueNames {
        public static readonly string FirstValueField = StringDecryptor.DecryptString("", 58425);
        public static readonly string SecondValueField = StringDecryptor.DecryptString("", 62932);
    }
}
