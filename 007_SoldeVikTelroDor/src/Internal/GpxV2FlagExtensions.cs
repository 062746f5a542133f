/*
 * Template for a single flag in the version 2 extensions namespace, with tag and key settings
 * inherited from GpxV2ExtensionsBase.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class GpxV2FlagExtensions : GpxV2ExtensionsBase {
    public override string Identifier {
        get {
            return StringDecryptor.DecryptString("", 62454);
        }
    }

    public override ParameterBinding[] Bindings {
        get {
            return bindings;
        }
    }

    /// <summary>
    /// The one binding is a bool parameter named by FlagNames.FlagField, yet its column is declared
    /// with FieldKind.String rather than a boolean or numeric kind.
    /// </summary>
    private readonly ParameterBinding[] bindings = new ParameterBinding[] {ElementTemplate.CreateParameter<bool>(FlagNames.FlagField, ColumnBuilder.gxa(StringDecryptor.DecryptString("", 60749), StringDecryptor.DecryptString("", 62418), FieldKind.String), StringDecryptor.DecryptString("", 57793))};

    public GpxV2FlagExtensions() {
    }

    public static class FlagNames {
        public static readonly string FlagField = StringDecryptor.DecryptString("", 59355);
    }
}
