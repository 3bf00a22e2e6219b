/*
 * Declares the device data operations: listing devices through a filter, storing a device together
 * with the ecomm schema versions read from its XML description, removing devices by id, and
 * reading or writing per-device values such as the DIS version and the WLS, Eagle and LEA flags.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL
{
    /// <summary>
    /// Data layer of the managed devices (tables DamDevice, DamDevice_SchemaVersion).
    /// </summary>
    public interface IDevice
    {
        List<Model.Device> Enum(DeviceFilter i_Filter);
        /// <summary>
        /// The schema version argument is the ecommSchemaVersion element of the device description,
        /// holding the Configuration, UserPreferences, Log and AccountRespository version lists.
        /// </summary>
        void Set(Model.Device i_deviceInfo, DeviceFunctionInfoTypeEcommSchemaVersion i_schemaVersion);
        void Remove(List<long> i_DeviceIDs);
        void SetDISVersion(long i_DeviceID, string i_DISVersion);
        string GetDISVersion(long i_DeviceID);
        void SetIsWLS(long i_DeviceID, bool i_IsWLS);
        void SetIsEagle(long i_DeviceID, bool i_IsEagle);
        void SetIsLEA(long i_DeviceID, bool i_IsLEA);
        bool CheckLEADevice();
    }
}
