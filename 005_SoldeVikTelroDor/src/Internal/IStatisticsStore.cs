/*
 * Declares a store that takes statistics values in batches, returns them for a date range, reports
 * a last-sent time and removes sent data for a date range.
 */
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Core.Statistics;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary> 
    /// Usage statistics store
    /// </summary> 
    public interface IStatisticsStore
    {
        /// <summary>
        /// Initialize statistics store
        /// </summary>
        void Initialize();

        void Add(IEnumerable<IStatisticsValue> values);

        IEnumerable<IStatisticsValue> GetStatistics(DateTime dateFrom, DateTime dateTo);

        DateTime GetLastSentTime();

        void RemoveSendedData(DateTime dateFrom, DateTime dateTo, string dataExcludingId);
    }
}
