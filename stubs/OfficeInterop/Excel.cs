// Stand-in for the Office interop assemblies (Microsoft.Office.Interop.Excel): the Excel program's objects that 005 names.
// Plain holders: a workbook holds its worksheets, a worksheet its tables and cells, a range the values put in it; no Excel runs.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlDVType { xlValidateInputOnly = 0, xlValidateWholeNumber = 1, xlValidateDecimal = 2, xlValidateList = 3, xlValidateTextLength = 6, xlValidateCustom = 7 }

    public enum XlDVAlertStyle { xlValidAlertStop = 1 }

    public enum XlFormatConditionOperator { xlBetween = 1, xlLessEqual = 8 }

    public enum XlApplicationInternational
    {
        xlDateOrder = 32, xlDateSeparator = 17, xlDayCode = 21, xlDayLeadingZero = 42, xlListSeparator = 5,
        xlMonthCode = 20, xlMonthLeadingZero = 41, xl4DigitYears = 43, xlYearCode = 19,
    }

    /// <summary>The program's international settings by kind (an indexed property in the interop assembly).</summary>
    public sealed class InternationalSettings
    {
        private readonly Dictionary<XlApplicationInternational, object> _values = new();

        public object this[XlApplicationInternational index]
        {
            get => _values.TryGetValue(index, out object value) ? value : null;
            set => _values[index] = value;
        }
    }

    /// <summary>A collection of the program's objects, 1-based like the program's.</summary>
    public class ItemCollection<T> : IEnumerable<T>
    {
        protected readonly List<T> Items = new();

        public int Count => Items.Count;

        public T this[int index] => Items[index - 1];

        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal T Append(T item)
        {
            Items.Add(item);
            return item;
        }
    }

    public interface _Application
    {
        LanguageSettings LanguageSettings { get; }

        InternationalSettings International { get; }
    }

    public class Application : _Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public bool Visible { get; set; }

        public bool DisplayAlerts { get; set; } = true;

        public bool Interactive { get; set; } = true;

        public string Version { get; set; } = string.Empty;

        public int Hwnd { get; set; }

        public LanguageSettings LanguageSettings { get; } = new LanguageSettings();

        public InternationalSettings International { get; } = new InternationalSettings();

        public void Quit() => Workbooks.Clear();
    }

    public class ApplicationClass : Application
    {
    }

    public sealed class Workbooks : ItemCollection<Workbook>
    {
        public Workbook Add(object template = null) => Append(new Workbook { Name = template as string ?? string.Empty });

        internal void Clear() => Items.Clear();
    }

    public sealed class Windows : ItemCollection<object>
    {
    }

    public class Workbook
    {
        public string Name { get; set; }

        public string FullName { get; set; }

        public Sheets Worksheets { get; } = new Sheets();

        // The sheet shown in the workbook's window (held as set).
        public object ActiveSheet { get; set; }

        public Windows Windows { get; } = new Windows();

        // Nothing is held open by the stand-in, so closing leaves the workbook as it is.
        public void Close(object SaveChanges = null) { }
    }

    public sealed class Sheets : ItemCollection<Worksheet>
    {
        public Worksheet Add() => Append(new Worksheet());
    }

    public interface _Worksheet
    {
        string Name { get; set; }
    }

    public class Worksheet : _Worksheet
    {
        public Worksheet()
        {
            UsedRange = new Range(this);
        }

        public string Name { get; set; }

        public ListObjects ListObjects { get; } = new ListObjects();

        public Range UsedRange { get; }

        private readonly Dictionary<string, Range> _ranges = new(StringComparer.OrdinalIgnoreCase);

        // The range at an address (the same range each time it is asked for).
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            string address = Cell2 == null || Cell2 == Type.Missing ? $"{Cell1}" : $"{Cell1}:{Cell2}";
            if (!_ranges.TryGetValue(address, out Range range))
                _ranges[address] = range = new Range(this);
            return range;
        }

        // No formula engine: the held values stay as they are.
        public void Calculate()
        {
        }
    }

    public sealed class ListObjects : ItemCollection<ListObject>
    {
        public ListObject this[string name] => Items.Find(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));

        public ListObject Add(string name) => Append(new ListObject { Name = name });
    }

    public class ListObject
    {
        public string Name { get; set; }

        public ListColumns ListColumns { get; } = new ListColumns();

        public ListRows ListRows { get; } = new ListRows();
    }

    public sealed class ListColumns : ItemCollection<ListColumn>
    {
        public ListColumn Add(string name) => Append(new ListColumn { Name = name, Index = Count + 1 });
    }

    public class ListColumn
    {
        public string Name { get; set; }

        public int Index { get; set; }

        public Range Range { get; } = new Range(null);
    }

    public sealed class ListRows : ItemCollection<ListRow>
    {
        public ListRow Add() => Append(new ListRow { Index = Count + 1 });
    }

    public class ListRow
    {
        public int Index { get; set; }

        public Range Range { get; } = new Range(null);
    }

    public class Interior
    {
        public object ColorIndex { get; set; }
    }

    public class Font
    {
        public object ColorIndex { get; set; }
    }

    public class Validation
    {
        public XlDVType Type { get; private set; }

        public object Formula1 { get; private set; }

        public object Formula2 { get; private set; }

        public bool IgnoreBlank { get; set; }

        public bool ShowError { get; set; }

        public bool ShowInput { get; set; }

        public bool InCellDropdown { get; set; }

        public string ErrorMessage { get; set; }

        public void Add(XlDVType type, object alertStyle = null, object @operator = null, object formula1 = null, object formula2 = null)
        {
            Type = type;
            Formula1 = formula1;
            Formula2 = formula2;
        }

        public void Modify(object type = null, object alertStyle = null, object @operator = null, object formula1 = null, object formula2 = null)
        {
            if (type is XlDVType validationType)
                Type = validationType;
            Formula1 = formula1;
            Formula2 = formula2;
        }

        public void Delete()
        {
            Type = XlDVType.xlValidateInputOnly;
            Formula1 = null;
            Formula2 = null;
        }
    }

    /// <summary>A block of cells: row and column counts, the values put in its cells (by 1-based row and column) and its formats.</summary>
    public class Range : IEnumerable
    {
        private readonly Dictionary<(int Row, int Column), Range> _cells = new();

        public Range(Worksheet worksheet)
        {
            Worksheet = worksheet;
        }

        public Worksheet Worksheet { get; }

        public int Row { get; set; } = 1;

        public int Column { get; set; } = 1;

        public int Count { get; set; }

        public Range Rows => this;

        public Range Columns => this;

        public object Value2 { get; set; }

        public object NumberFormat { get; set; }

        public object NumberFormatLocal { get; set; }

        public object FormulaR1C1Local { get; set; }

        public Interior Interior { get; } = new Interior();

        public Font Font { get; } = new Font();

        public object Locked { get; set; } = true;

        // The rows of an ADO recordset put into the cells (the stand-in holds no recordset's rows: none is copied).
        public int CopyFromRecordset(object data, object maxRows = null, object maxColumns = null) => 0;

        public Validation Validation { get; } = new Validation();

        public object this[object row, object column = null]
        {
            get
            {
                int r = row is int rowIndex ? rowIndex : 1;
                int c = column is int columnIndex ? columnIndex : 1;
                if (!_cells.TryGetValue((r, c), out Range cell))
                {
                    cell = new Range(Worksheet) { Row = Row + r - 1, Column = Column + c - 1, Count = 1 };
                    _cells[(r, c)] = cell;
                }

                return cell;
            }
        }

        public IEnumerator GetEnumerator() => _cells.Values.GetEnumerator();
    }
}
