/*
 * Presents one FieldDescriptorEx in WPF as a set of child property view models, shows only those
 * that suit the field's current type through a filtered collection view, and reacts to user edits.
 * The constructor builds the children and computes the visible property kinds, taken from
 * Validator or else from a static defaults table. It then installs the filter and, unless
 * read-only, applies name suggestions and editing locks. Every child's change notice goes to
 * HandlePropertyValueChanged, which updates dependent properties, raises FieldChanged and
 * re-raises the error and warning summaries. A second part lets the field take its values from
 * another field of a compatible type and keeps geometry settings in step with that source. The
 * same object also acts as a drag source.
 */
using GongSolutions.Wpf.DragDrop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;
using SoldeVik.TelroDor.Internal;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public class FieldDescriptorViewModel : BaseViewModel<FieldDescriptorEx>, IDragSource
	{
		/// <summary>
		/// Raised after every user edit handled by HandlePropertyValueChanged, carrying this view
		/// model and the kind of property that was edited.
		/// </summary>
		public event EventHandler<FieldChangedEventArgs>? FieldChanged;

		#region Constants

		internal const string ObjectIDFieldName = "OBJECTID";
		internal const string ShapeFieldName = "Shape";
		internal const string GlobalIDFieldName = "GlobalID";

		#endregion

		#region Fields

		/// <summary>
		/// Fixed set of child view models, built once in the constructor and never resized; the
		/// lazy accessors below find each child by its class, and the Name and Source children are
		/// kept outside this array.
		/// </summary>
		private readonly FieldPropertyViewModel[] _properties;

		#endregion

		#region Static

		/// <summary>
		/// Fallback list of visible property kinds per field type, used when no Validator is set or
		/// it declines to answer. A type missing from the table, such as OID or Raster, leaves the
		/// visible list null, and the filter then hides every property. No entry contains Alias,
		/// Nullable or DefaultValue, so those stay hidden under these defaults.
		/// </summary>
		private static readonly Dictionary<FieldType, IEnumerable<FieldPropertyType>> DefaultFieldPropertyTypes = new()
		{
			// OID is not listed here because the sub-types can vary
			{ FieldType.Integer, new[] { FieldPropertyType.Type, FieldPropertyType.Precision } },
			{ FieldType.Single, new[]
				{
					FieldPropertyType.Type,
					FieldPropertyType.Precision,
					FieldPropertyType.Scale
				}
			},
			{ FieldType.Double, new[]
				{
					FieldPropertyType.Type,
					FieldPropertyType.Precision,
					FieldPropertyType.Scale
				}
			},
			{ FieldType.SmallInteger, new[] { FieldPropertyType.Type } },
			{ FieldType.String, new[] { FieldPropertyType.Type, FieldPropertyType.Length } },
			{ FieldType.Date, new[] { FieldPropertyType.Type } },
			{ FieldType.GUID, new[] { FieldPropertyType.Type } },
			{ FieldType.GlobalID, new[] { FieldPropertyType.Type } },
			{ FieldType.Blob, new[] { FieldPropertyType.Type, FieldPropertyType.Length } },
			{ FieldType.Geometry, new[]
				{
					FieldPropertyType.Type,
					FieldPropertyType.GeometryType,
					FieldPropertyType.HasZ,
					FieldPropertyType.HasM,
					FieldPropertyType.CoordinateSystem
				}
			},
			// Raster is not listed here because the sub-types can vary
			{ FieldType.XML, new[] { FieldPropertyType.Type } }
		};

		#endregion

		/// <summary>
		/// Property kinds chosen by RefreshProperties; null means nothing passes FilterProperty.
		/// </summary>
		private IEnumerable<FieldPropertyType>? _visiblePropertyTypes;
		private FieldValueSourceType _valueSource;
		private bool _isSourceFieldPopupOpened;
		private bool _isExpanded;
		private ICommand? _toggleExpandedViewCmd;

		public FieldDescriptorViewModel(FieldDescriptorEx field, bool isReadOnly = false)
		{
			// A null field is rejected before any child view model is created.
			if (field is null)
				throw new ArgumentOutOfRangeException(nameof(field));

			Model = field;

			NameProperty = new FieldNameViewModel(field);
			SourceFieldProperty = new FieldSourceViewModel(field);
			_properties = new FieldPropertyViewModel[]
			{
				new FieldAliasViewModel(field),
				new FieldTypeViewModel(field),
				new FieldPrecisionViewModel(field),
				new FieldScaleViewModel(field),
				new FieldLengthViewModel(field),
				new FieldIsNullableViewModel(field),
				new FieldDefaultValueViewModel(field),
				new FieldIsHighPrecisionViewModel(field),
				new FieldGeometryTypeViewModel(field),
				new FieldHasZViewModel(field),
				new FieldHasMViewModel(field),
				new FieldCoordinateSystemViewModel(field),
				new FieldErrorValueViewModel(field)
			};

			// Evaluate initial visibility...
			RefreshProperties();
			// Properties is still null during the RefreshProperties call above, which is why that
			// method refreshes it with a null-conditional call; Validator is not assigned yet
			// either, so the initial visibility comes from the defaults table. Assigning the
			// filter makes the view apply it.
			Properties = CollectionViewSource.GetDefaultView(_properties);
			Properties.Filter = FilterProperty;

			// Read-only fields skip the name suggestions and editing locks, leaving editability as
			// the children set it.
			if (!isReadOnly)
			{
				UpdateNameAndAliasProperty();
				UpdateTypeProperty();
				UpdateHighPrecisionProperty();
			}

			// Wire every property to the event handler because any change will invalidate the field...
			foreach (var property in _properties
				.Union(new FieldPropertyViewModel[] { NameProperty, SourceFieldProperty }))
			{
				// Union also removes duplicates, so each child is subscribed once.
				property.PropertyChanged += HandlePropertyValueChanged;
			}
		}

		/// <summary>
		/// Gets the friendly version of the value of the *Type* property, or sometimes
		/// of other properties as well, providing extra information.
		/// </summary>
		public string FieldDescription
		{
			get
			{
				var fieldType = TypeProperty.Value;
				// A numeric value outside the enum yields an empty description instead of a bare
				// number.
				if (!Enum.IsDefined(typeof(FieldType), fieldType))
					return string.Empty;

				string typeString = fieldType.ToString()!;

				switch (fieldType)
				{
					case FieldType.Single:
					case FieldType.Double:
						{
							// Example: Double with precision 10 and scale 2 gives "Double (10,
							// 2)"; scale 0 gives "Double (10)"; precision 0 or less falls through
							// to plain "Double".
							if (PrecisionProperty is null
								|| PrecisionProperty.Value <= 0)
								break;

							var scaleProperty = ScaleProperty;
							int scale = scaleProperty?.Value ?? 0;
							return typeString
								+ " ("
								+ PrecisionProperty.Value
								+ (scale > 0 ? ", " + scale : string.Empty)
								+ ")";
						}
					case FieldType.String:
					case FieldType.Blob:
						{
							if (LengthProperty is null
								|| LengthProperty.Value <= 0)
								break;

							// Example: String with length 50 gives "String (50)"; a Blob of length
							// 0 falls through to plain "Blob".
							return new StringBuilder(typeString)
								.Append(" ")
								.Append("(")
								.Append(LengthProperty.Value)
								.Append(")")
								.ToString();
						}
					case FieldType.Geometry:
						{
							if (ShapeTypeProperty is null
								|| ShapeTypeProperty.Value == GeometryType.Null)
								break;

							string geometryType = ShapeTypeProperty.GetGeometryTypeDisplayName(ShapeTypeProperty.Value);
							if (string.IsNullOrEmpty(geometryType))
								break;

							var hasZProperty = HasZProperty;
							// The Z suffix is left out when the HasZ child is missing, or when
							// HasZ is false and the shape is not MultiPatch, so a MultiPatch
							// always shows Z. Example: a shape with HasZ set and a true error
							// value gives "Geometry (<display name>Z with errors)".
							string hasZ = hasZProperty is null
								|| !hasZProperty.Value
									&& ShapeTypeProperty.Value != GeometryType.MultiPatch
								? string.Empty // no Z
								: "Z";

							return string.Concat(
								typeString, " (",
								geometryType,
								hasZ,
								(ErrorValueProperty!.Value is true ? " with errors" : string.Empty),
								")");
						}
				}

				return typeString;
			}
		}

		/// <summary>
		/// Only the OID type blocks removal; the edit handler raises change notices for this
		/// property after several kinds of edit so that bindings re-read it.
		/// </summary>
		public bool Removable => TypeProperty.Value != FieldType.OID;

		#region Methods

		internal void RefreshProperties()
		{
			var fieldType = TypeProperty.Value;

			// Validator takes precedence; if it is null or returns false, the defaults table is
			// used, and TryGetValue leaves null for unlisted types.
			var itemHelper = Validator;
			if (itemHelper is null || !itemHelper.GetSupportedFieldPropertyTypes(fieldType, out _visiblePropertyTypes))
			{
				DefaultFieldPropertyTypes.TryGetValue(fieldType, out _visiblePropertyTypes);
			}

			// Refresh the view of properties...
#pragma warning disable SPELL // Check spelling of non-public members
			Properties?.Refresh();
#pragma warning restore SPELL // Check spelling of non-public members
			// The Nullable and DefaultValue children are refreshed before the early return below,
			// so they update even when no visible list was found.
			NullableProperty!.Refresh();
			DefaultValueProperty!.Refresh();

			if (_visiblePropertyTypes is null)
				return;

			if (AliasProperty is not null)
				AliasProperty.IsVisible = _visiblePropertyTypes.Contains(FieldPropertyType.Alias);

			// A default value is cleared when that property is not visible, so a type that does
			// not support it does not keep one.
			if (!_visiblePropertyTypes.Contains(FieldPropertyType.DefaultValue))
			{
				DefaultValueProperty.Value = null;
			}
		}

		private bool FilterProperty(object obj)
		{
			var index = _visiblePropertyTypes;
			if (index == null)
				return false;

			var property = obj as FieldPropertyViewModel;
			if (property == null)
				return false;

			bool shouldShow = _visiblePropertyTypes.Contains(property.PropertyType);
			// ErrorValue also needs a value source, so it appears only while the field copies from
			// a source; the ValueSource setter calls RefreshProperties to re-run this filter.
			if (property.PropertyType == FieldPropertyType.ErrorValue)
			{
				// Exception... not based on the type...
				return shouldShow && ValueSource != FieldValueSourceType.None;
			}
			return shouldShow;
		}

		private void UpdateNameAndAliasProperty()
		{
			var nameProperty = NameProperty;
			var aliasProperty = AliasProperty;
			// Geometry and GlobalID get fixed name suggestions; GlobalID also suggests the same
			// alias.
			switch (Model.Type)
			{
				case FieldType.Geometry:
					nameProperty.Suggestion = ShapeFieldName;
					break;
				case FieldType.GlobalID:
					nameProperty.Suggestion = GlobalIDFieldName;
					if (aliasProperty is not null)
						aliasProperty.Suggestion = GlobalIDFieldName;
					break;
			}

			// Names of OID, Geometry and GlobalID fields cannot be edited; the alias is locked
			// only for GlobalID.
			nameProperty.IsEditable = Model.Type != FieldType.OID
				&& Model.Type != FieldType.Geometry
				&& Model.Type != FieldType.GlobalID;

			if (aliasProperty is not null)
				aliasProperty.IsEditable = Model.Type != FieldType.GlobalID;
		}

		private void UpdateTypeProperty()
		{
			// Only locks; other types leave the Type child's editability untouched.
			if (Model.Type == FieldType.OID)
				TypeProperty.IsEditable = false;
		}

		private void UpdateHighPrecisionProperty()
		{
			if (Model.Type == FieldType.OID)
				HighPrecisionProperty.IsEditable = false;
		}

		private void UpdateLengthProperty()
		{
			var fieldType = TypeProperty.Value;
			var lengthProperty = LengthProperty; // Ensure lazy load...
			// Runs after a type edit to seed a length: 50 for String, 0 for Blob; other types keep
			// whatever length is stored.
			switch (fieldType)
			{
				case FieldType.String:
					lengthProperty.Value = 50;
					break;
				case FieldType.Blob:
					lengthProperty.Value = 0;
					break;
			}
		}

		private void UpdateHasZProperty()
		{
			// MultiPatch forces HasZ to true and locks it; any other shape unlocks it but keeps
			// its current value.
			bool shapeIsMultiPatch = ShapeTypeProperty.Value == GeometryType.MultiPatch;
			bool disableHasZ = shapeIsMultiPatch;

			HasZProperty.IsEditable = !disableHasZ;
			if (disableHasZ)
				HasZProperty.Value = true;
		}

		private void HandlePropertyValueChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only notifications named "UserEdited" are acted on; all other change notifications
			// from the children are ignored.
			if (e.PropertyName != "UserEdited")
				return;

			var fieldType = TypeProperty.Value;
			var propertyType = ((FieldPropertyViewModel)sender!).PropertyType;
			switch (propertyType)
			{
				case FieldPropertyType.Type:
					// Visibility is recomputed first so the steps below work against the new
					// type's property set.
					RefreshProperties();
					{
						var itemHelper = Validator;
						if (itemHelper is not null)
							itemHelper.RefreshAvailableFieldTypes();
					}
					UpdateNameAndAliasProperty();
					UpdateLengthProperty();
					// The source candidates are re-filtered because the filter compares source and
					// target types; a GlobalID field then drops any value source.
					UpdateSourceFields();
					if (fieldType == FieldType.GlobalID)
						ValueSource = FieldValueSourceType.None;
					// Switching to Geometry gives the model a new geometry descriptor; any other
					// type clears it.
					Model.GeometryDef = fieldType == FieldType.Geometry
						? new GeometryDescriptor() // WGS84
						: null;
					OnPropertyChanged(nameof(Removable));
					break;
				case FieldPropertyType.Length:
					if (fieldType == FieldType.String || fieldType == FieldType.Blob)
						OnPropertyChanged(nameof(Removable));
					break;
				case FieldPropertyType.Precision:
					if (fieldType == FieldType.SmallInteger
						|| fieldType == FieldType.Integer
						|| fieldType == FieldType.Single
						|| fieldType == FieldType.Double)
						OnPropertyChanged(nameof(Removable));
					break;
				case FieldPropertyType.Scale:
					if (fieldType == FieldType.Single || fieldType == FieldType.Double)
						OnPropertyChanged(nameof(Removable));
					break;
				case FieldPropertyType.GeometryType:
					UpdateHasZProperty();
					if (fieldType == FieldType.Geometry)
						OnPropertyChanged(nameof(Removable));
					break;
				case FieldPropertyType.HasM:
				case FieldPropertyType.HasZ:
					if (fieldType == FieldType.Geometry)
						OnPropertyChanged(nameof(Removable));
					break;
			}
			// These run for every handled user edit, including kinds not listed in the switch, so
			// that bindings re-read the error and warning summaries.
			RaiseFieldChanged(propertyType);
			OnPropertyChanged(
				nameof(HasErrorsInProperties),
				nameof(HasWarningsInProperties),
				nameof(HasErrorsOnlyInMainProperties),
				nameof(Error),
				nameof(Warning));
		}

		private void RaiseFieldChanged(FieldPropertyType propertyType)
		{
			// Copied to a local so the null check and the call use the same delegate.
			var eventHandler = this.FieldChanged;
			if (eventHandler == null)
				return;

			eventHandler(this, new FieldChangedEventArgs
			{
				Field = this,
				PropertyType = propertyType
			});
		}

		#endregion

		#region Source field

		public IReadOnlyList<EnumUIItem<FieldValueSourceType>> Sources
		{
			get
			{
				// None is always offered; Field is offered only when the filtered candidate view
				// has at least one entry. Example: a Date target with no Date candidates and no
				// current selection gets only None.
				var sources = new List<EnumUIItem<FieldValueSourceType>>
				{
					new EnumUIItem<FieldValueSourceType>(FieldValueSourceType.None)
				};
				if (SourceFields != null && !SourceFields.IsEmpty)
				{
					sources.Add(new EnumUIItem<FieldValueSourceType>(FieldValueSourceType.Field));
				}
				return sources;
			}
		}

		public ICollectionView SourceFields { get; private set; }

		public void SetSourceFields(IList<FieldDescriptorViewModel> sourceFields)
		{
			if (sourceFields == null)
				return;

			// The list is copied, so later changes to the caller's list do not reach this view; a
			// null argument keeps the previous view.
			SourceFields = CollectionViewSource.GetDefaultView(sourceFields.ToList());
			this.SourceFields.Filter = obj =>
			{
				var sourceField = (FieldDescriptorViewModel)obj;
				// The current selection always passes, so it stays listed even after a type change
				// makes it incompatible.
				if (sourceField == SourceFieldProperty.Value)
					return true;

				var type = this.TypeProperty.Value;
				var sourceType = sourceField.TypeProperty.Value;
				// Source must be equal to target type...
				if (sourceType == type)
					return true;

				// Besides identical types, an Integer target also accepts an OID source whose
				// precision is 4.
				if (type == FieldType.Integer && sourceType == FieldType.OID)
					return sourceField.PrecisionProperty.Value == 4;//32-bits;

				return false;
			};
		}

		private void UpdateSourceFields()
		{
#pragma warning disable SPELL // Check spelling of non-public members
			// Re-applies the filter and re-raises Sources, since the Field option depends on
			// whether the filtered view is empty.
			SourceFields?.Refresh();
#pragma warning restore SPELL // Check spelling of non-public members
			OnPropertyChanged(nameof(Sources));
		}

		public FieldValueSourceType ValueSource
		{
			get { return _valueSource; }
			set
			{
				// An unchanged value returns early, so the model is not rewritten and visibility
				// is not recomputed.
				if (!SetProperty(ref _valueSource, value))
					return;

				Model.ValueSource = _valueSource;

				// Visibility depends on this value through the ErrorValue rule in FilterProperty.
				RefreshProperties();
			}
		}

		/// <summary>
		/// Resets the current <see cref="ValueSource"/> to <see cref="FieldValueSourceType.None"/>.
		/// </summary>
		public ICommand ResetValueSourceCommand =>
			_resetValueSourceCmd ??= new RelayCommand(_ =>
			{
				// The selection is written directly on the child rather than through
				// SetSourceField, so that method's geometry steps do not run here.
				SourceFieldProperty.Value = null;
				ValueSource = FieldValueSourceType.None;
			});
		private ICommand? _resetValueSourceCmd;

		public bool IsSourceFieldPopupOpened
		{
			get { return _isSourceFieldPopupOpened; }
			set { SetProperty(ref _isSourceFieldPopupOpened, value); }
		}

		/// <summary>
		/// Allows changing the <see cref="SourceField"/> via the combobox popup.
		/// </summary>
		public ICommand SetSourceFieldCommand =>
			_setSourceFieldCmd ??= new RelayCommand(x =>
			{
				// The popup is closed first; a parameter that is not a field view model becomes
				// null and clears the source.
				IsSourceFieldPopupOpened = false;
				SetSourceField(x as FieldDescriptorViewModel, fromCommand: true);
			});
		private ICommand? _setSourceFieldCmd;

		internal FieldDescriptorViewModel? SourceField
		{
			// Programmatic path: fromCommand stays false, so the coordinate system is not copied
			// from a geometry source.
			set => SetSourceField(value);
		}

		/// <summary>
		/// Assigns or unassigns a SourceField for data copying.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="fromCommand">Indicates if the method was called by the
		/// user via the <see cref="SetSourceFieldCommand"/> (true) or only
		/// programmatically.</param>
		private void SetSourceField(FieldDescriptorViewModel? value, bool fromCommand = false)
		{
			// Choosing the source that is already selected does nothing.
			if (SourceFieldProperty.Value == value)
				return;

			// ValueSource is set before the selection, so its RefreshProperties call runs while
			// the previous source is still stored.
			ValueSource = value is null
				? FieldValueSourceType.None
				: FieldValueSourceType.Field;

			SourceFieldProperty.Value = value;

			// Geometry properties are synced only for a Geometry target whose new source is
			// cleared or is itself Geometry.
			if (TypeProperty.Value == FieldType.Geometry
				&& (value is null || value.TypeProperty.Value == FieldType.Geometry))
			{
				UpdateShapeFieldProperties(value, updateSpatialReference: fromCommand);
			}
			UpdateSourceFields(); // Existing selection might be invalid
		}

		private void UpdateShapeFieldProperties(FieldDescriptorViewModel? source, bool updateSpatialReference)
		{
			// While the field is linked to a source, its type and geometry type are locked;
			// clearing the source sets ValueSource to None first, which unlocks them here.
			bool copyInsteadLink = ValueSource == FieldValueSourceType.Field;

			TypeProperty.IsEditable = !copyInsteadLink;
			ShapeTypeProperty.IsEditable = !copyInsteadLink;
			if (source is not null)
			{
				// The geometry type is always copied from a source; the coordinate system is
				// copied only on the command path.
				ShapeTypeProperty.Value = source.ShapeTypeProperty.Value;

				if (updateSpatialReference)
				{
					CoordinateSystemProperty.Value = source.CoordinateSystemProperty.Value;
				}
			}
			UpdateHasZProperty();// HasZ could have changed...
		}

		#endregion

		/// <summary>
		/// Optional helper consulted for visible property kinds, the view style and the available
		/// types; when it is null the defaults table applies and Source is left out of validation.
		/// </summary>
		public IFieldHelper? Validator { get; set; }

		/// <summary>
		/// Exposes all properties with the right filter depending on the current type.
		/// </summary>
		public ICollectionView Properties { get; }

		/// <summary>
		/// Gets the *Name* property. It is always visible but can be readonly.
		/// </summary>
		public FieldNameViewModel NameProperty { get; }

		/// <summary>
		/// Gets the *Source* property. It is always visible but can be readonly.
		/// </summary>
		public FieldSourceViewModel SourceFieldProperty { get; }

		/// <summary>
		/// Each accessor finds its child in _properties by class on first use and caches it; each
		/// class appears once in the array.
		/// </summary>
		public FieldAliasViewModel? AliasProperty =>
			_aliasProperty ??= _properties.OfType<FieldAliasViewModel>().FirstOrDefault();
		private FieldAliasViewModel? _aliasProperty;

		public FieldTypeViewModel TypeProperty =>
			_typeProperty ??= _properties.OfType<FieldTypeViewModel>().FirstOrDefault();
		private FieldTypeViewModel? _typeProperty;

		internal FieldPrecisionViewModel? PrecisionProperty =>
			_precisionProperty ??= _properties.OfType<FieldPrecisionViewModel>().FirstOrDefault();
		private FieldPrecisionViewModel? _precisionProperty;

		internal FieldScaleViewModel? ScaleProperty =>
			_scaleProperty ??= _properties.OfType<FieldScaleViewModel>().FirstOrDefault();
		private FieldScaleViewModel? _scaleProperty;

		internal FieldLengthViewModel? LengthProperty =>
			_lengthProperty ??= _properties.OfType<FieldLengthViewModel>().FirstOrDefault();
		private FieldLengthViewModel? _lengthProperty;

		internal FieldIsNullableViewModel? NullableProperty =>
			_nullableProperty ??= _properties.OfType<FieldIsNullableViewModel>().FirstOrDefault();
		private FieldIsNullableViewModel? _nullableProperty;

		private FieldDefaultValueViewModel? DefaultValueProperty =>
			_defaultValueProperty ??= _properties.OfType<FieldDefaultValueViewModel>().FirstOrDefault();
		private FieldDefaultValueViewModel? _defaultValueProperty;

		private FieldIsHighPrecisionViewModel? HighPrecisionProperty =>
			_highPrecisionProperty ??= _properties.OfType<FieldIsHighPrecisionViewModel>().FirstOrDefault();
		private FieldIsHighPrecisionViewModel? _highPrecisionProperty;

		private FieldGeometryTypeViewModel? ShapeTypeProperty =>
			_shapeTypeProperty ??= _properties.OfType<FieldGeometryTypeViewModel>().FirstOrDefault();
		private FieldGeometryTypeViewModel? _shapeTypeProperty;

		internal FieldCoordinateSystemViewModel? CoordinateSystemProperty =>
			_coordSysProperty ??= _properties.OfType<FieldCoordinateSystemViewModel>().FirstOrDefault();
		private FieldCoordinateSystemViewModel? _coordSysProperty;

		private FieldHasZViewModel? HasZProperty =>
			_hasZProperty ??= _properties.OfType<FieldHasZViewModel>().FirstOrDefault();
		private FieldHasZViewModel? _hasZProperty;

		private FieldHasMViewModel? HasMProperty =>
			_hasMProperty ??= _properties.OfType<FieldHasMViewModel>().FirstOrDefault();
		private FieldHasMViewModel? _hasMProperty;

		private FieldErrorValueViewModel? ErrorValueProperty =>
			_errorValueProperty ??= _properties.OfType<FieldErrorValueViewModel>().FirstOrDefault();
		private FieldErrorValueViewModel? _errorValueProperty;

		/// <summary>
		/// Name is always a main property; Source counts as main only in the Detailed view style.
		/// </summary>
		private IEnumerable<FieldPropertyViewModel> GetMainProperties()
		{
			yield return NameProperty;
			if (Validator?.ViewStyle == ViewStyle.Detailed)
				yield return SourceFieldProperty;
		}

		private IEnumerable<FieldPropertyViewModel> GetProperties()
		{
			// Enumerates only children that pass the current filter, so hidden properties never
			// contribute errors; Source is added here only in the Compact style.
			foreach (FieldPropertyViewModel property in Properties)
				yield return property;
			if (Validator?.ViewStyle == ViewStyle.Compact)
				yield return SourceFieldProperty;
		}

		#region Expand/Collapse

		public bool IsExpanded
		{
			get => _isExpanded;
			set => SetProperty(ref _isExpanded, value);
		}

		/// <summary>
		/// Flips IsExpanded each time it runs, raising its change notice through SetProperty.
		/// </summary>
		public ICommand ToggleExpandedViewCommand =>
			_toggleExpandedViewCmd ??= new RelayCommand(_
				=> IsExpanded = !IsExpanded);

		#endregion

		#region Drag

		/// <summary>
		/// Only a left-button drag starts; the dragged data is this view model itself.
		/// </summary>
		bool IDragSource.CanStartDrag(IDragInfo dragInfo) => dragInfo.MouseButton == MouseButton.Left;

		void IDragSource.StartDrag(IDragInfo dragInfo)
		{
			dragInfo.Data = this;
			dragInfo.Effects = DragDropEffects.Scroll | DragDropEffects.Move;
		}

		void IDragSource.DragCancelled() { }

		void IDragSource.Dropped(IDropInfo dropInfo) { }

		void IDragSource.DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo) { }

		bool IDragSource.TryCatchOccurredException(Exception exception)
		{
			// The exception is logged and true is returned, reporting it as handled to the
			// drag-drop library.
			Log.Error(exception, "FieldDescriptorViewModel.TryCatchOccurredException");
			return true;
		}

		#endregion

		#region Validation by IDataErrorInfo

		/// <summary>
		/// True when Name, or Source in the Detailed style, has errors while every visible
		/// property, and Source in the Compact style, has none.
		/// </summary>
		public bool HasErrorsOnlyInMainProperties =>
			GetMainProperties().Any(x => x.HasErrors) &&
			!GetProperties().Any(x => x.HasErrors);

		/// <summary>
		/// Union removes duplicates, so a child present in both sequences is checked once.
		/// </summary>
		public bool HasErrorsInProperties =>
			GetMainProperties().Union(GetProperties()).Any(x => x.HasErrors);

		public bool HasWarningsInProperties =>
			GetMainProperties().Union(GetProperties()).Any(x => x.HasWarnings);

		internal IEnumerable<string> GetErrors()
		{
			return GetMainProperties().Union(GetProperties()).SelectMany(x => x.GetErrors());
		}

		internal IEnumerable<string> GetWarnings()
		{
			return GetMainProperties().Union(GetProperties()).SelectMany(x => x.GetWarnings());
		}

		/// <summary>
		/// Messages are joined one per line; with no errors the result is an empty string.
		/// </summary>
		public string Error =>
		   string.Join(Environment.NewLine, GetErrors());

		public string Warning =>
			string.Join(Environment.NewLine, GetWarnings());

		#endregion
	}
}
