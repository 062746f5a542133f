namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A decrypted licence payload, read block by block.
/// </summary>
internal interface KeyState
{
    int Length { get; }

    byte[] Read(int count);
}
