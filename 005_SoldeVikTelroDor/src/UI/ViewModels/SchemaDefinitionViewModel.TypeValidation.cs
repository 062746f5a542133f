/*
 * Validates the type, precision and length of each field view model by setting error messages on
 * that property, and combines errors and warnings across the field collection, prefixing each with
 * the field's name. It also imports fields from a dataset through a dialog and appends them,
 * reporting any failure in a message dialog. Dispose unhooks the collection-changed handler and
 * marks the view model disposed.
 */
namespace SoldeVik.TelroDor.UI.ViewModels;

using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Exceptions;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;

using GongSolutions.Wpf.DragDrop;

using Microsoft.Win32;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels.Dialogs;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common.Dialogs;

public sealed partial class SchemaDefinitionViewModel : BaseValidationViewModel, IDisposable, GongSolutions.Wpf.DragDrop.IDropTarget, ModifyTable.IFieldHelper
{
	/// <inheritdoc/>
	public void Dispose()
	{
		this._fields.CollectionChanged -= FieldsCollectionChangedHandler;
		_disposed = true;
	}

	private void ValidateFieldType(FieldDescriptorViewModel field)
	{
		var typeProperty = field.TypeProperty;
		string error = null;
		var value = field.TypeProperty.Value;
		// Old messages are cleared first, so a corrected value loses its previous error even when
		// no new one is set.
		typeProperty.ClearMessages();
		// The support check runs only when WorkspaceHelper is non-null. An unsupported type skips
		// the duplicate check, so at most one error is set.
		if (WorkspaceHelper is { } schema && !schema.SupportsFieldType(value))
			error = ModifyTableResources.FieldDefinition_TypeIsNotSupported;
		else if (FieldTypeUtils.IsFieldUnique(value))
		{
			// For a type that allows a single field, any other field with the same type flags this
			// one. With two such fields, each gets the error when it is validated.
			if (_fields.Any(f => f != field && f.TypeProperty.Value == value))
				error = ModifyTableResources.FieldDefinition_TypeIsDuplicated;
		}
		if (!string.IsNullOrEmpty(error))
			typeProperty.SetErrors(error);
	}
	private void ValidateFieldPrecision(FieldDescriptorViewModel field)
	{
		var precisionProperty = field.PrecisionProperty;
		string error = null;
		var value = precisionProperty.Value;
		precisionProperty.ClearMessages();
		// Only negative values are rejected. Zero passes.
		if (value < 0)
			error = ModifyTableResources.FieldDefinition_PrecisionIsOutOfRange;
		if (!string.IsNullOrEmpty(error))
			precisionProperty.SetErrors(error);
	}
	private void ValidateFieldLength(FieldDescriptorViewModel field)
	{
		var lengthProperty = field.LengthProperty;
		string error = null;
		var value = lengthProperty.Value;
		lengthProperty.ClearMessages();
		// Same rule as precision: only values below zero are errors.
		if (value < 0)
			error = ModifyTableResources.FieldDefinition_LengthIsOutOfRange;
		if (!string.IsNullOrEmpty(error))
			lengthProperty.SetErrors(error);
	}

	public bool HasErrorsInFields => _fields.Any(x => x.HasErrorsInProperties);

	public bool HasWarningsInFields => _fields.Any(x => x.HasWarningsInProperties);

	/// <summary>
	/// The field name and the message are joined with an empty separator, so the name runs straight
	/// into the text.
	/// </summary>
	internal IEnumerable<string> GetErrors() =>
		_fields.SelectMany(f => f.GetErrors().Select(msg => string.Concat(f.NameProperty.Value, "", msg)));

	internal IEnumerable<string> GetWarnings() =>
		_fields.SelectMany(f => f.GetWarnings().Select(msg => string.Concat(f.NameProperty.Value, "", msg)));

	private static readonly string SchemaFileFilter = $"{ModifyTableResources.SchemaDefinition_SaveFieldSchema_DisplayName}|*.json|{SoldeVik.TelroDor.UI.Resources.AllFiles}|*.*";

	public async Task<IReadOnlyList<FieldDescriptorViewModel>> AddFieldsFromDatasetAsync(object context)
	{
		// With no context given, this view model owns the dialogs.
		context ??= this;
		string error = null;
		try
		{
			var fields = await SchemaDefinitionDialogCoordinator.Instance.ShowImportFieldsDialog(context, MapSource);
			// The statistic is recorded only after the dialog returns without throwing.
			SingletonHolder2255.RecordStart("", StatisticsPropertyType.ImportFields);
			return AppendFields(fields, searchSources: true, searchExactSources: false);
		}
		catch (Exception e)
		{
			Log.Error(e, "");
			error = string.Concat(ModifyTableResources.SchemaDefinition_ImportFields_Error, Environment.NewLine, e.Message);
		}
		// This is reached only after an exception, so callers receive null when the import fails.
		if (!string.IsNullOrEmpty(error))
		{
			var title = ModifyTableResources.SchemaDefinition_ImportFields_DisplayName;
			await DialogCoordinator.Instance.ShowMessageAsync(context, title, error, MessageDialogStyle.Affirmative, null);
		}
		return null;
	}
}
