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

		public static readonly ISchemaDefinitionDialogCoordinator Instance = new SchemaDefinitionDialogCoordinator();

		public void ShowSchemaDefinitionWindow(object context, string windowName, SchemaDefinitionViewModel schemaDefinition)
		{
			SchemaDefinitionWindow window;
			var senderWindow = GetMetroWindow(context);

			window = new SchemaDefinitionWindow() { DataContext = schemaDefinition };
			window.SetOwner(senderWindow);

			DialogUtils.ShowDialog(windowName, window);
		}

		public async Task<FieldDescriptorEx[]> ShowImportFieldsDialog(object context, IMapHolder mapSource)
		{
			MahApps.Metro.Controls.MetroWindow window = GetMetroWindow(context);
			ImportFieldsTool tool = ImportFieldsTool.Instance;
			await tool.EnsureProcessorModeAsync();

			string schema = tool.GetFieldSourceSchema();
			using ImportFieldsViewModel importFields = tool.GetImportFieldsDialogVM(mapSource);

			importFields.Title = string.Concat(tool.Caption, "", window.Title);

			bool? result;

			SimpleWizardWindow simpleWizard = new()
			{
				DataContext = importFields
			};

			simpleWizard.SetOwner(window);
			simpleWizard.Width = 400d;
			simpleWizard.MinWidth = 400d;

			simpleWizard.WindowName = schema;
			Analytics.TrackOpenTimeEvent(schema, StatisticsPropertyType.OpenTime);
			result = DialogUtils.ShowDialog(schema, simpleWizard);

			if (result.HasValue && result.Value == true)
			{
				return tool.GetSelectedFields();
			}
			else
			{
				return null;
			}
		}
	}
}
