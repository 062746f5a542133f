using System;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The domain manager's coded value domain, as Table to coded values fills it: codes read from a table are converted to the domain's type.
    public class DomainManagerTests
    {
        [Fact]
        public void Coded_values_are_converted_to_the_domain_field_type_and_checked()
        {
            var domain = new CodedValueDomain2 { Name = "Classes", FieldType = DomainFieldType.Integer };
            domain.AddEntry("5", "five");
            domain.AddEntry(7L, "seven");

            Assert.Equal(5, domain.GetValue(0));
            Assert.Equal(7, domain.GetValue(1));
            Assert.True(domain.IsValidValue((short)7));
            Assert.False(domain.IsValidValue("x"));
            Assert.True(domain.TryConvertValue(2.0, out object converted));
            Assert.Equal(2, converted);
            Assert.False(domain.TryConvertValue(DateTime.Today, out _));
        }
    }
}
