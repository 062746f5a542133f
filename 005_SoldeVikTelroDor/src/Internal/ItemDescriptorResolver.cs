/*
 * Picks an InfoCollector.Create overload by testing the parameter's runtime type in a fixed order.
 * The first match wins, so an object of several listed types goes to the earliest check. Only
 * DatasetQuery closed over SortOrder matches its check, and anything unmatched falls through to
 * the general overload.
 */
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class ItemDescriptorResolver
  {
    public static InfoCollector ResolveDescriptor(IParameter a)
    {
      if (a is FieldParameter fieldParameter) { return InfoCollector.Create(fieldParameter); }

      if (a is FieldSelector fieldSelector) { return InfoCollector.Create(fieldSelector); }

      if (a is FieldListParameter fieldListParameter) { return InfoCollector.Create(fieldListParameter); }

      if (a is IDataSourceCollection2 dataSourceCollection) { return InfoCollector.Create(dataSourceCollection); }

      if (a is IDatasetCollection datasetCollection) { return InfoCollector.Create(datasetCollection); }

      if (a is TableDescriptor tableDescriptor) { return InfoCollector.Create(tableDescriptor); }

      if (a is DatasetQuery<SortOrder> datasetQuery) { return InfoCollector.Create(datasetQuery); }

      return InfoCollector.Create(a);
    }
  }
}
