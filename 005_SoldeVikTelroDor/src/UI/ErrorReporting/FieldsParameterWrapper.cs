/*
 * Summarises the fields of a field list parameter as one error-report item, computed on a
 * thread-pool task. A non-empty list becomes a single multi-line name with one line per field. A
 * null or empty list gives an item named with Label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ErrorReporting;


namespace SoldeVik.TelroDor.UI.ErrorReporting
{
    public class FieldsParameterWrapper : InfoCollector
    {
        private readonly FieldListParameter _parameter;

        public FieldsParameterWrapper(FieldListParameter parameter)
        {
            _parameter = parameter;
        }

        public override Task<List<ReportItem>> CollectInfo()
        {
            return Task.Run(() =>
            {
                var r = new List<ReportItem>();

                // There is no catch here, so an exception from GetFieldValue or the loop faults
                // the returned task.
                var fields = _parameter.GetFieldValue()?.ToList();
                if (fields is not null)
                {
                    if (fields.Count > 0)
                    {
                        var sb = new StringBuilder();
                        foreach (var field in fields)
                        {
                            sb.AppendLine($"{field.Name}, {nameof(field.FieldType)}: {field.FieldType}; ");
                        }
                        // Drops the last two characters. With a two-character Environment.NewLine
                        // such as "\r\n", a single field "Id" whose FieldType is X ends as "Id,
                        // FieldType: X; " without a trailing line break.
                        sb.Length -= 2;

                        r.Add(new ReportItem { Name = sb.ToString() });
                    }
                    else
                    {
                        r.Add(new ReportItem { Name = Label });
                    }
                }
                else
                {
                    r.Add(new ReportItem { Name = Label });
                }

                return r;
            });
        }
    }
}
