/*
 * Base for settings pages. By default, GetWrappedProperties returns the plain property list, and
 * subclasses may replace its entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace SoldeVik.TelroDor.Configurator.Configs.Base
{
    public abstract class Config
    {
        public abstract List<string> GetNotConvertedPropertyNames();

        public virtual List<PropertyDescriptor> GetWrappedProperties()
        {
            return this.GetProperties();
        }
    }
}
