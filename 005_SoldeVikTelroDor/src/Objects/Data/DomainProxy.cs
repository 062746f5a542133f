/*
 * Converts ArcGIS domain definitions into this namespace's own Domain objects. The source is
 * either the Core.Data domain, read through getter calls, or the internal CIM domain, read through
 * properties. Both overloads first build a coded-value or range proxy, then copy the name, the
 * description and the field type, which FieldTypeProxy maps.
 */
using ArcGIS.Core.Data;
using System.Linq;

using AgpDomain = ArcGIS.Core.Data.Domain;
using AgpCIMDomain = ArcGIS.Core.Internal.CIM.Domain;


namespace SoldeVik.TelroDor.Objects.Data
{
    internal static class DomainProxy
    {
        public static Domain ObtainProxy(this AgpDomain domain)
        {
            if (domain == null)
            {
                return null;
            }

            Domain proxyDomain = null;

            if (domain is ArcGIS.Core.Data.CodedValueDomain cvd)
            {
                var cvdProxy = new CodedValueDomain();
                // ToDictionary throws ArgumentException if two coded pairs share a key, and each
                // code maps to its display name.
                cvdProxy.Value2Name = cvd.GetCodedValuePairs()
                    .ToDictionary(x => x.Key, x => x.Value);
                proxyDomain = cvdProxy;
            }
            else if (domain is ArcGIS.Core.Data.RangeDomain rd)
            {
                var rdProxy = new RangeDomain();
                rdProxy.MinValue = rd.GetMinValue();
                rdProxy.MaxValue = rd.GetMaxValue();
                proxyDomain = rdProxy;
            }

            // Any domain that is neither coded-value nor range returns null here, before its name
            // or description is read.
            if (proxyDomain == null)
            {
                return null;
            }

            proxyDomain.Name = domain.GetName();
            proxyDomain.Description = domain.GetDescription();
            // An unmapped field type makes FieldTypeProxy throw ArgumentOutOfRangeException, so
            // the whole conversion fails.
            proxyDomain.FieldType = domain.GetFieldType().ObtainProxy();

            return proxyDomain;
        }

        public static Domain ObtainProxy(this AgpCIMDomain domain)
        {
            if (domain == null)
            {
                return null;
            }


            Domain proxyDomain = null;

            if (domain is ArcGIS.Core.Internal.CIM.CodedValueDomain cvd)
            {
                var cvdProxy = new CodedValueDomain();
                // The same mapping from the CIM side: Code becomes the key and Name the value, and
                // duplicate codes throw ArgumentException.
                cvdProxy.Value2Name = cvd.CodedValues
                    .ToDictionary(x => x.Code, x => x.Name);
                proxyDomain = cvdProxy;
            }
            else if (domain is ArcGIS.Core.Internal.CIM.RangeDomain rd)
            {
                var rdProxy = new RangeDomain();
                rdProxy.MinValue = rd.MinValue;
                rdProxy.MaxValue = rd.MaxValue;
                proxyDomain = rdProxy;
            }

            // As in the other overload, any other CIM domain kind returns null with no name,
            // description or field type set.
            if (proxyDomain == null)
            {
                return null;
            }

            proxyDomain.Name = domain.DomainName;
            proxyDomain.Description = domain.Description;
            proxyDomain.FieldType = domain.FieldType.ObtainProxy();

            return proxyDomain;
        }
    }
}
