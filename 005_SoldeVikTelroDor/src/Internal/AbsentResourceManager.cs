using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SoldeVik.TelroDor.Internal
{
    // The resource manager of the part's resource classes: their .resx files are gone, so a resource missing from
    // the (absent) resources (and a resource set of none) reads as null instead of throwing MissingManifestResourceException.
    internal sealed class AbsentResourceManager : ResourceManager
    {
        public AbsentResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }

        public AbsentResourceManager(Type resourceSource) : base(resourceSource)
        {
        }

        public override string GetString(string name, CultureInfo culture)
        {
            try
            {
                return base.GetString(name, culture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }

        public override ResourceSet GetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
        {
            try
            {
                return base.GetResourceSet(culture, createIfNotExists, tryParents);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            try
            {
                return base.GetObject(name, culture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
