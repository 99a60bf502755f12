/*
 * Implements IDeviceManagement by passing device queries to DeviceManagementBC, turning country
 * ids into display text through the Country enum's type converter, and reading device translations
 * for the current thread's UI culture. The feature lookup logs and swallows exceptions, so a
 * caller gets null both when no row exists and when the lookup fails.
 */
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;

using Solmetix.DeviceManagement.Contract;
using Solmetix.BL.DeviceDefinition.Parser;
using Solmetix.DataContainers;
using Solmetix.DeviceManagement.BC;

namespace Solmetix.DeviceManagement.BW
{
    public class DeviceManagementBW : IDeviceManagement
    {        
        public List<DeviceInformation> GetAllDevices()
        {
            return new DeviceManagementBC().GetAllDevicesInformation();
        }

        public string GetLocalizedCountryNameFromId(int countryId)
        {
            Country country = (Country)countryId;
            System.Type countryType = typeof(Country);

            TypeConverter converter = TypeDescriptor.GetConverter(countryType);
            
            // An id with no matching Country member gives a null name here, and Enum.Parse then
            // throws; the round trip through the member name is what hands the converter a Country
            // value to format.
            string memberName = System.Enum.GetName(countryType, country);

            return converter.ConvertToString(System.Enum.Parse(countryType, memberName));
        }

        public Dictionary<string, string> GetDeviceTranslations()
        {
            return DeviceDefinitionUtilities.GetTranslations(Thread.CurrentThread.CurrentUICulture);
        }

        public DeviceFeatureInfo GetDeviceFeatureInformation(int companyId, int patientId)
        {
            DeviceFeatureInfo deviceFeatureInfo = null;

            try
            {
                deviceFeatureInfo = new DeviceManagementBC().GetDeviceFeatureInformation(companyId, patientId);
            }
            catch (System.Exception ex)
            {
                // Only the message and the exception type are logged, and the method then returns
                // null.
                Logger.Log.LogError("GetDeviceFeatureInformation:  " + ex.Message, ex.GetType());  
            }            

            return deviceFeatureInfo;
        }
    }
}
