using GongSolutions.Wpf.DragDrop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Properties;
using SoldeVik.TelroDor.UI.View.AttachedBehavior;
using SoldeVik.TelroDor.Utilities;


namespace SoldeVik.TelroDor.UI.ViewModels
{
	/// <summary>
	/// Xt simple field view model implementation.
	/// </summary>
	public class FieldViewModelSimple : BaseViewModel<IFieldDefinition>, IDragSource
	{
		private EnumUIItem<FieldType> _typeUiItem;
		private bool _isSelected;

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldViewModelSimple"/> class.
		/// </summary>
		/// <param name="field">The field.</param>
		public FieldViewModelSimple(IFieldDefinition field) { Model = field; }

		/// <summary>
		/// Gets the alias name for UI display.
		/// </summary>
		[LocalizedDisplayName(typeof(SoldeVik.TelroDor.UI.Properties.Resources), "XtField_Alias")]
		public string Alias => Model.AliasName;

		/// <summary>
		/// Gets a value indicating whether is visible.
		/// </summary>
		public bool IsVisible => Model.IsVisible;

		/// <summary>
		/// Gets a value indicating whether the field options is editable.
		/// </summary>
		public bool Editable => Model.IsEditable;

		/// <summary>
		/// Gets a value indicating whether this instance is nullable.
		/// </summary>
		public bool IsNullable => Model.IsNullable;

		/// <summary>
		/// Gets the length.
		/// </summary>
		public int Length => Model.Length;

		/// <summary>
		/// Gets the name.
		/// </summary>
		[LocalizedDisplayName(typeof(SoldeVik.TelroDor.UI.Properties.Resources), "XtField_Name")]
		public string Name => Model.Name;

		/// <summary>
		/// Gets the precision.
		/// </summary>
		public int Precision => Model.Precision;

		/// <summary>
		/// Gets a value indicating whether this instance is required.
		/// </summary>
		public bool Required => Model.IsRequired;

		/// <summary>
		/// Gets the scale.
		/// </summary>
		public int Scale => Model.Scale;

		/// <summary>
		/// Gets the type.
		/// </summary>
		[LocalizedDisplayName(typeof(SoldeVik.TelroDor.UI.Properties.Resources), "XtField_Type")]
		public FieldType Type => Model.FieldType;

		/// <summary>
		/// Gets the type UI item.
		/// </summary>
		public EnumUIItem<FieldType> TypeUiItem
		{
			get
			{
				if (_typeUiItem == null || (_typeUiItem.RealValue != Type))
					_typeUiItem = new EnumUIItem<FieldType>(Type, GetTypeName(Model));
				return _typeUiItem;
			}
		}
		public bool IsSelected
		{
			get => _isSelected;
			set { SetProperty(ref _isSelected, value); }
		}

		#region Private methods

		/// <summary>
		/// Returns the data type name plus precision, scale or length when relevant.
		/// </summary>
		/// <param name="field">Field instance.</param>
		/// <returns>Field type name.</returns>
		private static string GetTypeName(IFieldDefinition field)
		{
			string typeName = GetTypeName(field.FieldType);
			switch (field.FieldType)
			{
				case FieldType.Single:
				case FieldType.Double:
					if (field.Precision > 0)
						return typeName + "(" + field.Precision + "," + (field.Scale > 0 ? "-" + field.Scale : string.Empty) + ")";
					break;
				case FieldType.String:
				case FieldType.Blob:
					if (field.Length > 0)
						return typeName + "(" + field.Length + ")";
					break;
			}
			return typeName;
		}

		/// <summary>
		/// Gets the name of the type.
		/// </summary>
		/// <param name="fieldType">Type of the field.</param>
		/// <returns>Field type name.</returns>
		private static string GetTypeName(FieldType fieldType)
		{
			switch (fieldType)
			{
				case FieldType.SmallInteger:
					return Resources.Common_FieldType_SmallInteger;
				case FieldType.Integer:
					return Resources.Common_FieldType_Integer;
				case FieldType.Single:
					return Resources.Common_FieldType_Single;
				case FieldType.Double:
					return Resources.Common_FieldType_Double;
				case FieldType.String:
					return Resources.Common_FieldType_String;
				case FieldType.Date:
					return Resources.Common_FieldType_Date;
				case FieldType.OID:
					return Resources.Common_FieldType_OID;
				case FieldType.Geometry:
					return Resources.Common_FieldType_Geometry;
				case FieldType.Blob:
					return Resources.Common_FieldType_Blob;
				case FieldType.Raster:
					return Resources.Common_FieldType_Raster;
				case FieldType.GUID:
					return Resources.Common_FieldType_GUID;
				case FieldType.GlobalID:
					return Resources.Common_FieldType_GlobalID;
				case FieldType.XML:
					return Resources.Common_FieldType_XML;
				case FieldType.BigInteger:
					return Resources.Common_FieldType_BigInteger;
				case FieldType.DateOnly:
					return Resources.Common_FieldType_DateOnly;
				case FieldType.TimeOnly:
					return Resources.Common_FieldType_TimeOnly;
				case FieldType.TimestampOffset:
					return Resources.Common_FieldType_TimestampOffset;
				default:
					return Enum.GetName(typeof(FieldType), fieldType);
			}
		}


		#endregion
		#region IDragSource

		bool IDragSource.CanStartDrag(IDragInfo dragInfo)
		{
			return true;
		}

		void IDragSource.StartDrag(IDragInfo dragInfo)
		{
			dragInfo.Data = this;
			dragInfo.Effects = DragDropEffects.Move | DragDropEffects.Scroll;
		}

		void IDragSource.DragCancelled()
		{
		}

		void IDragSource.Dropped(IDropInfo dropInfo)
		{
		}

		void IDragSource.DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo)
		{
		}

		bool IDragSource.TryCatchOccurredException(Exception exception)
		{
			Logger.Error(exception, nameof(IDragSource));
			return true;
		}

		#endregion

		internal abstract class PropertyNames
		{
			public static readonly string IsSelected =
				ReflectionNameHelper.GetMemberNameWithArg((FieldViewModelSimple x) => x.IsSelected);
		}
	}

	public class XtFieldViewModelTypeDisplayValueCustomSorter : GridViewColumnComparer, IComparer<FieldViewModelSimple>
	{
		public override int Compare(object x, object y)
		{
			return Compare((FieldViewModelSimple)x, (FieldViewModelSimple)y);
		}
		public int Compare(FieldViewModelSimple x, FieldViewModelSimple y)
		{
			ListSortDirection? direction = Direction;
			ListSortDirection direction2 = direction.Value;
			int num = ((direction2 == ListSortDirection.Ascending) ? 1 : (-1));
			if (x is null && y is null)
			{
				return 0;
			}
			if (x is null && y is not null)
			{
				return -1 * num;
			}
			if (x is not null && y is null)
			{
				return num;
			}
			EnumUIItem<FieldType> value = x.TypeUiItem;
			EnumUIItem<FieldType> value2 = y.TypeUiItem;
			if (value.RealValue == value2.RealValue)
			{
				switch (value.RealValue)
				{
					case FieldType.Single:
					case FieldType.Double:
						int result = x.Precision.CompareTo(y.Precision);
						if (result == 0)
							result = x.Scale.CompareTo(y.Scale);
						return num * result;
					case FieldType.String:
					case FieldType.Blob:
						return num * x.Length.CompareTo(y.Length);
				}
			}
			return num * string.Compare(value.DisplayName, value2.DisplayName, true);
		}
	}


}
