/*
 * Drives an identify dock pane from a rectangle-sketch map tool. When the tool is activated (not
 * on a map view switch), it logs, counts an open in the statistics if licensed, and brings the
 * pane forward. While a mouse button is held, each press, move and release sends the screen point
 * to the pane's location view model. A completed sketch runs the model's Identify with the pane's
 * current settings. Both paths look up the pane on every call and do nothing if it is not found.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

// ReSharper disable once CheckNamespace

namespace SoldeVik.TelroDor.ArcGISPro.IdentifyPro
{
	internal sealed class IdentifyProMapTool : MapTool
	{
		/// <summary>
		/// Set on mouse down and cleared only after the release's own update, so points are sent
		/// only while a button is held.
		/// </summary>
		private bool _isMapToolDown;

		internal static string ToolName => "XTools.IdentifyPro.IdentifyProMapTool";

		public IdentifyProMapTool()
		{
			IsSketchTool = true;
			SketchType = SketchGeometryType.Rectangle;
			SketchOutputMode = SketchOutputMode.Screen;
			UseSnapping = true;
			Cursor = Cursors.Help;
		}

		protected override Task OnToolActivateAsync(bool hasMapViewChanged)
		{
			// A switch between map views skips logging, statistics and pane activation, so it is
			// not counted as a new open.
			if (hasMapViewChanged)
			{
				return base.OnToolActivateAsync(hasMapViewChanged);
			}

			Log.Information($"MapTool {ID} activated.");

			if (LicenseManager.IsLicensed())
			{
				StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.Open);
				StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
			}

			// The results pane shows what the tool identifies (nothing else opens it)
			FrameworkApplication.DockPaneManager.Find(IdentifyProDockPane.DockPaneId)?.Activate();

			return base.OnToolActivateAsync(hasMapViewChanged);
		}

		protected override Task OnToolDeactivateAsync(bool hasMapViewChanged)
		{
			if (hasMapViewChanged == false)
			{
				Log.Information($"MapTool {ID} deactivated.");
			}

			return base.OnToolDeactivateAsync(hasMapViewChanged);
		}

		protected override async void OnToolMouseDown(MapViewMouseButtonEventArgs e)
		{
			_isMapToolDown = true;

			await UpdateLocation(e.ClientPoint);

			base.OnToolMouseDown(e);
		}

		protected override async void OnToolMouseMove(MapViewMouseEventArgs e)
		{
			await UpdateLocation(e.ClientPoint);

			base.OnToolMouseMove(e);
		}

		protected override async void OnToolMouseUp(MapViewMouseButtonEventArgs e)
		{
			// Updating before clearing the flag lets the release point still reach the view model.
			await UpdateLocation(e.ClientPoint);

			_isMapToolDown = false;

			base.OnToolMouseUp(e);
		}

		private async Task UpdateLocation(Point point)
		{
			if (_isMapToolDown == false)
			{
				return;
			}

			IdentifyProViewModel? viewModel = GetViewModel();

			if (viewModel == null)
			{
				return;
			}

			try
			{
				// A null LocationViewModel yields a completed task, so the await does nothing.
				await (viewModel.LocationViewModel?.SetPoint(point) ?? Task.CompletedTask);
			}
			catch (Exception e)
			{
				e.Report("Location update");
			}
		}

		protected override async Task<bool> OnSketchCompleteAsync(Geometry? geometry)
		{
			Log.Information($"{nameof(IdentifyProMapTool)}: {ID}: Identifier job triggered.");

			// Either Shift key held at completion sets this, and Identify receives it negated as
			// its last argument.
			bool addToResults = Keyboard.GetKeyStates(Key.LeftShift).HasFlag(KeyStates.Down) ||
			                    Keyboard.GetKeyStates(Key.RightShift).HasFlag(KeyStates.Down);

			if (LicenseManager.IsLicensed() == false)
			{
				return true;
			}

			IdentifyProViewModel? viewModel = GetViewModel();

			if (viewModel == null)
			{
				return true;
			}

			if (viewModel.CheckAvailability() == false)
			{
				return true;
			}

			try
			{
				await viewModel.Model.Identify(geometry,
					viewModel.IdentifyType,
					viewModel.SelectedItems,
					viewModel.IdentifyInSelection,
					!addToResults);
			}
			catch (Exception e)
			{
				e.Report("Identify");
			}

			return true;
		}

		/// <summary>
		/// Returns null when no pane has that ID or the pane found is not an IdentifyProDockPane.
		/// </summary>
		private static IdentifyProViewModel? GetViewModel()
		{
			IdentifyProDockPane? pane =
				FrameworkApplication.DockPaneManager.Find(IdentifyProDockPane.DockPaneId) as IdentifyProDockPane;

			if (pane != null)
			{
				return pane.ViewModel;
			}

			return null;
		}
	}
}
