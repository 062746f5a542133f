/*
 * A statistics view model raises StatisticsPropertyChanged, can be made to raise it for a given
 * property type and value, and initializes its statistics.
 */
using System;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public interface IStatisticsViewModel
    {
        event EventHandler<StatEventArgs> StatisticsPropertyChanged;

        void InvokeStatisticsPropertyChanged(StatisticsPropertyType propertyType, object propertyValue);

        void InitializeStatistics();
    }
}
