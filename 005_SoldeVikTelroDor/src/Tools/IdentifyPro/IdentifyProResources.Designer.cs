namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class IdentifyProResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal IdentifyProResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager("SoldeVik.TelroDor.Tools.IdentifyPro.IdentifyProResources", typeof(IdentifyProResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static string ResourceString01
        {
            get
            {
                return ResourceManager.GetString("ButtonCaption", resourceCulture);
            }
        }

        internal static string ResourceString02
        {
            get
            {
                return ResourceManager.GetString("ButtonHeading", resourceCulture);
            }
        }

        internal static string ResourceString03
        {
            get
            {
                return ResourceManager.GetString("ButtonResults", resourceCulture);
            }
        }

        internal static string ResourceString04
        {
            get
            {
                return ResourceManager.GetString("ButtonResultsTooltip", resourceCulture);
            }
        }

        internal static string ResourceString05
        {
            get
            {
                return ResourceManager.GetString("ButtonSettings", resourceCulture);
            }
        }

        internal static string ResourceString06
        {
            get
            {
                return ResourceManager.GetString("ButtonSettingsTooltip", resourceCulture);
            }
        }

        internal static string ResourceString07
        {
            get
            {
                return ResourceManager.GetString("CopyAllTooltip", resourceCulture);
            }
        }

        internal static string ResourceString08
        {
            get
            {
                return ResourceManager.GetString("CopyFeatureId", resourceCulture);
            }
        }

        internal static string ResourceString09
        {
            get
            {
                return ResourceManager.GetString("CopyValue", resourceCulture);
            }
        }

        internal static string ResourceString10
        {
            get
            {
                return ResourceManager.GetString("DistanceEnabledLabel", resourceCulture);
            }
        }

        internal static string ResourceString11
        {
            get
            {
                return ResourceManager.GetString("DistanceEnabledTooltip", resourceCulture);
            }
        }

        internal static string ResourceString12
        {
            get
            {
                return ResourceManager.GetString("DistanceLabel", resourceCulture);
            }
        }

        internal static string ResourceString13
        {
            get
            {
                return ResourceManager.GetString("HighlightToggle", resourceCulture);
            }
        }

        internal static string ResourceString14
        {
            get
            {
                return ResourceManager.GetString("HighlightToggleTooltip", resourceCulture);
            }
        }

        internal static string ResourceString15
        {
            get
            {
                return ResourceManager.GetString("OptionsHeading", resourceCulture);
            }
        }

        internal static string ResourceString16
        {
            get
            {
                return ResourceManager.GetString("PasteAllToAttributeTable", resourceCulture);
            }
        }

        internal static string ResourceString17
        {
            get
            {
                return ResourceManager.GetString("PasteSelectedToAttributeTable", resourceCulture);
            }
        }

        internal static string ResourceString18
        {
            get
            {
                return ResourceManager.GetString("RadioCenter", resourceCulture);
            }
        }

        internal static string ResourceString19
        {
            get
            {
                return ResourceManager.GetString("RadioPointer", resourceCulture);
            }
        }

        internal static string ResourceString20
        {
            get
            {
                return ResourceManager.GetString("ResultsSourceLabel", resourceCulture);
            }
        }

        internal static string ResourceString21
        {
            get
            {
                return ResourceManager.GetString("SourceSelectableLayers", resourceCulture);
            }
        }

        internal static string ResourceString22
        {
            get
            {
                return ResourceManager.GetString("SourceSelectableLayersTooltip", resourceCulture);
            }
        }

        internal static string ResourceString23
        {
            get
            {
                return ResourceManager.GetString("SourceVisibleLayers", resourceCulture);
            }
        }

        internal static string ResourceString24
        {
            get
            {
                return ResourceManager.GetString("SourceVisibleLayersTooltip", resourceCulture);
            }
        }

        internal static string ResourceString25
        {
            get
            {
                return ResourceManager.GetString("ZoomNextFeaturesLabel", resourceCulture);
            }
        }

        internal static string ResourceString26
        {
            get
            {
                return ResourceManager.GetString("ZoomWaypointModeLabel", resourceCulture);
            }
        }

        internal static string ResourceString27
        {
            get
            {
                return ResourceManager.GetString("ResourceString27", resourceCulture);
            }
        }

        internal static string ResourceString28
        {
            get
            {
                return ResourceManager.GetString("ResourceString28", resourceCulture);
            }
        }
    }
}
