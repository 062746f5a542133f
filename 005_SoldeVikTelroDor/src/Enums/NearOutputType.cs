/*
 * Lists where the results of a near search go: added to the input, a spider diagram, or a new
 * table. Each member has a display name, a description and a setting identifier.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Properties;
    using System;
    using SoldeVik.TelroDor.Internal;

    [Serializable]
    public enum NearOutputType
    {
        /// <summary>
        /// Descriptions use the display key plus "_Description", so each member needs two resource
        /// entries.
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "NearOutputType_ADD")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "NearOutputType_ADD_Description")]
        [SettingIdentifierAttribute("XTools_Near_Add_To_Input")]
        ADD = 0,
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "NearOutputType_CREATE_SPIDER_DIAGRAM")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "NearOutputType_CREATE_SPIDER_DIAGRAM_Description")]
        [SettingIdentifierAttribute("XTools_Near_Create_Spider_Diagram")]
        CREATE_SPIDER_DIAGRAM = 1,
        /// <summary>
        /// The values run 0 to 2 in declaration order.
        /// </summary>
        [LocalizedDisplayNameAttribute(typeof(EnumRes), "NearOutputType_CREATE_NEW_TABLE")]
        [LocalizedDescriptionAttribute(typeof(EnumRes), "NearOutputType_CREATE_NEW_TABLE_Description")]
        [SettingIdentifierAttribute("XTools_Near_Create_New_Table")]
        CREATE_NEW_TABLE = 2
    }
}
