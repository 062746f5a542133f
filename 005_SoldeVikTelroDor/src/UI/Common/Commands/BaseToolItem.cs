/*
 * Base for command items tied to tool view models: a static table, built once by reflection, links
 * each model type to its view model type, and Initialize attaches key/value pairs to an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Common.Commands
{
    public abstract class BaseToolItem : BaseCommandItem
    {
        #region Private fields
        protected static readonly IDictionary<Type, Type> _mapping;
        #endregion

        #region Properties        
        protected KeyValuePair<string, string>[] _values;

        #endregion

        #region Static members        
        static BaseToolItem()
        {
            try
            {
                var toolViewModelType = typeof(ToolViewModel);
                // For a view model class whose base type is, say, Generic<Foo>, the entry maps Foo
                // to that class; two classes for the same Foo make ToDictionary throw, and
                // _mapping then stays null after the report.
                _mapping = typeof(BaseToolItem).Assembly.GetTypes().
                                        Where(a => toolViewModelType.IsAssignableFrom(a) && a.BaseType.IsGenericType).
                                        ToDictionary(a => a.BaseType.GetGenericArguments()[0], a => a);
            }
            catch (Exception ex)
            {
                ex.Report("Failed to build the tool view model mapping");
            }
        }
        #endregion

        #region Methods        
        public void Initialize(KeyValuePair<string, string>[] values) => _values = values;

        #endregion

    }
}
