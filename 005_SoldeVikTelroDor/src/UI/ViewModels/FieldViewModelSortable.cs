/*
 * Adds a sort order to the simple field view model and a bound command that flips it between
 * ascending and descending, with change notification going through the inherited SetProperty.
 */
using System;
using System.Windows.Input;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public class FieldViewModelSortable : FieldViewModelSimple
	{
		private SortOrder _sortOrder;
		private ICommand _toggleSortOrderCommand;

		public FieldViewModelSortable(IFieldDefinition field) : base(field)
		{
		}

		/// <summary>
		/// Gets or sets the sort order.
		/// </summary>
		public SortOrder SortOrder
		{
			get => _sortOrder;
			set { SetProperty(ref _sortOrder, value); }
		}


		/// <summary>
		/// Gets the toggle sort order command.
		/// </summary>
		public ICommand ToggleSortOrderCommand => _toggleSortOrderCommand ?? (_toggleSortOrderCommand = new RelayCommand(new Action<object>(ToggleSortOrder)));

		private void ToggleSortOrder()
		{
			// Any value other than ASCENDING becomes ASCENDING, so one toggle leaves only these
			// two states.
			SortOrder = SortOrder == SortOrder.ASCENDING ? SortOrder.DESCENDING : SortOrder.ASCENDING;
		}
		/// <summary>
		/// Adapts the parameterless toggle to the Action&lt;object&gt; the relay command takes; the
		/// command parameter is ignored.
		/// </summary>
		private void ToggleSortOrder(object o)
		{
			ToggleSortOrder();
		}

		/// <summary>
		/// Inherits from PropertyNames, so IsSelected is also reachable through this class beside
		/// SortOrderName.
		/// </summary>
		internal sealed class SortOrderPropertyNames : FieldViewModelSimple.PropertyNames
		{
			public static readonly string SortOrderName =
				ReflectionNameHelper.GetMemberNameWithArg((FieldViewModelSortable x) => x.SortOrder);
		}
	}
}
