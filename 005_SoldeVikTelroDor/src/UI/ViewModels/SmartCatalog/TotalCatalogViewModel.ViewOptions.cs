/*
 * Two command handlers change catalog view options: each writes the new value to Options, records
 * it in Statistics and raises a property-change notification. Errors are shown and logged, and the
 * statistics entry is closed afterwards.
 */
using System;
using System.Windows;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Extensions;
using SoldeVik.TelroDor.Common.Enums;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Options;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

public sealed partial class TotalCatalogViewModel : BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
{
    private void ApplyViewStyle(object param)
    {
        // This return comes before the try, so no statistics entry is closed when the view model
        // is not initialized.
        if (!IsInitialized)
            return;
        try
        {
            // A param of another type throws here, and the catch reports it.
            var viewStyle = (ViewStyle)param;
            Options.ViewStyle = viewStyle;
            Statistics.SetPropertyValue(StatisticsName, StatisticsPropertyType.ViewStyle, viewStyle);
            OnPropertyChanged(() => ViewStyle);
        }
        catch (Exception ex) { ex.ShowAndLogError(); }
        finally
        {
            Statistics.RecordEnd(StatisticsName, false);
        }
    }

    private void ApplyGisItemsOnly(object param)
    {
        if (!IsInitialized)
            return;
        try
        {
            // The param is ignored, and each call flips the current option.
            bool gisItemsOnly = !Options.GisItemsOnly;
            Options.GisItemsOnly = gisItemsOnly;
            Statistics.SetPropertyValue(StatisticsName, StatisticsPropertyType.GisItemsOnly, gisItemsOnly);
            OnPropertyChanged(() => ShowGisRelatedItemsOnly);
        }
        catch (Exception ex) { ex.ShowAndLogError(); }
        finally
        {
            // This runs after failures too, so every initialized call closes its entry.
            Statistics.RecordEnd(StatisticsName, false);
        }
    }
}
