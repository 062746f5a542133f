using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.LayerProperties
{
	/// <summary>
	/// LayerProperty classes a specialized wrapper for <see cref="Layer"/> properties that provides a
	/// read-only cache.
	/// </summary>
	/// <remarks>Derived classes should not use setters and getters directly to the layer, instead they should
	/// just do readonly. Call Read before to set initial value(s)</remarks>
	public abstract class LayerProperty
	{
		#region Constants

		/// <summary>
		/// Key for the serialized property name.
		/// </summary>
		public const string PropertyNameKey = "PROPERTY_NAME";

		#endregion

		#region Fields

		private readonly string _name;
		private bool _hasBeenApplied;
		private bool _hasBeenRead;

		#endregion

		#region Structors/Disposers

		/// <summary>
		/// Initializes a new instance of the <see cref="LayerProperty"/> class.
		/// </summary>
		/// <param name="name">The name of the property.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="name"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Thrown if <paramref name="name"/> is empty.</exception>
		protected LayerProperty(string name)
		{
			if (name == null) throw new ArgumentNullException(nameof(name));
			if (name == "") throw new ArgumentException("Must not be empty.", nameof(name));
			_name = name;
		}

		#endregion

		/// <summary>
		/// Gets the name of this property.
		/// </summary>
		public string Name => _name;

		/// <summary>
		/// Gets the human-friendly label for this property, for instance for UI purposes.
		/// </summary>
		public abstract string Caption { get; }

		/// <summary>
		/// Gets whether or not <see cref="Apply"/> has been called. Note, this does not indicate success.
		/// </summary>
		public bool HasBeenApplied
		{
			get => _hasBeenApplied;
			private set => _hasBeenApplied = value;
		}

		/// <summary>
		/// Gets whether or not <see cref="Read"/> has been called. Note, this does not indicate success.
		/// </summary>
		public bool HasBeenRead
		{
			get => _hasBeenRead;
			private set => _hasBeenRead = value;
		}

		/// <summary>
		/// Checks if the property can be applied to the specified layer.
		/// </summary>
		/// <param name="layer">The layer to check.</param>
		/// <returns><c>True</c> if the <see cref="Apply"/> method can be applied; otherwise, <c>false</c>.</returns>
		public virtual bool CanApply(Layer layer)
		{
			return IsLayerValid(layer);
		}

		/// <summary>
		/// Checks if the property can read from the specified layer.
		/// </summary>
		/// <param name="layer">The layer to check.</param>
		/// <returns><c>True</c> if the <see cref="Read(Layer)"/> method can be applied; otherwise, <c>false</c>.</returns>
		public virtual bool CanRead(Layer layer)
		{
			return IsLayerValid(layer);
		}

		/// <summary>
		/// Checks if the property can be restored to the specified layer.
		/// </summary>
		/// <param name="layer">The layer to check.</param>
		/// <returns><c>True</c> if the <see cref="Restore"/> method can be applied;
		/// otherwise, <c>false</c>.</returns>
		public virtual bool CanRestore(Layer layer)
		{
			return _hasBeenRead && IsLayerValid(layer);
		}

		/// <summary>
		/// Applies the read values to the specified <paramref name="layer"/>.
		/// </summary>
		/// <remarks>The value should first be read from a layer with <see cref="Read(ArcGIS.Desktop.Mapping.Layer)"/>.</remarks>
		public void Apply(Layer layer)
		{
			_hasBeenApplied = CanApply(layer) && ApplyInternal(layer);
		}

		/// <summary>
		/// Reads the property value directly from the specified <paramref name="layer"/>.
		/// </summary>
		public IReadOnlyDictionary<string, object> Read(Layer layer)
		{
			_hasBeenRead = false;

			if (!CanRead(layer))
			{
				return null;
			}

			var properties = new Dictionary<string, object>();
			properties.Add(PropertyNameKey, Name);

			bool read = ReadInternal(layer, properties);
			_hasBeenRead = read;

			if (read)
			{
				return properties;
			}

			return null;
		}

		/// <summary>
		/// Reads the property value from the specified <paramref name="properties"/>.
		/// </summary>
		/// <param name="properties">The properties captured by
		/// <see cref="Read(ArcGIS.Desktop.Mapping.Layer)"/>.</param>
		public void Read(IReadOnlyDictionary<string, object> properties)
		{
			if (properties == null) throw new ArgumentNullException(nameof(properties));

			if (properties.TryGetValue(PropertyNameKey, out var o) && o is string propertyName && propertyName == _name)
			{
				_hasBeenRead = ReadInternal(properties);
			}
			else
			{
				const string format = "Specified properties do not belong to specified layer property type.";
				throw new ArgumentException(format, nameof(properties));
			}
		}

		/// <summary>
		/// Restores the layer to the last read value.
		/// </summary>
		/// <remarks>The value should first be read from a layer with <see cref="Read(ArcGIS.Desktop.Mapping.Layer)"/>.</remarks>
		public void Restore(Layer layer)
		{
			if (CanRestore(layer))
			{
				RestoreInternal(layer);
			}
		}

		/// <summary>
		/// Checks if the specified layer is valid for any property class (not null, correct derived layer type...)
		/// </summary>
		public static bool IsLayerValid(Layer layer)
		{
			return layer is BasicFeatureLayer or BasicRasterLayer or MosaicLayer;
		}

		/// <summary>
		/// Applies the read values to the specified <paramref name="layer"/>.
		/// </summary>
		/// <remarks>This method is called internally by <see cref="Apply(Layer)"/>, which also checks for
		/// capability to apply. Assume the value has been checked for correctness, otherwise this would 
		/// have to be checked here again.</remarks>
		/// <returns>True if properties was set.</returns>
		protected abstract bool ApplyInternal(Layer layer);

		/// <summary>
		/// Reads the values of this property from the specified <paramref name="layer"/>.
		/// </summary>
		/// <remarks>This method is called internally by <see cref="Read(Layer)"/>, which also checks for
		/// capability to read.</remarks>
		/// <returns><c>True</c> if the property values were successfully read; otherwise, <c>false</c>.</returns>
		protected abstract bool ReadInternal(Layer layer, Dictionary<string, object> properties);

		/// <summary>
		/// Reads the property value from the specified <paramref name="properties"/>.
		/// </summary>
		protected abstract bool ReadInternal(IReadOnlyDictionary<string, object> properties);

		/// <summary>
		/// Installs/applies the specific values from <see cref="Read(Layer)"/>.
		/// </summary>
		/// <remarks>This method is called internally by <see cref="Restore(Layer)"/>, which also checks for
		/// capability to restore.</remarks>
		protected abstract void RestoreInternal(Layer layer);

		/// <summary>
		/// Returns the default value of <typeparamref name="T"/>.
		/// </summary>
		protected static T GetDefault<T>()
		{
			return default(T);
		}

		/// <summary>
		/// Sets the state of this instance back to its original calculated state, unless otherwise initialized.
		/// </summary>
		protected virtual void Reset()
		{
			_hasBeenApplied = _hasBeenRead = false;
		}
	}
}
