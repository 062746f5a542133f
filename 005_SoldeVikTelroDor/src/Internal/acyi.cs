using System.Collections.ObjectModel;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A feature layer's label classes.
/// </summary>
internal static class acyi
{
    public static ReadOnlyObservableCollection<LabelClass> efwe(FeatureLayer layer) => layer.LabelClasses;
}
