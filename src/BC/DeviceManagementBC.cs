/*
 * Hands device-list and per-patient feature requests straight to a new DeviceManagementDA instance
 * on every call, adding no logic of its own.
 */
using System.Collections.Generic;

using Solmetix.DeviceManagement.Contract;
using Solmetix.DeviceManagement.DA;

namespace Solmetix.DeviceManagement.BC
{
    public class DeviceManagementBC
    {       
        public List<DeviceInformation> GetAllDevicesInformation()
        {
            return new DeviceManagementDA().GetAllDevicesInformation();
        }

        internal DeviceFeatureInfo GetDeviceFeatureInformation(int companyId, int patientId)
        {
            return new DeviceManagementDA().GetDeviceFeatureInformation(companyId, patientId);
        }              
    }
}
