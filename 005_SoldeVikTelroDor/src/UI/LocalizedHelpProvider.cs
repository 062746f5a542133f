/*
 * Opens context help for a window, either as a page inside the compiled HTML Help (CHM) file or by
 * numeric topic id, depending on a per-user registry setting. Callers go through the single
 * Instance and call ShowHelp with a parent control and a topic id. When the setting is missing or
 * non-zero, the id is looked up in a fixed id-to-page table, and the page is opened through the
 * "file.chm::/page.htm" form built once at construction. When the setting is 0, the id is passed
 * to the help viewer as a topic id against a CHM path that is resolved again on each call. Missing
 * files are reported to the user, and unknown ids are logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI
{
    public sealed class LocalizedHelpProvider
    {
        private const string htmlHelpWindowTitle = "TelroDor Help";

        /// <summary>
        /// Used both as the file to probe for in the Doc subfolder and as the last step of every
        /// resolved path, including the bare-name fallback.
        /// </summary>
        private const string chmFileName = "TelroDor.chm";

        /// <summary>
        /// Holds the CHM path with "::" appended, so a page path can be concatenated straight onto
        /// it. Example: "C:\App\Doc\TelroDor.chm" becomes "C:\App\Doc\TelroDor.chm::", and adding
        /// "/Welcome.htm" gives a full topic reference. It is computed once, so it does not follow
        /// later changes to where the file sits.
        /// </summary>
        private readonly string chmPathProp;
        /// <summary>
        /// The leading slash matters: it completes the "chm::/page" form when appended to
        /// chmPathProp.
        /// </summary>
        private const string defaultTopicName = "/Welcome.htm";

        /// <summary>
        /// Maps the numeric help ids used by callers to page paths inside the CHM, some with a
        /// "#anchor" suffix. Several ids share one page. Ids absent here are logged by ShowHelp and
        /// no help is shown.
        /// </summary>
        private Dictionary<int, string> helpTopicMap;

        /// <summary>
        /// Private so that the static instance field is the only object. HelpFilePath is read here,
        /// so the file system is probed when the type is first used.
        /// </summary>
        private LocalizedHelpProvider() : base() 
        {
            this.chmPathProp = HelpFilePath + "::";
            // Indexer assignment is used, so a repeated key would silently replace the earlier
            // page instead of throwing. Key order carries no meaning; lookups go by hash.
            Dictionary<int, string> dictionary = new Dictionary<int, string>();
            dictionary[-2] = "/Toolbox/View_Toolbox.htm#Column_options";
            dictionary[-1] = "/Toolbox/View_Toolbox.htm#Custom_header_option";
            dictionary[340] = "/GridAndGraticules/Edit_Grid.htm";
            dictionary[342] = "/SheetsAndInserts/Create_insert.htm#Create_Similar_Shape";
            dictionary[345] = "/Mapping/Define_dnf_properties.htm";
            dictionary[347] = "/FGDB_Utilities/Copy_FGDB_Data.htm";
            dictionary[348] = "/FGDB_Utilities/Copy_FGDB_Same_Structure.htm";
            dictionary[350] = "/FGDB_Utilities/Schema_Comparison_Tool.htm";
            dictionary[9700] = "/Toolbox/View_Toolbox.htm";
            dictionary[9701] = "/Toolbox/What_is_Toolbox_Tool.htm";
            dictionary[10000] = "/FGDB_Utilities/FGDB_Domains.htm";
            dictionary[16687] = "/FGDB_Utilities/FGDB_Domain_Reassign.htm";
            dictionary[10001] = "/FGDB_Utilities/Domain_editor.htm";
            dictionary[10002] = "/Toolbox/Defining_label_placement_rules.htm";
            dictionary[10005] = "/Toolbox/View_Toolbox.htm#menu_buttons";
            dictionary[10009] = "/AttributeUtilities/About_the_Attribute_Manager_tool.htm#Source";
            dictionary[10010] = "/FGDB_Utilities/FGDB_Copy_Rename_Source.htm";
            dictionary[10011] = "/Fields/Add_field.htm";
            dictionary[10012] = "/Fields/Alias_field.htm";
            dictionary[10015] = "/ArcObjects/34830.htm";
            dictionary[10016] = "/Toolbox/Arrange_Layers_Drawing_Order.htm";
            dictionary[10020] = "/View/Attribute_Manager.htm";
            dictionary[10024] = "/FGDB_Utilities/FGDB_Clear_Copy_Contents.htm";
            dictionary[10026] = "/Find_and_replace/Find_replace_field_value.htm";
            dictionary[10027] = "/Tables/Field_Projection_Manager.htm";
            dictionary[10028] = "/FieldsaddSumSpill.htm";
            dictionary[10029] = "/FGDB_Utilities/Modify_FGDB_Domain_Range.htm";
            dictionary[10034] = "/Environment/Advanced_settings.htm";
            dictionary[10036] = "/FGDB_Utilities/Transactional_Editing.htm";
            dictionary[10037] = "/FGDB_Utilities/Copy_FGDB_Same_Structure.htm";
            dictionary[10038] = "/FGDB_Utilities/FGDB_Check_Boxes.htm";
            dictionary[10039] = "/FGDB_Utilities/FGDB_Check_Boxes_Reset..htm";
            dictionary[10040] = "/MXD_DevSum/Impact_Utility_Data_Driven_Pages.htm";
            dictionary[10041] = "/MXD_DevSum/Layout_Data_Driven_Pages.htm";
            dictionary[10043] = "/FGDB_Utilities/Copy_FGDB_Same_Structure.htm";
            dictionary[10044] = "/FGDB_Utilities/View_FGDB_History.htm";
            dictionary[10045] = "/FGDB_Utilities/FGDB_Attribute_Values_Report.htm";
            dictionary[10049] = "/GridAndGraticules/Edit_Graticule.htm";
            dictionary[10050] = "/GridAndGraticules/Auto_Read_Grid_Labels.htm";
            dictionary[10051] = "/GridAndGraticules/Auto_Read_Grid_Labels.htm";
            dictionary[10052] = "/Grid_and_Graticules/Grid_Advanced_Options.htm";
            dictionary[10053] = "/FGDB_Utilities/Attribute_Conflation_Tool.htm";
            dictionary[10054] = "/GridAndGraticules/Grid_Renaming_Manager.htm";
            dictionary[10055] = "/GridAndGraticules/Grid_Relabel_Tool.htm";
            dictionary[10065] = "/GridAndGraticules/Grid_Advanced_Options.htm#Limiting_features_contained_within_each_square";
            dictionary[10066] = "/SheetsAndInserts/Active_Frame_Alignment_Tool.htm";
            dictionary[10068] = "/AttributeUtilities/Favourites_Tool.htm";
            dictionary[10071] = "/AttributeUtilities/AttributeUtilitiesNavHeader.htm";
            dictionary[10073] = "/Find_and_replace/Upgrade_Surface_Parameters.htm";
            dictionary[10079] = "/AttributeUtilities/Globals.htm";
            dictionary[10080] = "/AttributeUtilities/Qualified_Script.htm";
            dictionary[10082] = "/AddItems/Add_Azimuth_data.htm";
            dictionary[10085] = "/AddItems/Add_Area_Length_Units.htm";
            dictionary[10086] = "/SheetsAndInserts/attach_and_copy_structure.htm";
            dictionary[10087] = "/AttributeUtilities/About_the_Attribute_Manager_tool.htm";
            dictionary[10088] = "/Find_and_replace/Find_replace_shape_properties.htm";
            dictionary[10089] = "/Find_and_replace/Find_replace_shape_properties.htm";
            dictionary[10096] = "/Find_and_replace/FindWorkspace.htm";
            dictionary[10097] = "/FGDB_Utilities/Create_New_FGDB.htm";
            dictionary[10100] = "/Export/Export_features.htm";
            dictionary[10200] = "/Toolbox/View_Toolbox.htm#Favourites";
            dictionary[10203] = "/MXD_DevSum/Impact_Utility_Features.htm";
            dictionary[10204] = "/SheetsAndInserts/Create_Elements.htm";
            dictionary[10205] = "/SheetsAndInserts/Create_similar_Elements.htm";
            dictionary[10206] = "/SheetsAndInserts/Create_Elements_file.htm";
            dictionary[10207] = "/SheetsAndInserts/Leaders.htm";
            dictionary[10208] = "/SheetsAndInserts/Turn_on_auto_leaders.htm";
            dictionary[10209] = "/Elements/Clear_Elements.htm";
            dictionary[10900] = "/SheetsAndInserts/Attach_Insert.htm";
            dictionary[11600] = "/AddItems/Pick_items_from_list.htm";
            dictionary[11700] = "/Identify/Identify_options.htm";
            dictionary[11800] = "/MXD_DevSum/Frame_Selector_Utilities/Frame_selector_tools.htm#Popup_Tool_";
            dictionary[11900] = "/AddItems/Remove_data_from_data_frame.htm";
            dictionary[12000] = "/AddItems/Add_item_to_map.htm";
            dictionary[12200] = "/SheetsAndInserts/Remove_Inserts.htm";
            dictionary[12400] = "/FGDB_Utilities/FGDB_Clear_Copy_Subtype.htm";
            dictionary[13000] = "/AddItems/Add_data_to_data_frame.htm";
            dictionary[13100] = "/SheetsAndInserts/Place_Inserts.htm";
            dictionary[13600] = "/AddItems/Save_Style_File.htm";
            dictionary[13800] = "/Data_Sources/Set_New_Repair.htm";
            dictionary[13900] = "/InputOutput/Addin_import_ui.htm";
            dictionary[14000] = "/InputOutput/Import_shapefile.htm";
            dictionary[14100] = "/InputOutput/DBase_Table.htm";
            dictionary[14200] = "/InputOutput/Import_csv.htm";
            dictionary[14300] = "/InputOutput/Import_SiInfotable_into_FGDB.htm";
            dictionary[14400] = "/InputOutput/Import_table_into_Database.htm";
            dictionary[14600] = "/InputOutput/Import_Matching_Table_Export_Table_REef_lines.htm";
            dictionary[14800] = "/InputOutput/Import_Table_into_FGDB.htm";
            dictionary[15200] = "/Find_and_replace/Enter_SQL_expression.htm";
            dictionary[15300] = "/Find_and_replace/Find_ArcMap_name.htm";
            dictionary[15400] = "/Find_and_replace/Find_FGDB_source.htm";
            dictionary[15600] = "/Find_and_replace/Find_replace_field_name.htm";
            dictionary[16000] = "/FindandreplacemenuSources/Find_replace_source.htm";
            dictionary[16001] = "/Find_and_replace/Find_field_name.htm";
            dictionary[16002] = "/AttributeUtilities/Find_Value_in_Table.htm";
            dictionary[16003] = "/Find_and_replace/Find_value_in_FGDB.htm";
            dictionary[16004] = "/Find_and_replace/Delete_features.htm";
            dictionary[16632] = "/GridAndGraticules/Grid_Accreditation_Information.htm";
            dictionary[16633] = "/SheetsAndInserts/Active_Frame_Alignment_Tool.htm";
            dictionary[16640] = "/GridAndGraticules/Generate_Grid_and_Graticules.htm";
            dictionary[16641] = "/GridAndGraticules/Grid_Rename_Manager_Reset.htm";
            dictionary[16643] = "/FGDB_Utilities/Freeze_Subtype_Names.htm";
            dictionary[16644] = "/FGDB_Utilities/Copy_FGDB_Datasource.htm";
            dictionary[16645] = "/ArcObjects/34829.htm";
            dictionary[16646] = "/Toolbox/Domain_Symbaology.htm";
            dictionary[16647] = "/Toolbox/Layer_File_Replacement.htm";
            dictionary[16648] = "/Model_Deployment/Connect_to_a_data_store.htm";
            dictionary[16649] = "/Model_Deployment/Connect_to_a_database.htm";
            dictionary[16650] = "/Model_Deployment/Connect_to_a_folder.htm";
            dictionary[16651] = "/Model_Deployment/Find_and_change_data_sources.htm";
            dictionary[16652] = "/Model_Deployment/Find_and_change_data_sources.htm";
            dictionary[16653] = "/Model_Deployment/Download_Data.htm";
            dictionary[16655] = "/Model_Deployment/Connect_to_a_spatial_database.htm";
            dictionary[16656] = "/Toolbox/Layer_List_Manager.htm";
            dictionary[16657] = "/Toolbox/Search_and_replace_multiple_layer_names.htm";
            dictionary[16658] = "/Toolbox/Update_multiple_dnf_files.htm";
            dictionary[16660] = "/Toolbox/Detect_picklist_dependencies.htm";
            dictionary[16661] = "/Toolbox/Add_metadata_from_data_sources.htm";
            dictionary[16662] = "/Toolbox/Advanced_settings.htm";
            dictionary[16663] = "/FGDB_Utilities/Add_Domain_and_Subtype_Semantics.htm";
            dictionary[16664] = "/FGDB_Utilities/Type_duplication_tool.htm";
            dictionary[16665] = "/ArcObjects/34828.htm";
            dictionary[16666] = "/AttributeUtilities/AttributesReceivedLayersManager.htm";
            dictionary[16667] = "/AttributeUtilities/DownloadFeatureLayer.htm";
            dictionary[16668] = "/DownloadServiceSchemaFromRestZip/Download_Schema_and_Developer_Files_v2.htm";
            dictionary[16669] = "/FGDB_Utilities/FGDB_Schema_Reset.htm";
            dictionary[16670] = "/FGDB_Utilities/Type_definition_population_tool.htm";
            dictionary[16671] = "/FGDB_Utilities/Domain_population_file.htm";
            dictionary[16672] = "/FGDB_Utilities/Create_population_file_by_layer.htm";
            dictionary[16673] = "/FGDB_Utilities/Create_population_file_by_domain.htm";
            dictionary[16675] = "/FGDB_Utilities/Domain_assignment_from_default_swatches.htm";
            dictionary[16676] = "/FGDB_Utilities/Layers_to_MaintainerGroups.htm";
            dictionary[16677] = "/FGDB_Utilities/MaintainerGroups_to_Layers.htm";
            dictionary[16678] = "/FGDB_Utilities/Update_FDGB_Maintainer_Group_Reset.htm";
            dictionary[16679] = "/GridAndGraticules/Redaction_Data_Driven_Frame.htm";
            dictionary[16680] = "/GridAndGraticules/Labels_From_NGA_XML_File.htm";
            dictionary[16681] = "/GridAndGraticules/Adjust_Labels_Position.htm";
            dictionary[16682] = "/GridAndGraticules/Adjust_Labels_Attributes.htm";
            dictionary[16683] = "/GridAndGraticules/Adjust_Labels_Rotation.htm";
            dictionary[16684] = "/GridAndGraticules/label_placement_tool.htm";
            dictionary[16686] = "/GridAndGraticules/Change_Grid_Colour_By_Loct_Nr.htm";
            dictionary[16689] = "/GridAndGraticules/Remove_Grid_and_Graticules.htm";
            dictionary[16690] = "/GridAndGraticules/Grid_and_Label_Processing_Status.htm";
            dictionary[16694] = "/SheetsAndInserts/Create_inserts_from_selected_feature.htm";
            dictionary[16695] = "/SheetsAndInserts/Create_multiple_inserts.htm";
            dictionary[16699] = "/MXD_DevSum/Create_Elements_for_Map_Series.htm";
            dictionary[16700] = "/MXD_DevSum/Update_Developer_Summary_Files.htm";
            dictionary[16701] = "/FGDB_Utilities/FGDB_Attribute_Values_Report_XLSX.htm";
            dictionary[16702] = "/FGDB_Utilities/RepairedFields.htm";
            dictionary[16703] = "/FGDB_Utilities/Create_FGDB_xslx_tables.htm";
            dictionary[16688] = "/FGDB_Utilities/FGDB_Additional_Conflation_Settings.htm";
            dictionary[16708] = "/FGDB_Utilities/Create_XLSX_Template_and_Table_in_FGDB.htm";
            dictionary[16709] = "/FGDB_Utilities/Copy_TOC_Sources_Into_FGDB.htm";
            dictionary[16710] = "/FGDB_Utilities/Copy_FGDB_Versioned_Data.htm";
            dictionary[16711] = "/FGDB_Utilities/Populate_FDGB_Maintainer_Group.htm";
            dictionary[16712] = "/FGDB_Utilities/FGDB_Domain_Semantics_0.htm";
            dictionary[16713] = "/FGDB_Utilities/Modularized_Schema_Differencing_Tool.htm";
            dictionary[16714] = "/FGDB_Utilities/Catalog_Path_Tool.htm";
            dictionary[16705] = "/FGDB_Utilities/FGDB_Distribute_Same_Structure.htm";
            this.helpTopicMap = dictionary;
        }

        /// <summary>
        /// Returns the one provider created by the static initializer below. The map and
        /// chmPathProp are shared by all callers.
        /// </summary>
        public static LocalizedHelpProvider Instance => instance;

        /// <summary>
        /// Builds the CHM path from the assembly's folder. If InstallFolder\Doc\TelroDor.chm
        /// exists, that path is used; otherwise the path is InstallFolder\TelroDor.chm, whether or
        /// not that file exists. Example: with the assembly in C:\App and no Doc copy, the result
        /// is "C:\App\TelroDor.chm".
        /// </summary>
        public string HelpFilePath 
        {
            get 
            {
                string str = null;
                try
                {
                    // Returns the Doc folder path only when the CHM is actually present there, and
                    // null otherwise. The null case selects the install folder below.
                    string locateSubFolder = LocateSubFolder("Doc", chmFileName);
                    string pathFormat = "{0}\\{1}";

                    string chmFolderPath = locateSubFolder;
                    if (locateSubFolder == null)
                    {
                        chmFolderPath = InstallFolder;
                    }

                    str = string.Format(pathFormat, chmFolderPath, chmFileName);
                }
                catch (FileNotFoundException ex)
                {
                    // If a FileNotFoundException escapes the lookup, it is logged and the install
                    // folder is tried directly. When that file is also absent, only the bare file
                    // name is returned. The help viewer then resolves that name against its own
                    // search rules.
                    Log.Error(ex);
                    // The help file could not be found using the locator.  Try just default.
                    str = Path.Combine(InstallFolder, chmFileName);
                    if (!File.Exists(str))
                    {
                        str = chmFileName;
                    }
                }

                return str;
            }
        }

        public string GetHelpFilePath() 
        {
            return null;
        }

        /// <summary>
        /// Opens the CHM with a navigation mode and an argument; ShowHelp passes
        /// HelpNavigator.TopicId and the id as text. The path is resolved again on each call and
        /// checked with File.Exists first. When the check fails, a localized exclamation box naming
        /// the path is shown and the viewer is not started.
        /// </summary>
        private void ShowHelpTopic(Control parent, HelpNavigator navigationMethod, string uri) 
        {
            string helpFilePath = HelpFilePath;
            if (!File.Exists(helpFilePath))
            {
                // The format resource receives two arguments: the "cannot be located" text and the
                // path that was tried.
                MessageBox.Show(string.Format(Properties.Resources.LaunchChmFileFailedMsg, Properties.Resources.ChmFileCannotBeLocated, helpFilePath), Properties.Resources.ErrorLabel, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            Help.ShowHelp(parent, helpFilePath, navigationMethod, uri);
        }

        /// <summary>
        /// Opens a page by appending it to the cached "chm::" prefix. A null or empty uri falls
        /// back to the Welcome page. Unlike ShowHelpTopic, it does not check that the file exists
        /// and passes no parent control.
        /// </summary>
        private void ShowHelpUri(string uri)
        {
            string str = chmPathProp;
            if (string.IsNullOrEmpty(uri))
            {
                Help.ShowHelp(null, string.Concat(str, defaultTopicName));
                return;
            }

            Help.ShowHelp(null, string.Concat(str, uri));
        }

        /// <summary>
        /// Entry point for callers. Negative ids return at once without showing or logging
        /// anything. Otherwise the registry value Help\UseWebHelp picks the route. Example: with no
        /// value stored, the default 1 gives a non-zero result, so id 10011 is looked up in the map
        /// and "/Fields/Add_field.htm" is opened. With the value set to 0, "10011" is sent as a
        /// TopicId instead.
        /// </summary>
        public void ShowHelp(Control parent, int topicId)
        {
            string text = null;
            if (topicId < 0)
            {
                return;
            }
            // Only an exact stored 0 selects the topic-id route. Any other integer, a missing key
            // or a non-DWORD value (which falls back to 1) selects the map route.
            bool useHelpFileTopics = GetSettingValue("Help", "UseWebHelp", 1) == 0;
            if (!useHelpFileTopics)
            {
                if (helpTopicMap.TryGetValue(topicId, out text))
                {
                    ShowHelpUri(text);
                    return;
                }
                // An id with no map entry is only logged with the MissingHelpTopic message. The
                // user sees nothing.
                Log.Info(Properties.Resources.MissingHelpTopic, topicId);
                return;
            }
            ShowHelpTopic(parent, HelpNavigator.TopicId, topicId.ToString());
        }

        /// <summary>
        /// Static field initializers run in textual order on first use of the type. The constructor
        /// relies only on the static members below, which are a property and methods, not fields,
        /// so this order is sufficient.
        /// </summary>
        private static readonly LocalizedHelpProvider instance = new LocalizedHelpProvider();

        // The folder the add-in is installed in.
        private static string InstallFolder => Path.GetDirectoryName(typeof(LocalizedHelpProvider).Assembly.Location);

        // The subfolder of the install folder that holds the file, or null.
        private static string LocateSubFolder(string subFolder, string fileName)
        {
            // Example: with InstallFolder "C:\App" and subFolder "Doc", this checks
            // "C:\App\Doc\TelroDor.chm" and returns "C:\App\Doc" only if that file exists.
            string folder = Path.Combine(InstallFolder, subFolder);
            return File.Exists(Path.Combine(folder, fileName)) ? folder : null;
        }

        // A value of the product's settings in the current user's registry, or the default value.
        private static int GetSettingValue(string key, string valueName, int defaultValue)
        {
            try
            {
                // Reads from HKEY_CURRENT_USER under the product's key plus the given subkey name,
                // so the choice is per Windows user. The using block disposes the key on every
                // return path.
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\SoldeVik\TelroDor\" + key))
                {
                    // A missing key leaves regKey null, and the null-conditional yields null. A
                    // value stored as a string, or any type other than a DWORD read back as int,
                    // fails the pattern. All of these return the default.
                    return regKey?.GetValue(valueName) is int value ? value : defaultValue;
                }
            }
            catch (Exception ex)
            {
                // Any exception from opening or reading the key, such as denied access, is logged
                // and treated like an absent value. Help therefore still opens, using the default
                // route.
                Log.Error(ex);
                return defaultValue;
            }
        }

    }
}
