namespace SoldeVik.TelroDor.Core.Customization_old {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed partial class CustomizerResources {

        /// <summary>
        ///   Looks up a localized string similar to Project has no unsaved changes.
        /// </summary>
        internal static string LocalizedText016 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0288I02372F00504A08234BoB7A2D8C0AA4B2E2V000000000000000Kp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure that you want to revert the project to the last saved version? Existing project customizations will be reverted.
        /// </summary>
        internal static string LocalizedText026 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0308I02399F00431C0810263999AF699DF3EE6EF72000000000005IHB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure that you want to create a new customization Project? Any unsaved changes will be discarded.
        /// </summary>
        internal static string LocalizedText036 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0279I02497F00420C083416FAC502AC8E9F4E3D620000000000004UU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project has unsaved changes. Reverting to last saved version.
        /// </summary>
        internal static string LocalizedText046 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0285I02383F00503C055DD9676D4D536C71E9162E000000000001KWI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully applied customization file to application. Please restart to see your changes.
        /// </summary>
        internal static string LocalizedText056 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0311I02386F00441A078175FD02A4493E03810000000000012192", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restored previous version of application settings. Please restart to see your previous state.
        /// </summary>
        internal static string LocalizedText066 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0276I02433F00553B058444E5F53BE53D2673E7E5000000000000967N", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aliases named &apos;{0}&apos; have been defined more than once, check the customization source file.
        /// </summary>
        internal static string LocalizedText076 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0246I02468F00379B054243898052083C32B23FE217097052P08108Bf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating custom aborted.
        /// </summary>
        internal static string LocalizedText086 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0269I02411F00385076614672DCACA7D696C799F2E000000000016Ol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dockpane &apos;{0}&apos; seems to be disabled.
        ///
        ///Check if the interface components for this dockpane are correctly installed.
        ///
        ///Please refer to the log file for more information.
        /// </summary>
        internal static string LocalizedText096 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0299I01282F00535A0370635E1AD9DD3295EC7BC1000000000RN57", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous application settings were not found.
        /// </summary>
        internal static string LocalizedText106 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0270I02438F00462C022303BFF30843F6F6E7392C0000000000001QX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was an error applying the customization file to the application. Please restart to ensure that the application is properly configured.
        /// </summary>
        internal static string LocalizedText116 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0298I02381F00372702D89BF42DE460E79233414000000000000aaO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was an error restoring the applying the previous customization settings. Please restart to ensure that the application is properly configured.
        /// </summary>
        internal static string LocalizedText126 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0316I02401F00506E0283E72B49C4DE1221B6FB9200000000000027pP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This customization Project is not valid, as it has one or more invalid commands. Please refer to the log file for more information.
        /// </summary>
        internal static string LocalizedText136 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0285I02419F00471500551F32F2E4591AAA36816D256D48CD25960000001KY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This Project is not valid, as it contains the following invalid objects:
        ///
        ///{0}
        ///
        ///Please refer to the log file for more information.
        /// </summary>
        internal static string LocalizedText146 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0262I02415F00370080027C8E19EC66D4500000000000000K900000000000000000006L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project should not refer to &apos;DarkMode&apos; or contain any DAML IDs that include &apos;DarkMode&apos;.
        /// </summary>
        internal static string LocalizedText156 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0254I02392F00379A02040B53FEC74A3E4C5CCF8A0000000000050jN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customization project &apos;{0}&apos; was successfully created.
        /// </summary>
        internal static string LocalizedText166 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0274I02393F00440504092536BEB299AAB2EEE8630000000000001Q1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; is not a valid custom Command ID. Command ID&apos;s specified in a customization project cannot contain spaces.
        /// </summary>
        internal static string LocalizedText176 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0277I02448F00563A02734EC1B2E74EE31D6AB8390000000000002YM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; is not a valid custom Tool ID. Tool ID&apos;s specified in a customization project cannot contain spaces.
        /// </summary>
        internal static string LocalizedText186 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0273I02431F00448940035870E76743F51ED1DEAB00000000059v8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting customization project aborted.
        /// </summary>
        internal static string LocalizedText196 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0282I02342F00396F027A7F12DB79CA00E5404561E23F96E4F1000001x0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This customization Project depends on &apos;{0}&apos;, whose required Plugin is not installed. This most commonly occurs when an add-in associated with the Project has been uninstalled or disabled, or when a Plugin class with a specified ID is no longer available. Check your customization source file for more information.
        /// </summary>
        internal static string LocalizedText206 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0312I02678F00378C056286ACCD6A968E9B66F7170000000000001JST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customization project &apos;{0}&apos; was successfully exported.
        /// </summary>
        internal static string LocalizedText216 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0299I02392F00391903610D778CD75217B229C1F100000000000059E", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin &apos;{0}&apos; is not a Command and cannot be added to this QAT project group.
        /// </summary>
        internal static string LocalizedText226 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0296I02604F00550D0264402165880993664F7300000000000001YV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin &apos;{0}&apos; is not a Tool and cannot be added to this Toolbar project group.
        /// </summary>
        internal static string LocalizedText236 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0294I02613F00522F002796B9DAE15CD3D474D5C53F0000000000000RJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin &apos;{0}&apos; is not valid for this Project, as customizable settings could not be determined from the default configuration.
        /// </summary>
        internal static string LocalizedText246 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0278I13987F00587M038855478EC5338C76CF5142K027r2P70047600202PK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin &apos;{0}&apos; is not valid for this Project, as it is a Tool and cannot be added to an REA Project group.
        /// </summary>
        internal static string LocalizedText256 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0284I02354F00499M02875077E27BA1EAF581291012V00000048V", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin &apos;{0}&apos; is not valid for this Project, as it is not a Tool and cannot be added to a Toolbar Project group.
        /// </summary>
        internal static string LocalizedText266 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0312I02602F00512R025498B6B2CCFF6B3A745EBA00004000P00040nI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project with Version {0} does not match product version {1}.
        /// </summary>
        internal static string LocalizedText276 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0316I18162F00560P015008C0EE18E3F0EE35BFC7000000000009475", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference &apos;{0}&apos; has multiple definitions that are incompatible with one another. This can occur when items required by the Project have changed, or when external files have been tampered with. Please check the associated customization files for more information.
        ///
        ///{1}
        /// </summary>
        internal static string LocalizedText286 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0315I29360F00468O0078931DCC5FE4D6D632C5B70001BH2YN00108aA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A failure occurred while trying to revert the previous settings.
        /// </summary>
        internal static string LocalizedText296 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0282I02419F00360060080FBB4DC2AA95A80CD898D800000000002mhL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings were successfully reverted. Please restart to see your current settings.
        /// </summary>
        internal static string LocalizedText306 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0302I02467F00370090B82E23B2EE45BD346096A2000000000000881Q", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsaved changes to the Projects in use will be lost. Unsaved changes will not appear in your current session.
        ///
        ///Are you sure that you wish to continue with the rollback of your Projects?
        /// </summary>
        internal static string LocalizedText316 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0152N17408F00765D1277998850A1311BFB080B4A7D7A4E59D03Y08090Z0B08090Y0Y100900002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This Project contains one or more files that have been modified since the customization file was created. If no changes were intentionally made to the Project, this can indicate that one or more of them have been tampered with.
        ///
        ///The modified files are listed below:
        ///{0}
        ///
        ///To verify your Project, rebuild it by clicking Reset and applying the customization file again using the Import tool.
        /// </summary>
        internal static string LocalizedText326 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0325I03088F00735095684960002910A86D8EA699569708F0760000000010D0F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must specify a source object name when using the &apos;Add&apos; or &apos;Remove&apos; type; the command will have no effect.
        /// </summary>
        internal static string LocalizedText336 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0314I02356F00418040566F714E8796BF0B73541AA00000002DRF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must specify a source object name when using a &apos;Remove&apos; type; the command will have no effect.
        /// </summary>
        internal static string LocalizedText346 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0290I02349F00432582330FA47A3F8B9F54D3F4000000000000084C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must specify a target object name when using an &apos;Insert&apos; or &apos;Replace&apos; type; the command will have no effect.
        /// </summary>
        internal static string LocalizedText356 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0296I02360F00423145242D825C078F81C0021100000000001117U", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting customization project &apos;{0}&apos; to &apos;{1}&apos;...
        /// </summary>
        internal static string LocalizedText366 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0303I02768F00738A015525ABFF7D528C003CC59000000000000010C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unknown error occurred. There was a problem creating the project &apos;{0}&apos;.
        /// </summary>
        internal static string LocalizedText376 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0279I11004F00522N00143F6D0C7B93DC5CC6241A8700311776079H63CF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customization Project has unsaved changes. Are you sure you wish to continue?
        /// </summary>
        internal static string LocalizedText386 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0287I02344F00389065242A35A54F7E3E7F5A36C2A0000000000000OR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customization Project has unsaved changes. Would you like to save and apply your changes?
        /// </summary>
        internal static string LocalizedText396 {
            get {
                return global::SoldeVik.TelroDor.Properties.Resources.ResourceLookup.GetString("P0296I02455F00342013208F1F1408FB37554BAC12000000002360LP", resourceCulture);
            }
        }
    }
}
