using System;
using ObriNo.Licensing.Core;
using ObriNo.Licensing.Exceptions;
using SoldeVik.TelroDor;
using Xunit;

namespace TelroDor.Tests.AddInLicensing
{
    // The add-in's licence checks through LicenseManager, over the licence manager's own licence service;
    // no licence can be installed here, so the service is only read.
    public class LicenseManagerTests
    {
        [Fact]
        public void Without_a_licence_the_add_in_checks_refuse()
        {
            Assert.False(LicenseManager.Current.IsFeatureEnabled("ToolsNotifications", true));
            Assert.False(LicenseManager.Instance.IsFeatureEnabled("ChangeDatasourceMenu.OnClick", false));
            Assert.False(LicenseManager.IsLicensed());
            Assert.Null(LicenseManager.Current.License);
            Assert.False(LicenseManager.Instance.IsLicenseInstalled);
            Assert.Equal(0, LicenseManager.Instance.DaysLeft);
        }

        [Fact]
        public void A_licence_update_is_refused_by_the_licence_server_and_licenses_nothing()
        {
            var refused = Assert.Throws<ActivationException>(() => LicenseManager.__UpdateLicense(Guid.NewGuid().ToString(), null));

            Assert.Equal(ActivationError.CDKeyNotFound, refused.Error);
            Assert.False(LicenseManager.IsLicensed());
        }
    }
}
