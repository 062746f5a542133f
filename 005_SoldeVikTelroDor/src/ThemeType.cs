namespace SoldeVik.TelroDor
{
    using System;

    /// <summary>The theme type.</summary>
    [Serializable]
    public enum ThemeType { 
        /// <summary>Light theme</summary>
        Light = 0,
        /// <summary>Dark theme</summary>
        Dark = 1 ,
    }
}
