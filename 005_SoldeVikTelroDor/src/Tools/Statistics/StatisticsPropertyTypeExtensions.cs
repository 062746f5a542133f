using System;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    /// <summary>
    ///     The group of a tool's statistics (ToolStatistics: Command, UI, Executor) that a property is written in: the command's own
    ///     clicks, openings and executed commands; what the user did in the tool's window (its panel, screenshots, help, selections and
    ///     how a source or field was changed); the rest describes the run.
    /// </summary>
    public static class StatisticsPropertyTypeExtensions
    {
        public static StatisticsPropertiesGroupType GetGroupType(this StatisticsPropertyType propertyType)
        {
            string name = propertyType.ToString();
            switch (propertyType)
            {
                case StatisticsPropertyType.Click:
                case StatisticsPropertyType.ClickFromNavigator:
                case StatisticsPropertyType.AddGpx:
                case StatisticsPropertyType.Open:
                case StatisticsPropertyType.OpenTime:
                case StatisticsPropertyType.OpenFrom:
                    return StatisticsPropertiesGroupType.Command;
                case StatisticsPropertyType.ShowHideLeftPanel:
                case StatisticsPropertyType.ShowWithoutLeftPanel:
                case StatisticsPropertyType.ScreenshotToFile:
                case StatisticsPropertyType.ScreenshotToClipboard:
                case StatisticsPropertyType.Customize:
                case StatisticsPropertyType.HelpGeneral:
                case StatisticsPropertyType.HelpContext:
                case StatisticsPropertyType.GoToSite:
                case StatisticsPropertyType.MyXTools:
                case StatisticsPropertyType.SystemInfo:
                case StatisticsPropertyType.Reset:
                case StatisticsPropertyType.SelectAll:
                case StatisticsPropertyType.DeselectAll:
                case StatisticsPropertyType.InvertSelection:
                    return StatisticsPropertiesGroupType.UI;
            }
            if (name.EndsWith("Executed", StringComparison.Ordinal))
                return StatisticsPropertiesGroupType.Command;
            if (name.EndsWith("ChangedBy", StringComparison.Ordinal))
                return StatisticsPropertiesGroupType.UI;
            return StatisticsPropertiesGroupType.Executor;
        }
    }
}
