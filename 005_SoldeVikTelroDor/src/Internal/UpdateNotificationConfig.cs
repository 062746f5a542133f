/*
 * Stores whether to check for new versions and how often, under the "Update Notification" key in
 * the Components group, and rejects a check period below 1.
 */
using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal
{
    using Resource = SoldeVik.TelroDor.Tools.Resources.Resource;
    using Resources = SoldeVik.TelroDor.Properties.Resources;
    using Configurator;
    using SoldeVik.TelroDor.Tools.Resources;

    [RegistryKeyName("Update Notification")]
    internal sealed class UpdateNotificationConfig : ConfigItemBase
    {
        private const string resName = "UpdateNotificationConfig_Name";

        private bool checkNewVersionEnabled;
        private int period;

        internal UpdateNotificationConfig(IReportRegistry configurator)
            : base(configurator)
        { }

        public override ConfigGroup Group => ConfigGroup.Components;

        public override string Name => Resource.UpdateNotificationConfig_Name;

        public override int? GetOrder() => 10085;

        [RegistryValueName("CheckNewVersionEnabled")]
        [DefaultValue(true)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "UpdateNotificationConfig_EnableNewVersionCheck_DisplayName")]
        [LocalizedDescription(typeof(Resource), "UpdateNotificationConfig_EnableNewVersionCheck_Description")]
        public bool CheckNewVersionEnabled
        {
            get => checkNewVersionEnabled;
            set => checkNewVersionEnabled = value;
        }

        /// <summary>
        /// Declared default is 14; the field itself starts at 0 until assigned.
        /// </summary>
        [RegistryValueName("Period")]
        [DefaultValue(14)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "UpdateNotificationConfig_CheckPeriod_DisplayName")]
        [LocalizedDescription(typeof(Resource), "UpdateNotificationConfig_CheckPeriod_Description")]
        public int Period
        {
            get => period;
            set => period = value;
        }

        /// <summary>
        /// Returns the ConfigMsgNotificationPeriod message when Period is below 1, and an empty
        /// string otherwise. For example, Period 0 or -3 yields the message, and Period 14 yields
        /// "".
        /// </summary>
        public override string Validate()
        {
            if (Period < 1)
                return Resources.ConfigMsgNotificationPeriod;

            return string.Empty;
        }
    }
}
