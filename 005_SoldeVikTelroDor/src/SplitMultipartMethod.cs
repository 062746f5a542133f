namespace SoldeVik.TelroDor
{
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using System;

    /// <summary>Define the method used to split multipart shapes.</summary>
    [Serializable]
    public enum SplitMultipartMethod
    {
      /// <summary>Split into parts.</summary>
      [LocalizedDescription(typeof(EnumRes), "SplitMultipartMethod_SPLIT_INTO_PARTS")]
      [LocalizedDisplayName(typeof(EnumRes), "SplitMultipartMethod_SPLIT_INTO_PARTS")]
      [SettingIdentifier("XTools_SplitMultipartShapes_ToParts")]
      SPLIT_INTO_PARTS,
      /// <summary>Split into components.</summary>
            [LocalizedDescription(typeof(EnumRes), "SplitMultipartMethod_SPLIT_INTO_COMPONENTS")]
            [LocalizedDisplayName(typeof(EnumRes), "SplitMultipartMethod_SPLIT_INTO_COMPONENTS")]
            [SettingIdentifier("XTools_SplitMultipartShapes_ToComponents")]
      SPLIT_INTO_COMPONENTS,
    }
}
