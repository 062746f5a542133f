namespace Licensing
{
    /// <summary>
    /// Holds an activation error value together with raw byte data.
    /// </summary>
    public sealed class ActivationResult
    {
        private ObriNo.Licensing.Core.ActivationError error;

        private byte[] data;

        public ActivationResult(ObriNo.Licensing.Core.ActivationError error, byte[] data)
        {
            this.error = error;
            this.data = data;
        }

        public ObriNo.Licensing.Core.ActivationError Error => this.error;

        public byte[] Data => this.data;
    }
}
