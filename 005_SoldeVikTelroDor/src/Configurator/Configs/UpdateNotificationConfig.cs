/*
 * Describes whether and how often to check for new versions. It has one on/off flag and a period
 * in days. Validate rejects periods below one day.
 */
using SoldeVik.TelroDor.Configurator.Configs.Base;
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.Resources;
namespace SoldeVik.TelroDor.Configurator.Configs
{
    [DisplayName("Update Notification")]
    public class UpdateNotificationConfig : TopConfig
    {
        private const string CategoryName = "UpdateNotificationConfig_Name";

        #region Constructors

        internal UpdateNotificationConfig(IConfigManager configManager)
            : base(configManager) { }

        #endregion

        #region Properties

        public override ConfigGroup Group
        {
            get { return ConfigGroup.Components; }
        }

        public override string Name
        {
            get { return Resource.UpdateNotificationConfig_Name; }
        }

        public override int? GetHelpId()
        {
            return 10085;
        }

        #region Properties

        [Encode("CheckNewVersionEnabled")]
        [DefaultValue(true)]
        [DisplayName(typeof(Resource), "UpdateNotificationConfig_EnableNewVersionCheck_DisplayName")]
        [Description(typeof(Resource), "UpdateNotificationConfig_EnableNewVersionCheck_Description")]
        [Category(typeof(Resource), "UpdateNotificationConfig_Name")]
        public bool EnableNewVersionCheck { get; set; }

        /// <summary>
        /// The period is counted in days, with a default of 14.
        /// </summary>
        [Encode("Period")]
        [DefaultValue(14)]
        [DisplayName(typeof(Resource), "UpdateNotificationConfig_CheckPeriod_DisplayName")]
        [Description(typeof(Resource), "UpdateNotificationConfig_CheckPeriod_Description")]
        [Category(typeof(Resource), "UpdateNotificationConfig_Name")]
        public int CheckPeriod { get; set; }//in days

        /// <summary>
        /// Returns an empty string when the period is 1 or more, and a message otherwise. For
        /// example, 0 or -3 returns the message, while 14 returns the empty string.
        /// </summary>
        public override string Validate()
        {
            if (CheckPeriod < 1)
            {
                return "Check period must be 1 day or more";
            }
            return string.Empty;
        }
        #endregion

        #endregion
    }
}
