using System;
using System.Linq;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Xunit;

namespace Valrotro.Dam.Tests.UiLibrary
{
    /// <summary>Rules of 070's Constants_Common that the pages rest on.</summary>
    public class UiConstantsTests
    {
        [Fact]
        public void TypeNamesUsedAsListKeysAndQueryValuesStayDistinct()
        {
            // The pages key their lists and query strings with ToString() of these enums, which
            // only gives the member's own name when no two members share a value.
            foreach (Type type in new[] { typeof(Constants_Common.AppType), typeof(Constants_Common.LicType) })
            {
                foreach (string name in Enum.GetNames(type))
                {
                    Assert.Equal(name, Enum.Parse(type, name).ToString());
                }
                Assert.Equal(Enum.GetNames(type).Length, Enum.GetValues(type).Cast<int>().Distinct().Count());
            }
        }
    }
}
