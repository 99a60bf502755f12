/*
 * Defines the device-management contract and the plain data types it returns: devices with their
 * delivery types and model text, and a patient's device feature versions.
 */
using System.Collections.Generic;

namespace Solmetix.DeviceManagement.Contract
{
    public interface IDeviceManagement
    {
        List<DeviceInformation> GetAllDevices();

        string GetLocalizedCountryNameFromId(int countryId);

        Dictionary<string, string> GetDeviceTranslations();

        /// <summary>
        /// The tests expect null when the patient has no row, and also when the row fails to
        /// convert, in which case an error is logged.
        /// </summary>
        DeviceFeatureInfo GetDeviceFeatureInformation(int companyId, int patientId);
    }

    public class DeviceInformation
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public List<DeviceSupportType> SupportedDeliveryTypes { get; set; }

        /// <summary>
        /// The tests expect newlines kept between models, as in "A1, \nB2", and an empty string
        /// rather than null for a device without models.
        /// </summary>
        public string ModelInformation { get; set; }
    }

    /// <summary>
    /// How a device delivers its data: DeviceSupportTypeID in the database.
    /// </summary>
    public enum DeviceSupportType
    {
        Cable = 1,
        Wireless = 2
    }

    public class DeviceFeatureInfo
    {
        public int DeviceId { get; set; }

        /// <summary>
        /// Holds only 0 to 255.
        /// </summary>
        public byte UDFVersion { get; set; }

        public byte UDFFamilyVersion { get; set; }

        public byte UDFFamilyContentVersion { get; set; }

        public bool IsPatientMessagesSupported { get; set; }
    }
}
