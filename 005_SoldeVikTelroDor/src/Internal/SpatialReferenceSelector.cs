/*
 * Builds the property lists that configuration objects expose, both as descriptors for
 * property-grid style browsing and as entries for a registry-backed settings store. Both lists
 * look up each property's attributes in AttributeCache by property name, so every exposed property
 * needs an entry there. Configuration items register with an owning registry and announce changes
 * through a Changed event. A read-only container rejects both registration calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Configurator;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class BrowsableTypeBase : ResourceNamedConfig
    {
        /// <summary>
        /// Keyed by property name. Both methods below index it directly, so a property with no
        /// entry throws KeyNotFoundException.
        /// </summary>
        protected Dictionary<string, Attribute[]> AttributeCache;

        /// <summary>
        /// Hook applied to each rebuilt descriptor. An override can replace it, or return null to
        /// drop the property from the list.
        /// </summary>
        protected virtual PropertyDescriptor AdjustPropertyDescriptor(PropertyDescriptor descriptor) => descriptor;

        public override List<PropertyDescriptor> GetPropertyDescriptors()
        {
            var lstExcluidas = GetResourceNames();
            // Passing true skips any custom type descriptor on this instance, so the plain
            // component properties are listed.
            var pds = TypeDescriptor.GetProperties(this, true);
            var lstPropsResultado = new List<PropertyDescriptor>(pds.Count);
            foreach (PropertyDescriptor pd in pds)
            {
                if (lstExcluidas.Any(nombre => nombre == pd.Name))
                    continue;
                // The descriptor is rebuilt with the cached attributes for its property name.
                var nuevo = TypeDescriptor.CreateProperty(GetType(), pd, AttributeCache[pd.Name]);
                var resultado = AdjustPropertyDescriptor(nuevo);
                if (resultado != null)
                    lstPropsResultado.Add(resultado);
            }
            return lstPropsResultado;
        }

        internal override IEnumerable<RegistrySettingsStore.ConfigPropertyEntry> CollectProperties()
        {
            var lstResultado = new List<RegistrySettingsStore.ConfigPropertyEntry>();
            // Uses reflection rather than TypeDescriptor, and does not consult the resource-name
            // exclusion list used above.
            System.Reflection.PropertyInfo[] miembros = GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            for (int i = 0; i < miembros.Length; i++)
            {
                var pi = miembros[i];
                // Only an attribute declared directly on the property counts, since inherit is
                // false. A property without one is kept.
                var attBrowsable = pi.GetCustomAttributes(typeof(BrowsableAttribute), false).OfType<BrowsableAttribute>().FirstOrDefault();
                if (attBrowsable != null && !attBrowsable.Browsable) continue;
                // Single() throws unless the cached attributes hold exactly one
                // RegistryValueNameAttribute and exactly one DefaultValueAttribute for the
                // property.
                lstResultado.Add(new RegistrySettingsStore.ConfigPropertyEntry()
                {
                    Property = pi,
                    Value3 = this,
                    Name = AttributeCache[pi.Name].OfType<RegistryValueNameAttribute>().Single().ValueName,
                    DefaultValue = AttributeCache[pi.Name].OfType<DefaultValueAttribute>().Single().Value
                });
            }
            return lstResultado;
        }
    }
}



namespace SoldeVik.TelroDor.Internal
{
    internal abstract class ConfigItemBase : ConfigDescriptorBase
    {
        /// <summary>
        /// El grupo de configuración.
        /// </summary>
        [Browsable(false)]
        public abstract SoldeVik.TelroDor.Configurator.ConfigGroup Group { get; }

        /// <summary>
        /// El nombre.
        /// </summary>
        [Browsable(false)]
        public abstract string Name { get; }

        /// <summary>
        /// Evento disparado cuando se notifica un cambio.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="ConfigItemBase"/>.
        /// </summary>
        protected ConfigItemBase(IReportRegistry owner)
        {
            Owner = owner;
        }

        [Browsable(false)]
        public IReportRegistry Owner { get; private set; }

        [Browsable(false)]
        public virtual string ToolTip => string.Empty;

        [Browsable(false)]
        public virtual string Message => string.Empty;

        [Browsable(false)]
        public virtual System.Drawing.Bitmap Icon => null;

        public virtual int? GetOrder() => default;


        public virtual void Register()
        {
            // Registration needs the owner given to the constructor, so a null owner fails here
            // before Register is called on it.
            if (Owner == null) throw new InvalidOperationException("ToolViewModel not initialized");
            Owner.Register(this);
        }

        public virtual void Unregister() => Owner.Unregister(this);

        /// <summary>
        /// Raises Changed through OnChanged, so an override of OnChanged also runs on Refresh.
        /// </summary>
        public void Refresh() => OnChanged();

        /// <summary>
        /// Método de validación.
        /// </summary>
        public virtual string Validate() => string.Empty;

        /// <summary>
        /// Dispara el evento <see cref="Changed"/>.
        /// </summary>
        protected virtual void OnChanged()
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            var tempChanged = Changed;
            if (tempChanged != null)
                tempChanged(this, EventArgs.Empty);
        }
    }
}


namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Implementación que no admite registrar ni quitar elementos.
    /// </summary>
    internal sealed class ReadOnlyContainer : IReportRegistry
    {
        /// <summary>
        /// Any item given this as its owner throws NotSupportedException from the base Register and
        /// Unregister.
        /// </summary>
        public void Register(ConfigItemBase item) => throw new NotSupportedException();

        public void Unregister(ConfigItemBase item) => throw new NotSupportedException();
    }
}
