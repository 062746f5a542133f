namespace Licensing
{
    /// <summary>
    /// Holds an activation error value together with raw byte data.
    /// </summary>
    public sealed class ActivationResult
    {
        private ObriNo.Licensing.Core.ActivationError error;

        private byte[] data;
    }
}
