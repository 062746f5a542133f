/*
 * Builds a statistics package holding product and schema metadata, the reporting period and the
 * send time. It folds each non-null statistics value into an aggregation holder and serializes the
 * package to JSON with the DataContract serializer. Any exception inside the try block is logged
 * and turned into an empty-string result, so a failed serialization returns "" and does not throw.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using SoldeVik.TelroDor.Core.Statistics;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    public sealed class JsonStatisticsAggregator : IStatisticsAggregator
    {
        public string Serialize(DateTime startDateTime, DateTime endDateTime, string productVersion, IEnumerable<IStatisticsValue> statisticsValues)
        {
            try
            {
                Core.Logging.Log.Debug("Serialize statistics started.");

                // DateSent takes the local clock time at the moment of serialization, while the
                // start and end dates come from the caller.
                var package = new StatisticsPackage
                {
                    ProductName = Strings.DatabaseSchemaJsonSerializerStatisticsPackageProductNameDefaultValue, //default value because of unknown of form for ESRI version.
                    ProductVersion = productVersion,
                    JsonSerializerVersion = Strings.DatabaseSchemaJsonSerializerStatisticsPackageJSONSerializerVersion,
                    DataBaseSchemaVersion = Strings.DatabaseSchemaJsonSerializerStatisticsPackageDataBaseSchemaVersion,
                    DateSent = DateTime.Now,
                    StartDate = startDateTime,
                    EndDate = endDateTime
                };

                var aggregation = new AggregationHolder();

                // A null sequence throws here, inside the try, so it ends in the empty-string
                // result.
                foreach (var statisticsValue in statisticsValues)
                {
                    if (statisticsValue is not null)
                    {
                        aggregation.Add(statisticsValue);
                    }
                }

                package.Items = aggregation.Holder;

                var serializerSettings = new DataContractJsonSerializerSettings();
                // Never emitting type information keeps "__type" hints out of the JSON.
                serializerSettings.EmitTypeInformation = EmitTypeInformation.Never;
                // DateTime members use this custom format instead of the serializer's default
                // "/Date(...)/" form.
                serializerSettings.DateTimeFormat = new DateTimeFormat("DATE_TIME_FORMAT");

                string result = JsonHelper.ToJsonString(package, serializerSettings);

                Core.Logging.Log.Debug("Serialize statistics finished successfully.");

                return result;
            }
            catch (Exception ex)
            {
                Core.Logging.Log.Error(ex, "Serializing statistics exception.");
            }

            // Reached only when the try block threw.
            return string.Empty;
        }

    }
}
