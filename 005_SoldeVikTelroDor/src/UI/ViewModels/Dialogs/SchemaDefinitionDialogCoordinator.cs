/*
 * Shows modal windows owned by the Metro window found from the caller's context: a schema
 * definition window bound to a given view model, and an import-fields wizard driven by an
 * ImportFieldsTool. Both are shown through WindowPersistence.ShowDialog under a name. The wizard
 * returns the tool's fields only when its dialog result is true.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.UI.ViewModels.Dialogs
{
	public class SchemaDefinitionDialogCoordinator : DialogCoordinator, ISchemaDefinitionDialogCoordinator
	{

		/// <summary>
		/// A single shared instance that callers use instead of creating their own.
		/// </summary>
		public static readonly ISchemaDefinitionDialogCoordinator Instance = new SchemaDefinitionDialogCoordinator();

		public void ShowSchemaDefinitionWindow(object context, string windowName, SchemaDefinitionViewModel schemaDefinition)
		{
			SchemaDefinitionWindow window;
			var senderWindow = GetMetroWindow(context);

			window = new SchemaDefinitionWindow() { DataContext = schemaDefinition };
			window.Owner = senderWindow;

			WindowPersistence.ShowDialog(windowName, window);
		}

		public async Task<FieldDescriptorEx[]> ShowImportFieldsDialog(object context, IMapHolder mapSource)
		{
			MahApps.Metro.Controls.MetroWindow window = GetMetroWindow(context);
			ImportFieldsTool tool = new ImportFieldsTool();
			// The tool must be initialized before its Name is read and before the view model is
			// built around it.
			await tool.Initialize();

			// The tool name serves as the key for the wizard's resources, for the open-time
			// statistic and for window persistence.
			string schema = tool.Name;
			using ImportFieldsViewModel importFields = new ImportFieldsViewModel(tool, mapSource);

			importFields.Title = string.Concat(tool.Name, "", window.Title);

			bool? result;

			XtWizardForm simpleWizard = new()
			{
				DataContext = importFields
			};

			simpleWizard.Owner = window;
			simpleWizard.Width = 400d;
			simpleWizard.MinWidth = 400d;

			simpleWizard.LoadResources(schema);
			// Starts the open-time statistic under the same key just before the dialog is shown.
			StatisticsManager.BeginSetElapsedTimeValue(schema, StatisticsPropertyType.OpenTime);
			result = WindowPersistence.ShowDialog(schema, simpleWizard);

			// A null result and a false result both lead to null, so callers get fields only when
			// the wizard is confirmed.
			if (result.HasValue && result.Value == true)
			{
				return tool.Fields;
			}
			else
			{
				return null;
			}
		}
	}
}
