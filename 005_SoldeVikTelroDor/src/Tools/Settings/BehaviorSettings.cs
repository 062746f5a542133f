/*
 * Defines the behavior options stored under the "Behavior" customization registry key. Each option
 * carries a CustomizableProperty attribute that holds its default value and flags such as IsHidden
 * or DontSaveToRegistry. The nested ThemeConfig and ViewConfig classes group the theme and view
 * options as sub-objects. Folder is computed rather than stored, and
 * ChangeAddXToolsCommandsToEsriTabsState adds or removes a fixed caption depending on the current
 * setting.
 */
using System.ComponentModel;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Tools.Settings
{
   [Customizable(CustomizableAttribute.CustomizationGroup.General, RegistryKey = "Behavior")]
   internal sealed class BehaviorSettings : ComponentBase
   {
      #region ThemeConfig

      public sealed class ThemeConfig
      {
         /// <summary>
         /// The default accent is passed as the integer value of AccentType.Blue together with the
         /// enum type.
         /// </summary>
         [CustomizableProperty(typeof(AccentType), (int)AccentType.Blue)]
         public AccentType Accent { get; set; }

         /// <summary>
         /// Computed from the framework on each read, with no setter or attribute: any theme other
         /// than Default reports Dark, and Default reports Light.
         /// </summary>
         public ThemeType AppTheme
         {
            get
            {
               if (FrameworkApplication.ApplicationTheme != ApplicationTheme.Default)
                  return ThemeType.Dark;
               return ThemeType.Light;
            }
         }
      }
      
      #endregion

      [CustomizableProperty(null)]
      public ViewConfig View { get; set; }

      [CustomizableProperty(null)]
      public ThemeConfig Theme { get; set; }

      [CustomizableProperty(true, DefaultValue = true)]
      public bool AddOutputToMap { get; set; }

      [CustomizableProperty(true, DefaultValue = true)]
      public bool OverwriteExistingOutputDataset { get; set; }

      /// <summary>
      /// The default is given as the integer value of AlwaysOff.
      /// </summary>
      [CustomizableProperty(typeof(OpenOutputFolderOption), (int)OpenOutputFolderOption.AlwaysOff)]
      public OpenOutputFolderOption OpenOutputFolderOption { get; set; }

      [CustomizableProperty(false, IsHidden = true)]
      public bool OpenOutputFolder { get; set; }

      /// <summary>Whether an output name that differs from an existing one only in case is taken as that name (a warning) rather than reported.</summary>
      [CustomizableProperty(false, IsHidden = true)]
      public bool AutoFixCase { get; set; }

      /// <summary>
      /// Unlike its neighbours, this property carries no CustomizableProperty attribute.
      /// </summary>
      public bool UseOnlineHelp { get; set; }

      #region EnableLog

      private bool _enableLog;

      [CustomizableProperty(false)]
      public bool EnableLog
      {
         get
         {
            return _enableLog;
         }
         set
         {
            // An unchanged value returns early; otherwise only the backing field is updated and no
            // event is raised here.
            if (value == _enableLog)
               return;
            _enableLog = value;
         }
      }
      #endregion

      /// <summary>
      /// The getter always delegates to SingletonHolder1259.GetLogsFolder(true) and the setter
      /// discards its value, so the DefaultValue string is never returned by this property itself.
      /// </summary>
      [CustomizableProperty(null, SpecialCustomizableProperty = XtSpecialCustomizablePropertyType.Folder, DefaultValue = "%AppData%\\XTools\\TelroDor\\Logs", DontSaveToRegistry = true)]
      public string Folder
      {
         get
         {
            return SingletonHolder1259.GetLogsFolder(true);
         }
         set { }
      }

      [CustomizableProperty(true)]
      public bool ParticipateInQualityImprovementProgram { get; set; }

      [CustomizableProperty(false)]
      public bool KeepDialogOpenIfThereAreMessages { get; set; }

      [CustomizableProperty(false)]
      public bool PropagateRelated { get; set; }

      [CustomizableProperty(false)]
      public bool ChangeRelated { get; set; }

      [CustomizableProperty(true)]
      public bool FillInputWithSelectedLayersFromToc { get; set; }

      [CustomizableProperty(true)]
      public bool GenerateDefaultOutputValue { get; set; }

      /// <summary>Modify table's schema waits for an output workspace before it takes the input's fields.</summary>
      [CustomizableProperty(false)]
      public bool ClearSchemaUponInputLayerChange { get; set; }

      [CustomizableProperty(true)]
      public bool AddXToolsCommandsToEsriTabs { get; set; }

      /// <summary>
      /// When AddInTabsChecker.IsEnabled(this) is true, the fixed caption is added to the target;
      /// otherwise it is removed, and the early return keeps the two calls exclusive. The target is
      /// fetched separately in each branch.
      /// </summary>
      public void ChangeAddXToolsCommandsToEsriTabsState()
      {
         if (AddInTabsChecker.IsEnabled(this))
         {
            SingletonHolder2175.Add(SingletonHolder2165.GetTarget(), "XTools Pro");
            return;
         }
         SingletonHolder2185.Remove(SingletonHolder2165.GetTarget(), "XTools Pro");
      }

      #region ViewConfig

      public sealed class ViewConfig
      {
         [CustomizableProperty(true, SpecialCustomizableProperty = XtSpecialCustomizablePropertyType.ShowLeftPanel)]
         public bool ShowLeftPanelInDialogs { get; set; }

         /// <summary>
         /// The default scale is 1.0.
         /// </summary>
         [CustomizableProperty(1.0, SpecialCustomizableProperty = XtSpecialCustomizablePropertyType.UIScale)]
         public double UIScale { get; set; }

         /// <summary>
         /// HeaderFontSize and VerticalSpacesSize carry no CustomizableProperty attribute.
         /// </summary>
         public HeaderFontSizeType HeaderFontSize { get; set; }
         public VerticalSpacesSizeType VerticalSpacesSize { get; set; }
      }
      #endregion
   }
}
