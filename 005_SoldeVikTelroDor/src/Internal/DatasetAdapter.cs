/*
 * Adapts a raster layer to the dataset item interface, holding the layer plus a label, a category
 * and record properties supplied at construction. Count and existence values are either taken
 * straight from the layer or built as DeferredFactory values. HasGeometry awaits RowCount, so it
 * depends on the layer's RowsCount, or on a zero count when no layer is held. DataSources yields a
 * table descriptor only when a layer is present.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

	internal sealed class DatasetAdapter : DataSourceProviderBase, IDatasetItem
	{
		private readonly IRasterLayer dataSource;
		public IRasterLayer DataSource => this.dataSource;

		private string label;
		private string category;
		private IRecordProperties recordProperties;

		public DatasetAdapter([NotNull][DisallowNull] IRasterLayer dataSource, [DisallowNull] string label, string category, IRecordProperties recordProperties = null)
		{
			// Assigns through the properties, so label lands in ItemPath and category in
			// ItemAlias.
			this.ItemPath = label;
			this.ItemAlias = category;
			this.dataSource = dataSource;
			this.DatasetInfo = recordProperties;
		}

		public override IValueAsync<DataSourceDescriptor> DataSources => DeferredFactory.Create<DataSourceDescriptor>(new Func<Task<DataSourceDescriptor>>(this.GetDataSourcesAsync), false);

		public string ItemPath
		{
			get => this.label;
			set => this.label = value;
		}

		public string ItemAlias
		{
			get => this.category;
			set => this.category = value;
		}

		public IRecordProperties DatasetInfo
		{
			get => this.recordProperties;
			set => this.recordProperties = value;
		}

		public IValueAsync<bool> HasGeometry => DeferredFactory.Create<bool>(new Func<Task<bool>>(this.HasRowsAsync), false);

		/// <summary>
		/// Without a layer, a completed zero count is returned, which makes HasGeometry report
		/// false.
		/// </summary>
		public IValueAsync<long> RowCount => this.dataSource != null ? this.dataSource.RowsCount : DeferredFactory.Create<long>(() => Task.FromResult(0L), false);

		public IValueAsync<long> FeatureCount => this.dataSource != null ? this.dataSource.SelectionCount : DeferredFactory.Create<long>(() => Task.FromResult(0L), false);

		public string ItemId => this.dataSource?.MapPath ?? string.Empty;

		/// <summary>
		/// Any read of this property throws NotSupportedException.
		/// </summary>
		public string DatasetName => throw new NotSupportedException();

		public object DataElement
		{
			[return: MaybeNull]
			get => (object)dataSource ?? null;
		}

		[return: MaybeNull]
		private Task<DataSourceDescriptor> GetDataSourcesAsync()
		{
			// With no layer, the method returns a null task instead of a descriptor.
			if (this.dataSource is null)
			{
				return null;
			}

			var descriptor = new DataSourceDescriptor();
			descriptor.Type = XtDatasetType.Table;
			return Task.FromResult(descriptor);
		}

		private async Task<bool> HasRowsAsync()
		{
			long num = await this.RowCount;

			// For example, 3 rows gives true and 0 rows gives false.
			var result = num > 0L;
			return result;
		}
	}
