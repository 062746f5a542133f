/*
 * A no-op undo operation whose redo and undo complete immediately; the paste operation pushes it
 * onto the undo stack as a marker.
 */
using ArcGIS.Desktop.Framework.Contracts;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class EmptyOperation : Operation
    {
        public override string Name => StringResourceDecoder.Decrypt("", 59391);

        protected override Task RedoAsync()
        {
            return Task.CompletedTask;
        }

        protected override Task UndoAsync()
        {
            return Task.CompletedTask;
        }
    }
}
