/*
 * Reports the field chosen by a field selector as error-report items, built on a thread-pool task
 * so the caller can await it. CollectInfo reads the selected field once. A resolved field becomes
 * one item whose children are name/value pairs for ten of its properties. An unresolved field
 * becomes one item with a single child named after the data field or the label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ErrorReporting;


namespace SoldeVik.TelroDor.UI.ErrorReporting
{
    public class FieldParameterWrapper : InfoCollector
    {
        private readonly FieldSelector _parameter;

        public FieldParameterWrapper(FieldSelector parameter)
        {
            _parameter = parameter;
        }

        public override Task<List<ReportItem>> CollectInfo()
        {
            // Any exception inside is swallowed, so the task still completes. Each branch adds its
            // item last, so a throw leaves the returned list empty.
            return Task.Run(() =>
            {
                var r = new List<ReportItem>();

                try
                {
                    var field = _parameter.GetFieldValue();
                    if (field is not null)
                    {
                        // Keys come from nameof, so they are the bare property names, for example
                        // "AliasName" rather than "field.AliasName".
                        var dict = new Dictionary<string, object>
                        {
                            [nameof(field.Name)] = field.Name,
                            [nameof(field.AliasName)] = field.AliasName,
                            [nameof(field.FieldType)] = field.FieldType,
                            [nameof(field.BaseName)] = field.BaseName,
                            [nameof(field.DefaultValue)] = field.DefaultValue,
                            [nameof(field.Domain)] = field.Domain,
                            [nameof(field.Length)] = field.Length,
                            [nameof(field.Required)] = field.Required,
                            [nameof(field.Editable)] = field.Editable,
                            [nameof(field.IsEditable)] = field.IsEditable,
                        };
                            
                        // Null property values, such as a missing Domain or DefaultValue, show as
                        // "Undefined" instead of being dropped.
                        r.Add(new ReportItem
                        {
                            Children = dict.Select(static a => new ReportItem
                            {
                                Name = a.Key,
                                Value = a.Value?.ToString() ?? "Undefined"
                            }).ToArray()
                        });
                    }
                    else
                    {
                        var s = Label;
                        var dataField = _parameter.DataField;
                        // A null, empty or whitespace-only DataField keeps Label as the child's
                        // name.
                        if (!String.IsNullOrWhiteSpace(dataField))
                        {
                            s = dataField;
                        }
                        r.Add(new ReportItem
                        {
                            Children = new[] { new ReportItem { Name = s } }
                        });
                    }
                }
                catch
                {
                    // nothing
                }

                return r;
            });
        }
    }
}
