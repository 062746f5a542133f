/*
 * Cursor with no rows: MoveNext returns false at once, and GetCurrentRow yields a row of _rowSize
 * null values.
 */
using ArcGIS.Core.Data.PluginDatastore;

namespace SoldeVik.TelroDor.Plugin
{
    public class EmptyCursorTemplate : PluginCursorTemplate
    {
        private readonly int _rowSize;

        public EmptyCursorTemplate(int rowSize)
        {
            _rowSize = rowSize;
        }

        public override PluginRow GetCurrentRow()
        {
            return new PluginRow(new object[_rowSize]);
        }

        public override bool MoveNext() => false;
    }
}
