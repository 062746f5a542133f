/*
 * Code-behind for a dialog that renames several checked datasets. A one-second timer rescans the
 * checked list items and marks a still-valid item InvalidID when its new name clashes with another
 * item's name under the same path prefix from PathSplitter. Other handlers forward user input: a
 * typed number range becomes a NameRange mask sent through the name button's command, and mask
 * caret and selection changes go to the view model.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Timers;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.Tools.Executors;
using SoldeVik.TelroDor.Tools;

namespace SoldeVik.TelroDor.UI.View.Dialog
{
	/// <summary>
	/// Interaction logic for MultiRenamingWindow.xaml
	/// </summary>
	public partial class MultiRenamingWindow : MetroWindow
	{
		private const int TimerInterval = 1000;

		private Timer _parseItemsTimer = new Timer();
		public MultiRenamingWindow()
		{
			// Set before InitializeComponent so bindings created while loading the XAML format
			// values with the user's culture.
			Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
			InitializeComponent();
			_parseItemsTimer.Elapsed += validateDublicateNames;
			_parseItemsTimer.Interval = TimerInterval;
			_parseItemsTimer.Enabled = true;
		}

		protected override void OnClosed(EventArgs e)
		{
			_parseItemsTimer.Enabled = false;
			base.OnClosed(e);
		}

		private void validateDublicateNames(object sender, ElapsedEventArgs e)
		{
			// The timer is stopped during the scan so a slow scan cannot overlap the next tick,
			// and it is restarted after the scan even when an error was logged.
			_parseItemsTimer.Enabled = false;
			try
			{
				var datasets = DatasetsListView.Items
					.OfType<RenamingDataset>()
					.Where(i => i.IsChecked);
				// Every ordered pair of distinct checked items is compared. Example: A and B share
				// a prefix and are both renamed to x; at i=A, n=B, B becomes InvalidID, and at i=B
				// it is skipped as no longer valid, so A stays valid.
				for (var i = 0; i < datasets.Count(); i++)
					for (var n = 0; n < datasets.Count(); n++)
					{
						var item1 = datasets.ElementAt(i);
						var item2 = datasets.ElementAt(n);
						if (i == n)
							continue;
						if (item1.IsValid != ExportOption.Valid)
							continue;
						if (PathSplitter.Split(item1.Item.Path).Item1 == PathSplitter.Split(item2.Item.Path).Item1)
						{
							if (item1.NewName == item2.OriginalName)
								item1.IsValid = ExportOption.InvalidID;
							if (item1.NewName == item2.NewName)
								item2.IsValid = ExportOption.InvalidID;
						}
					}
			}
			catch (Exception ex)
			{
				Log.Error(ex);
			}
			_parseItemsTimer.Enabled = true;
		}
		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void ContextMenuButton_Click(object sender, RoutedEventArgs e)
		{
			var control = sender as Control;
			if (control != null)
				control.ContextMenu.IsOpen = true;
		}


		private void NameRangeContextMenu_Closed(object sender, RoutedEventArgs e)
		{
			// Nothing is sent unless both range boxes hold whole numbers.
			if (int.TryParse(RangeTextBoxFrom.Text, out var fromValue)
				&& int.TryParse(RangeTextBoxTo.Text, out var toValue))
			{
				var range = string.Format(RenamingProcessor.MaskVariables.GetStringRepresentation(RenamingProcessor.MaskVariable.NameRange), fromValue, toValue);
				NameButton.Command.Execute(range);
			}
		}

		private void DatasetsListView_MouseDown(object sender, MouseButtonEventArgs e)
		{
			var item = UI.VisualTreeUtils.FindParentByType<ListViewItem>(e.OriginalSource as FrameworkElement);
			if (item != null)
			{
				DatasetsListView.UnselectAll();
			}
		}

		/// <summary>
		/// Each caret move or selection change passes the caret index and the selection length to
		/// the view model.
		/// </summary>
		private void MaskTextBox_SelectionChanged(object sender, RoutedEventArgs e)
		{
			((sender as TextBox).DataContext as UI.ViewModels.MultiRenaming.MultiRenamingViewModel).SetCaretIndex((sender as TextBox).CaretIndex);
			((sender as TextBox).DataContext as UI.ViewModels.MultiRenaming.MultiRenamingViewModel).SetSelectionLength((sender as TextBox).SelectionLength);
		}
	}
}
