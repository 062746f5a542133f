using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.View.SmartCatalog;
using SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;
using static SoldeVik.TelroDor.ArcGISPro.SmartCatalog.TotalCatalogPane;
using GongDragDrop = GongSolutions.Wpf.DragDrop.DragDrop;

namespace SoldeVik.TelroDor.ArcGISPro.SmartCatalog
{
	/// <summary>
	/// Extension point implementation for implementing a custom map pane.
	/// </summary>
	public class TotalCatalogPane : ViewStatePane, IContentsProvider, IContentsControl
	{
		private const string PaneId = "soldevik_catalogPane";
		private OperationManager? operationManager;
		private ITotalCatalogViewModel? allCatalogViewModel;
		private Contents? contents;

		/// <summary>
		/// Construct a new pane instance from the ViewState
		/// </summary>
		public TotalCatalogPane(CIMView cimView)
			: base(cimView)
		{
			Caption = UI.ViewModels.SmartCatalog.Resources.Caption;
			try
			{
				bool stateActive = FrameworkApplication.State.Contains("#state");
				string openFrom = stateActive ? "#openFrom1" : "#openFrom2";
				SingletonHolder2475.Record("#catalog", StatisticsPropertyType.OpenFrom, openFrom);
				SingletonHolder2265.RecordEnd("#catalog", false);
			}
			// NOTE: We have to catch all to prevent the ArcGIS host to crash.
			catch { }
		}

		/// <summary>
		/// Open or activate the pane
		/// </summary>
		internal static void Open()
		{
			// Get the panes - this will return an empty array if there are no panes available for the specified type
			var panes = FrameworkApplication.Panes;
			// get the first pane available
			Pane? pane = panes.Find(PaneId).FirstOrDefault();
			if (pane is not null)
			{
				// activate the pane
				pane.Activate();
			}
			else
			{
				// Create a new pane
				panes.Create(PaneId, new CIMGenericView());
			}
		}

		/// <summary>
		/// Called when the pane is activated or deactivated
		/// </summary>
		/// <param name="isActive">Whether this pane is active or not</param>
		protected override void OnActivate(bool isActive)
		{
			Refresh();
		}

		/// <summary>
		/// Refresh the current catalog path.
		/// </summary>
		private void Refresh()
		{
			try
			{
				if (allCatalogViewModel is null)
					return;

				allCatalogViewModel.UpdateCurrentPath();
			}
			// NOTE: We have to catch all to prevent the ArcGIS host to crash.
			catch (Exception ex) { Log.HandleException(ex, "#crash"); }
		}

		/// <summary>
		/// Called by Framework to create the content of the pane.
		/// </summary>
		protected override FrameworkElement OnCreateContent()
		{
			var model = new TotalCatalog();
			var op = new LongOperationHandler();
			TotalCatalogControl? control = null;
			var viewModel = new TotalCatalogViewModel(model, op);

			viewModel.MessageReceived += ShowError;

			control = new TotalCatalogControl();
			control.DataContext = viewModel;

			viewModel.PathRequested += t => SelectPath(t);
			allCatalogViewModel = viewModel;

			SetGroupSelection(control, op);

			return control;
		}

		private void SetGroupSelection(TotalCatalogControl control, LongOperationHandler xop)
		{
			control.LeftPanel.Loaded += (s, e) => GridControl((ContentControl)s, xop);
			control.RightPanel.Loaded += (s, e) => GridControl((ContentControl)s, xop);
		}

		private void GridControl(ContentControl control, LongOperationHandler xop)
		{
			try
			{
				var cp = control.FindChildren<ContentPresenter>(true).FirstOrDefault();
				if (cp is null)
					return;

				// The DataGrid is created from the panel's (implicit) data template for the ContentPresenter
				var grid = TreeHelper.FindChild<DataGrid>(cp, TotalCatalogControl.DataGridName);
				if (grid is null)
					return;

				var handler = new DragDropHandler((CatalogPanelViewModel)control.Content, xop);

				handler.PathRequested += new RequestPath(SelectPath);

				GongDragDrop.SetIsDragSource(grid, true);
				GongDragDrop.SetDragHandler(grid, handler);
				GongDragDrop.SetIsDropTarget(grid, true);
				GongDragDrop.SetDropHandler(grid, handler);
			}
			catch (Exception ex)
			{
				Log.HandleException(ex, "#crash");
			}
		}

		/// <summary>
		/// Creates a new folder at the path.
		/// </summary>
		private string? SelectPath(NewPathViewModel path)
		{
			try
			{
				NewPathDialog inputWin = new();

				inputWin.DataContext = path;
				inputWin.Owner = Application.Current?.MainWindow;

				if (inputWin.ShowDialog() == true)
					return path.Path;
				else
					return null;
			}
			catch
			{
				return null;
			}
		}

		private void ShowError(string message)
		{
			MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Information);
		}

		#region IContentsPane implementation

		/// <summary>
		/// Get the Content
		/// </summary>
		/// <remarks>Returns an empty catalog</remarks>
		public Contents? Contents
		{
			get
			{
				if (contents is null)
				{
					var panel = new UserControl();
					panel.MinWidth = 200;
					panel.MinHeight = 200;
					panel.Background = new SolidColorBrush(Colors.Transparent);
					panel.DataContext = this;
					this.contents = new();
					this.contents.Content = panel;
					this.contents.Pane = this;
					this.contents.OperationManager = OperationManager;
				}

				return contents;
			}
		}

		///<inheritdoc />
		public bool ContentsReady => false;

		public bool ReadOnly { get => true; set { } }

		#endregion IContentsPane implementation

		///<inheritdoc />
		public override CIMView ViewState
		{
			get
			{
				_cimView.ViewType = ContentID;
				_cimView.InstanceID = (int)InstanceID;

				return _cimView;
			}
		}

		///<inheritdoc />
		public override OperationManager OperationManager => operationManager ??= new OperationManager();

		/// <summary>
		/// Gets the caption override text with product.
		/// </summary>
		public string? CaptionOverride => string.Concat(Caption, "#product");
	}
}
