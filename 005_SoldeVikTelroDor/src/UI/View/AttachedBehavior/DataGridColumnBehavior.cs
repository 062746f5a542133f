using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
	/// <summary>
	/// Represents the attached behavior for the columns of a DataGrid
	/// </summary>
	internal sealed class DataGridColumnBehavior : BaseElementBehavior<DataGrid>
	{
		#region Methods

		/// <summary>
		/// When the behavior is attached
		/// </summary>
		protected override void OnCustomAttach()
		{	
			// Cut is built from Copy and Delete, so CanCut asks both of them whether they can run.
			this.AssociatedObject.CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, this.Cut, this.CanCut));
			this.AssociatedObject.AutoGeneratingColumn += this.OnAutoGeneratingColumn;
			// Every sort request is marked handled in OnColumnSorting, so clicking a header never
			// reorders the items.
			this.AssociatedObject.Sorting += this.OnColumnSorting;			
			this.AssociatedObject.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, this.Paste, this.CanPaste));
			this.AssociatedObject.Columns.CollectionChanged += this.Columns_CollectionChanged;
		}

		/// <summary>
		/// When the behavior is detached
		/// </summary>
		protected override void OnCustomDetach()
		{
			this.AssociatedObject.AutoGeneratingColumn -= this.OnAutoGeneratingColumn;
			this.AssociatedObject.Sorting -= this.OnColumnSorting;
			this.AssociatedObject.Columns.CollectionChanged -= this.Columns_CollectionChanged;
			// Removing a handler that was never added does nothing, so unwiring every template
			// column here does not throw.
			this.UnwireDataGridTemplateColumnPastingCellClipboardContentEvent(this.AssociatedObject.Columns.OfType<DataGridTemplateColumn>());
		}
		
		/// <summary>
		/// A Replace action carries both lists, so the old column is unwired before the new one is
		/// wired.
		/// </summary>
		private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{	
			if (e.OldItems is IList)
			{
				this.UnwireDataGridTemplateColumnPastingCellClipboardContentEvent(e.OldItems.OfType<DataGridTemplateColumn>());
			}
			
			if (e.NewItems is IList)
			{
				this.WireDataGridTemplateColumnPastingCellClipboardContentEvent(e.NewItems.OfType<DataGridTemplateColumn>());
			}
		}					

		private void UnwireDataGridTemplateColumnPastingCellClipboardContentEvent(IEnumerable<DataGridTemplateColumn> columns)
		{
			DataGridTemplateColumn column;
			using (var enumerator = columns.OfType<DataGridTemplateColumn>().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					column = enumerator.Current;
					column.PastingCellClipboardContent -= this.Column_PastingCellClipboardContent;
				}
			}
		}

		private void WireDataGridTemplateColumnPastingCellClipboardContentEvent(IEnumerable<DataGridTemplateColumn> columns)
		{
			DataGridTemplateColumn column;
			using (var enumerator = columns.OfType<DataGridTemplateColumn>().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					column = enumerator.Current;
					column.PastingCellClipboardContent += this.Column_PastingCellClipboardContent;
				}
			}
		}
		
		/// <summary>
		/// The item property named by the column's clipboard binding path gets the pasted content
		/// unchanged. A pasted string set on an int property makes reflection throw
		/// ArgumentException.
		/// </summary>
		protected void Column_PastingCellClipboardContent(object sender, DataGridCellClipboardEventArgs e)
		{
			SetValueFromBinding(e.Column.ClipboardContentBinding, e.Item, e.Content);
		}
		
		#endregion

		#region Cut/Paste commands

		/// <summary>
		/// Each check maps to a step of Cut: rows must be selected, deletable, copyable and
		/// deletable right now. The sender is cast to DataGrid because the binding sits on the
		/// grid.
		/// </summary>
		protected void CanCut(object sender, CanExecuteRoutedEventArgs e)
		{
			DataGrid dataGrid = sender as DataGrid;
			e.CanExecute = dataGrid.IsEnabled &&
				dataGrid.CanUserDeleteRows &&
				dataGrid.SelectedItems.Count > 0 &&
				ApplicationCommands.Copy.CanExecute(null, dataGrid) &&
				ApplicationCommands.Delete.CanExecute(null, dataGrid);
			e.Handled = true;
		}

		/// <summary>
		/// Copy runs before Delete so the rows reach the clipboard before they leave the grid. Each
		/// step checks CanExecute again, because the state may have changed since CanCut.
		/// </summary>
		protected void Cut(object sender, ExecutedRoutedEventArgs e)
		{
			DataGrid dataGrid = sender as DataGrid;
			if (ApplicationCommands.Copy.CanExecute(null, dataGrid))
			{
				ApplicationCommands.Copy.Execute(null, dataGrid);
			}

			if (ApplicationCommands.Delete.CanExecute(null, dataGrid))
			{
				ApplicationCommands.Delete.Execute(null, dataGrid);
			}
			e.Handled = true;
		}

		/// <summary>
		/// No selection is needed, because Paste falls back to the current item, the new-item row
		/// or row 0.
		/// </summary>
		protected void CanPaste(object sender, CanExecuteRoutedEventArgs e)
		{
			DataGrid dataGrid = sender as DataGrid;
			e.CanExecute = dataGrid.IsEnabled &&
				!dataGrid.IsReadOnly &&
				Clipboard.ContainsText(TextDataFormat.UnicodeText);
			e.Handled = true;
		}

		protected void Paste(object sender, ExecutedRoutedEventArgs e)
		{
			int row, column, columnIndex, index, pastedRows = 0;
			string[] lines, cells;
			DataGridSelectionUnit mode;

			// The clipboard can change between CanPaste and Execute, so the text format is checked
			// again.
			if (!Clipboard.ContainsText(TextDataFormat.UnicodeText))
			{
				return;
			}

			string clipboardData = Clipboard.GetText(TextDataFormat.UnicodeText);
			if (!clipboardData.HasValue())
			{
				return;
			}

			// Splitting on both '\r' and '\n' and dropping empty entries treats CRLF as one break
			// and skips blank lines. For example, "a\tb\r\n\r\nc\td\r\n" gives the two lines
			// "a\tb" and "c\td".
			lines = clipboardData.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			if (lines.Length == 0)
			{
				return;
			}

			// Each assignment inside the conditions stores the index that was tested. A selected
			// item that is not in Items falls through to CurrentItem.
			int currentRow = -1;
			if (this.AssociatedObject.SelectedItem == null || (currentRow = this.AssociatedObject.Items.IndexOf(this.AssociatedObject.SelectedItem)) < 0)
			{
				if (this.AssociatedObject.CurrentItem == null || (currentRow = this.AssociatedObject.Items.IndexOf(this.AssociatedObject.CurrentItem)) < 0)
				{
					// When the view can add items and keeps its placeholder AtEnd, the placeholder
					// is the last index, so pasting starts on a new row.
					IEditableCollectionView editableView = this.AssociatedObject.Items;
					if (editableView != null)
					{
						IEditableCollectionViewAddNewItem view = editableView as IEditableCollectionViewAddNewItem;
						if (((view != null && view.CanAddNewItem) || editableView.IsAddingNew) &&
							editableView.NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtEnd)
						{
							currentRow = this.AssociatedObject.Items.Count - 1;
						}
					}
				}
			}

			if (currentRow < 0)
			{
				currentRow = 0;
			}

			int maxRowIndex = this.AssociatedObject.Items.Count - 1;
			// FullRow mode always starts at column 0. Otherwise the start is the current column's
			// position in Columns, and Math.Max turns -1 (no current column) into 0.
			int minColumnIndex = Math.Max((this.AssociatedObject.SelectionUnit != DataGridSelectionUnit.FullRow) 
				? this.AssociatedObject.Columns.IndexOf(this.AssociatedObject.CurrentColumn) : 0, 0);  // for when columns get moved around
			int maxColumnIndex = this.AssociatedObject.Columns.Count - 1;
			// The loop stops when it runs out of grid rows or clipboard lines. maxRowIndex can
			// grow below when new rows are added.
			for (row = currentRow, index = 0; row <= maxRowIndex && index < lines.Length; row++, index++)
			{
				// StringSplitOptions.None keeps empty cells so later values stay under their
				// columns. For example, "a\t\tc" gives three cells, the middle one empty.
				cells = lines[index].Split('\t', StringSplitOptions.None);
				if (cells.Length == 0)
				{
					continue;
				}
				// A continue still moves both row and index forward, so a blank line leaves its
				// target row unchanged and is not counted in pastedRows.
				if (cells.All(string.IsNullOrWhiteSpace))
				{
					continue;
				}

				var item = this.AssociatedObject.Items[row];
				// When users can add rows, the last row is the new-item placeholder, so AddNew
				// creates a real item to fill instead. The limit is refreshed only if more lines
				// remain, so the loop can reach the row added below it.
				if (this.AssociatedObject.CanUserAddRows && row == maxRowIndex)
				{
					var view = CollectionViewSource.GetDefaultView(this.AssociatedObject.Items) as IEditableCollectionView;
					if (view != null)
					{
						item = view.AddNew();
						if ((index + 1) < lines.Length)
						{
							maxRowIndex = this.AssociatedObject.Items.Count - 1;
						}
					}
				}
				// The row is made current first so that BeginEdit opens an edit on this item.
				this.AssociatedObject.CurrentItem = item;
				// If BeginEdit fails with an InvalidOperationException wrapped in a
				// XamlParseException, pending messages are pumped and the call is tried once more.
				// A second failure, or any other inner exception, propagates.
				try
				{
					this.AssociatedObject.BeginEdit();
				}
				catch (XamlParseException ex)
				{
					if (ex.InnerException is InvalidOperationException)
					{
						System.Windows.Forms.Application.DoEvents();

						// Try again
						this.AssociatedObject.BeginEdit();
					}
					else
						throw;
				}

				// Cells past the last column are dropped. For example, starting at column 2 of 5
				// takes at most 3 cells from a line.
				for (column = minColumnIndex, columnIndex = 0; column <= maxColumnIndex && columnIndex < cells.Length; column++, columnIndex++)
				{
					var cell = this.AssociatedObject.ColumnFromDisplayIndex(column);
					try
					{
						// OnPastingCellClipboardContent raises the column's
						// PastingCellClipboardContent event, which reaches
						// Column_PastingCellClipboardContent for wired template columns.
						cell.OnPastingCellClipboardContent(item, cells[columnIndex]);
					}
					catch (XamlParseException ex)
					{
						if (ex.InnerException is InvalidOperationException)
						{
							System.Windows.Forms.Application.DoEvents();

							// Try again
							cell.OnPastingCellClipboardContent(item, cells[columnIndex]);
						}
						else
							throw;
					}
				}

				// Each row is committed before the next line, so a failure later leaves earlier
				// rows saved.
				this.AssociatedObject.CommitEdit();
				pastedRows++;
			}

			// Selection is rebuilt only when at least one row was written, starting from the first
			// target row.
			if (pastedRows > 0)
			{
				// Make the first pasted row current
				this.AssociatedObject.CurrentItem = this.AssociatedObject.Items[currentRow];

				mode = this.AssociatedObject.SelectionUnit;
				switch (mode)
				{
					case DataGridSelectionUnit.Cell:
					case DataGridSelectionUnit.CellOrRowHeader:
						this.AssociatedObject.SelectedCells.Clear();
						// A virtualized row that is off screen has no container, so it is scrolled
						// into view and looked up again.
						var currentRowContainer = this.AssociatedObject.ItemContainerGenerator.ContainerFromIndex(currentRow) as DataGridRow;
						if (currentRowContainer == null)
						{
							this.AssociatedObject.ScrollIntoView(this.AssociatedObject.CurrentItem);

							currentRowContainer = this.AssociatedObject.ItemContainerGenerator.ContainerFromIndex(currentRow) as DataGridRow;
						}
						var cell = this.GetCell(currentRowContainer, this.AssociatedObject.Columns.IndexOf(this.AssociatedObject.ColumnFromDisplayIndex(minColumnIndex)));
						// Single mode selects only the first pasted cell. Otherwise a block is
						// selected, for example 2 rows from row 3 across columns 1 to 3 gives six
						// cells.
						if (this.AssociatedObject.SelectionMode == DataGridSelectionMode.Single)
						{
							this.AssociatedObject.SelectedCells.Add(new DataGridCellInfo(cell));
						}
						else
						{
							for (var rowIndex = currentRow; rowIndex <= currentRow + pastedRows - 1; rowIndex++)
							{
								for (var columnPosition = minColumnIndex; columnPosition <= maxColumnIndex; columnPosition++)
								{
									this.AssociatedObject.SelectedCells.Add(new DataGridCellInfo(this.AssociatedObject.Items[rowIndex], this.AssociatedObject.Columns[columnPosition]));
								}
							}
						}
						if (cell != null)
						{
							cell.Focus();
						}
						break;
					case DataGridSelectionUnit.FullRow:
						this.AssociatedObject.SelectedItems.Clear();
						// Extended mode selects every pasted row. The other modes can hold one
						// row, so only the last pasted row is selected.
						if (this.AssociatedObject.SelectionMode == DataGridSelectionMode.Extended)
						{
							for (var rowIndex = currentRow; rowIndex <= currentRow + pastedRows - 1; rowIndex++)
							{
								this.AssociatedObject.SelectedItems.Add(this.AssociatedObject.Items[rowIndex]);
							}
						}
						else
						{
							this.AssociatedObject.SelectedItem = this.AssociatedObject.Items[currentRow + pastedRows - 1];
						}
						var currentContainer = this.AssociatedObject.ItemContainerGenerator.ContainerFromIndex(currentRow) as DataGridRow;
						if (currentContainer == null)
						{
							this.AssociatedObject.ScrollIntoView(this.AssociatedObject.CurrentItem);

							currentContainer = this.AssociatedObject.ItemContainerGenerator.ContainerFromIndex(currentRow) as DataGridRow;
						}
						var currentCell = this.GetCell(currentContainer, this.AssociatedObject.Columns.IndexOf(this.AssociatedObject.ColumnFromDisplayIndex(minColumnIndex)));
						if (currentCell != null)
						{
							currentCell.Focus();
						}
						break;
				}
			}
			e.Handled = true;
		}

		#endregion

		#region Sorting
		protected void OnColumnSorting(object sender, DataGridSortingEventArgs e)
		{			
			e.Handled = true;
		}

		#endregion

		#region AutoGeneratingColumn
		/// <summary>
		/// An empty or null display name falls back to the generated property name.
		/// </summary>
		protected void OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
		{
			string displayName = GetPropertyDisplayName(e.PropertyDescriptor);
			DataGridColumn column = e.Column;
				column.Header = String.IsNullOrEmpty(displayName) ? e.PropertyName : displayName;
		}

		/// <summary>
		/// Gets the display name of the property by reflecting the DisplayNameAttribute form the item property
		/// </summary>
		/// <param name="descriptor"></param>
		/// <returns></returns>
		protected static string GetPropertyDisplayName(object descriptor)
		{
			// LocalizedDisplayNameAttribute wins over DisplayNameAttribute, and the shared Default
			// instance counts as no attribute. A PropertyDescriptor always falls back to its Name,
			// while a PropertyInfo with no such attribute gives null.
			PropertyDescriptor pd = descriptor as PropertyDescriptor;

			if (pd != null)
			{
				// Check for DisplayName attribute and set the column header accordingly
				Attribute displayName = pd.Attributes[typeof(LocalizedDisplayNameAttribute)];

				if (displayName == null || displayName == System.ComponentModel.DisplayNameAttribute.Default)
				{
					displayName = pd.Attributes[typeof(DisplayNameAttribute)];
				}

				DisplayNameAttribute dna = displayName as DisplayNameAttribute;
				if (dna != null && dna != System.ComponentModel.DisplayNameAttribute.Default)
				{
					return dna.DisplayName;
				}
				else
				{
					return pd.Name;
				}
			}
			else
			{
				PropertyInfo pi = descriptor as PropertyInfo;
				if (pi != null)
				{
					// Check for DisplayName attribute and set the column header accordingly
					var displayName = pi.GetCustomAttributes(typeof(LocalizedDisplayNameAttribute), true).
						OfType<LocalizedDisplayNameAttribute>().
						Where(a => a != null && a != System.ComponentModel.DisplayNameAttribute.Default).
						Select(a => a.DisplayName).
						FirstOrDefault();

					if (displayName == null)
					{
						displayName = pi.GetCustomAttributes(typeof(DisplayNameAttribute), true).
							OfType<DisplayNameAttribute>().
							Where(a => a != null && a != System.ComponentModel.DisplayNameAttribute.Default).
							Select(a => a.DisplayName).
							FirstOrDefault();
					}

					return displayName;
				}
			}

			return null;
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// The cells presenter is missing until the row's template is applied, so the template is
		/// applied once and the search retried. Column virtualization can leave the cell
		/// unrealized, so the row is scrolled to that column before a second lookup. The result is
		/// null if either lookup fails.
		/// </summary>
		protected DataGridCell GetCell(DataGridRow row, int columnIndex)
		{
			if (row != null)
			{
				var presenter = row.FindChildren<DataGridCellsPresenter>(true).FirstOrDefault();
				if (presenter == null)
				{
					row.ApplyTemplate();
					presenter = row.FindChildren<DataGridCellsPresenter>(true).FirstOrDefault();
				}

				if (presenter != null)
				{
					var cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
					if (cell == null)
					{
						this.AssociatedObject.ScrollIntoView(row.Item, this.AssociatedObject.Columns[columnIndex]);

						cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
					}

					return cell;
				}
			}
			return null;
		}
		#endregion
		#region SetValueFromBinding
		/// <summary>
		/// The binding must be a Binding whose path names a public property directly on the item's
		/// type. A nested path such as Address.City matches no property.
		/// </summary>
		private static void SetValueFromBinding(BindingBase binding, object item, object value)
		{
			string path = ((binding as Binding).Path.Path);
			item.GetType().GetProperty(path).SetValue(item, value, null);
		}
		#endregion
	}
}
