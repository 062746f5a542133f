/*
 * Writes table rows to a delimited text file, quoting values in CSV style. The constructor opens
 * the file, overwriting any existing one, and writes a header line of field names or aliases.
 * Export then appends one line per row, and DisposeForPython closes the writer. Both kinds of line
 * go through JoinValues, which passes each value's string form to QuoteField. Errors during
 * construction are caught and stored in Error instead of being thrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing
{
  public class Table2TextExporter
  {
    private const char QUOTE_CHAR = '"';

    private string _delimiter;
    private bool _exportFieldAliases;

    private StreamWriter _writer;

    private Encoding _encoding = Encoding.UTF8;
    public Encoding Encoding { get { return _encoding; } set { _encoding = value; } }

    private GPField[] _fields;
    public string Delimiter { get { return _delimiter; } set { _delimiter = value; } }
    public bool ExportFieldAliases { get { return _exportFieldAliases; } set { _exportFieldAliases = value; } }
    public GPField[] Fields { get { return _fields; } set { _fields = value; } }

    private string _error;
    public string Error { get { return _error; } set { _error = value; } }

    private readonly Regex nullDateRegex = new Regex(@" 00:00:00$", RegexOptions.Compiled);

    public Table2TextExporter(string fileName, GPField[] fields, string delimiter, bool exportFieldAliases)
    {
      try
      {
        // The writer takes the encoding at this point, so setting Encoding after construction does
        // not change the open file.
        _writer = new StreamWriter(fileName, false, Encoding);

        Fields = fields;
        
        Delimiter = delimiter;
        ExportFieldAliases = exportFieldAliases;

        string[] fieldNames = ExportFieldAliases
          ? fields.Select(b => b.Alias).ToArray()
          : fields.Select(b => b.Name).ToArray();
        string header = JoinValues(fieldNames);
        _writer.WriteLine(header);
      }
      catch (Exception e)
      {
        Error = e.GetBaseException().ToString();
      }
    }

    public void Export(object[] row, GPField[] fields)
    {
      for (int i = 0; i < row.Length; i++)
      {
        var text = GPUtilities.ToText(fields[i], row[i]);
        // Overwrites the caller's row array in place with text. DateTime values lose a trailing "
        // 00:00:00", so a midnight date is written as the date alone.
        row[i] = row[i] is DateTime ? nullDateRegex.Replace((string)text, string.Empty) : text;
      }
      
      string values = JoinValues(row);

      _writer.WriteLine(values); 
    }

    internal string QuoteField(string v)
    {
      if (string.IsNullOrEmpty(v))
        return v;

      // Quotes are doubled and the value is then wrapped, so a"b becomes "a""b". A value with a
      // leading or trailing space gets quotes only if it was not already wrapped above.
      bool hasQuote = v.IndexOf(QUOTE_CHAR) >= 0;
      v = v.Replace(QUOTE_CHAR.ToString(), new String(QUOTE_CHAR, 2));
      if (hasQuote || v.Contains(Delimiter) || v.Contains(Environment.NewLine))
        v = QUOTE_CHAR + v + QUOTE_CHAR;

      if (v.StartsWith(" ") || v.EndsWith(" "))
        v = '"' + v + '"';

      return v;
    }

    public string JoinValues(object[] values, bool preComma = false)
    {
      StringBuilder b = new StringBuilder();
      
      for (int i = 0; i < values.Length; i++)
      {
        if (preComma)
        {
          // With preComma, every value, the first one included, is preceded by the delimiter, so
          // the line starts with a delimiter.
          if (i >= 0) b.Append(this.Delimiter);
        }
        else
        {
          if (i > 0) b.Append(this.Delimiter);
        }

        b.Append(QuoteField(values[i] == null ? null : values[i].ToString()));
      }

      return b.ToString();
    }

    public void DisposeForPython()
    {
      // Safe to call more than once, because the writer is nulled after disposal.
      if (_writer != null)
        _writer.Dispose();
      _writer = null;
    }
  }
}
