using ArcGIS.Desktop.Core.Geoprocessing;
using System.Threading;
using System.Threading.Tasks;
using static SoldeVik.TelroDor.Internal.LogManager;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A Geoprocessing tool that executes asynchronously.
    /// </summary>
    internal abstract class ToolBase2 : IGpToolRunner
    {
        /// <summary>
        /// The Values parameters for this Geoprocessing tool.
        /// </summary>
        protected object[] parameters;

        #region Properties

        /// <summary>
        /// Gets the category of this Geoprocessing tool.
        /// </summary>
        protected abstract string ToolCategory { get; }

        /// <summary>
        /// Gets the name of this Geoprocessing tool.
        /// </summary>
        protected abstract string ToolName { get; }

        /// <summary>
        /// Gets the category and the name of this Geoprocessing tool combined.
        /// </summary>
        protected string FullToolName => string.Concat(this.ToolCategory, StringResourceDecoder.Decrypt("", 62738), this.ToolName);

        /// <summary>
        /// Opens this instance.
        /// </summary>
        public void Open()
        {
            var values = Geoprocessing.MakeValueArray(this.parameters);
            Geoprocessing.OpenToolDialog(this.FullToolName, values, null, false, null);
        }

        /// <summary>
        /// Opens this instance.
        /// </summary>
        public async Task Open(GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None, GPToolDialogFlags dialogFlags = GPToolDialogFlags.AllowMapClosing | GPToolDialogFlags.ShowMessageInMap, GPToolExecuteEventHandler callback = null)
        {
            var values = Geoprocessing.MakeValueArray(this.parameters);
            var result = await Geoprocessing.OpenToolDialogAsync(this.FullToolName, values, null, callback, executeFlags, dialogFlags);
            if (result != null)
            {
                result.ReportError(this.FullToolName);
            }
        }

        /// <summary>
        /// Executes this Geoprocessing tool asynchronously.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="executeFlags">The execute flags.</param>
        public async Task RunAsync(CancellationToken? cancellationToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None)
        {
            var values = Geoprocessing.MakeValueArray(this.parameters);
            var result = await Geoprocessing.ExecuteToolAsync(this.FullToolName, values, null, cancellationToken, null, executeFlags);
            result.ReportError(this.FullToolName);
        }

        #endregion Properties
    }

    /// <summary>
    /// A Geoprocessing tool of the management category.
    /// </summary>
    /// <seealso cref="ToolBase2" />
    internal abstract class CategorizedToolBase : ToolBase2
    {
        #region Properties

        /// <inheritdoc />
        protected override string ToolCategory => @"pythonAddIns/management.tbx";

        #endregion Properties
    }

    /// <summary>
    /// A Geoprocessing tool of the list category.
    /// </summary>
    /// <seealso cref="ToolBase2" />
    internal abstract class ListToolBase : ToolBase2
    {
        #region Properties

        /// <inheritdoc />
        protected override string ToolCategory => StringResourceDecoder.Decrypt("", 61357);

        #endregion Properties
    }

    /// <summary>
    /// A Geoprocessing tool of the array category.
    /// </summary>
    /// <seealso cref="ToolBase2" />
    internal abstract class ArrayToolBase : ToolBase2
    {
        #region Properties

        /// <inheritdoc />
        protected override string ToolCategory => StringResourceDecoder.Decrypt("", 61947);

        #endregion Properties
    }
}
