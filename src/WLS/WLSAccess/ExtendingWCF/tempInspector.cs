using System;
using System.ServiceModel.Dispatcher;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF {
    /// <summary>
    /// Parameter inspector that STSClientBehavior adds to every client and dispatch operation; it
    /// traces each call like the message inspectors beside it.
    /// </summary>
    public class tempInspector : IParameterInspector {

        public object BeforeCall(string operationName, object[] inputs) {
            Console.WriteLine("++++++++++ tempInspector.BeforeCall ++++++++++");
            Console.WriteLine("{0}", operationName);
            Console.WriteLine("---------- tempInspector.BeforeCall ----------");
            return null;
        }

        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState) {
            Console.WriteLine("++++++++++ tempInspector.AfterCall ++++++++++");
            Console.WriteLine("{0}", operationName);
            Console.WriteLine("---------- tempInspector.AfterCall ----------");
        }
    }
}
