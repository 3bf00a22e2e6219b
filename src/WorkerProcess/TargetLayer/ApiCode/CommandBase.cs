/*
 * Declares numeric API codes for the command base class. Each code ORs ClassId.CommandBase with
 * its own fixed offset, so one uint carries both a class part and a member part. The type only
 * holds these static values and cannot be instantiated.
 */
using Srvc = Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Common = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using DataModel = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using DataBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode
{
  internal class CommandBase
  {
    /// <summary>
    /// The private constructor stops instances from being created outside the class, so the type
    /// serves only as a holder for its static fields.
    /// </summary>
    private CommandBase() { }
    /// <summary>
    /// Every offset is a multiple of 256, so its low eight bits are zero; for example Terminate is
    /// ClassId.CommandBase OR 768 (0x300). The fields are static readonly rather than const, so
    /// their values are computed when the type is initialized.
    /// </summary>
    public static readonly uint Constract                          = ClassId.CommandBase | 0u;
    public static readonly uint FinishCommand                      = ClassId.CommandBase | 512u;
    public static readonly uint Terminate                          = ClassId.CommandBase | 768u;
    public static readonly uint AllSubCommandFinish                = ClassId.CommandBase | 1024u;
    public static readonly uint AddSubCommand                      = ClassId.CommandBase | 1792u;
    public static readonly uint GetNextSubCommand                  = ClassId.CommandBase | 2048u;
    public static readonly uint CollectSubCommandResult            = ClassId.CommandBase | 2304u;
    public static readonly uint getDSLProxy                        = ClassId.CommandBase | 2560u;
    public static readonly uint authInfoCheck                      = ClassId.CommandBase | 2816u;
    public static readonly uint setInstAppInfo                     = ClassId.CommandBase | 3584u;
    public static readonly uint getSetteing                        = ClassId.CommandBase | 3840u;
    public static readonly uint ThreadPoolExceptionFinishCommand   = ClassId.CommandBase | 4096u;
    public static readonly uint getUrlIPAddressString              = ClassId.CommandBase | 4352u;
    public static readonly uint setWlsState                        = ClassId.CommandBase | 4608u;
    public static readonly uint AllSubCommandFinish_ConnectFailure = ClassId.CommandBase | 4864u;
    public static readonly uint getWebServiceProxy                 = ClassId.CommandBase | 5120u;
    public static readonly uint setLeaState                        = ClassId.CommandBase | 5376u;
    public static readonly uint setEagleState                      = ClassId.CommandBase | 5632u;
  }
}
