/*
 * Turns tool parameters into statistics values and hands each one to StatisticsManager, keyed by a
 * component name and a StatisticsPropertyType. The values covered are datastore kinds, row counts,
 * raster band sizes, enum or unit selections, and where a number sits relative to its default.
 * Many small per-role wrappers (input, overlay, label, mask, output and others) only choose the
 * property keys and forward to a few shared overloads of SetDatastoreType, SetRowsCount and
 * SetRasterSize, which do the work. The class is static and holds no state. Argument checks throw,
 * but most working methods catch their own exceptions and pass them to
 * SingletonHolder0384.LogError; SetEnumValue, SetValuePosition, IncreaseValuePosition and SetUnits
 * do not catch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    using Resources = SoldeVik.TelroDor.Tools.Properties.Resources;

    public static class ParameterStatistics
    {
        /// <summary>
        /// Maps an opened datastore to the DatastoreType value that gets recorded. A geodatabase is
        /// classified by its GeodatabaseType: local gives FGDB, remote gives EGDB, in-memory gives
        /// Memory and service gives Service. A file-system datastore is classified by its
        /// connection path type. Anything else, including geodatabase kinds not listed, becomes
        /// Other. The SourceItemList overload uses this as its selector after dropping nulls.
        /// </summary>
        private static DatastoreType GetDatastoreType(Datastore datastore)
        {
            if (datastore is null)
                throw new ArgumentNullException(nameof(datastore));
            if (datastore is Geodatabase geodatabase)
                switch (geodatabase.GetGeodatabaseType())
                {
                    case GeodatabaseType.LocalDatabase:
                        return DatastoreType.FGDB;
                    case GeodatabaseType.Memory:
                        return DatastoreType.Memory;
                    case GeodatabaseType.RemoteDatabase:
                        return DatastoreType.EGDB;
                    case GeodatabaseType.Service:
                        return DatastoreType.Service;
                    default:
                        return DatastoreType.Other;
                }
            if (datastore is FileSystemDatastore fileSystemDatastore)
                switch ((fileSystemDatastore.GetConnector() as FileSystemConnectionPath)?.Type ?? default)
                {
                    case FileSystemDatastoreType.Shapefile:
                        return DatastoreType.Shapefile;
                    case FileSystemDatastoreType.Raster:
                        return DatastoreType.RasterWorkspace;
                    default:
                        return DatastoreType.Other;
                }
            // Reached by datastores that are neither a Geodatabase nor a FileSystemDatastore.
            return DatastoreType.Other;
        }

        /// <summary>
        ///     Set value của thuộc tính dudp trên Datastore type.
        /// </summary>
        /// <param name="datastore">Datastore - Gdb</param>
        /// <param name="componentName">Tên công cụ actual.</param>
        /// <param name="datastoreTypeProperty">Type của datastore (filegdb, egdb, shapefile, ...).</param>
        /// <param name="dbmsTypeProperty">Khi là egdb thì là loại DBMS (SQLServer, ...)</param>
        public static void SetDatastoreType(Datastore datastore, string componentName,
            StatisticsPropertyType datastoreTypeProperty,
            StatisticsPropertyType dbmsTypeProperty)
        {
            if (datastore is null)
                throw new ArgumentNullException(nameof(datastore));
            // A failure while classifying or storing is logged with
            // Resources.CannotSetParameterByComponent and not passed to the caller; only the null
            // check above throws. The datastore is not disposed here, so disposal stays with
            // whoever opened it.
            try
            {
                StatisticsManager.SetValue(componentName, datastoreTypeProperty,
                    ParameterStatistics.GetDatastoreType(datastore));
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, Resources.CannotSetParameterByComponent);
            }
        }

        /// <summary>
        ///     Gán value cho chiều rộng và chiều cao của kích thước raster.
        /// </summary>
        /// <param name="componentName">Tên chức năng - actual name</param>
        /// <param name="rasterBands"></param>
        /// <param name="widthProperty">Tên thuộc tính thể hiện chiều rộng của raster.</param>
        /// <param name="heightProperty">Tên thuộc tính thể hiện chiều cao của raster.</param>
        private static void SetRasterSize(string componentName,
            IEnumerable<RasterBand> rasterBands,
            StatisticsPropertyType widthProperty,
            StatisticsPropertyType heightProperty)
        {
            // An empty component name throws before the try. A null band sequence is a silent
            // no-op.
            if (string.IsNullOrEmpty(componentName))
                throw new ArgumentException(Resources.NoComponentNameProvided, nameof(componentName));
            if (rasterBands is null)
                return;
            try
            {
                // Widths and heights are collected in band order. Because the bands are enumerated
                // here, a deferred sequence from a caller is evaluated inside this try, and its
                // errors are logged.
                var lstWidth = new List<int>();
                var lstHeight = new List<int>();
                foreach (var rasterBand in rasterBands)
                {
                    var rasterBandDefinition = rasterBand.GetDefinition();
                    lstWidth.Add(rasterBandDefinition.GetWidth());
                    lstHeight.Add(rasterBandDefinition.GetHeight());
                }

                // The pieces are joined with no separator, each tagged by its letter. Bands of
                // 100x50 and 200x50 give "w100w200" and "h50h50". With no bands the joined string
                // is empty, so neither property is written.
                var strW = string.Empty;
                var w = string.Join(strW, lstWidth.Select(w => $"w{w}"));
                if (!string.IsNullOrEmpty(w))
                    StatisticsManager.SetValue(componentName, widthProperty, w);

                var strH = string.Empty;
                var h = string.Join(strH, lstHeight.Select(h => $"h{h}"));
                if (!string.IsNullOrEmpty(h))
                    StatisticsManager.SetValue(componentName, heightProperty, h);
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, Resources.CannotSetRasterSizeForComponent);
            }
        }

        public static void SetSelectedParameters<TParam>(IParameterSet<TParam> parameter, string componentName,
            IDictionary<TParam, StatisticsFieldSettings> parameterProperties)
            where TParam : struct
        {
            // A null parameter throws, but a null dictionary returns without recording anything.
            if (parameter is null)
                throw new ArgumentNullException(nameof(parameter));
            if (parameterProperties is null)
                return;
            try
            {
                // Quick access to the components.
                var selection = parameter.Lookup;
                // A null Lookup leaves nothing to record, so the method returns before writing.
                if (selection is null)
                    return;
                // iterate the dictionary and set the properties.
                foreach (var item in selection)
                {
                    // Lấy Display của item check với Value của Param để đánh giá item được chọn.
                    if (!parameterProperties.TryGetValue(item.Key, out var statisticsPropertyType))
                        continue;
                    // Items whose key has no entry in parameterProperties were skipped just above.
                    // For a matched key the first flag is always set. The second flag is set only
                    // when the item's value differs from DefaultFieldName, ignoring case. With a
                    // default of "AREA", a value of "area" sets only the first flag, while
                    // "Shape_Area" sets both.
                    StatisticsManager.SetValue(componentName, statisticsPropertyType.FirstStatisticsType, true);
                    if (!string.Equals(item.Value, statisticsPropertyType.DefaultFieldName, StringComparison.OrdinalIgnoreCase))
                        StatisticsManager.SetValue(componentName,
                            statisticsPropertyType.SecondStatisticsType, true);
                }
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, Resources.CannotSetParameterByComponent);
            }
        }

        public static void SetEnumValue<TEnum>(EnumValueParameter<TEnum> parameter, string componentName,
            StatisticsPropertyType property)
            where TEnum : struct, Enum
        {
            if (parameter is null)
                throw new ArgumentNullException(nameof(parameter));
            // There is no try here, so an exception from StatisticsManager reaches the caller.
            StatisticsManager.SetValue(componentName, property, parameter.Value);
        }

        /// <summary>
        /// Unlike the overload above, the only constraint is struct, so any value type is accepted
        /// and stored as given.
        /// </summary>
        public static void SetEnumValue<TEnum>(TEnum value, string componentName, StatisticsPropertyType property)
            where TEnum : struct
        {
            StatisticsManager.SetValue(componentName, property, value);
        }

        /// <summary>
        /// Finds a datastore from the parameter's SourcePath by trial: first as a geodatabase, then
        /// as a shapefile folder. A failure in either attempt is swallowed so the next step can
        /// still run. This method owns the datastore it opens and disposes it in the finally,
        /// including on the early return for an empty path.
        /// </summary>
        public static void SetDatastoreType(IDatasetSource parameter, string componentName,
            StatisticsPropertyType datastoreTypeProperty,
            StatisticsPropertyType dbmsTypeProperty)
        {
            // Parameter is null
            if (parameter is null)
                throw new ArgumentNullException(nameof(parameter));
            // Datastore is null
            Datastore datastore = null;
            try
            {
                string catalogPath = parameter.SourcePath;
                if (string.IsNullOrEmpty(catalogPath))
                    return;
                // Try to get datastore by catalogPath
                try
                {
                    // Any exception from opening leaves datastore null and falls through to the
                    // shapefile attempt.
                    datastore = DatasetUtilities.OpenGeodatabase(catalogPath);
                }
                // ignored
                catch { }

                // If still null, try to open it as a shapefile folder.
                try
                {
                    // The Uri must be absolute. A relative path throws UriFormatException, which
                    // the empty catch swallows, leaving datastore null so nothing is recorded.
                    if (datastore is null)
                        datastore = new FileSystemDatastore(new FileSystemConnectionPath(new Uri(catalogPath, UriKind.Absolute), FileSystemDatastoreType.Shapefile));
                }
                // ignored
                catch { }

                // Hands the opened datastore to the Datastore overload, which classifies it and
                // stores the result.
                if (datastore is not null)
                    ParameterStatistics.SetDatastoreType(datastore, componentName, datastoreTypeProperty, dbmsTypeProperty);
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, Resources.CannotSetParameterByComponent);
            }
            finally
            {
                // Disposing in the finally releases the datastore whether classification
                // succeeded, failed or returned early.
                if (datastore is not null)
                    datastore.Dispose();
            }
        }

        /// <summary>
        /// Output-role wrapper for an IDatasetSource. The SourceItemList output wrapper further
        /// down writes the same pair of properties.
        /// </summary>
        public static void SetOutputDatastoreType(IDatasetSource parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.OutputDataType,
                StatisticsPropertyType.OutputDataDBMSType);
        }

        /// <summary>
        /// Stores the raster type itself under OutputDataType, the same property the
        /// SetOutputDatastoreType overloads write. Exceptions are logged, not thrown.
        /// </summary>
        public static void SetOutputGridType(RasterType rasterType, string componentName)
        {
            try
            {
                StatisticsManager.SetValue(componentName, StatisticsPropertyType.OutputDataType, rasterType);
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, Resources.CannotSetParameterByComponent);
            }
        }

        /// <summary>
        ///     Gán giá trị với với giá trị mặc định.
        /// </summary>
        /// <param name="componentName">Tên công cụ.</param>
        /// <param name="value">Giá trị hiện tại.</param>
        /// <param name="defaultValue">Giá trị cần so sánh với giá trị hiện tại.</param>
        /// <param name="property">Property cần gán.</param>
        public static void SetValuePosition(string componentName, double value, double defaultValue,
            StatisticsPropertyType property)
        {
            if (string.IsNullOrEmpty(componentName))
                throw new ArgumentException(Resources.NoComponentNameProvided, nameof(componentName));
            // A three-way classification against the default. A value of 3 with a default of 5
            // gives Less, 7 gives Greater and 5 gives Default. NaN on either side fails both
            // comparisons and also stays Default. There is no try, so StatisticsManager errors
            // propagate.
            var position = ValuePositionType.Default;
            if (value < defaultValue)
                position = ValuePositionType.Less;
            else if (value > defaultValue)
                position = ValuePositionType.Greater;

            StatisticsManager.SetValue(componentName, property, position);
        }

        /// <summary>
        ///     Increase value position so với default-value
        /// </summary>
        /// <param name="componentName">Tên công cụ</param>
        /// <param name="value">Value hiện tại</param>
        /// <param name="defaultValue">Value mặc định</param>
        /// <param name="property">Thuộc tính gán</param>
        public static void IncreaseValuePosition(string componentName, double value, double defaultValue,
            StatisticsPropertyType property)
        {
            if (string.IsNullOrEmpty(componentName))
                throw new ArgumentException(Resources.NoComponentNameProvided, nameof(componentName));
            // Uses the same classification as SetValuePosition, but the result goes to
            // StatisticsManager.IncreaseValue with an increment argument of 1 instead of SetValue.
            var position = ValuePositionType.Default;
            if (value < defaultValue)
                position = ValuePositionType.Less;
            else if (value > defaultValue)
                position = ValuePositionType.Greater;

            StatisticsManager.IncreaseValue(componentName, property, position, 1);
        }

        /// <summary>
        /// Each role wrapper from here down pairs its role's DataType and DBMSType properties and
        /// forwards to the SourceItemList overload of SetDatastoreType.
        /// </summary>
        public static void SetInputDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.InputDataType,
                StatisticsPropertyType.InputDataDBMSType);
        }

        public static void SetOverlayDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.OverlayDataType,
                StatisticsPropertyType.OverlayDataDBMSType);
        }

        public static void SetLabelDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.LabelDataType,
                StatisticsPropertyType.LabelDataDBMSType);
        }

        public static void SetSplitDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.SplitDataType,
                StatisticsPropertyType.SplitDataDBMSType);
        }

        public static void SetMaskDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.MaskDataType,
                StatisticsPropertyType.MaskDataDBMSType);
        }

        public static void SetCandidateDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.CandidateDataType,
                StatisticsPropertyType.CandidateDataDBMSType);
        }

        public static void SetReferenceDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.ReferenceDataType,
                StatisticsPropertyType.ReferenceDataDBMSType);
        }

        public static void SetExcludingDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.ExcludingDataType,
                StatisticsPropertyType.ExcludingDataDBMSType);
        }

        public static void SetBaselineDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.BaselineDataType,
                StatisticsPropertyType.BaselineDataDBMSType);
        }

        /// <summary>
        /// Uses the same properties as the IDatasetSource output wrapper above; the compiler picks
        /// the overload from the argument type.
        /// </summary>
        public static void SetOutputDatastoreType(SourceItemList parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName,
                StatisticsPropertyType.OutputDataType,
                StatisticsPropertyType.OutputDataDBMSType);
        }

        /// <summary>
        ///     Bắt đầu set datastore type cho các thuộc tính.
        /// </summary>
        /// <param name="parameter">Enumeration String</param>
        /// <param name="componentName">Tên công cụ</param>
        /// <param name="property">Tên thuộc tính cho properties 'DataType'</param>
        /// <param name="dbmsTypeProperty">Tên thuộc tính cho dbmsTypeProperty</param>
        public static void SetDatastoreType(SourceItemList parameter, string componentName, StatisticsPropertyType property, StatisticsPropertyType dbmsTypeProperty)
        {
            // A null list throws, while an empty one (IsEmpty2) returns without writing anything.
            if (parameter is null)
                throw new ArgumentNullException(nameof(parameter));
            if (parameter.IsEmpty2)
                return;
            try
            {
                var datasets = parameter.Entries;
                // Each entry is followed through ToSource, GetTable and GetDatastore, and a null
                // at any step drops that entry. The remaining datastores are classified and
                // duplicates removed, so two file-geodatabase entries plus one shapefile entry
                // give a joined string holding FGDB and Shapefile once each. The query is lazy and
                // runs inside string.Join, still within the try.
                var dsList = datasets
                    .Select(ds => ds.ToSource()?.GetTable()?.GetDatastore()).Where(ds => ds is not null)
                    .Select(GetDatastoreType).Distinct();
                var datastoreType = string.Join("; ", dsList);
                // If every entry was dropped, the join is empty and the property is left
                // unwritten.
                if (!string.IsNullOrEmpty(datastoreType))
                    StatisticsManager.SetValue(componentName, property, datastoreType);
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, Resources.CannotSetParameterByComponent);
            }
        }

        /// <summary>
        /// Count wrappers, each forwarding to SetRowsCount with its role's DataCount property.
        /// </summary>
        public static void SetInputRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.InputDataCount, useSelection);
        }

        public static void SetOverlayRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.OverlayDataCount, useSelection);
        }

        public static void SetLabelRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.LabelDataCount, useSelection);
        }

        public static void SetSplitRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.SplitDataCount, useSelection);
        }

        public static void SetMaskRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.MaskDataCount, useSelection);
        }

        public static void SetCandidateRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.CandidateDataCount, useSelection);
        }

        public static void SetReferenceRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.ReferenceDataCount, useSelection);
        }

        public static void SetExcludingRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.ExcludingDataCount, useSelection);
        }

        public static void SetBaselineRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.BaselineDataCount, useSelection);
        }

        public static void SetOutputRowsCount(SourceItemList parameter, string componentName, bool useSelection)
        {
            ParameterStatistics.SetRowsCount(parameter, componentName, StatisticsPropertyType.OutputDataCount, useSelection);
        }

        /// <summary>
        ///     Bắt đầu set số lượng đối tượng cho các thuộc tính.
        /// </summary>
        /// <param name="parameter">Enumeration String</param>
        /// <param name="componentName">Tên công cụ</param>
        /// <param name="property">Tên thuộc tính cho properties 'DataCount'</param>
        /// <param name="useSelection">Cho biết có sử dụng selection hay không</param>
        public static void SetRowsCount(SourceItemList parameter, string componentName, StatisticsPropertyType property,
            bool useSelection)
        {
            // Both the parameter and the component name are checked before the try, so these cases
            // throw instead of being logged.
            if (parameter is null)
                throw new ArgumentNullException(nameof(parameter));
            if (string.IsNullOrEmpty(componentName))
                throw new ArgumentException(Resources.NoComponentNameProvided, nameof(componentName));
            try
            {
                // Get Total count
                long total = 0;
                // Counts are summed over all entries. For a TableSource2 with useSelection, the
                // selected count is read first, and zero falls back to the full row count: 0
                // selected out of 120 rows adds 120. A TableDataSource adds the count of its
                // Dataset cast to Table. Any other entry adds 0.
                foreach (var item in parameter.Entries)
                {
                    long count = 0;
                    // Đây là các item ở dạng nguyên thủy
                    if (item is TableSource2 tableSource)
                    {
                        if (useSelection)
                            count = tableSource.ComputeSelectedCount();
                        if (count == 0)
                            count = tableSource.ComputeRowCount();
                    }
                    else if (item is TableDataSource tableDataSource)
                        count = ((Table)tableDataSource.Dataset).GetCount();
                    total += count;
                }
                // Written only after the whole loop, so an exception in any entry skips the write
                // and is logged. An empty list writes 0.
                StatisticsManager.SetValue(componentName, property, total);
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, Resources.CannotSetParameterByComponent);
            }
        }

        public static void SetInputRasterSize(SourceItemList parameter, string componentName)
        {
            // Gathers bands lazily. A RasterDataSource holding a RasterBand contributes that one
            // band, and one holding a RasterDataset contributes every band from index 0 to
            // GetBandCount()-1. A RasterSource reads the raster from its layer, cast to
            // BasicRasterLayer. Other entries contribute nothing. Because SelectMany is deferred,
            // these lambdas run inside SetRasterSize's try, so a failed cast is logged rather than
            // thrown.
            var rasterBands = parameter.Entries.OfType<IRasterDataSource>().SelectMany<IRasterDataSource, RasterBand>(x =>
            {
                if (x is RasterDataSource rasterDataSource)
                {
                    var dataset = rasterDataSource.RasterDataset;
                    if (dataset is RasterBand rasterBand)
                        return rasterBand.ToSingleSequence();
                    if (dataset is RasterDataset rasterDataset)
                        return Enumerable.Range(0, rasterDataset.GetBandCount()).Select(rasterDataset.GetBand);
                    return Enumerable.Empty<RasterBand>();
                }
                if (x is RasterSource rasterSource)
                {
                    var raster = ((BasicRasterLayer)rasterSource.Layer).GetRaster();
                    return Enumerable.Range(0, raster.GetBandCount()).Select(raster.GetBand);
                }
                return Enumerable.Empty<RasterBand>();
            });
            ParameterStatistics.SetRasterSize(componentName, rasterBands, StatisticsPropertyType.RasterWidth,
                StatisticsPropertyType.RasterHeight);
        }

        /// <summary>
        /// The band count is read right away, outside any try; each band is fetched only when
        /// SetRasterSize enumerates it. Output sizes go to the same RasterWidth and RasterHeight
        /// properties as input sizes.
        /// </summary>
        public static void SetOutputRasterSize(RasterDataset rasterDataset, string componentName)
        {
            var rasterBands = Enumerable.Range(0, rasterDataset.GetBandCount()).Select(rasterDataset.GetBand);
            ParameterStatistics.SetRasterSize(componentName, rasterBands, StatisticsPropertyType.RasterWidth,
                StatisticsPropertyType.RasterHeight);
        }

        /// <summary>
        /// Output-file variant that forwards to the extension-based overload below, which takes no
        /// DBMS property.
        /// </summary>
        public static void SetOutputDatastoreType(OutputFileParameter parameter, string componentName)
        {
            ParameterStatistics.SetDatastoreType(parameter, componentName, StatisticsPropertyType.OutputDataType);
        }

        /// <summary>
        ///     Bắt đầu set datastore type cho các thuộc tính.
        /// </summary>
        /// <param name="parameter">Enumeration String</param>
        /// <param name="componentName">Tên công cụ</param>
        /// <param name="property">Tên thuộc tính cho properties 'DataType'</param>
        public static void SetDatastoreType(OutputFileParameter parameter, string componentName,
            StatisticsPropertyType property)
        {
            if (parameter is null)
                throw new ArgumentNullException(nameof(parameter));
            if (string.IsNullOrEmpty(componentName))
                throw new ArgumentException(Resources.NoComponentNameProvided, nameof(componentName));
            try
            {
                // The type is inferred from the file extension alone, without opening anything.
                // For "result.tif", ".tif" is passed to DatastoreExtension.GetDatastoreType. An
                // empty FullName or a path with no extension writes nothing.
                var datasetPath = parameter.FullName;
                var extension = string.IsNullOrEmpty(datasetPath) ? null : Path.GetExtension(datasetPath);
                if (!string.IsNullOrEmpty(extension))
                    StatisticsManager.SetValue(componentName, property,
                        DatastoreExtension.GetDatastoreType(extension));
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, Resources.CannotSetParameterByComponent);
            }
        }

        public static void SetUnits(LinearUnitParameter parameter, string componentName,
            StatisticsPropertyType unitsProperty)
        {
            if (parameter is null)
                throw new ArgumentNullException(nameof(parameter));
            if (string.IsNullOrEmpty(componentName))
                throw new ArgumentException(Resources.NoComponentNameProvided, nameof(componentName));
            // Stores the selected units as they are. Like SetEnumValue there is no try, so errors
            // propagate once validation has passed.
            StatisticsManager.SetValue(componentName, unitsProperty, parameter.SelectedUnits);
        }
    }
}
