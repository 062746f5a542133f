namespace SoldeVik.TelroDor.Tools.Tools.ModifyTable
{
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}
		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager("SoldeVik.Tools.ModifyTable.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Modify Table.
		/// </summary>
		public static string ModifyTableCaption
		{
			get
			{
				return ResourceManager.GetString("ModifyTableCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Modify specified values in a table based on criteria..
		/// </summary>
		public static string ModifyTableTooltip
		{
			get
			{
				return ResourceManager.GetString("ModifyTableTooltip", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Find &amp; Replace Values.
		/// </summary>
		public static string PageCaption_FindReplace
		{
			get
			{
				return ResourceManager.GetString("PageCaption_FindReplace", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Math.
		/// </summary>
		public static string PageCaption_Math
		{
			get
			{
				return ResourceManager.GetString("PageCaption_Math", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Set Values from Another Field.
		/// </summary>
		public static string PageCaption_SetFromField
		{
			get
			{
				return ResourceManager.GetString("PageCaption_SetFromField", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Set Values From Other Layer.
		/// </summary>
		public static string PageCaption_SetFromLayer
		{
			get
			{
				return ResourceManager.GetString("PageCaption_SetFromLayer", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Expression Predefined Functions.
		/// </summary>
		public static string PageCaption_UpdateHelp
		{
			get
			{
				return ResourceManager.GetString("PageCaption_UpdateHelp", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Update Value in Field.
		/// </summary>
		public static string PageCaption_UpdateValue
		{
			get
			{
				return ResourceManager.GetString("PageCaption_UpdateValue", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up an additional localized string.
		/// </summary>
		public static string PageCaption_Additional
		{
			get
			{
				return ResourceManager.GetString("PageCaption_Additional", resourceCulture);
			}
		}
	}
}
