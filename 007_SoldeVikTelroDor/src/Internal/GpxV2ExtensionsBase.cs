/*
 * Abstract base for templates in the version 2 GPX extensions namespace. It fixes the prefix, the
 * namespace URI, the tag, the key name and the key prefix that its subclasses share, and leaves
 * Identifier and Bindings to each subclass.
 */
namespace SoldeVik.TelroDor.Internal;

internal abstract class GpxV2ExtensionsBase : ElementTemplate {
    protected const string NamespacePrefix = "gpxx2";
    protected const string NamespaceUri = "http://www.garmin.com/xmlschemas/GpxExtensions/v2";
    public override string Tag {
        get {
            return StringDecryptor.DecryptString("", 60788);
        }
    }

    public override string KeyName {
        get {
            return StringDecryptor.DecryptString("", 62689);
        }
    }

    public override string KeyPrefix {
        get {
            return StringDecryptor.DecryptString("", 57620);
        }
    }

    protected GpxV2ExtensionsBase() {
    }
}
