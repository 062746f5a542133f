/*
 * Carries which statistics property changed and its new value, forwarded upward from sub-pages.
 */
using System;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class StatEventArgs : EventArgs
    {
        public SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType PropertyType { get; set; }
        public object PropertyValue { get; set; }
    }
}
