using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Geoprocessing
{
    public sealed partial class SAXExporterForPython
    {
        public const int ProgressUpdateThreshold = 100;
        private const int _version = 31;
        private OpenXmlHelper _helper;
        private string _error;

        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        // Cache the invariant culture. Creating a new CultureInfo instance is 
        // computationally expensive because it fetches thousands of cultural strings and has to construct many objects.
        private readonly CultureInfo _culture = CultureInfo.InvariantCulture;

        // Cache the shared string cell value to avoid resolving the enum and string conversion repeatedly
        private readonly string _sharedStringCellValue = CellValues.SharedString.ToString();

        // Cache sheet names for fast lookups
        private readonly HashSet<string> _cachedSheetNames = new HashSet<string>();

        public SAXExporterForPython(string fileName)
        {
            try
            {
                _helper = new OpenXmlHelper(fileName);
            }
            catch (Exception e)
            {
                Error = e.ToString();
            }
        }

        public void Export(object[] row, GPField[] fields, bool[] descriptionsExported)
        {
            var column_types = fields.Select(f => _getCellValueForFieldType(f.ObjectFieldType)).Select(f => f.ToString()).ToArray();
            _helper.StartNewRow();
            int position = 0;
            while (position < row.Length)
            {
                bool isDescription = descriptionsExported[position];
                string column_type = isDescription ? _sharedStringCellValue : column_types[position];
                var obj = row[position];
                if (obj is DateTime date)
                {
                    // Dates prior to 1900 are technically invalid https://learn.microsoft.com/en-us/office/troubleshoot/excel/wrongly-assumes-1900-is-leap-year
                    double oleaut = date.ToOADate();
                    if (oleaut < 2)
                    {
                        row[position] = _getStringFromValue(fields[position], date);
                        column_type = _sharedStringCellValue;
                    }
                    else if (oleaut < 61)
                    {
                        row[position] = date.AddDays(-1);
                    }
                    else
                    {
                        row[position] = date;
                    }
                }

                (int styleIndex, string dataType) = _computeStyleIndexAndDataTypeForCell(row[position]);

                // Write attribute to the sheet
                _helper.WriteCell(dataType, column_type, styleIndex);

                position++;
            }
            _helper.EndRow();
        }

        public void CloseSheet()
        {
            _helper.CloseSheet();
        }

        public void DisposeForPython()
        {
            if (_helper == null) return;
            _helper.SaveDocument();
            _helper.Dispose();
            _helper = null;
        }

        /// <summary>
        /// Return the OpenXml enumeration for the given GPT field type.
        /// </summary>
        /// <param name="type">The field type.</param>
        /// <returns>Integer=Number, Date=Date, String=InlineString</returns>
        private static CellValues _getCellValueForFieldType(FieldType type)
        {
            switch (type)
            {
                case FieldType.SmallInteger:
                case FieldType.Integer:
                case FieldType.Single:
                case FieldType.Double:
                case FieldType.OID:
                case FieldType.BigInteger:
                    {
                        return CellValues.Number;
                    }
                case FieldType.Date:
                case FieldType.DateOnly:
                case FieldType.TimeOnly:
                case FieldType.TimestampOffset:
                    {
                        return CellValues.Date;
                    }
                default:
                    {
                        return CellValues.InlineString;
                    }
            }
        }
        /// <summary>
        /// Take the value of the field and return a string for a cell.
        /// </summary>
        /// <param name="field">The GPField object.</param>
        /// <param name="value">Can be null.</param>
        /// <returns>The value of the field in string form for an xlsx cell.</returns>
        private static string _getStringFromValue(GPField field, object value)
        {
            if (value == DBNull.Value) return string.Empty;
            FieldType type = field.ObjectFieldType;
            switch (type)
            {
                case FieldType.SmallInteger:
                case FieldType.Integer:
                case FieldType.Single:
                case FieldType.Double:
                case FieldType.String:
                case FieldType.OID:
                case FieldType.BigInteger:
                case FieldType.DateOnly:
                case FieldType.TimestampOffset:
                    {
                        return Convert.ToString(value, CultureInfo.InvariantCulture)!;
                    }
                case FieldType.Date:
                    {
                        return DateTime_.ToOADateString(Convert.ToDateTime(value, CultureInfo.InvariantCulture), field.Format);
                    }
                case FieldType.Geometry:
                case FieldType.Blob:
                case FieldType.Raster:
                case FieldType.XML:
                    {
                        return string.Empty;
                    }
                case FieldType.GUID:
                case FieldType.GlobalID:
                    {
                        // cast the input object to a guid, and return its string
                        if (value is Guid) return ((Guid)value).ToString();
                        return value.ToString()!;
                    }
                case FieldType.TimeOnly:
                    {
                        if (value is TimeOnly time)
                        {
                            return Time.ToOADate(ref time);
                        }
                        return string.Empty;
                    }
                default:
                    return string.Empty;

            }
        }

        public void StartNewSheet(string sheetName, GPField[] fields, bool exportFieldAliases, int columnCount)
        {
            _helper.StartSheet(sheetName);

            //If we're just doing the headers, write the strings.
            string[] header = exportFieldAliases
                ? fields.Select(f => f.Alias).Take(columnCount).ToArray()
                : fields.Select(f => f.Name).Take(columnCount).ToArray();

            _helper.StartNewRow();
            foreach (string h in header)
            {
                _helper.WriteCell(h);
            }
            _helper.EndRow();
        }

        public string GetProperSheetName(string name)
        {
            int nameLength = name.Length;
            // Excel truncates sheet names that are too long
            if (nameLength > 26)
            {
                name = name.Substring(0, 26);
            }
            // Excel also doesn't allow two sheets to have the same name
            if (!_cachedSheetNames.Contains(name))
                return name;
            for (var i = 1; ; i++)
            {
                string candidate = $"{name}_{i}";
                if (!_cachedSheetNames.Contains(candidate))
                {
                    return candidate;
                }
            }
        }
        public void AddSheetName(string sheetName)
        {
            _cachedSheetNames.Add(sheetName);
        }
    }
}
