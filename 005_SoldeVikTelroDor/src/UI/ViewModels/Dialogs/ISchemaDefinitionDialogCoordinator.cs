/*
 * Extends the dialog coordinator with two schema dialogs: a window showing a schema definition
 * view model, and an asynchronous import dialog that returns an array of field descriptors.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common.Dialogs;

namespace SoldeVik.TelroDor.UI.ViewModels.Dialogs
{
    public interface ISchemaDefinitionDialogCoordinator : IDialogCoordinator
    {
        void ShowSchemaDefinitionWindow(object context, string windowName, SchemaDefinitionViewModel schemaDefinition);

        Task<FieldDescriptorEx[]> ShowImportFieldsDialog(object context, IMapHolder mapSource);
    }
}
