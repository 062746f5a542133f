/*
 * Declares the contract a tool implements: set it up with Initialize, check it with
 * ValidateParameter or ValidateParameters, run it with Execute, and save or restore its state and
 * parameter state. Callers may omit Execute's cancel tracker, options and messages, so
 * implementations receive null for them.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.Tools
{
    public interface ITool: IComponent, ISimpleTool, INamed
    {
        ITool GetRealTool(IParameters parameters);
        Task Execute(IParameters parameters, ICancelTracker cancelTracker = null, ToolExecutionOptions options = null, ToolMessages messages = null);
        Task Initialize();
        IParameters Parameters { get; }
        IParameters FilterParameters(IParameters parameters);
        void ValidateParameters(IParameters parameters);
        Task<IValidationResult> ValidateParameter(IToolParameter param, bool invokedFromGpTool = false, bool forceValidate = false);
        void SaveState();
        void SaveParametersState();
        void LoadState();
        void LoadParametersState();
    }
}
