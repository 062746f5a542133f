using ADLC = ArcGIS.Core.Data;
using ANOTHER_CIM = ArcGIS.Core.Internal.CIM;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DomainExtensions
    {
        public static FieldDomain ToDomainDescription(this ADLC.Domain domain)
        {
            if (domain == null)
                return null;

            FieldDomain result = null;
            if (domain is ADLC.CodedValueDomain codedValueDomain)
            {
                var coded = new CodedValueDomain3();
                coded.CodedValues = codedValueDomain.GetCodedValuePairs().ToDictionary(a => a.Key, a => a.Value);
                result = coded;
            }
            else if (domain is ADLC.RangeDomain rangeDomain)
            {
                var range = new FeatureLayer2();
                range.MinValue = rangeDomain.GetMinValue();
                range.MaxValue = rangeDomain.GetMaxValue();
                result = range;
            }

            if (result == null)
                return null;

            result.Name = domain.GetName();
            result.Description = domain.GetDescription();
            result.FieldType = FieldTypeConverter.drsi(domain.GetFieldType());

            return result;
        }

        public static FieldDomain ToCimDomainDescription(this ANOTHER_CIM.Domain domain)
        {
            if (domain == null)
                return null;

            FieldDomain result = null;
            if (domain is ANOTHER_CIM.CodedValueDomain codedValueDomain)
            {
                var coded = new CodedValueDomain3();
                coded.CodedValues = codedValueDomain.CodedValues.ToDictionary(a => a.Code, a => a.Name);
                result = coded;
            }
            else if (domain is ANOTHER_CIM.RangeDomain rangeDomain)
            {
                var range = new FeatureLayer2();
                range.MinValue = rangeDomain.MinValue;
                range.MaxValue = rangeDomain.MaxValue;
                result = range;
            }

            if (result == null)
                return null;

            result.Name = domain.DomainName;
            result.Description = domain.Description;
            result.FieldType = (FieldType)domain.FieldType;

            return result;
        }
    }
}
