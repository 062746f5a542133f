/*
 * Runs a held edit operation, optionally inside save requests. SaveAsync passes this instance to
 * EditSessionScope.Execute; when forced, allowed to save and not suppressed, it requests a save
 * with true first, then saves pending state and requests a save with false. ExecuteAndVerify
 * executes the operation and throws unless it succeeded.
 */
using System.Threading.Tasks;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Internal.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class EditOperationSaver
    {
        public async Task SaveAsync(bool force)
        {
            if (ReadOnlyChecker.CanSave() && force)
            {
                IInternalEditingModule editingModule = EditingModuleProvider.GetEditingModule();
                // Read once, so the steps before and after the run follow the same value.
                var saveSuppressed = EditingFlags.IsSaveSuppressed();

                if (!saveSuppressed)
                {
                    await SaveRequestFactory.RequestSave(editingModule, true);
                }

                EditSessionScope.Execute(this);

                if (!saveSuppressed)
                {
                    // A null result counts as no pending state, so the module save is skipped.
                    if (EditingStateReader.HasPendingState(editingModule).GetValueOrDefault(false))
                    {
                        await ModuleSaveRequest.Save(editingModule, null);
                    }

                    await SaveRequestFactory.RequestSave(editingModule, false);
                }
            }
            else
            {
                // Without force, or when saving is not allowed, no save requests are made.
                EditSessionScope.Execute(this);
            }
        }

        internal void ExecuteAndVerify()
        {
            EditOperationQuery.Execute(editOperation);

            // On failure the exception text combines the operation name, a new line and its error
            // message.
            if (!EditOperationStatus.IsSucceeded(editOperation))
            {
                throw StaticInstanceHolder322.CreateException(
                    SingletonHolder2745.Format(
                        "Failed to undo last action (or this completed with errors)",
                        EditOperationInfo.GetName(editOperation),
                        SingletonHolder1805.NewLine(),
                        EditOperationDetails.GetErrorMessage(editOperation)));
            }
        }

        private readonly EditOperation editOperation;
        public EditOperationSaver(EditOperation editOperation)
        {
            this.editOperation = editOperation;
        }
    }

}
