/*
 * Wraps a command descriptor as a checkable menu item. It relays the descriptor's IsChecked
 * changes as its own, raises IsChecked again after running the command, and unhooks from the
 * descriptor when disposed.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Items
{
	public sealed class ToggleCommandMenuItemViewModel : ItemViewModel, IDisposable
	{
		private bool _disposed = false;

		public ToggleCommandMenuItemViewModel(ICommandDescriptor item)
		 : base(item)
		{
			// monitor IsChecked property
			_item.PropertyChanged += OnItemPropertyChanged;
		}

		private void OnItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			// Other descriptor property changes are ignored.
			if (e.PropertyName == nameof(IsChecked))
			{
				// update self
				OnPropertyChanged(nameof(IsChecked));
			}
		}

		public bool IsChecked
		{
			get
			{
				return _item.IsChecked;
			}
		}

		/// <summary>
		/// IsChecked is raised only after ExecuteEx finishes, so bindings read the state the
		/// command left.
		/// </summary>
		protected override async void Execute()
		{
			// execute underlying command
			await ExecuteEx();

			// notify of state change
			OnPropertyChanged(() => IsChecked);
		}

		protected override void Dispose(bool disposing)
		{
			// Repeat calls return early, so base.Dispose runs only once.
			if (_disposed)
			{
				return;
			}

			if (disposing)
			{
				// managed objects
				_item.PropertyChanged -= OnItemPropertyChanged;
			}

			_disposed = true;
			base.Dispose(disposing);
		}
	}
}
