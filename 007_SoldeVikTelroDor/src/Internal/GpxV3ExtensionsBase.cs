/*
 * Abstract base for templates in the version 3 GPX extensions namespace. It has the same shape as
 * GpxV2ExtensionsBase but its own prefix, namespace URI, and tag and key strings, and subclasses
 * supply Identifier and Bindings.
 */
namespace SoldeVik.TelroDor.Internal;

internal abstract class GpxV3ExtensionsBase : ElementTemplate {
    protected const string NamespacePrefix = "gpxx3";
    protected const string NamespaceUri = "http://www.garmin.com/xmlschemas/GpxExtensions/v3";
    public override string Tag {
        get {
            return StringDecryptor.DecryptString("", 58517);
        }
    }

    public override string KeyName {
        get {
            return StringDecryptor.DecryptString("", 63147);
        }
    }

    public override string KeyPrefix {
        get {
            return StringDecryptor.DecryptString("", 63321);
        }
    }

    protected GpxV3ExtensionsBase() {
    }
}
