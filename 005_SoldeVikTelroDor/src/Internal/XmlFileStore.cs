/*
 * Stores one object of type T as XML in a fixed folder and file, using XmlSerializer for both
 * saving and loading. Exceptions from either method are caught and logged rather than passed to
 * the caller.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

internal sealed class XmlFileStore<T> where T : new()
{
    private readonly string _folder, _filename;
    public XmlFileStore(string folder, string filename)
    {
        this._folder = folder;
        this._filename = filename;
    }

    public void Save(T config)
    {
        string filepath = null;
        try
        {
            // The folder is created when missing, and any existing file is deleted first, so the
            // OpenOrCreate stream starts empty and no old bytes remain after shorter output.
            if (!Directory.Exists(this._folder))
                Directory.CreateDirectory(this._folder);

            filepath = Path.Combine(this._folder, this._filename);
            if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
                File.Delete(filepath);

            using (var fs = new FileStream(filepath, FileMode.OpenOrCreate))
                new XmlSerializer(typeof(T)).Serialize(fs, config);
        }
        catch (Exception e)
        {
            Log.Error(e, $"Saving {typeof(T).Name} to file {filepath}");
        }
    }

    public T Load()
    {
        var filepath = Path.Combine(this._folder, this._filename);
        if (!string.IsNullOrEmpty(filepath))
        {
            try
            {
                using (var fs = XmlReader.Create(filepath))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
            catch (Exception e)
            {
                Log.Error(e, $"Loading {typeof(T).Name} from file {filepath}");
            }
        }
        // When loading fails, such as a missing or unreadable file, the result is a
        // default-constructed T.
        return new T();
    }
}
