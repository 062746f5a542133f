namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Defines constants for workspace and layer file extensions.</summary>
    internal sealed class FileExtensions
    {
        public const string ShapeExtension = ".shp";
        public const string GdbExtension = ".gdb";
        public const string MdbExtension = ".mdb";
        public const string SdeExtension = ".sde";
        public const string LayerExtension = ".lyr";
    }
}
