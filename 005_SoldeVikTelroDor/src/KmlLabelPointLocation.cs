/*
 * Places label points at file, folder or feature level, numbered 0 to 2. Each carries resource
 * keys and a setting identifier under SoldeVik_ExportKML_LabelPoints_.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
	////// KML Label Point Location
	/// 
	[Serializable]
	public enum KmlLabelPointLocation
    {
        /// <summary>
        /// FILE is 0 and therefore the default location.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "KmlLabelPointLocation_FILE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlLabelPointLocation_FILE")]
        [SettingIdentifier("SoldeVik_ExportKML_LabelPoints_File")]
        FILE = 0,

        [LocalizedDescription(typeof(EnumRes), "KmlLabelPointLocation_FOLDER_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlLabelPointLocation_FOLDER")]
        [SettingIdentifier("SoldeVik_ExportKML_LabelPoints_Folder")]
        FOLDER = 1,

        [LocalizedDescription(typeof(EnumRes), "KmlLabelPointLocation_FEATURE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "KmlLabelPointLocation_FEATURE")]
        [SettingIdentifier("SoldeVik_ExportKML_LabelPoints_Feature")]
        FEATURE = 2
    }
}
