/*
 * Describes one recorded statistic: product and tool identity, a named and grouped property, and
 * its value.
 */
namespace SoldeVik.TelroDor.Core.Statistics
{
    using System;

    public interface IStatisticsValue
    {
        string ProductName { get; set; }
        string ProductVersion { get; set; }

        string ToolName { get; set; }

        string PropertyName { get; set; }

        string PropertyGroup { get; set; }

        /// <summary>
        /// Value is typed as Object, so any type, or null, can be stored.
        /// </summary>
        Object Value { get; set; }
    }
}
