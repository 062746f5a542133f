using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Properties {
    public partial class Resources {

		public static string XtExtentControl_UseExtentCaption {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58443), resourceCulture);
			}
		}
		public static string XtExtentControl_Zoom_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62387), resourceCulture);
			}
		}
		public static string XtExtentControl_Zoom_Tooltip {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58978), resourceCulture);
			}
		}
		public static string XtExtentSourceType_Custom_Description {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59638), resourceCulture);
			}
		}
		public static string XtExtentSourceType_Custom_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61901), resourceCulture);
			}
		}
		public static string XtExtentSourceType_Graphics_Description {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58804), resourceCulture);
			}
		}
		public static string XtExtentSourceType_Graphics_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 63017), resourceCulture);
			}
		}
		public static string XtExtentSourceType_LayerOrDataset_Description {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 57575), resourceCulture);
			}
		}
		public static string XtExtentSourceType_LayerOrDataset_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61714), resourceCulture);
			}
		}
		public static string XtExtentSourceType_MapCurrent_Description {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61859), resourceCulture);
			}
		}
		public static string XtExtentSourceType_MapCurrent_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61552), resourceCulture);
			}
		}
		public static string XtExtentSourceType_MapFull_Description {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59138), resourceCulture);
			}
		}
		public static string XtExtentSourceType_MapFull_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62780), resourceCulture);
			}
		}
		public static string XtExtentSourceType_SelectedGraphics_Description {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59222), resourceCulture);
			}
		}
		public static string XtExtentSourceType_SelectedGraphics_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60306), resourceCulture);
			}
		}
		public static string XtFeatureStatisticsOutputPage_Title {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62093), resourceCulture);
			}
		}
		public static string XtField_Alias {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61010), resourceCulture);
			}
		}
		public static string XtField_Name {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60072), resourceCulture);
			}
		}
		public static string XtField_Type {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60762), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Alias {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58186), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_AllowNulls {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61998), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_DefaultValue {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60482), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Domain {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62469), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Editable {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58699), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_EditExpressionButton_Caption {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59267), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Expression_Label {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60614), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Length {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60075), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Name {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59569), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Precision {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 63006), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Required {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61206), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Scale {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62326), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_SourceField_Label {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59893), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_SourceFieldListButton_Caption {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60931), resourceCulture);
			}
		}
		public static string XtFieldDescriptor_Type {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62608), resourceCulture);
			}
		}
		public static string XtFieldsControl_CheckAllCommand_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59541), resourceCulture);
			}
		}
		public static string XtFieldsControl_CheckNoneCommand_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58579), resourceCulture);
			}
		}
		public static string XtFieldsControl_Error_FieldNameIsNotRecognized {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 63133), resourceCulture);
			}
		}
		public static string XtFieldsControl_Error_NoSuchField {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 63036), resourceCulture);
			}
		}
		public static string XtFieldsControl_InvertCheckedStateCommand_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 57698), resourceCulture);
			}
		}
		public static string XtFieldsControl_QuickLinks_FieldList {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58006), resourceCulture);
			}
		}
		public static string XtFieldsControl_QuickLinks_Label {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62943), resourceCulture);
			}
		}
		public static string XtFieldsControl_QuickLinks_Label_Single {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62718), resourceCulture);
			}
		}
		public static string XtFieldsControl_ShowDateFields_Description {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60062), resourceCulture);
			}
		}
		public static string XtFieldsControl_ShowDateFields_DisplayName {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61388), resourceCulture);
			}
		}
		public static string XtFieldsControl_ShowNumericFields_Description {
			get {
				return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58510), resourceCulture);
			}
		}
	}
}
