/*
 * Supplies the shared alias, namespace URI and prefix for the descriptors that derive from it, so
 * subclasses declare only Tag and Attributes.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal abstract class GpxExtensionBase : ExtensionItemBase
    {
        protected const string GpxPrefix = "gpxx3";
        protected const string GpxNamespaceUri = "http://www.garmin.com/xmlschemas/GpxExtensions/v3";

        protected GpxExtensionBase()
        {
        }

        public override string Alias
        {
            // Each of these getters decodes its string again on every call rather than storing it.
            get { return StringResourceDecoder.Decrypt("", 59524); }
        }

        public override string NamespaceUri
        {
            get { return StringResourceDecoder.Decrypt("", 61414); }
        }

        public override string Prefix
        {
            get { return StringResourceDecoder.Decrypt("", 61840); }
        }
    }
}
