/*
 * Holds one data source and its path for a selection list, with async values for dataset
 * properties and selection counts. The constructor stores both and builds the async values once.
 * Assigning a new source refreshes those values and resets the path. UpdateMessages attaches
 * validation messages to the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.UtilityNetwork;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using Microsoft.Toolkit.Uwp.Notifications;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public sealed class SingleDataSourceViewModel : BaseValidationViewModel
	{
		IDataSource? _dataSource;

		bool _isFavorite;
		string? _dataSourcePath;
		bool _isSelected = true;

		public SingleDataSourceViewModel(IDataSource? dataSource, string? path)
		{
			_dataSource = dataSource;

			_dataSourcePath = path;
			this.InitializeAsyncProperties();
		}

		public IDataSource? DataSource
		{
			get => _dataSource;
			set
			{
				// SetProperty returns true only on a real change, so the refresh and path reset
				// are skipped when the same source is assigned again; a null source gives an empty
				// path.
				if (SetProperty(ref _dataSource, value, "DataSource"))
				{
					this.UpdateAsyncProperties();
					this.DataSourcePath = _dataSource?.Identifier ?? string.Empty;
				}
			}
		}

		public string? DataSourcePath
		{
			get => _dataSourcePath;
			set => SetProperty(ref _dataSourcePath, value);
		}

		public AsyncProperties.AsyncProperty<IEnumerable<KeyValuePair<string, string>>> DatasetInfo { get; private set; } = null!;
		public AsyncProperties.AsyncProperty<bool> ShowDatasetInfoCommand { get; private set; } = null!;

		public bool IsFavorite
		{
			get => _isFavorite;
			set => SetProperty(ref _isFavorite, value);
		}

		/// <summary>
		/// False for a failed source, or while any validation message is present.
		/// </summary>
		public bool CanAddToFavorites =>
			_dataSource is not FailedDataSource && !this.Messages.HasMessages();

		public AsyncProperties.AsyncProperty<string> SelectedObjectsContent { get; private set; } = null!;
		public AsyncProperties.AsyncProperty<bool> ShowSelectedObjectsOption { get; private set; } = null!;

		public bool IsSelected
		{
			get => _isSelected;
			set => SetProperty(ref _isSelected, value);
		}

		void InitializeAsyncProperties()
		{
			this.DatasetInfo = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<IEnumerable<KeyValuePair<string, string>>>(async () =>
			{
				if (_dataSource == null) return null;

				Dictionary<string, string> dict = await _dataSource.GetPropertiesAsync();

				return dict?.AsEnumerable();
			}, null);

			// Awaits DatasetInfo and treats a null result as empty, so this is true only when at
			// least one property pair exists.
			this.ShowDatasetInfoCommand = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty(async () => (await this.DatasetInfo ?? []).Any(), false);

			this.SelectedObjectsContent = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<string>(async () =>
			{
				if (_dataSource is not IRowSource2 rowSource) return string.Empty;

				// Geometry layers use the features wording and other layers the rows wording; both
				// formats get the selected count first and then the total, for example 3 and 120.
				string format = rowSource.Layer is IGeometryLayer ? UI.Properties.Resources.MultipleDataSourceSelector_SelectedFeaturesContent : UI.Properties.Resources.MultipleDataSourceSelector_SelectedRowsContent;

				long selectedCount = await rowSource.SelectedCount.GetValueAsync();
				long totalCount = await ((TableSource2)rowSource).ObjectCount.GetValueAsync();

				return String.Format(format, selectedCount, totalCount);
			}, null);

			this.ShowSelectedObjectsOption = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty(async () =>
				_dataSource is IRowSource2 rowSource && await rowSource.HasSelectedRows.GetValueAsync(), false);
		}

		void UpdateAsyncProperties()
		{
			this.ShowDatasetInfoCommand.Refresh();
			this.SelectedObjectsContent.Refresh();
			this.DatasetInfo.Refresh();
			this.ShowSelectedObjectsOption?.Refresh();
		}

		public void UpdateMessages(IValidationResultSet<string> validationResult)
		{
			// Messages are stored under the path property's name and looked up by the current
			// source identifier; raising the change afterwards makes bindings read the path's
			// messages again.
			this.Messages.SetMessages(nameof(this.DataSourcePath), validationResult[this.DataSource?.Identifier]);

			this.OnPropertyChanged(nameof(this.DataSourcePath));
		}
	}
}
