/*
 * Converts the package's own merge and split policy enums into the ArcGIS Core domain policy enums
 * through extension methods, passing matching members across by name and sending every other value
 * to DefaultValue.
 */
using SoldeVik.TelroDor.Enums;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DomainPolicyMappings
    {
        public static DomainMergePolicy ToDomainMergePolicy(this MergePolicy policy)
        {
            DomainMergePolicy result;
            switch (policy)
            {
                case MergePolicy.SumValues:
                    result = DomainMergePolicy.SumValues;
                    break;

                case MergePolicy.AreaWeighted:
                    result = DomainMergePolicy.AreaWeighted;
                    break;

                // Any other MergePolicy value, including an undefined integer cast to the enum,
                // maps to DefaultValue instead of throwing.
                default:
                    result = DomainMergePolicy.DefaultValue;
                    break;
            }
            return result;
        }

        public static DomainSplitPolicy ToDomainSplitPolicy(this SplitPolicy policy)
        {
            DomainSplitPolicy result;
            switch (policy)
            {
                case SplitPolicy.GeometryRatio:
                    result = DomainSplitPolicy.GeometryRatio;
                    break;

                case SplitPolicy.Duplicate:
                    result = DomainSplitPolicy.Duplicate;
                    break;

                // Same fallback as the merge mapping: an unmatched value such as (SplitPolicy)99
                // yields DefaultValue.
                default:
                    result = DomainSplitPolicy.DefaultValue;
                    break;
            }
            return result;
        }
    }
}
