/*
 * Stores one user's WLS basic authentication for a device through the BLL's Set and reads it back
 * with GetUsing. GetUsing also answers for a device with nothing stored and refuses a zero user
 * id.
 */
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Xunit;
using DeviceAuthentication = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeviceAuthentication;
using DeviceAuthenticationBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.DeviceAuthentication;

namespace Valrotro.Dam.Tests.DataAccess
{
    /// <summary>A user's authentication settings for a device through the BLL and the console's settings store.</summary>
    public class DeviceAuthenticationTests
    {
        [Fact]
        public void WlsBasicSetting_IsTheOneInUseAfterwards()
        {
            // Random ids from TaskTests.NewId keep this run apart from rows that other tests or
            // earlier runs left in the shared store.
            long user = TaskTests.NewId();
            long device = TaskTests.NewId();
            DeviceAuthentication setting = new DeviceAuthentication(user, device);
            setting.AuthKind = AuthKind.Wls;
            setting.UseNowAuthType = WlsAuthType.Basic;
            setting.AuthBasic = new BasicAuthInfo(user, device, "account", "secret", "domain");
            DeviceAuthenticationBll bll = new DeviceAuthenticationBll();

            bll.Set(new List<DeviceAuthentication> { setting });

            DeviceAuthentication used = bll.GetUsing(device, user);
            Assert.Equal(WlsAuthType.Basic, used.UseNowAuthType);
            Assert.Equal("account", used.AuthBasic.Account);
            Assert.Equal("secret", used.AuthBasic.Password);
            Assert.Equal("domain", used.AuthBasic.Domain);
            // A device with no stored setting gives back an object whose type is Unknown rather
            // than null.
            Assert.Equal(WlsAuthType.Unknown, bll.GetUsing(device + 1, user).UseNowAuthType);
            // User id 0 is refused as a bad parameter.
            Assert.Throws<SrvcInvalidParametertException>(() => bll.GetUsing(device, 0));
        }
    }
}
