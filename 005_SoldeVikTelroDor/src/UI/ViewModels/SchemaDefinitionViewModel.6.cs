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

public sealed partial class SchemaDefinitionViewModel : BaseValidationViewModel, IDisposable, GongSolutions.Wpf.DragDrop.IDropTarget, ModifyTable.IFieldHelper
{
	/// <inheritdoc/>
	public void Dispose()
	{
		this._fields.ForEachWithRemove(FieldsCollectionChangedHandler);
	}

	private void ValidateFieldType(FieldDescriptorViewModel field)
	{
		var typeProperty = field.Type;
		string error = null;
		var value = field.Type.Value;
		typeProperty.ClearErrors();
		if (Schema is { } schema && !schema.SupportsFieldType(value))
			error = Resources.ErrorFieldTypeNotSupported;
		else if (value.IsUniqueFieldType())
		{
			if (FieldsView.SourceCollection.OfType<FieldDescriptorViewModel>().Any(f => f != field && f.Type.Value == value))
				error = Resources.ErrorFieldTypeAlreadyExists;
		}
		if (!string.IsNullOrEmpty(error))
			typeProperty.ThrowPropertyException(error);
	}
	private void ValidateFieldPrecision(FieldDescriptorViewModel field)
	{
		var precisionProperty = field.Precision;
		string error = null;
		var value = precisionProperty.Value;
		precisionProperty.ClearErrors();
		if (value < 0)
			error = Resources.ErrorPrecisionInvalidValue;
		if (!string.IsNullOrEmpty(error))
			precisionProperty.ThrowPropertyException(error);
	}
	private void ValidateFieldLength(FieldDescriptorViewModel field)
	{
		var lengthProperty = field.Length;
		string error = null;
		var value = lengthProperty.Value;
		lengthProperty.ClearErrors();
		if (value < 0)
			error = Resources.ErrorLengthOutOfRange;
		if (!string.IsNullOrEmpty(error))
			lengthProperty.ThrowPropertyException(error);
	}

	public bool HasErrorsInFields => _fields.Any(x => x.HasErrors);

	public bool HasWarningsInFields => _fields.Any(x => x.HasWarnings);

	internal IEnumerable<string> GetErrors() =>
		_fields.SelectMany(f => f.Errors.Select(msg => string.Concat(f.Name.Value, "", msg)));

	internal IEnumerable<string> GetWarnings() =>
		_fields.SelectMany(f => f.Warnings.Select(msg => string.Concat(f.Name.Value, "", msg)));

	private static readonly string SchemaFileFilter = $"{Resources.TextSchemaFile}|*.json|{ToolsSysExtensions.AllFilesFilter}";

	public async Task<IReadOnlyList<FieldDescriptorViewModel>> AddFieldsFromDatasetAsync(object context)
	{
		context ??= this;
		string error = null;
		try
		{
			var fields = await SchemaDefinitionDialogCoordinator.Instance.ImportSchemaAsync(context, GetFields());
			Counter.Count("", StatisticsPropertyType.ImportFields);
			return UpdateFields(fields, updateExisting: true, allowDatasetName: false);
		}
		catch (Exception e)
		{
			Logger.LogError(e, "");
			error = string.Concat(Resources.ErrorImportFields, Environment.NewLine, e.XMessage());
		}
		if (!string.IsNullOrEmpty(error))
		{
			var title = Resources.TitleError;
			await DialogCoordinator.Instance.ShowMessageAsync(context, title, error, MessageDialogStyle.Affirmative, null);
		}
		return null;
	}
}
