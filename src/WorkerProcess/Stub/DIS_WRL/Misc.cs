/*
 * Declares two internal classes, ClassId and DIS, each with only a private constructor and no
 * members, so neither can be instantiated from outside.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL {
    internal class ClassId {
        
        private ClassId() {
        }
    }
}

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.DIS_WRL.ApiCode {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    internal class DIS {
        
        private DIS() {
        }
    }
}
