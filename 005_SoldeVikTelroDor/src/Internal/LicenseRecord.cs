using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal abstract class LicenseRecord
{
    protected LicenseRecord()
    {
    }

    protected LicenseRecord(string name)
        : this(name, 0)
    {
    }

    protected LicenseRecord(string name, int version)
    {
        Name = name;
        Version = version;
    }

    public string Name { get; private set; }

    public int Version { get; private set; }

    protected internal virtual void WriteFields(BinaryWriter writer)
    {
        writer.Write(Name ?? string.Empty);
        writer.Write(Version);
    }

    protected internal virtual void ReadFields(BinaryReader reader)
    {
        Name = reader.ReadString();
        Version = reader.ReadInt32();
    }
}
