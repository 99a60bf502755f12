/*
 * Command-line demo that registers the MySQL provider and optionally switches culture. It then
 * prints every device, an optional country name, all device translations and optionally one
 * patient's device features, all through IDeviceManagement.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

using MySqlConnector;
using Solmetix.DeviceManagement.BW;
using Solmetix.DeviceManagement.Contract;

namespace Solmetix.DeviceManagement.Example
{
    /// <summary>
    /// Usage: example [culture] [countryId] [companyId patientId]
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // SqlDatabaseWrapper looks up the factory by the config's providerName, so this name
            // must match it and must be registered before any database call.
            DbProviderFactories.RegisterFactory("MySqlConnector", MySqlConnectorFactory.Instance);

            if (args.Length > 0)
            {
                // Both cultures are set because the tests show country names and translations
                // following the current culture.
                CultureInfo.CurrentCulture = new CultureInfo(args[0]);
                CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture;
            }

            IDeviceManagement management = new DeviceManagementBW();

            foreach (DeviceInformation device in management.GetAllDevices())
            {
                // Removing newlines keeps each device on one line, so model text "A1, \nB2" prints
                // as "A1, B2".
                Console.WriteLine("Device " + device.ID + " " + device.Name + ": " + string.Join(", ", device.SupportedDeliveryTypes) + "; models: " + device.ModelInformation.Replace("\n", string.Empty));
            }

            if (args.Length > 1)
            {
                // int.Parse throws FormatException if the country argument is not a number.
                Console.WriteLine("Country " + args[1] + ": " + management.GetLocalizedCountryNameFromId(int.Parse(args[1])));
            }

            foreach (KeyValuePair<string, string> translation in management.GetDeviceTranslations())
            {
                Console.WriteLine(translation.Key + " = " + translation.Value);
            }

            // Needs four arguments, because companyId and patientId are read as a pair; with
            // exactly three arguments this step is skipped.
            if (args.Length > 3)
            {
                DeviceFeatureInfo features = management.GetDeviceFeatureInformation(int.Parse(args[2]), int.Parse(args[3]));

                // The tests show null both for a patient with no row and for a row that fails to
                // convert.
                Console.WriteLine(features == null
                    ? "No device features for this patient"
                    : "Device " + features.DeviceId + ", UDF " + features.UDFVersion + "." + features.UDFFamilyVersion + "." + features.UDFFamilyContentVersion + ", patient messages: " + features.IsPatientMessagesSupported);
            }
        }
    }
}
