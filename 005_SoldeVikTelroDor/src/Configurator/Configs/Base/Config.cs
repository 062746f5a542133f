/*
 * Base for settings pages. By default, GetWrappedProperties returns the plain property list, and
 * subclasses may replace its entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace SoldeVik.TelroDor.Configurator.Configs.Base
{
    public abstract class Config
    {
        public abstract List<string> GetNotConvertedPropertyNames();

        public virtual List<PropertyDescriptor> GetWrappedProperties()
        {
            return TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>().ToList();
        }
    }
}
