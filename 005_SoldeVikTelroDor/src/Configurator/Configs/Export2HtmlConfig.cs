/*
 * Declares the settings of the Export Table to Html tool and swaps the editor's descriptor for
 * TemplateIndex with a TemplateIndexPropertyDescriptor that also receives XslTemplatesPath.
 * GetWrappedProperties takes the list from the base class, finds the TemplateIndex entry by name
 * and replaces it in place. Because the entry is replaced at the same position, the order of
 * properties in the editor stays as the base produced it.
 */
using System;
using System.Linq.Expressions;

using ComponentModel = System.ComponentModel;
using System.ComponentModel;

using System.Collections.Generic;


using SoldeVik.TelroDor.Configurator.PropertyDescriptors;
using SoldeVik.TelroDor.Tools.Resources;

namespace SoldeVik.TelroDor.Configurator.Configs
{
	[Master("Export Table to Html")]
	public sealed class Export2HtmlConfig : Base.TopConfig
	{
		private const string Name_ = "Export2HtmlConfig_Name";

		///////////////////////////////////////////////////////////////////////
		internal Export2HtmlConfig(ConfigContext context) : base(context)
		{ }

		///////////////////////////////////////////////////////////////////////
		public override ConfigGroup Group { get { return ConfigGroup.Components; } }

		public override string Name { get { return Resource.Export2Html_DisplayName; } }

		public override string ToolTip { get { return Resource.Export2Html_ToolTip; } }

		public override string Message { get { return Resource.Export2Html_Message; } }

		public override int? GetHelpId() { return 10202; }

		///////////////////////////////////////////////////////////////////////
		[Alias("DomainDescriptions")]
		[ItemDescription(typeof(Resource), "Export2HtmlConfig_ExportDomainDescriptions_Description")]
		[ItemName(typeof(Resource), "Export2HtmlConfig_ExportDomainDescriptions_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(false)]
		public bool ExportDomainDescriptions { get; set; }

		[Alias("OpenAfterCreation")]
		[ItemDescription(typeof(Resource), "Export2HtmlConfig_OpenFileAfterCreation_Description")]
		[ItemName(typeof(Resource), "Export2HtmlConfig_OpenFileAfterCreation_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(false)]
		public bool OpenFileAfterCreation { get; set; }

		/// <summary>
		/// Hidden from the property editor by Browsable(false) and settable only inside the class;
		/// its value is handed to the TemplateIndex descriptor.
		/// </summary>
		[Alias("XslTemplatesPath")]
		[ComponentModel.Browsable(false)]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(@"\Resources\XSLTemplates")]
		public string XslTemplatesPath { get; private set; }

		[Alias("TemplateIndex")]
		[ItemDescription(typeof(Resource), "Export2HtmlConfig_TemplateIndex_Description")]
		[ItemName(typeof(Resource), "Export2HtmlConfig_TemplateIndex_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(0)]
		public int TemplateIndex { get; set; }

		[Alias("ExportFieldAliases")]
		[ItemDescription(typeof(Resource), "Export2HtmlConfig_ExportFieldAliases_Description")]
		[ItemName(typeof(Resource), "Export2HtmlConfig_ExportFieldAliases_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(false)]
		public bool ExportFieldAliases { get; set; }

		///////////////////////////////////////////////////////////////////////
		public override List<ComponentModel.PropertyDescriptor> GetWrappedProperties()
		{
			// The replacement wraps the descriptor TypeDescriptor reports for this object, not the
			// entry already in the base list.
			ComponentModel.PropertyDescriptorCollection properties = ComponentModel::TypeDescriptor.GetProperties(this);
			List<ComponentModel.PropertyDescriptor> wrapped = base.GetWrappedProperties();

			// A missing TemplateIndex entry throws rather than returning a list without the
			// template descriptor.
			int index = wrapped.FindIndex(IsTemplateIndexProperty);
			if (index < 0)
			{
				throw new InvalidOperationException("Could not find descriptor to wrap");
			}

			// ExpressionHelper takes the property name from the lambda, so the lookup follows the
			// TemplateIndex property if it is renamed instead of relying on a string literal.
			wrapped[index] = new TemplateIndexPropertyDescriptor(
				properties[ExpressionHelper.GetPropertyName(() => TemplateIndex)]
				, XslTemplatesPath);

			return wrapped;
		}

		/// <summary>
		/// Match predicate for FindIndex: compares by descriptor name only, using the same
		/// lambda-derived name as the lookup above.
		/// </summary>
		private bool IsTemplateIndexProperty(ComponentModel.PropertyDescriptor descriptor)
		{
			return descriptor.Name == ExpressionHelper.GetPropertyName(() => TemplateIndex);
		}
	}
}
