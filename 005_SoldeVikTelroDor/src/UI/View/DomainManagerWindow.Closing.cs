/*
 * Handles the window's close command, the unsaved-changes prompt and the choice of element to
 * capture for screenshots. The close command writes statistics and then ends the dialog. The
 * visual that ScreenshotElement exposes follows the domain properties visibility.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.UI.View.Screenshot;
using SoldeVik.TelroDor.Utilities;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.GeoProcessing;
using ArcGIS.Desktop.Internal.Framework;

namespace SoldeVik.TelroDor.UI.View
{
	public partial class DomainManagerWindow : MetroWindow, IScreenshotSource
	{
		private static readonly string StatisticsKey = XtSingleton<DomainManagerTool>.Instance.Name;
		/// <summary>
		/// The tool's name is the folder part, so the result is a relative path ending in
		/// DomainManagerWindow.xml.
		/// </summary>
		private static readonly string ToolKey = System.IO.Path.Combine(StatisticsKey, "DomainManagerWindow.xml");

		private void OnDomainPropertiesChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			bool isVisible = (bool)e.NewValue;
			// When the properties become visible, the panel is looked up by name inside the items
			// control's template; otherwise the empty-state label becomes the screenshot target.
			emptyStateAnchor = isVisible
				? (FrameworkElement)DomainPropertiesItemsControl.Template.FindName("DomainPropertiesPanel", DomainPropertiesItemsControl)
				: NoDomainsLabel;
		}

		private void OnExecutedCommand(object sender, ExecutedRoutedEventArgs e)
		{
			e.Handled = true;
			closedByUserStatistics.WriteStatistics();
			// Setting DialogResult to false closes a window shown with ShowDialog and reports
			// cancellation to the caller.
			DialogResult = false;
		}

		private void OnCanExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			// The command is enabled in every state.
			e.CanExecute = true;
			e.Handled = true;
		}

		private void ShowUnusedToggle_Unchecked(object sender, RoutedEventArgs e)
		{
			DomainUsageSearch search = loadSubscription;
			if (search == null)
			{
				return;
			}
			search.Dispose();
		}

		private Task<MessageDialogResult> ShowConfirmDialogAsync()
		{
			MetroDialogSettings settings = new MetroDialogSettings();
			settings.ColorScheme = MetroDialogColorScheme.Accented;
			settings.AffirmativeButtonText = SoldeVik.TelroDor.Properties.Resources.Yes;
			settings.NegativeButtonText = SoldeVik.TelroDor.Properties.Resources.No;
			settings.FirstAuxiliaryButtonText = SoldeVik.TelroDor.Properties.Resources.Cancel;
			// The buttons map Yes to affirmative, No to negative and Cancel to the first auxiliary
			// result. The title is shown in upper case.
			return this.ShowMessageAsync(Title.ToUpper(), SoldeVik.TelroDor.Properties.Resources.DomainManagerUnsavedChanges, MessageDialogStyle.AffirmativeAndNegativeAndSingleAuxiliary, settings);
		}

		private void RefreshDomainList(bool force = false)
		{
			// The flag is set before Close runs, so the close sees the value passed here, which is
			// false by default.
			closeConfirmed = force;
			Close();
		}

		public FrameworkElement ScreenshotElement => emptyStateAnchor;

		/// <summary>
		/// No descriptor is supplied; only the element is exposed.
		/// </summary>
		public XtScreenshotDescriptor ScreenshotDescriptor => null;
    }
}
