using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Utilities
{
    /// <summary>
    /// Represents a class for copying data from a set location.
    /// </summary>
    /// <seealso cref="CategorizedToolBase" />
    internal sealed class Copy : CategorizedToolBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Copy"/> class.
        /// </summary>
        /// <param name="input">The input data.</param>
        /// <param name="output">The output folder.</param>
        public Copy(string input, string output)
        {
            this.parameters = new object[] { input, output, "", "" };
        }

        /// <inheritdoc />
        protected override string ToolName => "management.Copy";
    }
}
