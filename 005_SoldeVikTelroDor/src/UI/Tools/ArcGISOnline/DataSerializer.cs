using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline.Factories
{
    /// <summary>How the favourites file is written: indented XML.</summary>
    internal sealed class DataSerializerFormatter
    {
        public XmlWriterSettings WriterSettings { get; } = new XmlWriterSettings { Indent = true };
    }

    /// <summary>Writes an object to an XML file and reads it back.</summary>
    internal sealed class DataSerializer
    {
        private readonly DataSerializerFormatter _formatter;
        private readonly string _file;

        public DataSerializer(DataSerializerFormatter formatter, string file)
        {
            _formatter = formatter;
            _file = file;
        }

        public void SerializeToXML<T>(T data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_file)));
            using XmlWriter writer = XmlWriter.Create(_file, _formatter.WriterSettings);
            new XmlSerializer(typeof(T)).Serialize(writer, data);
        }

        public T DeserializeFromXML<T>()
        {
            using FileStream stream = File.OpenRead(_file);
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }
}
